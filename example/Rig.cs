// The prototype rig: the figure "Basic_Rig_04" with its joints and IK
// handles, the old timeline SaveOld1 with its preset (test) and Reset, the parts dragged while
// their flags are set, the keyboard and ray tests, and the cameras and followers. The hands scene
// is the rig with the two hand tests, which put the left hand at every touch.
using RootMotion.FinalIK;
using UnityEngine;

public static partial class Scenes
{
	static void RigScene(bool hands)
	{
		Camera cam = MainCamera(false);
		// The figure stands 8.3 in front of the camera, the depth the drag scripts put the touch
		// at. Its own box is the chest, the one collider tagged "Player" (collision).
		GameObject rig = Obj("Basic_Rig_04", null, 0, 0, -1.7f, "Player");
		BoxCollider chest = rig.AddComponent<BoxCollider>();
		chest.center = new Vector3(0, 0.5f, 0);
		chest.size = new Vector3(0.6f, 0.6f, 0.2f);
		BipedIK ik = rig.AddComponent<BipedIK>();
		FullBodyBipedIK fullBody = rig.AddComponent<FullBodyBipedIK>();

		// The joints under Full_Body_Joint, tagged "BodyPart": the pelvis held by BipedIK's
		// constraints, the spine (bow), the neck (Head turns it by its handle), the head
		// (shakeHead, and Rotate's handle), the legs and GOD below the hip (FollowGod).
		GameObject body = Obj("Full_Body_Joint", rig, 0, 0, 0, "BodyPart");
		GameObject hip = Part("Hip_Joint", body, 0, -0.5f, 0, 1, 1, 1, "BodyPart");
		Pelvis(ik, hip);
		GameObject spine = Part("Spine_Joint1", hip, 0, 0.5f, 0, 1, 1, 1, "BodyPart");
		spine.AddComponent<bow>();
		GameObject neck = Part("Neck_Joint", spine, 0, 1.2f, 0, 1, 1, 1, "BodyPart");
		Handle("NeckHandle", neck, 0, 0, 0).AddComponent<Head>();
		GameObject head = Part("Head_Joint", neck, 0, 0.6f, 0, 1, 1, 1, "BodyPart");
		head.AddComponent<shakeHead>();
		Handle("HeadHandle", head, 0.6f, 0.2f, 0).AddComponent<Rotate>();
		Part("Lft_Leg_Joint", hip, -0.4f, -0.5f, 0, 1, 1, 1, "BodyPart");
		Part("Rght_Leg_Joint", hip, 0.4f, -0.5f, 0, 1, 1, 1, "BodyPart");
		GameObject god = Obj("GOD", hip, 0, -3, 0);

		// The arms: LeftArm (collision2's name; leftArmFlap) and the right arm (rightArmFlap,
		// Right_hand_Rotate) with the dial that keeps its pose and the forearm lftArmtest moves.
		GameObject leftArm = Part("LeftArm", spine, -0.9f, 0.9f, 0, 1, 1, 1, "BodyPart");
		leftArm.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		leftArm.AddComponent<leftArmFlap>();
		GameObject rightArm = Part("Rght_Hand_Joint", spine, 0.9f, 0.9f, 0, 1, 1, 1, "BodyPart");
		rightArm.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		rightArm.AddComponent<rightArmFlap>();
		rightArm.AddComponent<Right_hand_Rotate>().go = rightArm;
		Obj("Rght_ForeArm_Joint", rightArm, 0.5f, 0, 0);
		Part("Dial", rightArm, 0.4f, -0.4f, 0, 0.2f, 0.2f, 0.2f).AddComponent<arrestRotationOfDial>();

		// The IK handles, tagged "IK" in SaveOld1's order, each dragged by its script while its
		// flag is set; and the knee target (Lft_Knee), not stored.
		GameObject lf = RigHandle("Lft_Foot_IK", rig, -1, -2.5f, "IK");
		lf.AddComponent<Lft_Foot>().bipedIK = ik;
		GameObject lh = RigHandle("Lft_Hand_IK", rig, -2, 1, "IK");
		lh.AddComponent<Lft_Hand>().bik = ik;
		GameObject rf = RigHandle("Rght_Foot_IK", rig, 1, -2.5f, "IK");
		rf.AddComponent<Rght_Foot>().bik = ik;
		GameObject rh = RigHandle("Rght_Hand_IK", rig, 2, 1, "IK");
		Rght_Hand rightHand = rh.AddComponent<Rght_Hand>();
		rightHand.bik = ik;
		GameObject hk = RigHandle("Hip_IK", rig, 0, -0.5f, "IK");
		hk.AddComponent<Hip>().bipedIK = ik;
		GameObject nk = RigHandle("Neck_IK", rig, 0, 2.8f, "IK");
		nk.AddComponent<Neck>().bipedIK = ik;
		RigHandle("Lft_Knee_IK", rig, -1.2f, -1.4f, "Untagged").AddComponent<Lft_Knee>();
		Targets(ik, lf, rf, lh, rh, nk);
		fullBody.solver.leftHandEffector.position = lh.transform.position;

		// The flags, all set so that the first drag of each part works; the left arm's flag
		// (collision2 on the camera) lets leftarmtouch drag Target; in the hands scene, the hand
		// tests.
		GlobalVariables1 flags = Obj("GlobalVariables1").AddComponent<GlobalVariables1>();
		flags.Lft_Hand = flags.Lft_Foot = flags.Rght_Hand = flags.Rght_Foot = true;
		flags.Head = flags.Neck = flags.Hip = flags.Lft_Knee = true;
		Obj("GlobalVariables").AddComponent<GlobalVariables>();
		cam.gameObject.AddComponent<collision2>();
		Handle("Target", null, -3.5f, 2.5f, -2).AddComponent<leftarmtouch>();
		if (hands) {
			Obj("lftArmtest").AddComponent<lftArmtest>().ik = fullBody;
			LftArmBipedIKTest handTest = Obj("LftArmBipedIKTest").AddComponent<LftArmBipedIKTest>();
			handTest.ik = fullBody;
			handTest.bik = ik;
		}

		// The old timeline with its texts, its preset (test) and Reset; and the posing screen's
		// timeline, off, that only takes Rotate's saveFlag.
		Obj("slotNo").AddComponent<GUIText>();
		Obj("maxSlot").AddComponent<GUIText>();
		GameObject save = Obj("Save");
		SaveOld1 so = save.AddComponent<SaveOld1>();
		so.bipedIK = ik;
		test preset = save.AddComponent<test>();
		preset.t = save;
		preset.testArray = RigPreset(lf, lh, rf, rh, hk, nk);
		Reset reset = save.AddComponent<Reset>();
		reset.dude = rig;
		reset.bipedIK = ik;
		rightHand.so = so;
		Obj("Save_Worm", null, 0, 0, 0, "save").AddComponent<Save_Worm>().enabled = false;

		// The ray tests: Collision turns the ground plane and the hip handle's yaw on a press on
		// empty space (the pelvis constraint holds Hip_Joint's own rotation), collision sorts
		// taps by tag, and collision1's leftward ray meets the right foot.
		GameObject plane = Part("Plane", null, 0, -3.3f, -1.2f, 4, 0.2f, 1);
		Collision turn = plane.AddComponent<Collision>();
		turn.Plane = plane;
		turn.hip = hk;
		turn.so = so;
		Obj("Selection").AddComponent<collision>();
		Obj("Capsule", null, 3.5f, -2.5f, -1.7f).AddComponent<collision1>();

		// The cameras and followers: a second camera orbiting the figure, the box whose drag
		// orbits the main camera, and the follower that faces GOD.
		GameObject second = Obj("Camera2", null, 0, 2, -8);
		second.AddComponent<Camera>();
		second.AddComponent<rotateCamera>().target = rig.transform;
		rotateCamera1 orbit = Handle("Orbit", null, 4.5f, 3, -1.7f).AddComponent<rotateCamera1>();
		orbit.target = rig;
		orbit.mc = cam.gameObject;
		orbit.lhik = lh;
		orbit.bipedIK = ik;
		Part("Follower", null, -4, -3, -1.7f, 0.3f, 0.3f, 0.3f).AddComponent<FollowGod>().god = god.transform;
	}

