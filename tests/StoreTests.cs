// Posing a biped by its IK handles, and buying a character behind the parent gate.
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// The two-finger swipe each gate direction asks for (down, left, right, up), and its opposite.
	static readonly string[] swipes = { "swipe2 150 700 150 100", "swipe2 700 650 300 650", "swipe2 300 650 700 650", "swipe2 150 100 150 700" };
	/// <summary>
	/// Maps each swipe index to the index of its reverse: down and up (0, 3), left and right (1,
	/// 2).
	/// </summary>
	static readonly int[] opposite = { 3, 2, 1, 0 };

	/// <summary>
	/// Single throws when no gate or more than one gate shows, so either case fails the test.
	/// </summary>
	static int OpenGate()
	{
		GameObject gate = Play.Find("PG");
		return Enumerable.Range(0, 4).Single(i => gate.transform.GetChild(i).gameObject.activeSelf);
	}

	/// <summary>
	/// Horizontal distance, with y ignored: (3, 7, 4) gives 5.
	/// </summary>
	static float Flat(Vector3 v)
	{
		return new Vector3(v.x, 0, v.z).magnitude;
	}

	[Fact]
	public void BipedHandlesMoveTheirTargetsAndGodTurnsTheBody()
	{
		Play.Scene("penguin");
		BipedIK ik = Play.Get<BipedIK>("Penguin");
		Transform foot = Play.Find("Lft_Foot_IK").transform;
		Play.Input("down @Lft_Foot_IK", "move 440 100", "up");
		// The expected offset is the drag in pixels divided by 76.8: 20 pixels gives about 0.26.
		Play.Near(new Vector3(-1.2f + 20 / 76.8f, -2.8f, -1), foot.position);
		Play.Input("down @Lft_Foot_IK", "move 440 250", "up");
		// The second drag lifts the foot 81 pixels, about 1.05.
		Play.Near(new Vector3(-1.2f + 20 / 76.8f, -2.8f + 81 / 76.8f, -1), foot.position);
		Assert.Equal(foot.position, ik.solvers.leftFoot.IKPosition);

		Transform neck = Play.Find("Neck_IK").transform, shadow = Play.Find("Shadow").transform;
		Vector3 neckStart = neck.position, spineStart = ik.solvers.spine.IKPosition;
		Play.Input("down @Hip_IK", "move 512 400", "move 512 500", "up");
		// A net 193-pixel lift, about 2.51, moves the hip, the neck handle and the spine target by
		// the same amount.
		Vector3 moved = new Vector3(0, 193 / 76.8f, 0);
		Play.Near(new Vector3(0, -1, 0) + moved, Play.Find("Hip_Joint").transform.position);
		Play.Near(neckStart + moved, neck.position);
		Play.Near(spineStart + moved, ik.solvers.spine.IKPosition);
		Assert.True(shadow.localScale.x > 2.1f);

		Transform hip = Play.Find("Hip_IK").transform;
		// Turning the body must keep the foot's horizontal reach from the hip, move it off z = -1,
		// and keep the solver target on the handle.
		float reach = Flat(foot.position - hip.position);
		Play.Input("down @GOD_Collider", "move 612 115", "up");
		Assert.Equal(351, Play.Find("Hip_Joint").transform.eulerAngles.y, 2);
		Assert.Equal(reach, Flat(foot.position - hip.position), 3);
		Assert.NotEqual(-1f, foot.position.z, 2);
		Assert.Equal(foot.position, ik.solvers.leftFoot.IKPosition);
		Assert.True(Play.Get<Save_Worm>("Save_Worm").saveFlag);
	}

	[Fact]
	public void PosingScreenStoreRefusesUnpaidBehindTheGate()
	{
		Play.Scene("worm");
		Save_Worm save = Play.Get<Save_Worm>("Save_Worm");
		Assert.Equal("$0.99", PlayerPrefs.GetString("penguin_price"));
		Assert.Equal("$0.99", PlayerPrefs.GetString("robo_price"));
		Assert.Equal(IAP_Ids.IAP_PREFIX + ".penguin", FingerPrintIntegrate.PENGUIN_ID);
		Play.Input("tap @Buy");
		Assert.Equal(1, save.callNo);
		Assert.False(Play.Get<BoxCollider2D>("Buy").enabled);
		int ch = OpenGate();
		// The reverse swipe must leave the gate showing.
		Play.Input(swipes[opposite[ch]]);
		Assert.Equal(ch, OpenGate());
		Play.Input(swipes[ch]);
		Assert.False(Play.Find("PG").transform.GetChild(ch).gameObject.activeSelf);
		Assert.True(Play.Logged("Purchase failed:: " + FingerPrintIntegrate.PENGUIN_ID));
		Assert.True(save.failed);
		// After 0.6 s the failure clears, callNo returns to 0 and Buy is enabled again, with
		// nothing recorded as bought.
		Play.Input("wait 0.6");
		Assert.False(save.failed);
		Assert.Equal(0, save.callNo);
		Assert.True(Play.Get<BoxCollider2D>("Buy").enabled);
		Assert.False(PlayerPrefsX.GetBool("penguinPurchased"));

		Play.Input("tap @Buy");
		int again = OpenGate();
		Play.Input("tap @PGCross");
		Assert.False(Play.Find("PG").transform.GetChild(again).gameObject.activeSelf);
		Assert.True(Play.Get<BoxCollider2D>("Buy").enabled);

		Play.Input("down 865 537", "move 900 537", "up", "tap @PJawHandle");
		Assert.NotEqual(0, Play.Find("PenguinPreview").transform.GetChild(0).localEulerAngles.y, 1);
		Assert.Equal(50, Play.Find("PJaw_Joint").transform.localEulerAngles.x, 3);

		Play.Input("tap @Close");
		Assert.False(Play.Find("IAPWindow").activeSelf);
		Assert.Null(GameObject.FindWithTag("IAPClone"));
		Assert.False(Play.Find("colliderPlane").activeSelf);
		Play.Input("down 865 537", "move 900 537", "up");
		Assert.False(Play.Logged("Exception"));
	}

	[Fact]
	public void GateOpensOnlyToTheSwipeItShows()
	{
		Play.Scene("worm");
		var seen = new bool[4];
		// The gate picks its direction on each opening; thirty tries are the cap, and the loop
		// stops early once all four have been seen.
		for (int n = 0; n < 30 && !seen.All(s => s); n++) {
			Play.Input("tap @Buy");
			int ch = OpenGate();
			seen[ch] = true;
			Play.Input(swipes[opposite[ch]]);
			Assert.Equal(ch, OpenGate());
			Assert.False(Play.Get<Save_Worm>("Save_Worm").failed);
			Play.Input(swipes[ch]);
			Assert.True(Play.Get<Save_Worm>("Save_Worm").failed);
			Play.Input("wait 0.6");
		}
		Assert.True(seen.All(s => s));
	}

	[Fact]
	public void BoughtCharacterClosesTheStoreAtOnce()
	{
		Play.Scene("worm");
		// Purchases made after this call succeed.
		Unibiller.CompletePurchasesForTest();
		Play.Input("tap @Buy");
		Play.Input(swipes[OpenGate()]);
		Assert.True(PlayerPrefsX.GetBool("penguinPurchased"));
		Assert.Equal("Back", Play.Get<TextMesh>("price").text);
		Assert.True(Play.Get<BoxCollider2D>("Buy").enabled);
		Play.Input("tap @HideButton", "tap @Buy");
		Assert.False(Play.Find("IAPWindow").activeSelf);
		Assert.Null(GameObject.FindWithTag("IAPClone"));
		Assert.True(Play.Find("HeadPlane").activeSelf);
	}

	[Fact]
	public void MenuStoreTearsDownAfterTheUnpaidAnswer()
	{
		Play.Scene("menu");
		IAP iap = Play.Get<IAP>("MainCamera");
		Menu menu = Play.Get<Menu>("MainCamera");
		Play.Input("tap @Buy");
		Assert.Equal(2, menu.callNo);
		Play.Input(swipes[OpenGate()]);
		Assert.True(Play.Logged("Purchase failed:: " + FingerPrintIntegrate.ROBOT_ID));
		Assert.True(iap.failed);
		Play.Input("tap @Close");
		// The window stays open while the failure shows and closes only once the 0.6 s wait clears
		// it.
		Assert.True(Play.Find("IAPWindow").activeSelf);
		Play.Input("wait 0.6");
		Assert.False(iap.failed);
		Assert.False(Play.Find("IAPWindow").activeSelf);
		Assert.True(menu.completed);
		Assert.Equal(0, menu.callNo);
		Assert.Equal("menuBackground", Play.Get<SpriteRenderer>("BG").sprite.name);
		Assert.Null(GameObject.FindWithTag("IAPClone"));
	}

	[Fact]
	public void MenuStoreThatHasNotStartedWarnsAndTearsDown()
	{
		// The scene is built without starting play, so IAP can be disabled before the first frame
		// runs.
		Scenes.Build("menu");
		Player.output = null;
		Play.Get<IAP>("MainCamera").enabled = false;
		Player.Frame();
		Play.Input("tap @Buy");
		Assert.True(Play.Get<IAP_Penguin>("Buy").failed);
		// A failed start still resets BuyWhat to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("BuyWhat"));
		Play.Input("wait 0.6");
		Assert.False(Play.Get<IAP_Penguin>("Buy").failed);
		Assert.False(Play.Find("IAPWindow").activeSelf);
		Assert.True(Play.Get<Menu>("MainCamera").completed);
	}

	[Fact]
	public void MenuCrossWithCallFourTearsDown()
	{
		Play.Scene("menu");
		// With callNo 4 the cross closes the whole store and restores the plain background.
		Play.Get<Menu>("MainCamera").callNo = 4;
		Play.Input("tap @PGCross");
		Assert.False(Play.Find("IAPWindow").activeSelf);
		Assert.False(Play.Find("colliderPlane").activeSelf);
		Assert.Equal("background", Play.Get<SpriteRenderer>("BG").sprite.name);
		Assert.Equal(0, Play.Get<Menu>("MainCamera").callNo);
		Assert.Null(GameObject.FindWithTag("IAPClone"));
	}

	[Fact]
	public void PaidPurchaseFromTheMenuMarksItBought()
	{
		Play.Scene("menu");
		Menu menu = Play.Get<Menu>("MainCamera");
		Unibiller.CompletePurchasesForTest();
		Play.Input("tap @Buy");
		Play.Input(swipes[OpenGate()]);
		Assert.True(menu.roboPurchased);
		Assert.True(PlayerPrefsX.GetBool("roboPurchased"));
		Assert.Equal("roboSwitchNew", menu.bt2.normal.background.name);
		Assert.False(Play.Find("IAPWindow").activeSelf);
		// The second purchasable item must be counted exactly once.
		Assert.Equal(1, Unibiller.GetPurchaseCount(Unibiller.AllPurchasableItems[1]));
	}

	[Fact]
	public void BuyWhatThreeOrFourBuysWithoutTheGate()
	{
		Play.Scene("menu");
		// BuyWhat 4 buys without the gate, and 3 does the same for the other character.
		Play.Input("pref BuyWhat 4");
		Assert.True(Play.Logged("BUYING A ROBOT"));
		Assert.True(Play.Logged("Purchase failed:: " + FingerPrintIntegrate.ROBOT_ID));
		Assert.Equal(0, PlayerPrefs.GetInt("BuyWhat"));
		Play.Input("pref BuyWhat 3");
		Assert.True(Play.Logged("BUYING A PENGUIN"));
	}

	[Fact]
	public void MenuPreviewTurnsAndMovesInsideThePanelAndStopsAtItsSides()
	{
		Play.Scene("menu");
		// The foot stops short of its ±40 yaw on every press.
		Transform foot = Play.Find("Left_Foot_Joint").transform;
		for (int press = 0; press < 2; press++) {
			Play.Input("down @RLFootHandle");
			// Twenty-eight moves, the last at x 1888, push past the limit on each press.
			for (int x = 808; x < 1900; x += 40) Play.Input("move " + x + " 100");
			Play.Input("up");
			// Local yaw wraps, so 320 to 340 means 20 to 40 degrees the other way.
			Assert.InRange(foot.localEulerAngles.y, 320, 340);
		}

		Transform hand = Play.Find("Lft_Hand_IK").transform;
		Vector3 start = hand.position;
		Play.Input("down @Lft_Hand_IK", "move 720 700", "up");
		// This drag ends outside the panel, so the hand stays where it was.
		Assert.Equal(start, hand.position);
		Play.Input("down @Lft_Hand_IK", "move 740 560", "up");
		// About 0.17 right and 0.09 up.
		Play.Near(start + new Vector3(13 / 76.8f, 7 / 76.8f, 0), hand.position);

		Transform hip = Play.Find("RoboPreview").transform.FindChild("Hip_Joint");
		Play.Input("down 865 537");
		bool stopped = false;
		float last = hip.eulerAngles.y;
		// Sixteen 10-pixel moves to the left must reach the panel's side.
		for (int x = 855; x > 700; x -= 10) {
			Play.Input("move " + x + " 537");
			// Requiring more than 1 degree keeps the unturned start, where an unchanged angle
			// means nothing has moved yet, from counting as a stop.
			stopped |= last > 1 && hip.eulerAngles.y == last;
			last = hip.eulerAngles.y;
		}
		Play.Input("up");
		Assert.True(stopped);
	}
}
