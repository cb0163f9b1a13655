// The posing screen with the worm, and the store window it shares with the menu.
using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;

public static partial class Scenes
{
	static void WormScene()
	{
		Camera cam = MainCamera(true);
		GameObject worm = Obj("Worm", null, 0, 0, 0, "Player");
		LookAtIK lookAt = worm.AddComponent<LookAtIK>();

		GameObject hip = Part("Hip_Joint", worm, -2, -1.5f, 0);
		GameObject hipHandle = Handle("HipHandle", hip, 0, -0.6f, -1, 0.6f);
		move_worm mw = hipHandle.AddComponent<move_worm>();
		mw.Plane = Plane("HipPlane", hipHandle);
		Obj("shadowPivot", hip);

		GameObject joint = hip;
		// Plane names are taken by index i - 1: Spine_Joint_1 gets SpinePlane12.
		string[] planes = { "SpinePlane12", "SpinePlane1", "SpinePlane" };
		for (int i = 1; i <= 3; i++) {
			// Each spine joint hangs from the one before, 1 unit up. The head goes on the third.
			joint = Part("Spine_Joint_" + i, joint, 0, 1, 0);
			GameObject h = Handle("Spine" + i + "Handle", Obj("Spine" + i + "_Ctrl", joint), 0.7f, 0, -0.3f);
			GameObject plane = Plane(planes[i - 1], h);
			if (i == 1) h.AddComponent<Rotate_Spine1>().Plane = plane;
			if (i == 2) h.AddComponent<Rotate_Spine2>().Plane = plane;
			if (i == 3) h.AddComponent<Rotate_Spine3>().Plane = plane;
		}
		GameObject head = Part("Head_Joint", joint, 0, 1, 0);
		GameObject headHandle = Handle("HeadHandle", head, 0.7f, 0.2f, -0.3f);
		headHandle.AddComponent<Rotate_Head>().Plane = Plane("HeadPlane", headHandle);
		GameObject jaw = Part("Jaw_Joint", head, 0.4f, -0.3f, 0);
		GameObject jawHandle = Handle("JawHandle", jaw, 0.4f, -0.1f, -0.3f, 0.4f);
		jawHandle.AddComponent<Rotate_Wjaw>().Plane = Plane("JawPlane", jawHandle);
		Obj("Eyes", head).AddComponent<blink>();

		GameObject spineIK = Handle("Spine_IK", worm, -0.4f, 0.5f, -1);
		spine sp = spineIK.AddComponent<spine>();
		sp.spine_IK = spineIK;
		sp.Plane = Plane("SpineIKPlane", spineIK);

		GameObject lookTarget = Obj("LookAt_IK", worm, 0, 3.8f, 2);
		lookAt.solver.IKPosition = new Vector3(0, 2.8f, 2);
		// The look handle has no parent, so it stays put when the worm moves. LookAt is given the
		// LookAt_IK object under the worm.
		GameObject lookHandle = Handle("LookHandle", null, 0, 3.8f, -1);
		lookHandle.AddComponent<SpriteRenderer>();
		lookHandle.AddComponent<LookAt>().lookAt_IK = lookTarget;

		// The shadow has no parent either. move_worm is given it.
		GameObject shadow = Part("Shadow", null, -2, -3.5f, 0, 2, 0.2f, 1);
		shadow.AddComponent<shadow>();
		mw.shadow = shadow;

		// The dial: its face, the dot that follows the finger and the inner dot that holds it.
		GameObject dial = Obj("ShuttleJog", null, 5, -3, 1);
		dial.transform.localScale = new Vector3(2, 2, 1);
		dial.AddComponent<SpriteRenderer>();
		dial.AddComponent<BoxCollider>();
		ShuttleJog jog = dial.AddComponent<ShuttleJog>();
		jog.dot = Part("dot", dial, 0, 0.4f, 0, 0.15f, 0.15f, 1);
		jog.innerDot = Part("innerDot", dial, 0, 0, 0, 0.3f, 0.3f, 1);
		jog.mat = Mat("dialGlow");

		GameObject reset = Part("Reset", null, -5.5f, 4, -2, 1.5f, 0.8f, 1);
		Handle("resetTick", reset, -0.2f, 0, -0.1f, 0.3f).AddComponent<tick>();
		Handle("cross", reset, 0.3f, 0, -0.1f, 0.3f).AddComponent<cross>();
		GameObject resetPose = Part("ResetPose", null, -5.5f, 3, -2, 1.5f, 0.8f, 1);
		Handle("poseTick", resetPose, 0, 0, -0.1f, 0.3f).AddComponent<tick>();
		Handle("tutorial", null, -5.5f, 1.8f, -2, 0.8f).AddComponent<cross>();
		// Made before Store, which looks colliderPlane up by name and builds its own only when
		// none is found.
		Part("colliderPlane", null, 0, 0, 5, 14, 10, 1);
		Handle("HideButton", null, -5.5f, -4, -2, 0.8f).AddComponent<hideSprites>();

		// false: the store window shows the penguin preview.
		Store(cam.gameObject, false);
		GameObject save = SaveTimeline();
		// Built last, once every Transform under the worm exists, since Preset records them all.
		PreLoad preLoad = Obj("PreLoad").AddComponent<PreLoad>();
		preLoad.t = save;
		preLoad.testArray = Preset(worm, head, jaw);
	}

