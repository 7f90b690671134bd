// Stand-in for the Unity engine (not rebuilt): sound, animation and collider components, and the
// named placeholders that stand for art and sound files.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	/// <summary>
	/// Plays nothing: it prints the clip's name, and that it is muted when it is.
	/// </summary>
	public class AudioSource : Component {
		public bool mute;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
			Console.WriteLine("sound " + clip.name + (mute ? " (muted)" : ""));
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	/// <summary>
	/// Keeps the last trigger it was given.
	/// </summary>
	public class Animator : Component {
		public string LastTrigger;

		public void SetTrigger(string Name){
			LastTrigger = Name;
		}
	}

	/// <summary>
	/// The area around the object's position, scaled with it, where a touch lands on the object.
	/// </summary>
	public class BoxCollider2D : Component {
		public Vector2 size;

		internal bool Contains(Vector2 Point){
			return Math.Abs(Point.x - transform.position.x) <= size.x * transform.localScale.x / 2
				&& Math.Abs(Point.y - transform.position.y) <= size.y * transform.localScale.y / 2;
		}
	}
}
