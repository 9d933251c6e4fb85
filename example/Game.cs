// The start's host part: does the engine's part for the scripts. Starts a level, runs frames and takes a
// user's commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
	const string Usage = "commands: wait S | click TEXT | mouse NAME | axis NAME VALUE | key NAME | push NAME X Y Z | look | get NAME PATH";

	/// <summary>An empty engine that loads the level at the end of its first frame; the second frame runs it.</summary>
	public static void Start(string level)
	{
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel(level);
		Host.Frame();
		Host.Frame();
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = string.Join(" ", words.Skip(1));
		try
		{
			switch (words[0])
			{
				case "wait":
					for (int i = (int)Math.Round(Number(words[1]) / 0.02); i > 0; i--) Host.Frame();
					break;
				case "click":
					Host.click = rest;
					Host.Frame();
					if (!Host.drawn.Contains("Button \"" + rest + "\"")) Console.WriteLine("no button " + rest);
					break;
				case "mouse":
					Find(rest)?.SendMessage("OnMouseDown");
					break;
				case "axis":
					Input.axes[words[1]] = Number(words[2]);
					break;
				case "key":
					Input.Press(words[1]);
					Host.Frame();
					break;
				case "push" when words.Length > 4:
					Vector3 velocity = new Vector3(Number(words[^3]), Number(words[^2]), Number(words[^1]));
					Rigidbody body = Find(string.Join(" ", words[1..^3]))?.rigidbody;
					if (body != null) body.velocity = velocity;
					break;
				case "look":
					Console.WriteLine("level " + Application.loadedLevelName);
					Host.drawn.ForEach(item => Console.WriteLine("  " + item));
					foreach (GameObject g in Host.Active().Where(g => g.transform.parent is null))
						Console.WriteLine("  " + g.name + " [" + g.tag + "] " + g.transform.position);
					break;
				case "get" when words.Length > 2:
					Get(string.Join(" ", words[1..^1]), words[^1]);
					break;
				default:
					Console.WriteLine(Usage);
					break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException or ArgumentOutOfRangeException or FormatException)
		{
			Console.WriteLine(Usage);
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>The active object of that name, else the first one with that tag.</summary>
	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name);
		if (found is null) Console.WriteLine("no object " + name);
		return found;
	}

	/// <summary>Prints a component's member: its type name, then fields or properties, dot-separated.</summary>
	static void Get(string name, string path)
	{
		string[] parts = path.Split('.');
		GameObject owner = Find(name);
		if (owner is null) return;
		object value = owner.GetComponent(parts[0]);
		if (value is null)
		{
			Console.WriteLine("no component " + parts[0]);
			return;
		}
		foreach (string part in parts.Skip(1))
		{
			if (value is null) break;
			const BindingFlags any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo field = value.GetType().GetField(part, any);
			PropertyInfo property = value.GetType().GetProperty(part, any);
			if (field is null && property is null)
			{
				Console.WriteLine("no member " + part);
				return;
			}
			value = field != null ? field.GetValue(value) : property.GetValue(value);
		}
		Console.WriteLine(value is null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture));
	}
}
