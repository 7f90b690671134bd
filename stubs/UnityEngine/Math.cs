// Stand-in for the Unity engine (not rebuilt): its vectors, rectangles and maths, with only the
// members that src/ and the other stand-ins call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float X, float Y){
			x = X;
			y = Y;
		}

		public static implicit operator Vector3(Vector2 Value){
			return new Vector3(Value.x, Value.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float X, float Y, float Z){
			x = X;
			y = Y;
			z = Z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator *(Vector3 Value, float By){
			return new Vector3(Value.x * By, Value.y * By, Value.z * By);
		}

		public static Vector3 operator +(Vector3 Left, Vector3 Right){
			return new Vector3(Left.x + Right.x, Left.y + Right.y, Left.z + Right.z);
		}

		public static Vector3 operator -(Vector3 Left, Vector3 Right){
			return new Vector3(Left.x - Right.x, Left.y - Right.y, Left.z - Right.z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public struct Rect {
		private float X;
		private float Y;
		private float Width;
		private float Height;

		public Rect(float X, float Y, float Width, float Height){
			this.X = X;
			this.Y = Y;
			this.Width = Width;
			this.Height = Height;
		}

		/// <summary>
		/// The lower and left edges are inside, the upper and right ones are not.
		/// </summary>
		public bool Contains(Vector3 Point){
			return Point.x >= X && Point.x < X + Width && Point.y >= Y && Point.y < Y + Height;
		}
	}

	public static class Mathf {
		public static float Abs(float Value){
			return Math.Abs(Value);
		}
	}
}
