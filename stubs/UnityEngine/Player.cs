// The player loop of the engine stand-in: what Unity's player does each frame, driven by the
// example and the tests. Time advances by a fixed step, so runs repeat exactly. Each frame: Start;
// input; Android messages; mouse events; Update; coroutines and Invoke; LateUpdate; OnGUI;
// end-of-frame coroutines; destroys. Script exceptions are logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public const float frameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		internal static readonly List<Action> messages = new List<Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Queue<Action> queued = new Queue<Action>();
		static readonly SortedDictionary<int, Finger> fingers = new SortedDictionary<int, Finger>();
		static readonly HashSet<string> nextKeys = new HashSet<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static GameObject mouseTarget;
		static int frameCount;

		class Finger { public Vector2 position, delta, lastMove; public TouchPhase phase; }

		// Every line the scripts log, in order; each also goes to output (standard output unless set).
		public static readonly List<string> log = new List<string>();
		public static Action<string> output = Console.WriteLine;
		public static bool quit { get; internal set; }
		// Raised by Reset, so that replacements of outside code drop their state with the scene.
		public static event Action onReset;

		// Any object of the scene by name, active or not.
		public static GameObject Find(string name) { return objects.FirstOrDefault(o => o.name == name); }

		// Empties the scene and every engine service, for a new scene.
		public static void Reset(int width = 1024, int height = 768, float dpi = 0f)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			foreach (GameObject o in objects.ToList()) MarkDestroyed(o);
			objects.Clear(); pendingDestroy.Clear(); invokes.Clear(); messages.Clear(); coroutines.Clear();
			queued.Clear(); fingers.Clear(); nextKeys.Clear(); log.Clear();
			Input.current = new Touch[0]; Input.pointer = Vector3.zero; Input.pointerMove = Vector2.zero; Input.keys.Clear();
			PlayerPrefs.values.Clear();
			GUI.skin = new GUISkin();
			Random.rng = new System.Random(1);
			Screen.width = width; Screen.height = height; Screen.dpi = dpi;
			Time.time = 0; Time.deltaTime = frameTime;
			frameCount = 0; mouseTarget = null; quit = false;
			Application.isPlaying = true;
			if (onReset != null) onReset();
		}

		// Input for the next frame: a finger goes down, moves or lifts at a screen point.
		public static void Touch(int finger, TouchPhase phase, float x, float y)
		{
			var p = new Vector2(x, y);
			Finger f;
			if (phase == TouchPhase.Began) { fingers[finger] = new Finger { position = p, phase = phase }; return; }
			if (!fingers.TryGetValue(finger, out f)) return;
			Vector2 d = p - f.position;
			// A lift where the finger last moved reports that movement, "since the last change".
			f.delta = phase == TouchPhase.Ended && d.x == 0 && d.y == 0 ? f.lastMove : d;
			f.position = p;
			f.phase = phase;
		}

		// A key ("space", "escape", "up", "down", "left", "right") pressed during the next frame.
		public static void Key(string name) { nextKeys.Add(name); }

		// Runs at the start of a later frame, one a frame.
		public static void Queue(Action action) { queued.Enqueue(action); }
		// Queued input or Android messages wait for a frame.
		public static bool Busy { get { return queued.Count > 0 || messages.Count > 0; } }

		// Frames until the time has moved on by the given seconds (at least one frame).
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - frameTime / 2;
			do Frame(); while (Time.time < end && !quit);
		}

		public static void Frame()
		{
			frameCount++;
			if (frameCount > 1) Time.time += frameTime;
			Time.deltaTime = frameTime;
			if (queued.Count > 0) queued.Dequeue()();
			Input.current = fingers.Select(kv => new Touch { position = kv.Value.position, deltaPosition = kv.Value.delta, deltaTime = frameTime, phase = kv.Value.phase }).ToArray();
			Vector3 before = Input.pointer;
			if (Input.current.Length > 0) Input.pointer = Input.current[0].position;
			Input.pointerMove = Input.current.Length > 0 && Input.current[0].phase != TouchPhase.Began ? (Vector2)(Input.pointer - before) : Vector2.zero;
			Input.keys.Clear();
			Input.keys.UnionWith(nextKeys);
			nextKeys.Clear();
			GUI.pointer = new Vector2(Input.pointer.x, Screen.height - Input.pointer.y);
			if (Input.GetMouseButtonDown(0)) GUI.pressStart = GUI.pointer;
			GUI.held = Input.GetMouseButton(0);
			GUI.released = Input.GetMouseButtonUp(0);

			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) {
					mb.started = true;
					Call(mb, "Start");
				}
			List<Action> delivered = messages.ToList();
			messages.Clear();
			foreach (Action a in delivered) a();
			MouseEvents();
			Send("Update");
			RunCoroutines(false);
			foreach (var due in invokes.Where(i => Time.time >= i.Key).ToList()) {
				invokes.Remove(due);
				due.Value();
			}
			Send("LateUpdate");
			Send("OnGUI");
			RunCoroutines(true);
			foreach (Object o in pendingDestroy.ToList()) Destroy(o);
			pendingDestroy.Clear();

			foreach (var kv in fingers.ToList()) {
				Finger f = kv.Value;
				if (f.phase == TouchPhase.Ended || f.phase == TouchPhase.Canceled) { fingers.Remove(kv.Key); continue; }
				f.lastMove = f.phase == TouchPhase.Moved ? f.delta : Vector2.zero;
				f.phase = TouchPhase.Stationary;
				f.delta = Vector2.zero;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) {
					if (message == "OnGUI") GUI.BeginFrame();
					Call(mb, message);
				}
		}

		// OnMouseDown to the scripts of the object under a new press, OnMouseDrag while it is held,
		// OnMouseUp on release.
		static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0)) {
				mouseTarget = Pick();
				SendMouse("OnMouseDown");
			} else if (Input.GetMouseButtonUp(0)) {
				SendMouse("OnMouseUp");
				mouseTarget = null;
			} else if (Input.GetMouseButton(0)) SendMouse("OnMouseDrag");
		}

		static void SendMouse(string message)
		{
			if (mouseTarget == null || !mouseTarget.activeInHierarchy) return;
			foreach (MonoBehaviour mb in mouseTarget.components.OfType<MonoBehaviour>().ToList()) Call(mb, message);
		}

		// The nearest collider under the pointer, seen from the main camera.
		static GameObject Pick()
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			var hits = Live<Collider>().Where(c => c.enabled).Select(c => new { c.gameObject, d = c.WorldBounds.Enter(ray) })
				.Concat(Live<Collider2D>().Where(c => c.enabled).Select(c => new { c.gameObject, d = c.WorldBounds.Enter(ray) }));
			var hit = hits.Where(h => h.d >= 0 && h.gameObject.layer != 2).OrderBy(h => h.d).FirstOrDefault();
			return hit == null ? null : hit.gameObject;
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.Where(c => !c.destroyed).OfType<T>());
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			return null;
		}

		// A method by name on the class or its base classes, whatever its access.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + parameters;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			return methods[key] = m;
		}

		// Calls a script's message; false when the script has no such method.
		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			if (mb.destroyed) return false;
			MethodInfo m = hasArg ? FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0) : FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			try {
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			}
			return true;
		}

		internal static void LogException(Exception e)
		{
			var frames = new System.Diagnostics.StackTrace(e).GetFrames() ?? new System.Diagnostics.StackFrame[0];
			MethodBase at = frames.Select(f => f.GetMethod()).FirstOrDefault(x => x != null && x.DeclaringType != null && x.DeclaringType.Assembly != typeof(Player).Assembly);
			Write("Error: " + e.GetType().Name + ": " + e.Message + (at == null ? "" : " (at " + at.DeclaringType.Name + "." + at.Name + ")"));
		}

		internal static void Write(string line)
		{
			log.Add(line);
			if (output != null) output(line);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = frameCount;
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				LogException(e);
				c.done = true;
				return;
			}
			c.waitingOn = c.routine.Current;
			if (c.waitingOn is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitingOn).seconds;
			else if (c.waitingOn is IEnumerator) c.waitingOn = StartCoroutine(c.owner, (IEnumerator)c.waitingOn);
		}

		// Coroutines stop with their object, as in Unity.
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				bool later = frameCount > c.steppedFrame;
				object w = c.waitingOn;
				bool ready = w is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && later && (w is WaitForSeconds ? Time.time >= c.resumeAt : !(w is Coroutine) || ((Coroutine)w).done);
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Destroy(Object o)
		{
			var go = o as GameObject;
			if (go == null) {
				o.destroyed = true;
				var c = o as Component;
				if (c != null) c.gameObject.components.Remove(c);
				return;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
		}

		// Object.Instantiate's copy of a component: engine components whole, scripts their public
		// fields of the kinds Unity serializes (nested [Serializable] classes copied deep).
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !engine && (!f.IsPublic || !Serialized(f.FieldType))) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map));
				}
			}
			if (dst is Renderer) ((Renderer)dst).OwnMaterials();
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (o != null) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			var a = v as Array;
			if (a != null) {
				var b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map), i);
				return b;
			}
			if (!Serialized(v.GetType()) || v.GetType().Assembly == typeof(object).Assembly) return v;
			object copy = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
