// Stand-in for the Unity 4 engine: its object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). World.cs runs their life cycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return ReferenceEquals(c, null) ? objectName : c.gameObject.objectName; }
			set { Component c = this as Component; if (ReferenceEquals(c, null)) objectName = value; else c.gameObject.objectName = value; }
		}

		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
				World.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject go = ReferenceEquals(c, null) ? (GameObject)target : c.gameObject;
			go.transform.root.gameObject.keep = true;
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		/// <summary>
		/// Equality here is plain reference identity, unlike Unity, whose Equals compares as ==
		/// does, so that a destroyed object also equals null.
		/// </summary>
		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool keep;
		internal Action onPress;
		bool active = true;

		public GameObject(string name)
		{
			objectName = name;
			World.objects.Add(this);
			transform = (Transform)Attach(new Transform());
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return active; }
		}

		internal bool activeInHierarchy
		{
			get { return active && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// This only wakes behaviours that have not been awoken yet. Unlike Unity, no OnEnable or
		/// OnDisable is ever called, here or when disabling.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = active;
			active = value;
			if (value && !wasActive)
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
					World.Wake(b);
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				T found = c as T;
				if (!ReferenceEquals(found, null))
					return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		internal Component AddComponent(Type type)
		{
			return Attach((Component)Activator.CreateInstance(type));
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (!ReferenceEquals(b, null))
			{
				World.behaviours.Add(b);
				World.Wake(b);
			}
			return c;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			transform.Collect(found);
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			World.Send(this, methodName, null, true);
		}

		public void SendMessage(string methodName, object value)
		{
			World.Send(this, methodName, value, true);
		}

		/// <summary>
		/// Any tag is accepted, and a tag that no object carries gives an empty array, unlike
		/// Unity, which throws for a tag not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return World.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			World.StartRoutine(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			World.StartRoutine(this, World.Invoke(this, methodName, null) as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (World.Routine r in World.routines)
				if (ReferenceEquals(r.owner, this) && r.name == methodName)
					r.stopped = true;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		/// <summary>
		/// Only the parent's position is added, unlike Unity, where the parent's rotation and scale
		/// also move the child.
		/// </summary>
		public Vector3 position
		{
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// The parent's angles are added axis by axis, unlike Unity, which composes rotations, so
		/// the two agree only for turns about one axis.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 angles = localRotation.euler;
				if (!ReferenceEquals(parentTransform, null))
					angles = angles + parentTransform.eulerAngles;
				return new Vector3(Quaternion.Wrap(angles.x), Quaternion.Wrap(angles.y), Quaternion.Wrap(angles.z));
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (!ReferenceEquals(parentTransform, null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
				position = world;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		internal Transform root
		{
			get { return ReferenceEquals(parentTransform, null) ? this : parentTransform.root; }
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = ReferenceEquals(parentTransform, null) ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		internal void Collect<T>(List<T> found) where T : Component
		{
			if (!gameObject.activeSelf)
				return;
			foreach (Component c in gameObject.components)
				if (c is T)
					found.Add((T)c);
			foreach (Transform child in children)
				child.Collect(found);
		}
	}
}
