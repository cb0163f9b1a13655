// The start: does Unity's part for the scripts. Builds one scene in code, runs the engine
// stand-in's player loop, reads input lines from a file or standard input and prints the log.
//   dotnet run --project example -- SCENE [INPUT-FILE]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Exit code 2 for a missing or unknown scene; nothing is built.
		if (args.Length < 1 || !Scenes.names.Contains(args[0])) {
			Console.Error.WriteLine("usage: dotnet run --project example -- SCENE [INPUT-FILE]");
			Console.Error.WriteLine("scenes: " + string.Join(", ", Scenes.names));
			return 2;
		}
		var printer = new Printer();
		// Set before the scene is built, so logs from building and the first frame are caught. The
		// Flush after Start prints them ahead of the first input line.
		Player.output = printer.Add;
		Host.Start(args[0]);
		printer.Flush();
		TextReader input = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
		string line;
		// Stops at the end of input, or as soon as a frame asks to quit; later lines are not read.
		while (!Player.quit && (line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string shown;
			try {
				// A failing line prints as an input error, and the run goes on with the next line.
				shown = Host.Run(line);
			} catch (Exception e) {
				shown = "input error: " + e.Message;
			}
			// The frame's log prints before the line's own result.
			printer.Flush();
			if (shown != null) Console.WriteLine(shown);
		}
		printer.Flush();
		if (Player.quit) Console.WriteLine("(Application.Quit)");
		return 0;
	}
}

// Prints the log a frame at a time; a frame that logs what the one before it logged is counted,
// not printed again (as the Unity console's Collapse does).
class Printer
{
	List<string> frame = new List<string>(), last = new List<string>();
	/// <summary>
	/// -1 makes the first line start a frame. EndFrame on the still empty frame returns at once.
	/// </summary>
	float frameTime = -1;
	int repeats;

	public void Add(string line)
	{
		if (Time.time != frameTime) EndFrame();
		frameTime = Time.time;
		frame.Add(line);
	}

	void EndFrame()
	{
		if (frame.Count == 0) return;
		// Example: frames A, A, A, B print A, then the note "again in 2 more frames", then B.
		if (frame.SequenceEqual(last)) repeats++;
		else {
			Repeats();
			foreach (string l in frame) Console.WriteLine(l);
			last = frame;
		}
		frame = new List<string>();
	}

	void Repeats()
	{
		if (repeats > 0) Console.WriteLine("  (the " + last.Count + " lines above again in " + repeats + " more frames)");
		repeats = 0;
	}

	public void Flush()
	{
		EndFrame();
		Repeats();
		// Forgetting last makes the next frame print even if it equals the one before the flush.
		last = new List<string>();
	}
}

// The input lines of the start, also used by the tests.
public static class Host
{
	public static void Start(string scene)
	{
		Scenes.Build(scene);
		Player.Frame();
	}

