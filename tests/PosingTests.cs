// Posing the worm and its timeline.
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class PosingTests
{
	static Save_Worm Save { get { return Play.Get<Save_Worm>("Save_Worm"); } }

	[Fact]
	public void HipFollowsTheFingerButNotBelowItsShadow()
	{
		Play.Scene("worm");
		Transform hip = Play.Find("Hip_Joint").transform, shadow = Play.Find("Shadow").transform;
		Play.Input("down @HipHandle");
		Assert.True(Play.Get<Halo>("HipPlane").enabled);
		Assert.Equal("glow", Play.Find("HipPlane").renderer.material.name);
		Play.Input("move 300 400", "move 300 500");
		// With the finger at (300, 500) the hip is expected near (-2.755, 2.107, 0).
		Play.Near(new Vector3(-2 - 58 / 76.8f, -1.5f + 277 / 76.8f, 0), hip.position);
		Assert.Equal(hip.position.x, shadow.position.x, 3);
		Assert.True(shadow.localScale.x > 2.5f);
		float height = hip.position.y;
		// Dragging down to y 60 must not lower the hip, but x still follows: 50 pixels left of 300
		// gives -2 - 108/76.8, about -3.406.
		Play.Input("move 250 60", "up");
		Assert.Equal(height, hip.position.y, 3);
		Assert.Equal(-2 - 108 / 76.8f, hip.position.x, 2);
		Assert.False(Play.Get<Halo>("HipPlane").enabled);
		Assert.Equal("dotted", Play.Find("HipPlane").renderer.material.name);
		Assert.True(Save.saveFlag);
	}

	[Fact]
	public void SpineTargetMovesByTheFingerKeepingItsDepth()
	{
		Play.Scene("worm");
		Transform target = Play.Find("Spine_IK").transform;
		Vector3 start = target.position, p = Host.Point(new[] { "@Spine_IK" }, 0);
		Play.Input("down @Spine_IK", "move 520 500", "up");
		// The expected shift is the finger's pixel shift divided by 76.8, so a drag 76.8 pixels
		// right moves the target one unit right while z stays put.
		Play.Near(start + new Vector3((520 - p.x) / 76.8f, (500 - p.y) / 76.8f, 0), target.position);
		Assert.True(Save.saveFlag);
	}

	// Each joint turns while dragged up to its limit (on the side the drag goes) and no further.
	[Theory]
	[InlineData("worm", "HeadHandle", "HeadPlane", 60, 40)]
	[InlineData("worm", "Spine1Handle", "SpinePlane12", 30, 40)]
	[InlineData("worm", "Spine2Handle", "SpinePlane1", 30, 40)]
	[InlineData("worm", "Spine3Handle", "SpinePlane", 30, 30)]
	[InlineData("penguin", "LHandHandle", "LHPlane", 80, 70)]
	[InlineData("penguin", "RFootHandle", "RFPlane", 40, 45)]
	[InlineData("robot", "RHandHandle", "RPplane", 0, 55)]
	[InlineData("robot", "LFootHandle", "LFPlane", 0, 50)]
	public void JointsTurnWithinTheirLimits(string scene, string handle, string plane, float hLimit, float vLimit)
	{
		Play.Scene(scene);
		MonoBehaviour rotator = Play.Get<MonoBehaviour>(handle);
		// GetField finds only public fields, so the rotator must expose a public "go".
		Transform joint = ((GameObject)Field(rotator, "go")).transform;
		Quaternion rest = joint.localRotation;
		Play.Input("down @" + handle);
		Assert.True(Play.Get<Halo>(plane).enabled);
		// The plane's dot is hidden while dragging and shown again on release.
		Assert.False(Dot(plane).activeSelf && Dot(plane).renderer.enabled);
		Vector3 p = Host.Point(new[] { "@" + handle }, 0);
		float h = 0, v = 0;
		// Forty diagonal steps of 60 pixels; h and v keep the largest totals reached along the
		// way.
		for (int i = 1; i <= 40; i++) {
			Play.Input("move " + (p.x + 60 * i) + " " + (p.y + 60 * i));
			h = Mathf.Max(h, (float)Field(rotator, "hTotal"));
			v = Mathf.Max(v, (float)Field(rotator, "vTotal"));
		}
		Assert.False(Same(rest, joint.localRotation));
		Quaternion stopped = joint.localRotation;
		// 2460 is 60 pixels past the last step's 2400, so a joint already at its limit must not
		// turn any further.
		Play.Input("move " + (p.x + 2460) + " " + (p.y + 2460));
		Assert.True(Same(stopped, joint.localRotation));
		// h must lie within 14 degrees under its limit, with 0.01 of slack; a limit of 0 allows no
		// horizontal turn at all.
		Assert.True(h < hLimit + 0.01f && h > hLimit - 14 || hLimit == 0 && h == 0, "horizontal " + h);
		// v must be strictly under its limit, e.g. between 26 and 40 for a limit of 40.
		Assert.True(v < vLimit && v > vLimit - 14, "vertical " + v);
		Play.Input("up");
		Assert.False(Play.Get<Halo>(plane).enabled);
		Assert.True(Dot(plane).activeSelf && Dot(plane).renderer.enabled);
		Assert.True(Save.saveFlag);
	}

	/// <summary>
	/// The plane must have its dot as its first child.
	/// </summary>
	static GameObject Dot(string plane)
	{
		return Play.Find(plane).transform.GetChild(0).gameObject;
	}

	static bool Same(Quaternion a, Quaternion b)
	{
		// q and -q are the same rotation, so the absolute dot product is compared; above 0.99999
		// the two differ by well under a degree.
		return Mathf.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.99999f;
	}

	static object Field(Component c, string name)
	{
		return c.GetType().GetField(name).GetValue(c);
	}

	[Fact]
	public void JawsToggleOnEachTap()
	{
		Play.Scene("worm");
		Play.Input("tap @JawHandle");
		Assert.Equal(20, Play.Find("Jaw_Joint").transform.localEulerAngles.x, 3);
		Assert.True(Save.saveFlag);
		Play.Input("tap @JawHandle");
		Assert.Equal(0, Play.Find("Jaw_Joint").transform.localEulerAngles.x, 3);

		Play.Scene("penguin");
		Play.Input("tap @JawHandle");
		Assert.Equal(50, Play.Find("Jaw_Joint").transform.localEulerAngles.x, 3);
		Play.Input("tap @JawHandle");
		Assert.Equal(0, Play.Find("Jaw_Joint").transform.localEulerAngles.x, 3);

		Play.Scene("robot");
		Transform neck = Play.Find("Neck_Joint").transform;
		Play.Input("tap @JawHandle");
		// On the robot the jaw handle moves the neck between -0.1 and 0.1 instead of turning a
		// jaw.
		Assert.Equal(-0.1f, neck.localPosition.y, 3);
		Play.Input("tap @JawHandle");
		Assert.Equal(0.1f, neck.localPosition.y, 3);
	}

	[Fact]
	public void GazeGlancesWhileIdleUntilAPressAndFollowsTheHandle()
	{
		Play.Scene("worm");
		LookAtIK look = Play.Get<LookAtIK>("Worm");
		Vector3 rest = look.solver.IKPosition;
		bool glanced = false, back = false;
		// 150 waits of 0.02 s give 3 s idle; the gaze must move more than a unit from rest and
		// then return.
		for (int i = 0; i < 150; i++) {
			Play.Input("wait 0.02");
			bool away = (look.solver.IKPosition - rest).magnitude > 1;
			back |= glanced && !away;
			glanced |= away;
		}
		Assert.True(glanced && back);

		// After a tap the gaze holds still; rest is sampled only once the 2.5 s wait is over.
		Play.Input("tap 700 700", "wait 2.5");
		rest = look.solver.IKPosition;
		for (int i = 0; i < 150; i++) {
			Play.Input("wait 0.02");
			Play.Near(rest, look.solver.IKPosition);
		}

		Transform target = Play.Find("LookAt_IK").transform;
		Play.Input("down @LookHandle", "move 600 600", "up");
		// Releasing at (600, 600) puts the target near (1.146, 2.813, 2).
		Play.Near(new Vector3(88 / 76.8f, 216 / 76.8f, 2), target.position);
		// The solver aims one unit below the target.
		Play.Near(target.position - new Vector3(0, 1, 0), look.solver.IKPosition);
		Assert.True(Save.saveFlag);
	}

	[Fact]
	public void TimelineStoresPlaysAndStepsByTheDial()
	{
		Play.Scene("worm");
		Transform jaw = Play.Find("Jaw_Joint").transform;
		// Each tap at (1000, 380) stores the pose and opens a new frame, so saveNo and currentSlot
		// both reach 2.
		Play.Input("tap @JawHandle", "tap 1000 380");
		Assert.Equal(2, Save.saveNo);
		Assert.Equal(2, Save.currentSlot);
		Assert.Equal("Current Frame:2", Play.Get<GUIText>("slotNo").text);
		Assert.Equal("Total Frames:2", Play.Get<GUIText>("maxSlot").text);
		Assert.True(Play.Get<Resize>("Save_Worm").one);
		Play.Input("tap @JawHandle", "tap 1000 380");
		Assert.Equal(3, Save.saveNo);
		Assert.Equal(0, jaw.localEulerAngles.x, 3);

		// A quarter turn clockwise from the top jumps to frame 1, a further eighth steps on to 2.
		Play.Input("down @dot", "move 957 154");
		Assert.Equal(1, Save.currentSlot);
		Assert.Equal(20, jaw.localEulerAngles.x, 3);
		Play.Input("move 896 92");
		Assert.Equal(2, Save.currentSlot);
		Assert.Equal(0, jaw.localEulerAngles.x, 3);
		Play.Input("move 957 154", "up");
		Assert.Equal(1, Save.currentSlot);

		// Playing from frame 1 reaches the last frame within 0.3 s and stops there.
		Play.Input("tap 947 30");
		Assert.True(Save.play);
		Play.Input("wait 0.3");
		Assert.False(Save.play);
		Assert.Equal(3, Save.currentSlot);
		Assert.Equal(0, jaw.localEulerAngles.x, 3);
		Assert.Equal("Current Frame:3", Play.Get<GUIText>("slotNo").text);
		Assert.Equal(73, Play.Get<GUIText>("slotNo").fontSize);
		Assert.Equal(80, Play.Get<GUIText>("maxSlot").fontSize);
	}

	// A changed pose goes into its frame when the frame is left, by Next, the dial or Play.
	[Fact]
	public void ChangedPoseIsStoredBeforeItsFrameIsLeft()
	{
		Play.Scene("worm");
		Transform jaw = Play.Find("Jaw_Joint").transform;
		Play.Input("tap 1000 380", "tap @JawHandle");
		// Frame 2 shows the jaw at 20 only if leaving it by the dial stored the pose.
		Save.NextFrameDial(1, 0);
		Assert.Equal(0, jaw.localEulerAngles.x, 3);
		Save.NextFrameDial(2, 0);
		Assert.Equal(20, jaw.localEulerAngles.x, 3);
		// Play from frame 2, the last, stores the reset jaw, which the dial then brings back.
		Play.Input("tap @JawHandle", "tap 947 30", "wait 0.3");
		Assert.Equal(2, Save.currentSlot);
		Save.PrevframeDial(1);
		Save.NextFrameDial(2, 0);
		Assert.Equal(0, jaw.localEulerAngles.x, 3);
		Assert.False(Save.saveFlag);
	}

	[Fact]
	public void DialWrapsOnePastTheLastFrameToTheFirst()
	{
		Play.Scene("worm");
		Play.Input("tap @JawHandle", "tap 1000 380", "tap @JawHandle", "tap 1000 380");
		// One past the last frame wraps to frame 1, which still holds the jaw at 20 from the first
		// tap.
		Save.NextFrameDial(Save.saveNo + 1, 3);
		Assert.Equal(1, Save.currentSlot);
		Assert.Equal(20, Play.Find("Jaw_Joint").transform.localEulerAngles.x, 3);

		// A drag straight out from the dot on the last frame leaves the dial at z 0: frame 1.
		Play.Input("tap 947 30", "wait 0.3", "down @dot", "move 896 300", "up");
		Assert.Equal(1, Save.currentSlot);
		// Next from an earlier frame steps on without adding a frame, so saveNo stays 3.
		Play.Input("tap 1000 380", "tap 947 30", "wait 0.3");
		Assert.False(Save.play);
		Assert.Equal(3, Save.saveNo);
		Assert.False(Play.Logged("Exception"));
	}

	// The inner dot holds the dial: a press there turns nothing, nor does a drag across it.
	[Fact]
	public void DialsInnerDotHoldsIt()
	{
		Play.Scene("worm");
		Play.Input("tap 1000 380", "down @innerDot", "up");
		Assert.Equal("dotted", Play.Find("dot").renderer.material.name);
		Play.Input("down @dot", "move @innerDot");
		Assert.True(Play.Logged("inside Circle"));
		Assert.Equal(0, Play.Find("ShuttleJog").transform.eulerAngles.z, 3);
		Play.Input("up");
		Assert.Equal("dotted", Play.Find("dot").renderer.material.name);
	}

	[Fact]
	public void TicksResetHideSpritesAndCrossesClose()
	{
		Play.Scene("worm");
		Transform jaw = Play.Find("Jaw_Joint").transform;
		Play.Input("tap @JawHandle", "tap 1000 380", "tap @JawHandle", "tap 1000 380", "tap @JawHandle");
		// The pose tick resets only the pose and keeps all three frames.
		Play.Input("tap @poseTick");
		Assert.Equal(0, jaw.localEulerAngles.x, 3);
		Assert.Equal(3, Save.saveNo);
		Assert.False(Play.Find("ResetPose").activeSelf);
		Assert.False(Play.Find("colliderPlane").activeSelf);
		// The reset tick also drops every frame but one.
		Play.Input("tap @JawHandle", "tap @resetTick");
		Assert.Equal(1, Save.saveNo);
		Assert.Equal(1, Save.currentSlot);
		Assert.Equal(0, jaw.localEulerAngles.x, 3);
		Assert.False(Play.Find("Reset").activeSelf);

		Play.Input("tap @HideButton");
		Assert.False(Play.Find("HeadPlane").activeSelf);
		Play.Input("tap @HideButton");
		Assert.True(Play.Find("HeadPlane").activeSelf);
		Play.Input("tap @tutorial");
		Assert.False(Play.Find("tutorial").activeSelf);
	}

	[Fact]
	public void CrossClosesItsPanelAndTheColliderPlane()
	{
		Play.Scene("worm");
		Play.Input("tap @cross");
		Assert.False(Play.Find("Reset").activeSelf);
		Assert.False(Play.Find("colliderPlane").activeSelf);
	}

	[Fact]
	public void PresetLoadsItsFramesAndFirstPose()
	{
		Play.Scene("worm");
		Play.Input("call PreLoad PreLoad load");
		Assert.Equal(3, Save.saveNo);
		Assert.Equal(1, Save.currentSlot);
		Assert.Equal(20, Play.Find("Jaw_Joint").transform.localEulerAngles.x, 3);
		Play.Input("tap 1000 380");
		Assert.Equal(30, Play.Find("Head_Joint").transform.localEulerAngles.y, 3);
	}
}
