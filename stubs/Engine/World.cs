// Stand-in for the Unity 4 engine: the one static world, its frame loop, scene loads, messages
// and coroutines, as Unity 4 runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class World
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator body;
			internal object wait;
			internal int frame;
			internal float until;
			internal bool stopped;
		}

		internal const float frameTime = 1f / 60f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static string pendingLoad;
		internal static bool building;
		internal static bool quit;
		internal static int frameCount;
		internal static float realTime;

		internal static GameObject pressTarget;
		internal static Vector3 pressedAt;
		internal static bool pressed, moved, released, dragged;

		internal static void Frame()
		{
			frameCount++;
			// Game time advances by a fixed sixtieth of a second per frame, scaled by timeScale,
			// unlike Unity, where deltaTime is the measured length of the frame.
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += frameTime;
			List<Action> due = new List<Action>(nextFrame);
			nextFrame.Clear();
			foreach (Action action in due)
				try
				{
					action();
				}
				catch (Exception e)
				{
					LogException(e);
				}
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Invoke(b, "Start", null);
				}
			}
			if (released && !Object.IsNull(pressTarget))
				Send(pressTarget, "OnMouseUp", null, false);
			Each("Update");
			// FixedUpdate runs exactly once per frame, after Update, unlike Unity, where it runs
			// on its own fixed step zero or more times before Update.
			Each("FixedUpdate");
			if (!Object.IsNull(pressTarget))
			{
				if (pressed && pressTarget.onPress != null)
					pressTarget.onPress();
				// The argument is the whole offset from the press point, unlike NGUI, whose OnDrag
				// gets the movement since the previous event.
				if (moved)
					Send(pressTarget, "OnDrag", (Vector2)(Input.mousePosition - pressedAt), false);
				if (released && !dragged)
					Send(pressTarget, "OnClick", null, false);
			}
			pressed = moved = false;
			if (released)
				pressTarget = null;
			released = false;
			Resume(false);
			Each("LateUpdate");
			Resume(true);
			Flush();
			if (pendingLoad != null)
			{
				string scene = pendingLoad;
				pendingLoad = null;
				Load(scene, true);
			}
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Each(string method, object arg = null)
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (Runs(b) && b.started)
					Invoke(b, method, arg);
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (building || b.awoken || b.destroyed || !b.gameObject.activeInHierarchy)
				return;
			b.awoken = true;
			Invoke(b, "Awake", null);
		}

		internal static void WakeAll()
		{
			for (int i = 0; i < behaviours.Count; i++)
				Wake(behaviours[i]);
		}

		internal static void Load(string name, bool notify)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Console.WriteLine("[error] Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && ReferenceEquals(go.transform.parent, null) && !go.keep)
					Kill(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			Console.WriteLine("[scene] " + name);
			building = true;
			scenes[index].Value();
			building = false;
			WakeAll();
			Flush();
			if (notify)
				for (int i = 0; i < behaviours.Count; i++)
					if (Runs(behaviours[i]))
						Invoke(behaviours[i], "OnLevelWasLoaded", index);
		}

		static void Flush()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				Kill(o);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (!ReferenceEquals(go, null))
			{
				foreach (Transform child in go.transform.children.ToArray())
					Kill(child.gameObject);
				foreach (Component part in go.components.ToArray())
					Kill(part);
				objects.Remove(go);
				if (!ReferenceEquals(go.transform.parent, null))
					go.transform.parent.children.Remove(go.transform);
			}
			else if (!ReferenceEquals(c, null))
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (!ReferenceEquals(b, null) && b.awoken)
					Invoke(b, "OnDestroy", null);
				c.gameObject.components.Remove(c);
				behaviours.Remove(b);
			}
			o.destroyed = true;
		}

		internal static void Quit()
		{
			Each("OnApplicationQuit");
			PlayerPrefs.Save();
			Console.WriteLine("[app] quit");
			quit = true;
		}

		static MethodInfo Find(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
			methods[key] = found;
			return found;
		}

		internal static object Invoke(Component target, string method, object arg)
		{
			MethodInfo m = Find(target.GetType(), method);
			if (m == null)
				return null;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				args = new object[] { arg != null ? arg : type.IsValueType ? Activator.CreateInstance(type) : null };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void Send(GameObject go, string method, object arg, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && Find(c.GetType(), method) != null)
				{
					received = true;
					Invoke(c, method, arg);
				}
			if (!received && requireReceiver)
				Console.WriteLine("[error] SendMessage " + method + " has no receiver!");
		}

		internal static void LogException(Exception e)
		{
			string trace = e.StackTrace ?? string.Empty;
			int end = trace.IndexOf('\n');
			// Only the first line of the stack trace is written, where Unity logs the whole trace.
			Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message + " " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (body == null)
				return;
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
				{
					r.stopped = true;
					return;
				}
			}
			catch (Exception e)
			{
				LogException(e);
				r.stopped = true;
				return;
			}
			r.wait = r.body.Current;
			r.frame = frameCount;
			WaitForSeconds seconds = r.wait as WaitForSeconds;
			if (seconds != null)
				r.until = Time.time + seconds.seconds;
		}

		static void Resume(bool endOfFrame)
		{
			for (int i = 0; i < routines.Count; i++)
			{
				Routine r = routines[i];
				if (r.stopped || Object.IsNull(r.owner) || !r.owner.gameObject.activeInHierarchy)
				{
					r.stopped = true;
					continue;
				}
				if (endOfFrame != r.wait is WaitForEndOfFrame)
					continue;
				// Any other yielded value, a WWW among them, resumes on the next frame. In Unity a
				// yielded WWW waits for its download, which here has already finished.
				if (r.wait is WaitForSeconds ? Time.time < r.until : !endOfFrame && r.frame >= frameCount)
					continue;
				Step(r);
			}
			routines.RemoveAll(r => r.stopped);
		}

		internal static Collider2D Pick(Vector2 point)
		{
			Collider2D best = null;
			foreach (GameObject go in objects)
			{
				Collider2D c = go.GetComponent<Collider2D>();
				if (ReferenceEquals(c, null) || !c.enabled || !go.activeInHierarchy)
					continue;
				Bounds b = c.bounds;
				if (point.x < b.min.x || point.x > b.max.x || point.y < b.min.y || point.y > b.max.y)
					continue;
				if (ReferenceEquals(best, null) || go.transform.position.z <= best.transform.position.z)
					best = c;
			}
			return best;
		}
	}

	// For player/ and tests only, as the host would drive the engine: the scripts never call it.
	internal static class Driver
	{
		internal static void AddScene(string name, Action build)
		{
			World.scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static void Start()
		{
			World.Load(World.scenes[0].Key, false);
		}

		internal static bool HasQuit
		{
			get { return World.quit; }
		}

		internal static void Frame()
		{
			World.Frame();
		}

		internal static void Run(float seconds)
		{
			long frames = (long)Math.Round(seconds / World.frameTime);
			for (long i = 0; i < frames && !World.quit; i++)
				World.Frame();
		}

		internal static void Key(KeyCode key)
		{
			Input.keysDown.Add(key);
			World.Frame();
			Input.keysUp.Add(key);
			World.Frame();
		}

		internal static void Press(Vector3 at, GameObject target)
		{
			Input.mousePosition = at;
			Input.mouseDown = Input.mouseHeld = true;
			Input.touches.Add(new Touch(at, Vector2.zero));
			World.pressTarget = target ?? (ReferenceEquals(Camera.main, null) ? null : GameObjectOf(World.Pick(Camera.main.ScreenToWorldPoint(at))));
			UICamera.hoveredObject = World.pressTarget;
			World.pressedAt = at;
			World.pressed = true;
			World.dragged = false;
			World.Frame();
		}

		static GameObject GameObjectOf(Component c)
		{
			return ReferenceEquals(c, null) ? null : c.gameObject;
		}

		internal static void Move(Vector3 to)
		{
			Input.touches[0] = new Touch(to, to - Input.mousePosition);
			Input.mousePosition = to;
			World.moved = true;
			World.dragged = World.dragged || (to - World.pressedAt).magnitude > 10f;
			World.Frame();
		}

		internal static void Release()
		{
			Input.mouseUp = true;
			Input.mouseHeld = false;
			World.released = true;
			World.Frame();
			Input.touches.Clear();
		}

		internal static void Pinch(float closer)
		{
			Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
			Vector2 half = new Vector2(200f, 0f);
			Vector2 step = new Vector2(closer / 2f, 0f);
			Input.touches.Add(new Touch(centre - half, Vector2.zero));
			Input.touches.Add(new Touch(centre + half, Vector2.zero));
			World.Frame();
			Input.touches[0] = new Touch(centre - half + step, step);
			Input.touches[1] = new Touch(centre + half - step, Vector2.zero - step);
			World.Frame();
			Input.touches.Clear();
		}

		internal static void Focus(bool focus)
		{
			World.Each("OnApplicationFocus", focus);
			World.Frame();
		}

		internal static void Reachable(bool reachable)
		{
			Application.internetReachability = reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}

		internal static void Seed(int seed)
		{
			Random.generator = new System.Random(seed);
		}

		internal static void SetScreen(int width, int height, float dpi)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
		}

		internal static void Quit()
		{
			World.Quit();
		}

		internal static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			GameObject found = World.objects.Find(o => o.name == parts[0] && o.activeInHierarchy) ?? World.objects.Find(o => o.name == parts[0]);
			for (int i = 1; i < parts.Length && !ReferenceEquals(found, null); i++)
			{
				Transform child = found.transform.children.Find(t => t.name == parts[i]);
				found = ReferenceEquals(child, null) ? null : child.gameObject;
			}
			return found;
		}

		static Dictionary<FieldInfo, object> firstValues;

		// A fresh world, as a new process would start: every static of the engine, the stand-ins and
		// the game goes back to its first value, and the collections among them are emptied.
		internal static void Reset(params Assembly[] game)
		{
			if (firstValues == null)
			{
				firstValues = new Dictionary<FieldInfo, object>();
				List<Assembly> assemblies = new List<Assembly>(game);
				assemblies.Add(typeof(World).Assembly);
				foreach (Assembly assembly in assemblies)
					foreach (Type type in assembly.GetTypes())
						if (!type.IsGenericTypeDefinition && type != typeof(Driver))
						{
							RuntimeHelpers.RunClassConstructor(type.TypeHandle);
							foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
								if (!f.IsLiteral && !f.IsInitOnly)
									firstValues[f] = f.GetValue(null);
						}
			}
			foreach (KeyValuePair<FieldInfo, object> first in firstValues)
			{
				bool collection = first.Value is IEnumerable && !(first.Value is Array) && !(first.Value is string);
				if (collection)
					first.Value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(first.Value, null);
				first.Key.SetValue(null, first.Value);
			}
		}
	}
}
