using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as a user does, through the start's commands.</summary>
public abstract class Play
{
	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Game.Command(command);
	}

	protected static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);
	protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
	protected static void Near(Vector3 expected, Vector3 actual) => Assert.True((actual - expected).magnitude < 0.001f, expected + " != " + actual);
	protected static object Private(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

	/// <summary>From a fresh main menu to the track's first frame, with rider 1 (C), 2 (B), 3 (A) or 4 (D).</summary>
	protected static Car Race(int rider = 3)
	{
		Game.Start("Mainmenu");
		Run("click Single Player", "click " + new[] { "", "#91 Rider C", "#18 Rider B", "#02 Rider A", "#95 Rider D" }[rider], "click Next", "wait 2.02");
		return Get<Car>("Player");
	}
}
