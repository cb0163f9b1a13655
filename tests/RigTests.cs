// The prototype rig: its old timeline, the flag-driven drags, the keyboard and ray tests, and the
// cameras and followers.
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class RigTests
{
	static SaveOld1 Timeline { get { return Play.Get<SaveOld1>("Save"); } }

	[Fact]
	public void OldTimelineStoresStepsPlaysLoadsAndResets()
	{
		Play.Scene("rig");
		Transform foot = Play.Find("Rght_Foot_IK").transform;
		Vector3 start = foot.position;
		Play.Input("tap 1000 384");
		Assert.Equal(2, Timeline.saveNo);
		Assert.Equal("Total Frames:2", Play.Get<GUIText>("maxSlot").text);
		GameObject ghost = Play.Find("Shadow2");
		// The stored frame's ghost sits on layer 2 throughout, with child 1 at 0.2 alpha while the
		// live target stays opaque.
		Assert.All(ghost.GetComponentsInChildren<Transform>(), t => Assert.Equal(2, t.gameObject.layer));
		Assert.Equal(0.2f, ghost.transform.GetChild(1).renderer.material.color.a, 3);
		Assert.Equal(1, Play.Find("Rght_Foot_IK").renderer.material.color.a, 3);

		Play.Input("down @Rght_Foot_IK", "move 600 150", "up", "down @Lft_Hand_IK", "move 300 600", "up");
		Vector3 moved = foot.position, hand = Play.Find("Lft_Hand_IK").transform.position;
		Play.Input("tap 1000 384");
		Assert.NotEqual(start, moved);
		Assert.Equal(3, Timeline.saveNo);
		// A tap at (80, 384) steps back to frame 2 and puts both the foot and its IK position back
		// at the start pose.
		Play.Input("tap 80 384");
		Assert.Equal(2, Timeline.currentSlot);
		Assert.Equal(start, foot.position);
		Assert.Equal(start, Play.Get<BipedIK>("Basic_Rig_04").solvers.rightFoot.IKPosition);
		Play.Input("tap 80 384");
		Assert.Equal(start, foot.position);
		// Next from an earlier frame reaches the last frame without adding one.
		Play.Input("tap 1000 384", "tap 1000 384");
		Assert.Equal(3, Timeline.saveNo);
		Assert.Equal(moved, foot.position);
		// Play from the last frame stays there with the moved pose.
		Play.Input("tap 940 30", "wait 0.3");
		Assert.Equal(3, Timeline.currentSlot);
		Assert.Equal(moved, foot.position);
		Assert.Equal(hand, Play.Find("Lft_Hand_IK").transform.position);

		Play.Input("call Save test load");
		Assert.Equal(3, Timeline.saveNo);
		Assert.Equal(1, Timeline.currentSlot);
		Play.Input("tap 1000 384");
		Assert.Equal(new Vector3(2, 2, -1.7f), Play.Find("Rght_Hand_IK").transform.position);

		// The reset at (80, 150) leaves a single frame with the start pose and the right hand at
		// (2, 1, -1.7).
		Play.Input("tap 80 150", "wait 0.02");
		Assert.Equal(1, Timeline.saveNo);
		Assert.Equal(1, Timeline.currentSlot);
		Assert.Equal(start, foot.position);
		Assert.Equal(new Vector3(2, 1, -1.7f), Play.Find("Rght_Hand_IK").transform.position);
	}

	[Fact]
	public void PartsFollowADragWhileTheirFlagIsSet()
	{
		Play.Scene("rig");
		GlobalVariables1 flags = Play.Get<GlobalVariables1>("GlobalVariables1");
		BipedIK ik = Play.Get<BipedIK>("Basic_Rig_04");
		Transform foot = Play.Find("Lft_Foot_IK").transform;
		Play.Input("down @Lft_Foot_IK", "move 400 150");
		// ScreenToWorldPoint reads z as distance from the camera, so the foot is expected 8.3
		// units in front of it, under the finger.
		Play.Near(Camera.main.ScreenToWorldPoint(new Vector3(400, 150, 8.3f)), foot.position);
		Assert.Equal(foot.position, ik.solvers.leftFoot.IKPosition);
		Play.Input("up");
		Assert.False(flags.Lft_Foot);
		Vector3 kept = foot.position;
		// A second drag of the same foot after release leaves it where it was.
		Play.Input("down @Lft_Foot_IK", "move 450 250", "up");
		Assert.Equal(kept, foot.position);

		foreach (string part in new[] { "Hip_IK", "Neck_IK", "Rght_Hand_IK", "Lft_Knee_IK" }) {
			Vector3 before = Play.Find(part).transform.position, p = Host.Point(new[] { "@" + part }, 0);
			Play.Input("down @" + part, "move " + (p.x + 40) + " " + (p.y + 30), "up");
			Assert.NotEqual(before, Play.Find(part).transform.position);
		}
		Assert.False(flags.Hip || flags.Neck || flags.Rght_Hand || flags.Lft_Knee);
		Assert.Equal(Play.Find("Hip_IK").transform.position, ik.solvers.pelvis.positionConstraint.position);
		Assert.Equal(Play.Find("Neck_IK").transform.position, ik.solvers.spine.IKPosition);
		Assert.Equal(Play.Find("Rght_Hand_IK").transform.position, ik.solvers.rightHand.IKPosition);

		Quaternion arm = Play.Find("Rght_Hand_Joint").transform.rotation, head = Play.Find("Head_Joint").transform.rotation;
		Play.Input("down @Rght_Hand_Joint", "move 620 500", "up", "down @HeadHandle", "move 600 600", "up");
		Assert.NotEqual(arm, Play.Find("Rght_Hand_Joint").transform.rotation);
		Assert.NotEqual(head, Play.Find("Head_Joint").transform.rotation);
		Assert.True(Play.Get<Save_Worm>("Save_Worm").saveFlag);

		Quaternion neck = Play.Find("Neck_Joint").transform.rotation;
		Play.Input("down @NeckHandle", "move 560 500", "up");
		Assert.NotEqual(neck, Play.Find("Neck_Joint").transform.rotation);
		Assert.False(flags.Head);

		Transform target = Play.Find("Target").transform;
		Vector3 rest = target.position;
		Play.Input("down @Target", "move 100 650", "up");
		// Target ignores drags until LeftArm is tapped; after that it moves with z held at -2, and
		// release clears the flag.
		Assert.Equal(rest, target.position);
		Play.Input("tap @LeftArm");
		Assert.True(Play.Get<GlobalVariables>("GlobalVariables").leftArm);
		Play.Input("down @Target", "move 100 650");
		Assert.Equal(-2, target.position.z, 3);
		Assert.NotEqual(rest.x, target.position.x, 2);
		Play.Input("up");
		Assert.False(Play.Get<GlobalVariables>("GlobalVariables").leftArm);

		// The hand tests put the left hand's target at every touch.
		Play.Scene("hands");
		Assert.False(Play.Logged("Exception"));
		ik = Play.Get<BipedIK>("Basic_Rig_04");
		Play.Input("down 450 250", "up");
		Play.Near(Camera.main.ScreenToWorldPoint(new Vector3(450, 250, 8.3f)), Play.Find("Lft_Hand_IK").transform.position);
		Assert.Equal(Play.Find("Lft_Hand_IK").transform.position, ik.solvers.leftHand.IKPosition);
		Assert.Equal(ik.solvers.leftHand.IKPosition, Play.Get<FullBodyBipedIK>("Basic_Rig_04").solver.leftHandEffector.position);
	}

	[Fact]
	public void KeysTurnPartsAndRaysSortPresses()
	{
		Play.Scene("rig");
		Transform plane = Play.Find("Plane").transform, hip = Play.Find("Hip_IK").transform;
		Play.Input("down 800 250");
		Assert.Equal("glow", plane.renderer.material.name);
		Play.Input("move 780 250", "move 760 250");
		Assert.Equal(plane.eulerAngles.y, hip.eulerAngles.y, 3);
		Assert.NotEqual(0, hip.eulerAngles.y, 1);
		Play.Input("up");
		Assert.Equal("dotted", plane.renderer.material.name);

		Play.Input("tap @Basic_Rig_04");
		// A hit on the rig and a hit on Target set different selection numbers.
		Assert.Equal(4, Play.Get<collision>("Selection").number);
		Assert.True(Play.Logged("Hit something"));
		Play.Input("tap @Target");
		Assert.Equal(0, Play.Get<collision>("Selection").number);
		Assert.True(Play.Logged("Rght_Foot_IK"));

		Play.Input("key up", "key left", "key right", "key down");
		Assert.Equal(20, Play.Find("Head_Joint").transform.localEulerAngles.y, 3);
		Assert.Equal(20, Play.Find("LeftArm").transform.localEulerAngles.z, 3);
		// One press of each key: 340 is -20 wrapped into 0 to 360, and the spine ends half a turn
		// from rest.
		Assert.Equal(340, Play.Find("Rght_Hand_Joint").transform.localEulerAngles.z, 3);
		Assert.Equal(180, Angle(Play.Find("Spine_Joint1").transform.localRotation), 2);
	}

	/// <summary>
	/// ToAngleAxis gives the angle in degrees, so 0 means no turn.
	/// </summary>
	static float Angle(Quaternion q)
	{
		float angle;
		Vector3 axis;
		q.ToAngleAxis(out angle, out axis);
		return angle;
	}

	[Fact]
	public void CamerasOrbitAndFollowersHoldTheirPose()
	{
		Play.Scene("rig");
		Transform second = Play.Find("Camera2").transform, rig = Play.Find("Basic_Rig_04").transform;
		Vector3 before = second.position;
		Play.Input("wait 1");
		Assert.NotEqual(before, second.position);
		// A dot above 0.99 keeps the camera's forward within about 8 degrees of the line to the
		// rig.
		Assert.True(Vector3.Dot(second.rotation * Vector3.forward, (rig.position - second.position).normalized) > 0.99f);

		Transform main = Camera.main.transform, orbit = Play.Find("Orbit").transform;
		float distance = (main.position - rig.position).magnitude;
		Play.Input("down @Orbit", "move 800 619", "move 820 619", "up");
		Assert.NotEqual(new Vector3(0, 0, -10), main.position);
		// Orbiting turns the camera around the rig and keeps its distance to 2 decimals.
		Assert.Equal(distance, (main.position - rig.position).magnitude, 2);
		Assert.NotEqual(0, orbit.eulerAngles.y, 1);

		Transform follower = Play.Find("Follower").transform, god = Play.Find("GOD").transform;
		Assert.True(Vector3.Dot(follower.rotation * Vector3.forward, (god.position - follower.position).normalized) > 0.99f);

		Transform dial = Play.Find("Dial").transform;
		Quaternion held = dial.rotation;
		Vector3 offset = dial.parent.position - dial.position;
		Play.Input("key right", "key right");
		// Two presses leave the parent at 320, 20 degrees per press, while the dial keeps its
		// world rotation and its offset from the parent.
		Assert.Equal(320, dial.parent.localEulerAngles.z, 2);
		Assert.Equal(0, Angle(Quaternion.Inverse(held) * dial.rotation), 2);
		Assert.Equal(offset, dial.parent.position - dial.position);
	}
}
