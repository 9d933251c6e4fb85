/*
 * Applies a blur driven by the main camera's velocity as a post effect. Start and every
 * OnRenderImage call CreateMaterials. That method builds the material once and turns the component
 * off when the shader check fails or depth render textures are unsupported. Each frame the
 * velocity is converted to camera-local axes and each axis is smoothed with SmoothDamp, using its
 * own stored rate. The smoothed vector and the settings then go to the material before the blit.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Image Effects/CameraZBlur")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode()]
public class CameraZoomBlurScript : PostEffectsBase
{
	public Shader ApplyShader;
	private Material _ApplyMaterial;
	/// <summary>
	/// Smoothed camera-local velocity kept across frames; the three float fields below hold
	/// SmoothDamp's per-axis rate and persist only because they are passed by ref.
	/// </summary>
	private Vector3 smoothedVelocity;
	public float Strength;
	public float smoothing;
	public float isStatic;
	public float DistanceMultiplier;
	private float zVelocity;
	private float yVelocity;
	private float xVelocity;

	public CameraZoomBlurScript()
	{
		Strength = 0.5f;
		smoothing = 0.1f;
		DistanceMultiplier = 15f;
	}

	public override void CreateMaterials()
	{
		// Unity's implicit bool on objects is false for null or destroyed materials, so either
		// case rebuilds it.
		if (!_ApplyMaterial)
		{
			if (!CheckShader(ApplyShader))
			{
				enabled = false;
				return;
			}
			_ApplyMaterial = new Material(ApplyShader);
			_ApplyMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
		// Checked on every call, even when the material already exists.
		if (!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
		{
			enabled = false;
		}
	}

	public virtual void Start()
	{
		CreateMaterials();
	}

	public virtual void OnEnable()
	{
		// ORs in Depth so any depth texture flags already set on the camera are kept.
		camera.depthTextureMode = camera.depthTextureMode | DepthTextureMode.Depth;
	}

	public virtual void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		CreateMaterials();
		// Local space gives x right, y up and z along the camera's forward direction.
		Vector3 cameraVelocity = Camera.main.transform.InverseTransformDirection(Camera.main.velocity);
		// The target is measured minus smoothed: with smoothed x at 0 and measured x at 4 the
		// target is 4, but once smoothed x reaches 2 the target falls to 2.
		smoothedVelocity.x = Mathf.SmoothDamp(smoothedVelocity.x, cameraVelocity.x - smoothedVelocity.x, ref xVelocity, smoothing);
		smoothedVelocity.y = Mathf.SmoothDamp(smoothedVelocity.y, cameraVelocity.y - smoothedVelocity.y, ref yVelocity, smoothing);
		smoothedVelocity.z = Mathf.SmoothDamp(smoothedVelocity.z, cameraVelocity.z - smoothedVelocity.z, ref zVelocity, smoothing);
		_ApplyMaterial.SetVector("_Velocity", smoothedVelocity);
		_ApplyMaterial.SetFloat("_texWidth", Screen.width);
		_ApplyMaterial.SetFloat("_texHeight", Screen.height);
		_ApplyMaterial.SetFloat("_Strength", Strength);
		_ApplyMaterial.SetFloat("_Static", isStatic);
		_ApplyMaterial.SetFloat("_distancefactor", DistanceMultiplier);
		Graphics.Blit(source, destination, _ApplyMaterial);
	}
}
