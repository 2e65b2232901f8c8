// Stand-in for the Unity 4 engine: its value types, maths, random numbers, curves, key codes and
// the attributes the scripts carry.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y); }
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o)
		{
			return o is Vector3 && this == (Vector3)o;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Held as Euler angles, which is all the scripts build and read.
	public struct Quaternion
	{
		internal Vector3 euler;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { euler = new Vector3(x, y, z) };
		}

		internal static float Wrap(float angle)
		{
			return (angle % 360f + 360f) % 360f;
		}
	}

	public struct Color
	{
		internal float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public float this[int index]
		{
			// Any index other than 0 to 2 gives alpha, unlike Unity, which throws for an index
			// outside 0 to 3.
			get { return index == 0 ? r : index == 1 ? g : index == 2 ? b : a; }
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public override bool Equals(object o)
		{
			return o is Rect && this == (Rect)o;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode();
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		internal Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min
		{
			get { return center - size * 0.5f; }
		}

		public Vector3 max
		{
			get { return center + size * 0.5f; }
		}
	}

	public struct Touch
	{
		internal Touch(Vector2 position, Vector2 deltaPosition)
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
		}

		public Vector2 position { get; private set; }
		public Vector2 deltaPosition { get; private set; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	// Linear between its keys, given as time and value pairs.
	public class AnimationCurve
	{
		float[] keys;

		internal AnimationCurve(params float[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Unity's curves bend between keys along their tangents, so its values between keys differ
		/// from these straight-line ones.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0f;
			if (time <= keys[0])
				return keys[1];
			for (int i = 2; i < keys.Length; i += 2)
				if (time <= keys[i])
					return keys[i - 1] + (keys[i + 1] - keys[i - 1]) * (time - keys[i - 2]) / (keys[i] - keys[i - 2]);
			return keys[keys.Length - 1];
		}
	}

	/// <summary>
	/// Members number up from 0, unlike Unity, where each KeyCode has its key's code as its value,
	/// so casts to and from int differ.
	/// </summary>
	public enum KeyCode
	{
		None,
		Escape,
		UpArrow,
		DownArrow,
		A,
		R,
		S
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so AddComponent adds nothing more, unlike Unity, which also adds
		/// the required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
