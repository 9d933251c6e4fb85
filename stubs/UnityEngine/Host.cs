// Stand-in for the engine's own part: the scene, the frame loop that sends the scripts their messages by
// name, coroutines, destroys, Instantiate and level loads, with Time, Input and Application. Host is not
// in the engine's API: it is what the example and the tests drive, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The builder of each level, by name, as the host registers them.</summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>What the last frame's OnGUI drew, in order.</summary>
		public static readonly List<string> drawn = new List<string>();
		/// <summary>The text of the GUI button that the host clicked; the next frame's button answers it.</summary>
		public static string click;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static string levelToLoad;
		internal static double time;
		static int frame;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		/// <summary>An empty engine: no objects, no time passed, nothing held.</summary>
		public static void Reset()
		{
			scene.Clear();
			routines.Clear();
			doomed.Clear();
			drawn.Clear();
			Input.axes.Clear();
			Gizmos.drawn.Clear();
			levelToLoad = click = null;
			time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
		}

		public static List<GameObject> Active() => scene.Where(g => g.active && !g.destroyed).ToList();
		internal static List<T> All<T>() => Active().SelectMany(g => g.components.OfType<T>()).ToList();

		/// <summary>
		/// One frame, a fixed step of 0.02 s times timeScale: FixedUpdate and physics (none while time
		/// stands still), Update, coroutines, animation, LateUpdate, OnGUI, the camera's OnRenderImage,
		/// then the destroys and the level load that the frame asked for.
		/// </summary>
		public static void Frame()
		{
			Input.NextFrame();
			frame++;
			time += Time.deltaTime;
			if (Time.deltaTime > 0)
			{
				Each(All<MonoBehaviour>(), "FixedUpdate");
				Physics.Step();
			}
			Each(All<MonoBehaviour>(), "Update");
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner) routines.Remove(r);
				else if (r.owner.gameObject.active && frame > r.frame && time >= r.until - 1e-6) Resume(r);
			}
			foreach (Animation a in All<Animation>()) if (a.enabled) a.Step(Time.deltaTime);
			Each(All<MonoBehaviour>(), "LateUpdate");
			drawn.Clear();
			Each(All<MonoBehaviour>(), "OnGUI");
			click = null;
			foreach (Camera camera in All<Camera>())
			{
				camera.Track();
				if (camera.enabled) Each(camera.gameObject.components.OfType<MonoBehaviour>().ToList(), "OnRenderImage", null, null);
			}
			foreach (Object o in doomed.ToList()) Remove(o);
			doomed.Clear();
			if (levelToLoad != null) Load();
		}

		static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			if (!levels.TryGetValue(name, out Action build))
			{
				Console.WriteLine("Level '" + name + "' couldn't be loaded: no scene has that name");
				return;
			}
			foreach (GameObject g in scene.Where(g => g.transform.parent is null && !g.kept).ToList()) Remove(g);
			Application.loadedLevelName = name;
			build();
			Console.WriteLine("Loaded level " + name);
		}

		/// <summary>Wakes each script (Awake, OnEnable), starts the enabled ones, then sends the message.</summary>
		static void Each(List<MonoBehaviour> scripts, string message, params object[] args)
		{
			scripts.ForEach(Wake);
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.enabled || !script.gameObject.active) continue;
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
				Call(script, message, args);
			}
		}

		static void Wake(MonoBehaviour script)
		{
			if (script.awake) return;
			script.awake = true;
			Call(script, "Awake");
			if (script.enabled) Call(script, "OnEnable");
		}

		/// <summary>Calls the script's method of that name, if it has one; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour script, string name, params object[] args)
		{
			if (!methods.TryGetValue((script.GetType(), name), out MethodInfo method))
			{
				method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[(script.GetType(), name)] = method;
			}
			try
			{
				if (method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) script.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.GetType().Name + " in " + script.GetType().Name + "." + name + ": " + e.Message);
			}
		}

		/// <summary>SendMessage: every script on the object that has the method gets the call.</summary>
		internal static void Send(GameObject target, string name, params object[] args)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList()) Call(script, name, args);
		}

		/// <summary>Runs the coroutine up to its first yield; it goes on when what it waits for has passed.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
			return new Coroutine();
		}

		static void Resume(Routine r)
		{
			bool more = false;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.GetType().Name + " in a coroutine of " + r.owner.GetType().Name + ": " + e.Message);
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			r.until = r.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
		}

		internal static void Destroy(Object o, bool now)
		{
			if (now) Remove(o);
			else doomed.Add(o);
		}

		static void Remove(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform) Remove(child.gameObject);
				g.components.ToList().ForEach(Remove);
				g.transform.parentTransform?.children.Remove(g.transform);
				scene.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour script && script.awake && script.enabled && c.gameObject.active) Call(script, "OnDisable");
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Keep(Object o)
		{
			Transform t = (o as GameObject ?? ((Component)o).gameObject).transform;
			while (t.parentTransform != null) t = t.parentTransform;
			t.gameObject.kept = true;
		}

		/// <summary>Takes the object and its children out of the scene: a prefab gets no messages until copied.</summary>
		public static void Prefab(GameObject g)
		{
			scene.Remove(g);
			foreach (Transform child in g.transform) Prefab(child.gameObject);
		}

		/// <summary>
		/// Copies the whole hierarchy with its components; a field that pointed into the original points
		/// at the copy's part, others stay. The copy wakes at once and starts before its first update.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = CopyTree(source, copies);
			foreach (Component c in copies.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object part)) f.SetValue(c, part);
			copy.name = source.name + "(Clone)";
			copy.transform.parentTransform = null;
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.GetComponentsInChildren(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(s => s.gameObject.active).ToList().ForEach(Wake);
			return copies[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject g = (GameObject)source.Copy();
			copies[source] = g;
			g.components = source.components.Select(c => copies[c] = c.Copy()).Cast<Component>().ToList();
			g.transform = (Transform)copies[source.transform];
			g.transform.children = source.transform.children.Select(child => CopyTree(child.gameObject, copies).transform).ToList();
			foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>()) script.awake = script.started = false;
			scene.Add(g);
			return g;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => deltaTime;
		public static float smoothDeltaTime => deltaTime;
	}

	/// <summary>The axes and keys that the host sets: a pressed key is down for one frame and up the frame after.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

		public static void Press(string key) => pressed.Add(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetKey(string name) => down.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLowerInvariant());
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString().ToLowerInvariant());

		internal static void NextFrame()
		{
			(up, down, pressed) = (down, pressed, up);
			pressed.Clear();
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		/// <summary>At the end of the frame every object not kept goes and the level's builder makes the new scene.</summary>
		public static void LoadLevel(string name) => Host.levelToLoad = name;
	}
}
