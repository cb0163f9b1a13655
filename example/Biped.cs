// The posing screens with a biped (penguin or robot), and the menu with the robot on sale.
using RootMotion.FinalIK;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the penguin or the robot on one layout. They differ in the jaw rig, in the extra
	/// _Ctrl object between a penguin hand or foot joint and its handle, and in the rotator types.
	/// </summary>
	static void BipedScene(bool penguin)
	{
		MainCamera(true);
		GameObject figure = Obj(penguin ? "Penguin" : "Robot", null, 0, 0, 0, "Player");
		BipedIK ik = figure.AddComponent<BipedIK>();
		GameObject hip = Part("Hip_Joint", figure, 0, -1, 0);
		Pelvis(ik, hip);
		GameObject body = Part("Spine_Joint", hip, 0, 1, 0, 1, 1, 1, "spine3");
		GameObject head = Part("Head_Joint", body, 0, 1.5f, 0);
		GameObject headHandle = Handle("HeadHandle", head, 0.6f, 0.3f, -0.3f);
		headHandle.AddComponent<Rotate_Head>().Plane = Plane("HeadPlane", headHandle);
		if (penguin) {
			GameObject jawHandle = Handle("JawHandle", Part("Jaw_Joint", head, 0.3f, -0.3f, 0), 0.3f, -0.1f, -0.3f, 0.4f);
			jawHandle.AddComponent<Rotate_Pjaw>().Plane = Plane("JawPlane", jawHandle, 1);
		} else {
			// Only the robot has a neck joint. Its jaw hangs from the neck, while the penguin's
			// jaw hangs straight from the head.
			GameObject neck = Part("Neck_Joint", head, 0, 0.1f, 0);
			GameObject jawHandle = Handle("JawHandle", Part("Jaw_Joint", neck, 0.3f, -0.4f, 0), 0.3f, -0.1f, -0.3f, 0.4f);
			jawHandle.AddComponent<Move_Rjaw>().Plane = Plane("JawPlane", jawHandle);
		}
		foreach (string side in new[] { "Left", "Right" }) {
			// The left side mirrors to negative x. s is the side's first letter, L or R, used in
			// handle and plane names.
			float x = side == "Left" ? -1 : 1;
			string s = side.Substring(0, 1);
			if (penguin) {
				GameObject hh = Handle(s + "HandHandle", Obj(s + "Hand_Ctrl", Part(side + "_Hand_Joint_1", body, x, 0.5f, 0)), 0, -0.4f, -0.3f);
				hh.AddComponent<Rotate_Phands>().Plane = Plane(s + "HPlane", hh, 1);
				// Feet stand at half the hands' spread: x of 0.5 against 1.
				GameObject fh = Handle(s + "FootHandle", Obj(s + "Foot_Ctrl", Part(side + "_Foot_Joint_1", hip, x * 0.5f, -1, 0)), 0, -0.3f, -0.3f);
				fh.AddComponent<Rotate_pFoot>().Plane = Plane(s + "FPlane", fh, 1);
			} else {
				GameObject hh = Handle(s + "HandHandle", Part(side + "_Hand_Joint", body, x, 0.5f, 0), 0, -0.4f, -0.3f);
				hh.AddComponent<Rotate_rHands>().Plane = Plane(s + "Pplane", hh, 1);
				GameObject fh = Handle(s + "FootHandle", Part(side + "_Foot_Joint", hip, x * 0.5f, -1, 0), 0, -0.3f, -0.3f);
				fh.AddComponent<Rotate_rFoot>().Plane = Plane(s + "FPlane", fh, 1);
			}
		}

		// The IK handles: limbs, hip and neck, and GOD that turns the whole body about the hip.
		GameObject lf = IKHandle<Move>("Lft_Foot_IK", figure, -1.2f, -2.8f);
		GameObject rf = IKHandle<Move>("Rght_Foot_IK", figure, 1.2f, -2.8f);
		GameObject lh = IKHandle<Move>("Lft_Hand_IK", figure, -2, 0.5f);
		GameObject rh = IKHandle<Move>("Rght_Hand_IK", figure, 2, 0.5f);
		GameObject hk = IKHandle<Move>("Hip_IK", figure, 0, -1);
		GameObject nk = IKHandle<Move>("Neck_IK", figure, -0.7f, 1.2f);
		// The solvers start at the handles' positions as they are here, so the handles must be
		// placed before this call.
		Targets(ik, lf, rf, lh, rh, nk);
		// GOD has no parent, so it does not move with the figure. Its collider sits on a child,
		// and Move is given GOD itself as go.
		GameObject god = Obj("GOD", null, 0, -3.5f, 0);
		GameObject godCollider = Obj("GOD_Collider", god);
		godCollider.AddComponent<BoxCollider>().size = new Vector3(3, 0.4f, 0.5f);
		Move m = godCollider.AddComponent<Move>();
		m.go = god;
		// One plane serves as both the drag plane and the halo.
		m.cplane = m.halo = Plane("GODPlane", god);
		// Only the Move on GOD holds all six IK handles. A handle's own Move gets just go, cplane
		// and halo.
		m.lfik = lf; m.rfik = rf; m.lhik = lh; m.rhik = rh; m.hik = hk; m.spik = nk;
		Part("Shadow", null, 0, -3.3f, 1, 2, 0.6f, 1);
		SaveTimeline();
	}

	// The pelvis follows its position and rotation constraints.
	static void Pelvis(BipedIK ik, GameObject hip)
	{
		// Both constraints follow the hip transform at full weight, starting from the hip's
		// position and rotation at the time of the call.
		Constraints pelvis = ik.solvers.pelvis;
		pelvis.positionConstraint.transform = pelvis.rotationConstraint.transform = hip.transform;
		pelvis.positionConstraint.weight = pelvis.rotationConstraint.weight = 1;
		pelvis.positionConstraint.position = hip.transform.position;
		pelvis.rotationConstraint.rotation = hip.transform.rotation;
	}

	static void Targets(BipedIK ik, GameObject lf, GameObject rf, GameObject lh, GameObject rh, GameObject neck)
	{
		ik.solvers.leftFoot.IKPosition = lf.transform.position;
		ik.solvers.rightFoot.IKPosition = rf.transform.position;
		ik.solvers.leftHand.IKPosition = lh.transform.position;
		ik.solvers.rightHand.IKPosition = rh.transform.position;
		ik.solvers.spine.IKPosition = neck.transform.position;
	}

	// An IK handle dragged by Move (or Move1): the handle is its own target, and its plane glows.
	static GameObject IKHandle<T>(string name, GameObject figure, float x, float y, float z = -1, float size = 0.5f) where T : Component
	{
		GameObject h = Handle(name, figure, x, y, z, size, "IK");
		Component c = h.AddComponent<T>();
		GameObject plane = Plane(name + "Plane", h, 1);
		// A T other than Move or Move1 is added but left unwired. Only Move1 gets the glow
		// material.
		var move = c as Move;
		if (move != null) { move.go = h; move.cplane = move.halo = plane; }
		var move1 = c as Move1;
		if (move1 != null) { move1.go = h; move1.cplane = move1.halo = plane; move1.glow = Mat("glow"); }
		return h;
	}

	static void MenuScene()
	{
		Camera cam = MainCamera(true);
		Menu menu = cam.gameObject.AddComponent<Menu>();
		// These sprites carry only a name.
		menu.sppr1 = new Sprite { name = "menuBackground" };
		menu.penSwitchNew = Blank("penSwitchNew"); menu.penSwitchPre = Blank("penSwitchPre");
		menu.roboSwitchNew = Blank("roboSwitchNew"); menu.roboSwitchPre = Blank("roboSwitchPre");
		Obj("decider", null, 0, 0, 0, "decider");
		Obj("BG", null, 0, 0, 6, "BG").AddComponent<SpriteRenderer>().sprite = new Sprite { name = "storeBackground" };
		// true: the store window shows the robot preview.
		Store(cam.gameObject, true);
	}

	// The robot on sale: its handles move inside the panel (Move1), its parts turn and toggle by
	// the …IAP rotators, and the spheres at its hands and feet mark how far it reaches.
	static void RobotPreview(GameObject root, iapRotate rotate)
	{
		// Unlike the penguin preview, the robot gets a BipedIK of its own, pinned at its hip like
		// the full figure.
		GameObject clone = Obj("RoboPreview", root, 0, 0.3f, -0.8f, "IAPClone");
		BipedIK ik = clone.AddComponent<BipedIK>();
		GameObject hip = Obj("Hip_Joint", clone);
		Pelvis(ik, hip);
		GameObject body = Obj("RSpine_Joint", hip, 0, 0.4f, 0);
		GameObject neck = Obj("RNeck_Joint", Obj("RHead_Joint", body, 0, 0.4f, 0), 0, 0.05f, 0);
		GameObject jawHandle = Handle("RJawHandle", Obj("RJaw_Joint", neck, 0.1f, -0.1f, 0), 0.05f, 0, -0.1f, 0.15f);
		jawHandle.AddComponent<Move_RjawIAP>().Plane = Plane("JawPlane", jawHandle);
		foreach (string side in new[] { "Left", "Right" }) {
			float x = side == "Left" ? -0.9f : 0.9f;
			string s = side.Substring(0, 1);
			GameObject hand = Obj(side + "_Hand_Joint", body, x, 0.2f, -1.5f);
			Obj("sphere", hand, 0, 0, 0, "sphere");
			GameObject hh = Handle("R" + s + "HandHandle", hand, 0, -0.15f, -0.1f, 0.2f);
			hh.AddComponent<Rotate_rHandsIAP>().Plane = Plane(s + "Pplane", hh, 1);
			GameObject foot = Obj(side + "_Foot_Joint", hip, x * 0.3f, -0.4f, 0);
			Obj("sphere", foot, 0, 0, 0, "sphere");
			GameObject fh = Handle("R" + s + "FootHandle", foot, 0, -0.1f, -0.1f, 0.2f);
			fh.AddComponent<Rotate_rFootIAP>().Plane = Plane(s + "FPlane", fh, 1);
		}
		GameObject lf = IKHandle<Move1>("Lft_Foot_IK", clone, -0.4f, -0.6f, -0.1f, 0.2f);
		GameObject rf = IKHandle<Move1>("Rght_Foot_IK", clone, 0.4f, -0.6f, -0.1f, 0.2f);
		GameObject lh = IKHandle<Move1>("Lft_Hand_IK", clone, -0.7f, 0.4f, -0.1f, 0.2f);
		GameObject rh = IKHandle<Move1>("Rght_Hand_IK", clone, 0.7f, 0.4f, -0.1f, 0.2f);
		GameObject hk = IKHandle<Move1>("Hip_IK", clone, 0, 0, -0.15f, 0.2f);
		GameObject nk = IKHandle<Move1>("Neck_IK", clone, 0, 0.7f, -0.1f, 0.2f);
		Targets(ik, lf, rf, lh, rh, nk);
		// This runs after the six IKHandle calls so that the search under the clone finds their
		// Move1 components. Each one gets the solver and the hip.
		foreach (Move1 m in clone.GetComponentsInChildren<Move1>()) {
			m.bipedIK = ik; m.realHip = hip;
		}
		// iapRotate gets the preview's hip as its object and the six IK handles.
		rotate.go = hip;
		rotate.lfik = lf; rotate.rfik = rf; rotate.lhik = lh; rotate.rhik = rh; rotate.hik = hk; rotate.spik = nk;
	}
}
