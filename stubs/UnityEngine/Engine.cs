// Stand-in for the Unity engine's own part (not rebuilt): the scene's object list, scene loading and
// the frame loop that the host drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// The objects in the scene, in creation order, children included.
		/// </summary>
		public static List<GameObject> Objects = new List<GameObject>();
		/// <summary>
		/// The host's builder for each scene index that Application.LoadLevel takes.
		/// </summary>
		public static Action[] Scenes;
		public static bool HasQuit;
		internal static List<GameObject> Destroyed = new List<GameObject>();
		internal static List<GameObject> Kept = new List<GameObject>();
		internal static int PendingLevel = -1;
		private static GameObject Pressed;

		/// <summary>
		/// An empty engine, with no scene, input or pending load.
		/// </summary>
		public static void Reset(){
			Objects.Clear();
			Destroyed.Clear();
			Kept.Clear();
			PendingLevel = -1;
			Pressed = null;
			HasQuit = false;
			Application.loadedLevel = 0;
			Input.Touches.Clear();
			Input.KeysDown.Clear();
		}

		/// <summary>
		/// One frame: Start once on components that have not started, in creation order; the touch's
		/// OnMouseDown and OnMouseUp; Update on every active component; then the destroys and the
		/// scene load that the frame asked for, with OnDestroy on each started component that goes.
		/// </summary>
		public static void Frame(){
			foreach (MonoBehaviour Behaviour in Behaviours()){
				if (!Behaviour.Started){
					Behaviour.Started = true;
					Safely(() => Call(Behaviour, "Start"));
				}
			}
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began){
				Pressed = Hit(Input.GetTouch(0).position);
				if (Pressed != null){
					Safely(() => Pressed.transform.SendMessage("OnMouseDown"));
				}
			}else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && Pressed != null){
				GameObject Released = Pressed;
				Pressed = null;
				Safely(() => Released.transform.SendMessage("OnMouseUp"));
			}
			foreach (MonoBehaviour Behaviour in Behaviours()){
				if (Behaviour.Started){
					Safely(() => Call(Behaviour, "Update"));
				}
			}
			foreach (GameObject Gone in Destroyed){
				Remove(Gone);
			}
			Destroyed.Clear();
			if (PendingLevel >= 0){
				int Level = PendingLevel;
				PendingLevel = -1;
				foreach (GameObject Old in Objects.FindAll(Old => !Kept.Contains(Old.transform.root.gameObject))){
					Remove(Old);
				}
				Application.loadedLevel = Level;
				Scenes[Level]();
			}
		}

		/// <summary>
		/// An exception from a script is printed and the frame goes on, as Unity logs it.
		/// </summary>
		public static void Safely(Action Work){
			try {
				Work();
			} catch (Exception Error){
				Console.WriteLine("error: " + Error.GetType().Name + ": " + Error.Message);
			}
		}

		internal static void Call(Component Part, string MethodName){
			MethodInfo Method = Part.GetType().GetMethod(MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (Method != null){
				Method.Invoke(Part, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		private static List<MonoBehaviour> Behaviours(){
			List<MonoBehaviour> Found = new List<MonoBehaviour>();
			foreach (GameObject Active in Objects){
				if (Active.activeSelf){
					foreach (Component Part in Active.Components){
						if (Part is MonoBehaviour){
							Found.Add((MonoBehaviour)Part);
						}
					}
				}
			}
			return Found;
		}

		/// <summary>
		/// The topmost active object whose collider holds the point: the last one created.
		/// </summary>
		private static GameObject Hit(Vector2 Point){
			for (int Index = Objects.Count - 1; Index >= 0; Index--){
				BoxCollider2D Collider = (BoxCollider2D)Objects[Index].GetComponent(typeof(BoxCollider2D));
				if (Objects[Index].activeSelf && Collider != null && Collider.Contains(Point)){
					return Objects[Index];
				}
			}
			return null;
		}

		private static void Remove(GameObject Gone){
			if (Objects.Remove(Gone)){
				foreach (Component Part in Gone.Components){
					if (Part is MonoBehaviour && ((MonoBehaviour)Part).Started){
						Safely(() => Call(Part, "OnDestroy"));
					}
				}
				foreach (Transform Child in Gone.transform.Children){
					Remove(Child.gameObject);
				}
			}
		}
	}
}
