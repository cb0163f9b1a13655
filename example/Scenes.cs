// The scenes, built in code as Unity would load them: the objects, names, tags, parents,
// positions, colliders, renderers and inspector values the scripts look up. Art is a blank
// placeholder. The tests build their scenes here too.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static readonly string[] names = { "worm", "penguin", "robot", "menu", "rig", "hands", "timeline", "save1", "widgets", "fingerprint", "fingerprint2" };

	// Empties the player and builds the named scene (1024 x 768); the first frame is left to run.
	public static void Build(string name)
	{
		Player.Reset(1024, 768);
		switch (name) {
			case "worm": WormScene(); break;
			case "penguin": BipedScene(true); break;
			case "robot": BipedScene(false); break;
			case "menu": MenuScene(); break;
			case "rig": RigScene(false); break;
			case "hands": RigScene(true); break;
			case "timeline": TimelineScene(); break;
			case "save1": Save1Scene(); break;
			case "widgets": WidgetsScene(); break;
			case "fingerprint": Obj("FingerprintDemo").AddComponent<FingerprintDemo>(); break;
			case "fingerprint2": Obj("FingerprintDemo2").AddComponent<FingerprintDemo2>(); break;
			default: throw new ArgumentException("no scene " + name);
		}
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Material Mat(string name)
	{
		return new Material(Shader.Find("Diffuse")) { name = name };
	}

	public static Texture2D Blank(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	// A visible part: a renderer with its own material.
	public static GameObject Part(string name, GameObject parent, float x, float y, float z, float sx = 1, float sy = 1, float sz = 1, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, x, y, z, tag);
		go.transform.localScale = new Vector3(sx, sy, sz);
		go.AddComponent<Renderer>().material = Mat("dotted");
		return go;
	}

	// Something to press: a box collider of the given size.
	public static GameObject Handle(string name, GameObject parent, float x, float y, float z, float size = 0.5f, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, x, y, z, tag);
		go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return go;
	}

	// A handle's plane: tagged "plane", it glows (material), shows a halo (Halo, off until
	// pressed) and has dots (children with renderers) that hide while it is held.
	public static GameObject Plane(string name, GameObject parent, int dots = 2)
	{
		GameObject plane = Part(name, parent, 0, 0, 0.2f, 1, 1, 1, "plane");
		plane.AddComponent<Halo>().enabled = false;
		for (int i = 0; i < dots; i++) Part(name + "Dot" + i, plane, i == 0 ? -0.3f : 0.3f, 0, 0, 0.1f, 0.1f, 0.1f);
		return plane;
	}

	public static Camera MainCamera(bool orthographic)
	{
		GameObject go = Obj("MainCamera", null, 0, 0, -10, "MainCamera");
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = orthographic;
		return cam;
	}
}
