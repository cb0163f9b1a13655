// The Final IK helpers and the rules under the SDK screens: the pelvis constraints, QuaTools,
// Warning, and the parsing of the SDK's callback messages on Android and iOS.
using System.Collections;
using EvviRenSDK;
using RootMotion;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void PelvisFollowsItsPositionAndRotationConstraints()
	{
		Play.Scene("penguin");
		Constraints pelvis = Play.Get<BipedIK>("Penguin").solvers.pelvis;
		Transform hip = Play.Find("Hip_Joint").transform;
		pelvis.positionConstraint.position = new Vector3(1, 2, 0);
		pelvis.rotationConstraint.rotation = Quaternion.Euler(0, 90, 0);
		Play.Input("wait 0.02");
		Play.Near(new Vector3(1, 2, 0), hip.position);
		Assert.Equal(90, hip.eulerAngles.y, 2);

		pelvis.positionConstraint.weight = 0.5f;
		pelvis.positionConstraint.position = new Vector3(3, 2, 0);
		pelvis.rotationConstraint.weight = 0;
		pelvis.rotationConstraint.rotation = Quaternion.identity;
		Play.Input("wait 0.02");
		// Weight 0.5 moves the hip halfway from (1, 2, 0) toward (3, 2, 0), and a rotation weight
		// of 0 keeps the 90 degree turn.
		Play.Near(new Vector3(2, 2, 0), hip.position);
		Assert.Equal(90, hip.eulerAngles.y, 2);
		// With no transform the constraint leaves the hip where it was, even at full weight.
		pelvis.positionConstraint.transform = null;
		pelvis.positionConstraint.weight = 1;
		Play.Input("wait 0.02");
		Play.Near(new Vector3(2, 2, 0), hip.position);
	}

	[Fact]
	public void QuaToolsConvertAxesAndTwists()
	{
		Quaternion twist = QuaTools.FromToAroundAxis(Vector3.right, Vector3.forward, Vector3.up);
		Play.Near(Vector3.forward, twist * Vector3.right);
		// Turning around -up gives the same result, so the sign of the axis does not matter here.
		Play.Near(Vector3.forward, QuaTools.FromToAroundAxis(Vector3.right, Vector3.forward, -Vector3.up) * Vector3.right);

		Quaternion local = Quaternion.Euler(10, 20, 30), rotation = Quaternion.Euler(-40, 5, 60);
		Quaternion convert = QuaTools.GetAxisConvert(local, rotation);
		Play.Near(local * Vector3.forward, QuaTools.ConvertAxis(rotation, convert) * Vector3.forward);
		Play.Near(local * Vector3.up, QuaTools.ConvertAxis(rotation, convert) * Vector3.up);

		// GetAxis returns the signed unit axis of the largest component, so -0.8 on z picks
		// -forward.
		Assert.Equal(Vector3.right, QuaTools.GetAxis(new Vector3(0.9f, 0.3f, -0.2f)));
		Assert.Equal(-Vector3.up, QuaTools.GetAxis(new Vector3(0.2f, -0.9f, 0.3f)));
		Assert.Equal(-Vector3.forward, QuaTools.GetAxis(new Vector3(0.3f, 0.5f, -0.8f)));
	}

	[Fact]
	public void WarningLogsOnceAndOnlyWhilePlaying()
	{
		Play.Scene("widgets");
		var said = new ArrayList();
		// logged is static and must be cleared before each case.
		Warning.logged = false;
		// Forcing isPlaying to false through reflection puts Warning in edit mode.
		typeof(Application).GetProperty("isPlaying").SetValue(null, false);
		Warning.Log("edit mode", message => said.Add(message));
		Assert.Empty(said);
		Assert.False(Warning.logged);
		// The third argument lets a warning through in edit mode.
		Warning.Log("edit mode allowed", message => said.Add(message), true);
		Assert.Equal(new object[] { "edit mode allowed" }, said.ToArray());

		Play.Scene("widgets");
		Warning.logged = false;
		Warning.Log("null logger", (Warning.Logger)null);
		Assert.True(Warning.logged);
		// Once logged is set, later warnings stay silent until it is cleared.
		Warning.Log("silent", Play.Find("Test").transform);
		Assert.False(Play.Logged("silent"));
		Warning.logged = false;
		Warning.Log("to the console", Play.Find("Test").transform);
		Assert.True(Play.Logged("Warning: to the console"));
	}

	// The Android bridge reads the "method" of each callback; the iOS one is called by method name.
	[Fact]
	public void AndroidCallbacksBecomeTheClientsEvents()
	{
		Play.Scene("fingerprint");
		var events = new ArrayList();
		Fingerprint.onParentGate += (parent, details) => events.Add("gate " + parent + " " + (details == null ? "none" : details["productID"]));
		Fingerprint.onRedeemGUID += receipt => events.Add("redeem " + receipt);
		EvviRenAndroid android = Play.Get<EvviRenAndroid>("EvviRenAndroid");
		// bIsParent is read from either a string or a bool; missing details arrive as null, and an
		// unknown method raises nothing.
		android.fingerprintCallback("{\"method\":\"onParentGate\",\"bIsParent\":\"true\",\"details\":{\"productID\":\"p1\"}}");
		android.fingerprintCallback("{\"method\":\"onParentGate\",\"bIsParent\":false}");
		android.fingerprintCallback("{\"method\":\"onRedeemGUID\",\"receipt\":\"r1\"}");
		android.fingerprintCallback("{\"method\":\"somethingElse\"}");
		Assert.Equal(new object[] { "gate True p1", "gate False none", "redeem r1" }, events.ToArray());
		// A callback with no method field throws, and the NullReferenceException appears in the
		// log.
		android.gameObject.SendMessage("fingerprintCallback", "{\"receipt\":\"r2\"}");
		Assert.True(Play.Logged("Error: NullReferenceException"));

		// A bridge with no callback object only logs and raises no event.
		android = new GameObject().AddComponent<EvviRenAndroid>();
		android.fingerprintCallback("{\"method\":\"onRedeemGUID\",\"receipt\":\"r3\"}");
		Assert.True(Play.Logged("callback object is null"));
		Assert.Equal(3, events.Count);
	}

	[Fact]
	public void IosMessagesBecomeTheSameEvents()
	{
		Play.Scene("fingerprint");
		var events = new ArrayList();
		EvviRen client = EvviRen.getInstance();
		client.onParentGate += (parent, details) => events.Add("gate " + parent + " " + (details == null ? "none" : details["price"]));
		client.onRedeemGUID += receipt => events.Add("redeem [" + receipt + "]");
		client.onAddOwnedItem += added => events.Add("item " + added);
		client.onLoading += loading => events.Add("loading " + loading);
		client.onUIComplete += mode => events.Add("ui " + mode);
		GameObject bridge = new GameObject();
		bridge.AddComponent<EvviReniOS>().initialise(client);
		Assert.Equal("EvviReniOS", bridge.name);
		bridge.SendMessage("onParentGate", "{\"bIsParent\":true,\"details\":{\"price\":\"0.99\"}}");
		bridge.SendMessage("onParentGate", "{\"bIsParent\":\"false\"}");
		// An empty message passes through as an empty receipt.
		bridge.SendMessage("onRedeemGUID", "");
		bridge.SendMessage("onAddOwnedItem", "True");
		bridge.SendMessage("onLoading", "false");
		bridge.SendMessage("onUIComplete", "hub");
		Assert.Equal(new object[] { "gate True 0.99", "gate False none", "redeem []", "item True", "loading False", "ui hub" }, events.ToArray());
		// A value that is not a bool throws FormatException and raises no event.
		bridge.SendMessage("onLoading", "maybe");
		Assert.True(Play.Logged("Error: FormatException"));
		Assert.Equal(6, events.Count);
	}
}
