// Stand-in for the Unity engine (not rebuilt): the scene's objects, components and transforms, with
// only the members that src/ and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// The object leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object Target){
			Engine.Destroyed.Add((GameObject)Target);
		}

		/// <summary>
		/// A component keeps its whole object across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object Target){
			Engine.Kept.Add(Target is Component ? ((Component)Target).gameObject : (GameObject)Target);
		}

		/// <summary>
		/// Clones the original's object, children and components into the scene. Public fields are
		/// copied as Unity copies serialized fields, a list into a list of its own.
		/// </summary>
		public static T Instantiate<T>(T Original, Vector3 Position, Quaternion Rotation) where T : Object {
			GameObject Source = Original is Component ? ((Component)(Object)Original).gameObject : (GameObject)(Object)Original;
			GameObject Copy = Clone(Source, null);
			Copy.name = Source.name + "(Clone)";
			Copy.transform.position = Position;
			return Original is Component ? (T)(Object)Copy.GetComponent(Original.GetType()) : (T)(Object)Copy;
		}

		private static GameObject Clone(GameObject Source, Transform Parent){
			GameObject Copy = new GameObject(Source.name);
			Copy.tag = Source.tag;
			Copy.transform.parent = Parent;
			Copy.transform.localPosition = Source.transform.localPosition;
			Copy.transform.localScale = Source.transform.localScale;
			foreach (Component Part in Source.Components){
				if (Part is Transform){
					continue;
				}
				Component PartCopy = (Component)Part.MemberwiseClone();
				PartCopy.gameObject = Copy;
				foreach (FieldInfo Field in PartCopy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)){
					if (Field.FieldType.IsGenericType && Field.GetValue(PartCopy) is IList){
						Field.SetValue(PartCopy, Activator.CreateInstance(Field.FieldType, Field.GetValue(PartCopy)));
					}
				}
				Copy.Components.Add(PartCopy);
			}
			foreach (Transform Child in Source.transform.Children){
				Clone(Child.gameObject, Copy.transform);
			}
			Copy.SetActive(Source.activeSelf);
			return Copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Component GetComponent(Type Type){
			return gameObject.GetComponent(Type);
		}

		/// <summary>
		/// Looks on the object first, then down its children.
		/// </summary>
		public Component GetComponentInChildren(Type Type){
			Component Found = GetComponent(Type);
			foreach (Transform Child in transform.Children){
				if (Found == null){
					Found = Child.GetComponentInChildren(Type);
				}
			}
			return Found;
		}

		/// <summary>
		/// Calls the method of that name, public or not, on each component of the object.
		/// </summary>
		public void SendMessage(string MethodName){
			foreach (Component Part in gameObject.Components.ToArray()){
				Engine.Call(Part, MethodName);
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool Started;
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		internal List<Component> Components = new List<Component>();

		/// <summary>
		/// A new object enters the current scene.
		/// </summary>
		public GameObject(string Name){
			name = Name;
			activeSelf = true;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.Objects.Add(this);
		}

		public void SetActive(bool Value){
			activeSelf = Value;
		}

		public Component GetComponent(Type Type){
			foreach (Component Part in Components){
				if (Type.IsInstanceOfType(Part)){
					return Part;
				}
			}
			return null;
		}

		public Component AddComponent(Type Type){
			Component Part = (Component)Activator.CreateInstance(Type);
			Part.gameObject = this;
			Components.Add(Part);
			return Part;
		}

		public static GameObject FindGameObjectWithTag(string Tag){
			foreach (GameObject Found in Engine.Objects){
				if (Found.activeSelf && Found.tag == Tag){
					return Found;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A child's position follows its parent's moves; rotation and the parent's scale are left out.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> Children = new List<Transform>();
		private Transform Parent;

		public Vector3 position {
			get { return Parent == null ? localPosition : Parent.position + localPosition; }
			set { localPosition = Parent == null ? value : value - Parent.position; }
		}

		public Transform parent {
			set {
				if (Parent != null){
					Parent.Children.Remove(this);
				}
				Parent = value;
				if (Parent != null){
					Parent.Children.Add(this);
				}
			}
		}

		public Transform root {
			get { return Parent == null ? this : Parent.root; }
		}
	}
}
