// Stand-in for UnityEngine's GUI, rendering, animation and audio. Nothing is drawn or heard: GUI keeps
// what each frame draws for the host and answers the button that the host clicked, a Material keeps the
// values set on it, Animation advances its playing state, Gizmos keeps its cubes, audio keeps its settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUISkin : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class RenderTexture : Texture
	{
	}

	public class Shader : Object
	{
		public bool isSupported = true;
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Box(Rect position, string text) => Host.drawn.Add("Box \"" + text + "\"");
		public static void Label(Rect position, string text) => Host.drawn.Add("Label \"" + text + "\"");
		public static void DrawTexture(Rect position, Texture image) => Host.drawn.Add("Texture " + (image ? image.name : "none"));
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}

		/// <summary>True for the first button drawn with the text that the host clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			Host.drawn.Add("Button \"" + text + "\"");
			if (Host.click != text) return false;
			Host.click = null;
			return true;
		}
	}

	public static class Screen
	{
		public static int width = 700, height = 350;
		public static bool showCursor;
	}

	public static class SystemInfo
	{
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
		}
	}

	public static class Gizmos
	{
		public static readonly List<Bounds> drawn = new List<Bounds>();

		public static void DrawCube(Vector3 center, Vector3 size) => drawn.Add(new Bounds(center, size));
	}

	public class Material : Object
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader)
		{
		}

		public void SetFloat(string name, float value) => values[name] = value;
		public void SetVector(string name, Vector4 vector) => values[name] = vector;
		public void SetMatrix(string name, Matrix4x4 matrix) => values[name] = matrix;
		public void SetTextureOffset(string name, Vector2 offset) => values[name] = offset;
		public override string ToString() => string.Join(", ", values.Select(v => v.Key + " " + v.Value));
	}

	public class Renderer : Component
	{
		Material own;

		public Material material => own ??= new Material(null);
	}

	public class Camera : Behaviour
	{
		Vector3? last;
		public DepthTextureMode depthTextureMode;
		public Vector3 velocity { get; private set; }
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.camera;

		/// <summary>From the camera's transform; camera space looks down its negative z.</summary>
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				Vector3 p = transform.position;
				Vector3[] axes = { transform.rotation * Vector3.right, transform.rotation * Vector3.up, -transform.forward };
				for (int i = 0; i < 3; i++) m.SetRow(i, new Vector4(axes[i].x, axes[i].y, axes[i].z, -Vector3.Dot(axes[i], p)));
				m.SetRow(3, new Vector4(0, 0, 0, 1));
				return m;
			}
		}

		/// <summary>The velocity from the camera's motion since the last frame.</summary>
		internal void Track()
		{
			velocity = last.HasValue && Time.deltaTime > 0 ? (transform.position - last.Value) / Time.deltaTime : Vector3.zero;
			last = transform.position;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public WrapMode wrapMode;
		public float speed = 1, time, length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The name of the playing state, or null.</summary>
		public string playing;

		public AnimationState this[string name] => states[name];
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, length = clip.length };
		public void Play(string animation) => playing = animation;
		public void CrossFade(string animation, float fadeLength) => playing = animation;

		/// <summary>Advances the playing state by its speed: Loop wraps, ClampForever holds the end, others stop there.</summary>
		internal void Step(float deltaTime)
		{
			if (playing == null) return;
			AnimationState s = states[playing];
			s.time += s.speed * deltaTime;
			if (s.wrapMode == WrapMode.Loop) s.time = (s.time % s.length + s.length) % s.length;
			else if (s.wrapMode == WrapMode.ClampForever) s.time = Math.Clamp(s.time, 0, s.length);
			else if (s.time < 0 || s.time > s.length)
			{
				s.time = 0;
				playing = null;
			}
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		float loudness = 1;
		public AudioClip clip;
		public float pitch = 1;
		public float volume { get => loudness; set => loudness = Math.Clamp(value, 0, 1); }
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleEmitter : Behaviour
	{
	}
}
