// Stand-in for UnityEngine's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the attributes, enums and small types that the scripts name. Plain C#: the frame
// loop, destroys, Instantiate and level loads that these hand on to are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
	public class Object
	{
		internal bool destroyed;
		public HideFlags hideFlags;
		public virtual string name { get; set; }

		/// <summary>A destroyed object compares equal to null and tests false, as the scripts' checks expect.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public static void Destroy(Object obj) => Host.Destroy(obj, false);
		public static void DestroyImmediate(Object obj) => Host.Destroy(obj, true);
		public static void DontDestroyOnLoad(Object target) => Host.Keep(target);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Instantiate(original, position, rotation);
		internal Object Copy() => (Object)MemberwiseClone();
		/// <summary>
		/// Gives the bare name. Unity's Object.ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() => name;
	}
#pragma warning restore CS0660, CS0661

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public GameObject gameObject => this;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public NetworkView networkView => GetComponent<NetworkView>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		/// <summary>
		/// Only creates, attaches and lists the component, and no Awake or OnEnable runs here.
		/// Unity's AddComponent wakes a script on an active object at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>This object's components first, then each child's, in order.</summary>
		public Component[] GetComponentsInChildren(Type type) =>
			components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type))).ToArray();

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public void SendMessage(string methodName) => Host.Send(this, methodName);
		public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value);
		public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public NetworkView networkView => gameObject.networkView;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool on = true;

		/// <summary>A script that has woken gets OnEnable or OnDisable when this changes.</summary>
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour script && script.awake) Host.Call(script, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		/// <summary>
		/// Writes straight to the console, where Unity's print logs through Debug.Log.
		/// </summary>
		public static void print(object message) => Console.WriteLine(message);
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	/// <summary>Position and rotation are kept local to the parent; no scale.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Turns by Euler angles in degrees about the local axes.</summary>
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
		public Vector3 InverseTransformPoint(Vector3 point) => InverseTransformDirection(point - position);
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu path is dropped. Unity lists the script under it in the editor's Add Component
		/// menu.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Stores nothing, so AddComponent never adds the required type. In Unity, adding the
		/// script also adds the required component when it is missing.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public enum HideFlags { None, HideAndDontSave }

	public enum WrapMode { Default, Once, Loop, ClampForever }

	public enum ScaleMode { ScaleToFit }

	[Flags]
	public enum DepthTextureMode { None = 0, Depth = 1 }

	public enum RenderTextureFormat { Depth }

	public enum KeyCode { C, R }
}
