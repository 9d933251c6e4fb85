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
	protected static object Private(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

	/// <summary>The track, with the rider that the menu picked.</summary>
	protected static Car Race(int rider = 3)
	{
		AllSceneScript.choosenPlayer = rider;
		AllSceneScript.choosenTrack = 1;
		Game.Start("Scene");
		return Get<Car>("Player");
	}
}
