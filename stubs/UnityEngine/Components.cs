// Stand-in for the Unity engine's built-in components and services: renderers, materials and
// textures (state only, nothing is drawn), colliders and Physics.Raycast, Camera, Resources,
// PlayerPrefs, Screen, Application, Debug, Time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		internal Material(Material source) { name = source.name; color = source.color; shader = source.shader; }
	}

	public class Texture : Object { }

	public enum TextureFormat { ARGB32 = 5, RGB24 = 3 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		// No pixels are kept: there is no frame buffer to read.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object { }
	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];

		public Material material
		{
			// Gives the stored material itself, where Unity's getter first makes a copy owned by
			// this renderer.
			get { return shared.Length > 0 ? shared[0] : null; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}
		// A copy of the array, as in Unity: edits count once assigned back.
		public Material[] materials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}
		// Instantiate gives the copy its own materials.
		internal void OwnMaterials() { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); }

		/// <summary>
		/// A unit box around the transform whatever is drawn; Unity gives the bounds of the
		/// rendered mesh.
		/// </summary>
		public Bounds bounds { get { return Bounds.Around(transform, Vector3.zero, Vector3.one); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	// Looked up by name ("Halo"), as scripts cannot name Unity's halo type.
	public class Halo : Behaviour { }

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds WorldBounds { get { return Bounds.Around(transform, center, size); } }
	}

	public class Collider2D : Behaviour
	{
		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	// A flat box in the object's XY plane.
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Bounds WorldBounds { get { return Bounds.Around(transform, Vector3.zero, new Vector3(size.x, size.y, 0)); } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, float maxDistance) { RaycastHit h; return Raycast(ray, out h, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
		}
		// Nearest enabled collider of an active object not on the Ignore Raycast layer.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Player.Live<Collider>()) {
				if (!c.enabled || c.gameObject.layer == 2) continue;
				float d = c.WorldBounds.Enter(ray);
				if (d >= 0 && d <= maxDistance && d < best) {
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		// A scene's inspector value: the 2D screens use an orthographic camera.
		public bool orthographic;
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return Player.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		// Half the view's width and height at distance z.
		Vector2 HalfView(float z)
		{
			float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView(c.z);
			return new Vector3((c.x / half.x + 1f) * Screen.width / 2f, (c.y / half.y + 1f) * Screen.height / 2f, c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView(position.z);
			var c = new Vector3((position.x * 2f / Screen.width - 1f) * half.x, (position.y * 2f / Screen.height - 1f) * half.y, position.z);
			return transform.position + transform.rotation * c;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
		}
	}

	public static class Resources
	{
		// A file under the output's Resources folder whose name, less its last extension, is path.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) {
				string rel = Path.GetRelativePath(dir, file).Replace('\\', '/');
				string ext = Path.GetExtension(rel);
				if (rel.Substring(0, rel.Length - ext.Length) != path) continue;
				string name = Path.GetFileName(path);
				if (ext == ".mat") return new Material((Shader)null) { name = name };
				if (ext == ".txt") return new TextAsset { name = name, text = File.ReadAllText(file) };
				return null;
			}
			return null;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, so values end with the process; Unity stores them between runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static float dpi { get; internal set; }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// Always Android here; Unity reports the platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get; internal set; }
		public static void Quit() { Player.quit = true; }
		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Write(Text(message)); }
		public static void LogWarning(object message) { Player.Write("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Player.Write("Error: " + Text(message)); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		static string Text(object message)
		{
			return message == null || message is Object && !(Object)message ? "Null" : message.ToString();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
