// Stand-in for the Unity engine (not rebuilt): touch and key input, the camera and the frame time.
// The host sets the touches and keys before each frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { Escape }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		/// <summary>
		/// The touches on the screen and the keys that went down in this frame, set by the host.
		/// </summary>
		public static List<Touch> Touches = new List<Touch>();
		public static List<KeyCode> KeysDown = new List<KeyCode>();

		public static int touchCount {
			get { return Touches.Count; }
		}

		public static Touch GetTouch(int Index){
			return Touches[Index];
		}

		public static bool GetKeyDown(KeyCode Key){
			return KeysDown.Contains(Key);
		}

		/// <summary>
		/// The mouse and the "Fire1" buttons follow touch 0.
		/// </summary>
		public static Vector3 mousePosition {
			get { return touchCount > 0 ? Touches[0].position : new Vector2(0, 0); }
		}

		public static bool GetButtonDown(string ButtonName){
			return touchCount > 0 && Touches[0].phase == TouchPhase.Began;
		}

		public static bool GetButton(string ButtonName){
			return touchCount > 0 && Touches[0].phase != TouchPhase.Ended;
		}

		public static bool GetButtonUp(string ButtonName){
			return touchCount > 0 && Touches[0].phase == TouchPhase.Ended;
		}
	}

	public class Camera {
		public static Camera main = new Camera();

		/// <summary>
		/// The stand-in's screen is measured in world units.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 Position){
			return Position;
		}
	}

	public static class Time {
		/// <summary>
		/// The stand-in runs 60 frames a second.
		/// </summary>
		public static float deltaTime {
			get { return 1.0f / 60.0f; }
		}
	}
}
