// The SDK demo screens, the GUI timeline, saving a pose and the widgets.
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class ScreensTests
{
	[Fact]
	public void SdkDemoScreensReachTheServiceAndLogItsAnswers()
	{
		Play.Scene("fingerprint");
		Assert.True(Play.Logged("FingerprintDemo: onLoginComplete()"));
		Play.Input("tap 250 700");
		Assert.True(Play.Logged("onUICompleteEvent called"));
		Play.Input("tap 250 620", "tap 250 540");
		Assert.True(Play.Logged("hub button shown") && Play.Logged("hub button hidden"));
		Play.Input("tap 250 460");
		Assert.True(Play.Logged("FingerprintDemo: Avatar: name= Guest, bGuest=True"));
		Assert.True(Play.Logged("FingerprintDemo: bPremium is set to: False"));
		Play.Input("tap 250 380");
		Assert.True(Play.Logged("FingerprintDemo: Parent Gate Returned: bParent=False"));
		Play.Input("tap 250 140");
		Assert.True(Play.Logged("onAddOwnedItemEvent called"));
		Play.Input("key escape");
		// Escape is expected to quit the player, so this check comes after every other screen-one
		// assertion.
		Assert.True(Player.quit);

		Play.Scene("fingerprint2");
		Play.Input("tap 570 700");
		Assert.True(Play.Logged("FingerprintDemo: onRedeemGUID() - NO RECEIPTS"));
		Play.Input("tap 570 620", "tap 570 540");
		Assert.True(Play.Logged("getOwnedItems: [\"My Item 2\"]"));
		Play.Input("tap 570 460", "tap 570 380");
		Assert.True(Play.Logged("getTrophies: [\"trophyid-01\",\"trophyid-02\"]"));
		Play.Input("tap 570 300");
		Assert.True(Play.Logged("score 1000 reported"));
	}

	[Fact]
	public void GuiTimelineSavesFramesWithSnapshotsAndLoadsThem()
	{
		Play.Scene("timeline");
		Transform hand = Play.Find("Lft_Hand_IK").transform;
		Vector3 rest = hand.position;
		Play.Input("tap 600 40", "tap 100 740");
		// Each save adds one frame and keeps a Texture2D snapshot of the pose.
		Assert.Equal("Total Frames:1", Play.Get<GUIText>("maxSlot").text);
		Assert.IsType<Texture2D>(Play.Get<Save>("Save").temp);
		Play.Input("down @Lft_Hand_IK", "move 300 600", "up", "tap 100 740");
		Vector3 posed = hand.position;
		Assert.NotEqual(rest, posed);
		Assert.Equal("Total Frames:2", Play.Get<GUIText>("maxSlot").text);

		// Dragging across the timeline and back to its left end selects frame 0, which restores
		// the rest pose.
		Play.Input("down 20 95", "move 600 95", "move 20 95", "up");
		Assert.Equal(rest, hand.position);
		Assert.Equal("Current Frame:0", Play.Get<GUIText>("slotNo").text);
		Play.Input("tap 180 40");
		Assert.True(Play.Logged("Player mouse-clicked on row 1"));
		Assert.True(Play.Logged("Player selected row 1"));
		Assert.Equal(posed, hand.position);
		// Tapping here shows the rest pose only briefly; after 0.1 s the selected frame's pose is
		// back.
		Play.Input("tap 1000 150");
		Assert.Equal(rest, hand.position);
		Play.Input("wait 0.1");
		Assert.Equal(posed, hand.position);

		// The scroll keeps moving after release, so its x must change after a short wait.
		Play.Input("down 500 40", "move 400 40", "up");
		float flung = Play.Get<Save>("Save").scrollPosition.x;
		Play.Input("wait 0.1");
		Assert.NotEqual(flung, Play.Get<Save>("Save").scrollPosition.x);

		Play.Scene("timeline");
		// Twenty-one saves must stop at twenty frames without throwing.
		Play.Input(Enumerable.Repeat("tap 100 740", 21).ToArray());
		Assert.Equal("Total Frames:20", Play.Get<GUIText>("maxSlot").text);
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void Save1RestoresTheSavedPoseWithBipedIKOff()
	{
		Play.Scene("save1");
		Transform head = Play.Find("Head_Joint").transform;
		Play.Input("tap 60 745", "key up", "key up");
		// Two up-key presses turn the head to 40 degrees of yaw; loading the save returns it to 0.
		Assert.Equal(40, head.eulerAngles.y, 3);
		Play.Input("tap 60 670");
		Assert.Equal(0, head.eulerAngles.y, 3);
		Assert.False(Play.Get<BipedIK>("Basic_Rig_04").enabled);
	}

	[Fact]
	public void WidgetsAnswerTapsFlingsAndKeys()
	{
		Play.Scene("widgets");
		Assert.Equal(1, PlayerPrefs.GetInt("sceneSplash"));
		// Loading the screen logs exactly two lines that parse as numbers.
		Assert.Equal(2, Player.log.Count(l => float.TryParse(l, out float _)));
		Play.Input("tap 100 60");
		Assert.True(Play.Logged("Player selected row 0"));
		Assert.True(Play.Logged("Player mouse-clicked on row 0"));
		Assert.False(Play.Logged("row 9"));
		Play.Input("tap 100 420");
		Assert.True(Play.Logged("BP"));
		Play.Input("tap 60 720", "key space");
		// The tap and the space key each open the link once.
		Assert.Equal(2, Player.log.Count(l => l == "OpenURL: http://www.takohi.com/use-simple-ik-on-unity/"));

		GUITouchScroll scroll = Play.Get<GUITouchScroll>("GUITouchScroll");
		Play.Input("down 400 60", "move 500 60", "up");
		float flung = scroll.scrollPosition.x;
		// A 100-pixel drag leaves the scroll at x 36.48.
		Assert.Equal(36.48f, flung, 2);
		Play.Input("wait 0.1");
		Assert.NotEqual(flung, scroll.scrollPosition.x);
	}
}
