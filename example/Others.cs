// The GUI timeline with snapshots, the pose save and load and the widgets.
using RootMotion.FinalIK;
using UnityEngine;

public static partial class Scenes
{
	// A small rig: the figure "Basic_Rig_04" (BipedIK) with its joints under "Full_Body_Joint"
	// tagged "BodyPart", and the IK handles tagged "IK" that the GUI timeline stores.
	static BipedIK SmallRig(bool handles)
	{
		MainCamera(false);
		GameObject rig = Obj("Basic_Rig_04", null, 0, 0, 0, "Player");
		BipedIK ik = rig.AddComponent<BipedIK>();
		GameObject body = Obj("Full_Body_Joint", rig, 0, 1, 0, "BodyPart");
		GameObject head = Part("Head_Joint", body, 0, 1.5f, 0, 1, 1, 1, "BodyPart");
		Part("Lft_Hand_Joint", body, -1, 0.5f, 0, 1, 1, 1, "BodyPart");
		Part("Rght_Hand_Joint", body, 1, 0.5f, 0, 1, 1, 1, "BodyPart");
		// Without handles the rig has no IK targets and no GlobalVariables1: only the head shakes.
		if (!handles) {
			head.AddComponent<shakeHead>();
			return ik;
		}
		GameObject gv = Obj("GlobalVariables1");
		GlobalVariables1 flags = gv.AddComponent<GlobalVariables1>();
		// Only the left hand and foot get handles, and only their flags are set.
		flags.Lft_Hand = flags.Lft_Foot = true;
		GameObject lh = Handle("Lft_Hand_IK", rig, -1.5f, 1.5f, -1, 0.5f, "IK");
		lh.AddComponent<Lft_Hand>().bik = ik;
		GameObject lf = Handle("Lft_Foot_IK", rig, -0.5f, -1, -1, 0.5f, "IK");
		lf.AddComponent<Lft_Foot>().bipedIK = ik;
		// The solvers start at the handles' positions as placed above.
		ik.solvers.leftHand.IKPosition = lh.transform.position;
		ik.solvers.leftFoot.IKPosition = lf.transform.position;
		return ik;
	}

	static void TimelineScene()
	{
		BipedIK ik = SmallRig(true);
		Obj("slotNo").AddComponent<GUIText>();
		Obj("maxSlot").AddComponent<GUIText>();
		Save save = Obj("Save").AddComponent<Save>();
		save.bipedIK = ik;
		save.skin = new GUISkin();
		save.optionsSkin = new GUISkin();
		save.rowSelectedStyle = new GUIStyle();
		save.temp = Blank("empty");
		save.numRows = 20;
		save.rowSize = new Vector2(140, 70);
		save.windowMargin = new Vector2(10, 10);
		save.listMargin = new Vector2(10, 10);
	}

	static void Save1Scene()
	{
		SmallRig(false);
		Obj("Save1").AddComponent<Save1>();
	}

	static void WidgetsScene()
	{
		GUITouchScroll scroll = Obj("GUITouchScroll").AddComponent<GUITouchScroll>();
		scroll.temp = Blank("row");
		scroll.optionsSkin = new GUISkin();
		scroll.rowSelectedStyle = new GUIStyle();
		scroll.numRows = 10;
		scroll.rowSize = new Vector2(100, 60);
		scroll.windowMargin = new Vector2(10, 10);
		scroll.listMargin = new Vector2(10, 10);
		Obj("Timeline").AddComponent<Timeline>().temp = Blank("snapshot");
		Obj("SeeTutorial").AddComponent<SeeTutorial>();
		Obj("splash").AddComponent<splash>().animate = Blank("splash");
		Obj("Test").AddComponent<Test>();
		Obj("TestTransformSpeed").AddComponent<TestTransformSpeed>();
	}
}
