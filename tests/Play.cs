// Shared by the tests: a scene built as the example builds it, driven by the example's input
// lines. The engine stand-in's state is global, so the tests run one at a time.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void Scene(string name)
	{
		Player.output = null;
		Host.Start(name);
	}

	public static void Input(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? Player.Find(name);
	}

	public static T Get<T>(string name) where T : class
	{
		return Find(name).GetComponent<T>();
	}

	public static bool Logged(string text)
	{
		return Player.log.Any(l => l.Contains(text));
	}

	public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but was " + actual);
	}
}