	// Runs one input line; returns what show and pref print, else null.
	public static string Run(string line)
	{
		// A null separator splits on any whitespace. An empty line would fail at w[0], so Main
		// skips those.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string result = null;
		Vector3 p;
		switch (w[0]) {
			case "down":
				p = Point(w, 1);
				Player.Touch(0, TouchPhase.Began, p.x, p.y);
				Player.Frame();
				break;
			case "move":
				p = Point(w, 1);
				Player.Touch(0, TouchPhase.Moved, p.x, p.y);
				Player.Frame();
				break;
			case "up":
				// up has no point of its own: it ends the touch at the pointer's last position.
				Player.Touch(0, TouchPhase.Ended, Input.mousePosition.x, Input.mousePosition.y);
				Player.Frame();
				break;
			case "tap":
				p = Point(w, 1);
				Player.Touch(0, TouchPhase.Began, p.x, p.y);
				Player.Frame();
				Player.Touch(0, TouchPhase.Ended, p.x, p.y);
				Player.Frame();
				break;
			case "swipe2":
				float x1 = Number(w[1]), y1 = Number(w[2]), x2 = Number(w[3]), y2 = Number(w[4]);
				foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }) {
					// Began is at the first point; Moved and Ended are both at the second.
					float x = phase == TouchPhase.Began ? x1 : x2, y = phase == TouchPhase.Began ? y1 : y2;
					Player.Touch(0, phase, x, y);
					// The second finger stays 60 pixels to the right of the first.
					Player.Touch(1, phase, x + 60, y);
					Player.Frame();
				}
				break;
			case "key":
				Player.Key(w[1]);
				Player.Frame();
				break;
			case "wait":
				Player.Run(Number(w[1]));
				break;
			case "call":
				Call(w[1], w[2], w[3]);
				Player.Frame();
				break;
			case "show":
				result = Show(w[1], w.Length > 2 ? w[2] : null);
				break;
			case "pref":
				if (w.Length > 2) {
					PlayerPrefs.SetInt(w[1], (int)Number(w[2]));
					Player.Frame();
				}
				string s = PlayerPrefs.GetString(w[1]);
				// An empty string falls back to the int, so a pref set as an int still prints.
				result = w[1] + " = " + (s != "" ? s : PlayerPrefs.GetInt(w[1]).ToString());
				break;
			default:
				throw new ArgumentException("unknown input line: " + line);
		}
		while (Player.Busy) Player.Frame();
		return result;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// An object by name, or by path ("PenguinPreview/Hip_Joint").
	static GameObject Named(string name)
	{
		string[] path = name.Split('/');
		GameObject go = GameObject.Find(path[0]) ?? Player.Find(path[0]);
		for (int i = 1; i < path.Length && go != null; i++) {
			Transform child = go.transform.FindChild(path[i]);
			go = child == null ? null : child.gameObject;
		}
		// A missing first name, or any missing step along the path, throws.
		if (go == null) throw new ArgumentException("no object named " + name);
		return go;
	}

	// "X Y" in screen pixels, or "@Name": the screen point of that object (of its box collider's
	// centre where it has one).
	public static Vector3 Point(string[] w, int at)
	{
		if (!w[at].StartsWith("@")) return new Vector3(Number(w[at]), Number(w[at + 1]), 0);
		GameObject go = Named(w[at].Substring(1));
		BoxCollider box = go.GetComponent<BoxCollider>();
		// Only a 3D BoxCollider counts. The point is rounded to whole pixels.
		Vector3 world = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		return new Vector3((float)Math.Round(screen.x), (float)Math.Round(screen.y), 0);
	}

	// A public method, as the Unity inspector or a UI event would call it.
	static void Call(string objectName, string component, string method)
	{
		Component c = Named(objectName).GetComponent(component);
		if (c == null) throw new ArgumentException(objectName + " has no " + component);
		try {
			// Only a parameterless method is found. Otherwise GetMethod gives null and Invoke
			// throws NullReferenceException, which Main reports as an input error. An exception
			// inside the method is logged instead.
			c.GetType().GetMethod(method, Type.EmptyTypes).Invoke(c, null);
		} catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
	}

	public static string Show(string objectName, string component)
	{
		GameObject go = Named(objectName);
		var sb = new StringBuilder();
		sb.Append(go.name + ": active=" + go.activeInHierarchy + " position=" + Format(go.transform.position, 0)
			+ " rotation=" + Format(go.transform.eulerAngles, 0) + " scale=" + Format(go.transform.localScale, 0));
		if (component == null) return sb.ToString();
		Component c = go.GetComponent(component);
		if (c == null) return sb + "\n  no " + component;
		// Stops before Component, so Component's members and those above it are not listed.
		// DeclaredOnly lists each member once, at the type that declares it.
		for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				sb.Append("\n  " + f.Name + " = " + Format(f.GetValue(c), 0));
			// Indexers are skipped.
			foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				if (p.GetIndexParameters().Length == 0) sb.Append("\n  " + p.Name + " = " + Format(p.GetValue(c), 0));
		}
		return sb.ToString();
	}

	static string Format(object v, int depth)
	{
		if (v == null) return "null";
		var o = v as UnityEngine.Object;
		// !o is true for a destroyed object. A texture without a name shows its type name.
		if (o != null) return !o ? "null" : o is Texture && o.name == "" ? o.GetType().Name : o.name;
		// At most three decimals: 1.23456 gives 1.235, and -0.0001 gives -0, printed as 0.
		if (v is float) { string f = ((float)v).ToString("0.###", CultureInfo.InvariantCulture); return f == "-0" ? "0" : f; }
		if (v is Vector3) { var a = (Vector3)v; return "(" + Format(a.x, 0) + ", " + Format(a.y, 0) + ", " + Format(a.z, 0) + ")"; }
		if (v is Vector2) { var a = (Vector2)v; return "(" + Format(a.x, 0) + ", " + Format(a.y, 0) + ")"; }
		if (v is Quaternion) return Format(((Quaternion)v).eulerAngles, 0);
		// Strings are caught here, before the IEnumerable branch. Past depth 1, values print by
		// ToString, so nesting stops at two levels.
		if (v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || depth > 1) return v.ToString();
		var items = v as IEnumerable;
		if (items != null) {
			var all = items.Cast<object>().ToList();
			// At most 12 items are shown: a list of 20 ends with ", ... 20 in all".
			return "[" + string.Join(", ", all.Take(12).Select(i => Format(i, depth + 1))) + (all.Count > 12 ? ", ... " + all.Count + " in all" : "") + "]";
		}
		if (v.GetType().IsValueType) return v.ToString();
		return "{" + string.Join(", ", v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + ": " + Format(f.GetValue(v), depth + 1))
			.Concat(v.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => p.Name + ": " + Format(p.GetValue(v), depth + 1)))) + "}";
	}
}
