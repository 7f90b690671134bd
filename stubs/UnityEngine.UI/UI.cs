// Stand-in for Unity's UI module (not rebuilt): buttons, texts and images, with only the members that
// src/ and the player call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public class UnityEvent {
		private List<Action> Listeners = new List<Action>();

		public void AddListener(Action Call){
			Listeners.Add(Call);
		}

		public void Invoke(){
			foreach (Action Call in Listeners){
				Call();
			}
		}
	}
}

namespace UnityEngine.UI {
	/// <summary>
	/// A scene wires onClick to its handler.
	/// </summary>
	public class Button : Component {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
	}
}
