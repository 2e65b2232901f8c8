/*
 * Runs the game from a script of text commands read on standard input. Start fixes the culture,
 * sizes the screen from SCREEN, registers the scenes, starts the Driver and runs one frame. Main
 * then hands each line to Run until input ends or the Driver reports a quit. Run splits the line
 * into words, picks an action by verb and argument count, and turns it into Driver presses, moves
 * and frames or into reflective calls on a named object, printing any failure instead of stopping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Starts the game as the engine would, then reads typed lines, one action each, and runs the
// frames each takes.
public static class Player
{
	public static void Main()
	{
		Start();
		string line;
		while (!Driver.HasQuit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		// Invariant culture makes every float.Parse below read a dot as the decimal point,
		// whatever the host locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string screen = Environment.GetEnvironmentVariable("SCREEN");
		if (!string.IsNullOrEmpty(screen))
		{
			// SCREEN is read as width x height @ a float, so "1280x720@2" gives 1280, 720 and 2f;
			// a value with fewer parts throws out of Start.
			string[] size = screen.Split('x', '@');
			Driver.SetScreen(int.Parse(size[0]), int.Parse(size[1]), float.Parse(size[2]));
		}
		Scenes.Register();
		Driver.Start();
		Driver.Frame();
	}

	public static void Run(string line)
	{
		List<string> words = Split(line);
		if (words.Count == 0)
			return;
		try
		{
			// The key joins the verb to its argument count, so "send Button OnClick" becomes "send
			// 2". A known verb with the wrong number of arguments falls to default and is reported
			// as unknown.
			switch (words[0] + " " + (words.Count - 1))
			{
				case "wait 1":
					Driver.Run(float.Parse(words[1]));
					break;
				case "send 2":
				case "send 3":
					Send(Need(words[1]), words[2], words.Count > 3 ? words[3] : null);
					Driver.Frame();
					break;
				case "tap 1":
					GameObject target = Need(words[1]);
					Driver.Press(ScreenPoint(target), target);
					Driver.Release();
					break;
				case "drag 4":
					// Ten evenly spaced moves follow the press: from (0,0) to (100,50) the pointer
					// passes (10,5), (20,10) and so on, ending exactly on (100,50).
					Vector3 from = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f), to = new Vector3(float.Parse(words[3]), float.Parse(words[4]), 0f);
					Driver.Press(from, null);
					for (int step = 1; step <= 10; step++)
						Driver.Move(from + (to - from) * (step / 10f));
					Driver.Release();
					break;
				case "drop 2":
					GameObject card = Need(words[1]), slot = Need(words[2]);
					Driver.Press(ScreenPoint(card), card);
					Driver.Move(ScreenPoint(slot));
					// The card is put under the slot at its origin before the release, so whatever
					// handles the release already sees it placed.
					card.transform.parent = slot.transform;
					card.transform.localPosition = Vector3.zero;
					Driver.Release();
					break;
				case "pinch 1":
					Driver.Pinch(float.Parse(words[1]));
					break;
				case "key 1":
					Driver.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "focus 1":
					Driver.Focus(bool.Parse(words[1]));
					break;
				case "net 1":
					Driver.Reachable(words[1] == "on");
					break;
				case "show 1":
					Show(words[1], Need(words[1]));
					break;
				case "prefs 0":
					// Ordinal key order keeps the dump the same from run to run.
					foreach (KeyValuePair<string, object> pref in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal))
						Console.WriteLine(pref.Key + " = " + pref.Value);
					break;
				case "quit 0":
					Driver.Quit();
					break;
				default:
					if (words[0] != "push")
						throw new ArgumentException("unknown line: " + line);
					// Everything after the four letters of "push" goes through as raw text, quotes
					// and spaces kept, and a frame follows so the game can react.
					GoogleCloudMessaging.Deliver(line.Substring(4).Trim());
					Driver.Frame();
					break;
			}
		}
		catch (Exception e)
		{
			// Each failure is printed and swallowed, so one bad line does not end the session.
			Console.WriteLine("[player] " + e.Message);
		}
	}

	// Words split on spaces; a name with spaces goes in double quotes.
	static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		// Splitting on quotes leaves quoted spans at odd indexes: 'tap "Hint Button"' gives "tap
		// ", "Hint Button" and "", so the words are tap and Hint Button. A quoted empty string
		// still yields an empty word.
		string[] parts = line.Trim().Split('"');
		for (int i = 0; i < parts.Length; i++)
			if (i % 2 == 1)
				words.Add(parts[i]);
			else
				words.AddRange(parts[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		return words;
	}

	static GameObject Need(string path)
	{
		GameObject found = Driver.Find(path);
		if (found == null)
			throw new ArgumentException("no object " + path);
		return found;
	}

	static Vector3 ScreenPoint(GameObject target)
	{
		Camera cam = Camera.main;
		// Without a main camera the screen centre is used, taken as integer halves of the screen
		// size.
		return cam == null ? new Vector3(Screen.width / 2, Screen.height / 2, 0f) : cam.WorldToScreenPoint(target.transform.position);
	}

	// A button's handler, as NGUI's OnClick wiring calls it; a field or property of that name, such
	// as an input's value, is set instead.
	static void Send(GameObject target, string member, string arg)
	{
		const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// ToArray copies the list, so a handler that adds components does not disturb the walk.
		// The first component with a matching method, public field or writable public property
		// wins, and later ones are never tried.
		foreach (Component c in target.components.ToArray())
		{
			// Methods match by name and arity: none when no argument is given, one otherwise. The
			// text argument is converted to the parameter's type.
			MethodInfo method = c.GetType().GetMethods(any).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (arg == null ? 0 : 1));
			FieldInfo field = c.GetType().GetField(member);
			PropertyInfo property = c.GetType().GetProperty(member);
			try
			{
				if (method != null)
					method.Invoke(c, arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType) });
				else if (field != null)
					field.SetValue(c, Convert.ChangeType(arg, field.FieldType));
				else if (property != null && property.CanWrite)
					property.SetValue(c, Convert.ChangeType(arg, property.PropertyType));
				else
					continue;
			}
			catch (TargetInvocationException e)
			{
				// A handler's own exception is unwrapped and logged through World, and the call
				// still counts as delivered; conversion errors escape to Run's catch.
				World.LogException(e.InnerException);
			}
			return;
		}
		throw new ArgumentException(target.name + " has no " + member);
	}

	static void Show(string path, GameObject go)
	{
		Transform t = go.transform;
		string text = path + ": active=" + go.activeSelf + " position=" + t.localPosition + " scale=" + t.localScale;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UIInput input = go.GetComponent<UIInput>();
		Camera cam = go.GetComponent<Camera>();
		SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
		// Newlines in a label are escaped so each object stays on one output line.
		if (label != null)
			text += " text=\"" + label.text.Replace("\n", "\\n") + "\"";
		if (sprite != null)
			text += " sprite=" + sprite.spriteName;
		if (input != null)
			text += " value=\"" + input.value + "\"";
		if (cam != null)
			text += string.Format(" size={0} fov={1} rect=({2}, {3}, {4}, {5})", cam.orthographicSize, cam.fieldOfView, cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height);
		if (renderer != null)
			text += string.Format(" color=({0:F2}, {1:F2}, {2:F2}, {3:F2})", renderer.color[0], renderer.color[1], renderer.color[2], renderer.color[3]);
		Console.WriteLine(text);
	}
}