	// The timeline of the posing screens: Save_Worm with its texts.
	static GameObject SaveTimeline()
	{
		GameObject save = Obj("Save_Worm", null, 0, 0, 0, "save");
		save.AddComponent<Save_Worm>().tf = Blank("warning");
		save.AddComponent<Resize>();
		Obj("slotNo", null, 0, 0, 0, "slotNo").AddComponent<GUIText>();
		Obj("maxSlot", null, 0, 0, 0, "maxSlot").AddComponent<GUIText>();
		return save;
	}

	// A preset of three frames: the jaw open, then the head turned, then at rest. Each frame holds
	// the worm's pose as Save_Worm lays it out: every Transform's local position and rotation, then
	// the look-at target.
	static SaveArray1[] Preset(GameObject worm, GameObject head, GameObject jaw)
	{
		// Slot 0 holds only the frame count. Frames go in slots 1 to 3; the rest of the 100 stay
		// null.
		var preset = new SaveArray1[100];
		preset[0] = new SaveArray1 { total = 3 };
		jaw.transform.localEulerAngles = new Vector3(20, 0, 0);
		// Pose copies the values at the time of the call, so turning the joints afterwards leaves
		// the earlier frame as it was.
		preset[1] = Pose(worm);
		head.transform.localEulerAngles = new Vector3(0, 30, 0);
		preset[2] = Pose(worm);
		// Frame 3 and the built scene both end at rest, with zero rotation on jaw and head.
		jaw.transform.localEulerAngles = head.transform.localEulerAngles = Vector3.zero;
		preset[3] = Pose(worm);
		return preset;
	}

	static SaveArray1 Pose(GameObject figure)
	{
		var positions = new List<Vector3>();
		var rotations = new List<Quaternion>();
		// The worm's own Transform comes first, then its children in hierarchy order. Positions
		// end with one more entry than rotations: the look-at point.
		foreach (Transform t in figure.GetComponentsInChildren<Transform>()) {
			positions.Add(t.localPosition);
			rotations.Add(t.localRotation);
		}
		positions.Add(figure.GetComponent<LookAtIK>().solver.IKPosition);
		return new SaveArray1 { savePositions = positions.ToArray(), saveRotations = rotations.ToArray() };
	}

	// The store window: the buy button (IAP_Penguin), the price, the close button (IAP_Window),
	// the preview figure that spins (iapRotate) and the parent gate (PG and PGCross). In the
	// posing screen the preview is a penguin, in the menu a robot.
	static void Store(GameObject camera, bool menu)
	{
		camera.AddComponent<IAP>().tf = Blank("warning");
		Camera iapCam = Obj("IAPCam", null, 0, 0, -10, "IAPCam").AddComponent<Camera>();
		iapCam.orthographic = true;
		Obj("IAP_Ids").AddComponent<IAP_Ids>();
		// Reuses the posing screen's colliderPlane when there is one; the menu gets a new one.
		GameObject colliderPlane = GameObject.Find("colliderPlane") ?? Part("colliderPlane", null, 0, 0, 5, 14, 10, 1);

		GameObject root = Obj("IAPWindow", null, 3.5f, 1.5f, -3);
		GameObject panel = Part("IAPPanel", root, 0, 0, 0, 4, 3, 1, "IAP");
		GameObject buttons = Obj("IAPButtons", root);
		GameObject buy = Obj("Buy", buttons, 0, -1.1f, -0.2f, "iapQ");
		buy.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.5f);
		buy.AddComponent<IAP_Penguin>().tf = Blank("warning");
		Obj("price", buttons, 0, -0.6f, -0.2f).AddComponent<TextMesh>();
		GameObject close = Obj("Close", root, 1.8f, 1.3f, -0.2f);
		close.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
		close.AddComponent<IAP_Window>().sppr = new Sprite { name = "background" };