	// A direct child of the figure: it has a renderer (SaveOld1 fades its ghost copies') and a
	// box to press.
	static GameObject RigHandle(string name, GameObject rig, float x, float y, string tag)
	{
		GameObject h = Part(name, rig, x, y, 0, 1, 1, 1, tag);
		h.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		return h;
	}

	// test's preset: entry 0 holds the frame count, entries 1-3 the IK handles' world positions
	// in SaveOld1's order: at rest, the hands up, crouched. The rest are blank frames, as SaveOld1
	// fills its own array, so that Next can append after the preset.
	static SaveArray1[] RigPreset(params GameObject[] handles)
	{
		var preset = new SaveArray1[100];
		for (int i = 0; i < preset.Length; i++) preset[i] = new SaveArray1();
		preset[0].total = 3;
		for (int i = 0; i < handles.Length; i++) {
			Vector3 p = handles[i].transform.position;
			string name = handles[i].name;
			preset[1].savePositions[i] = p;
			preset[2].savePositions[i] = name.Contains("Hand") ? p + Vector3.up : p;
			preset[3].savePositions[i] = name.Contains("Foot") ? p : p + new Vector3(0, -0.5f, 0);
			for (int f = 1; f <= 3; f++) preset[f].saveRotations[i] = Quaternion.identity;
		}
		return preset;
	}
}