		// The spin's box goes with the window; iapRotate.Start fits it over the panel in world
		// terms, so the object sits at the world origin.
		GameObject spin = Obj("IAPRotate", root, -3.5f, -1.5f, 3);
		spin.AddComponent<BoxCollider>();
		iapRotate rotate = spin.AddComponent<iapRotate>();
		if (menu) RobotPreview(root, rotate);
		else PenguinPreview(root);

		GameObject gate = Obj("PG", null, 0, 0, -5, "PG");
		// Four gate pages named 0 to 3, all hidden at the start.
		for (int i = 0; i < 4; i++) Part(i.ToString(), gate, 0, 0, 0, 2, 2, 1).SetActive(false);
		GameObject cross = Obj("PGCross", null, 6, 4, -5);
		cross.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		PGCross pgCross = cross.AddComponent<PGCross>();
		pgCross.colliderPlane = colliderPlane;
		pgCross.sppr = new Sprite { name = "background" };
	}

	// The penguin on sale: its parts turn and toggle by the …IAP rotators.
	static void PenguinPreview(GameObject root)
	{
		// No BipedIK here, and the hands hang from the hip rather than from a spine joint.
		GameObject clone = Obj("PenguinPreview", root, 0, 0.3f, -0.8f, "IAPClone");
		GameObject hip = Obj("Hip_Joint", clone);
		GameObject joint = hip;
		for (int i = 1; i <= 3; i++) {
			joint = Obj("PSpine_Joint_" + i, joint, 0, 0.3f, 0);
			GameObject h = Handle("PSpine" + i + "Handle", Obj("PSpine" + i + "_Ctrl", joint), 0.25f, 0, -0.1f, 0.2f);
			GameObject plane = Plane("PSpinePlane" + i, h);
			if (i == 1) h.AddComponent<Rotate_Spine1IAP>().Plane = plane;
			if (i == 2) h.AddComponent<Rotate_Spine2IAP>().Plane = plane;
			if (i == 3) h.AddComponent<Rotate_Spine3IAP>().Plane = plane;
		}
		GameObject head = Obj("PHead_Joint", joint, 0, 0.3f, 0);
		GameObject headHandle = Handle("PHeadHandle", head, 0, 0.15f, -0.1f, 0.2f);
		headHandle.AddComponent<Rotate_HeadIAP>().Plane = Plane("PHeadPlane", headHandle);
		GameObject jawHandle = Handle("PJawHandle", Obj("PJaw_Joint", head, 0.15f, 0, 0), 0.1f, 0, -0.1f, 0.15f);
		jawHandle.AddComponent<Rotate_PjawIAP>().Plane = Plane("PJawPlane", jawHandle);
		foreach (string side in new[] { "Left", "Right" }) {
			float x = side == "Left" ? -0.5f : 0.5f;
			GameObject hand = Obj(side + "_Hand_Joint_1", hip, x, 0.6f, 0);
			GameObject hh = Handle("P" + side + "HandHandle", Obj("P" + side + "Hand_Ctrl", hand), 0, -0.1f, -0.1f, 0.2f);
			// Plane names use the side's first letter, LHPlane or RHPlane, as in the full penguin.
			hh.AddComponent<Rotate_PhandsIAP>().Plane = Plane(side == "Left" ? "LHPlane" : "RHPlane", hh, 1);
			GameObject foot = Obj(side + "_Foot_Joint_1", hip, x * 0.6f, -0.5f, 0);
			GameObject fh = Handle("P" + side + "FootHandle", Obj("P" + side + "Foot_Ctrl", foot), 0, -0.1f, -0.1f, 0.2f);
			fh.AddComponent<Rotate_pFootIAP>().Plane = Plane(side == "Left" ? "LFPlane" : "RFPlane", fh, 1);
		}
	}
}
