/*
 * Applies a full-screen blur pass driven by the change in the camera's view matrix between frames.
 * On each OnRenderImage it sends last frame's stored matrix to a material it creates on first use.
 * It then builds and stores a sign-adjusted copy of the current view matrix and passes that copy's
 * inverse, the tuning values and the screen size. Finally it blits the image through the material.
 * storedView is the only state carried from frame to frame.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Image Effects/CameraMBlur")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode()]
public class CameraMBlurScript : MonoBehaviour
{
	/// <summary>
	/// Adjusted view matrix from the previous OnRenderImage; read before being replaced each frame.
	/// </summary>
	private Matrix4x4 storedView;
	public Shader compositeShader;
	public float Strength;
	public float Clamps;
	public float DistanceMultiplier;
	public float RotationalMultiplier;
	private Material m_CompositeMaterial;

	public CameraMBlurScript()
	{
		Strength = 250f;
		Clamps = 0.3f;
		DistanceMultiplier = 2f;
		RotationalMultiplier = 2f;
	}

	public virtual void Start()
	{
		Camera.main.depthTextureMode = DepthTextureMode.Depth;
	}

	private Material GetCompositeMaterial()
	{
		// Unity's overloaded null check also treats a destroyed material as null, so after
		// OnDisable destroys it a new one is built on the next render.
		if (m_CompositeMaterial == null)
		{
			m_CompositeMaterial = new Material(compositeShader);
			m_CompositeMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
		return m_CompositeMaterial;
	}

	public virtual void OnDisable()
	{
		DestroyImmediate(m_CompositeMaterial);
	}

	public virtual void OnPreCull()
	{
	}

	public virtual void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		Material material = GetCompositeMaterial();
		// Must be set before storedView is overwritten below, so the shader gets the previous
		// frame's matrix. On the first frame it is the default all-zero matrix.
		material.SetMatrix("_Myviewprev", storedView);
		// After transposing, the negated cells are original elements [2,0], [2,1], [0,2], [1,2]
		// and [2,3], which flips the sign of every x/z and y/z rotation term and of the z
		// translation.
		Matrix4x4 view = camera.worldToCameraMatrix.transpose;
		Vector4 row0 = view.GetRow(0);
		Vector4 row1 = view.GetRow(1);
		Vector4 row2 = view.GetRow(2);
		Vector4 row3 = view.GetRow(3);
		row0.z = -row0.z;
		row1.z = -row1.z;
		row2.x = -row2.x;
		row2.y = -row2.y;
		row3.z = -row3.z;
		view.SetRow(0, row0);
		view.SetRow(1, row1);
		view.SetRow(2, row2);
		view.SetRow(3, row3);
		// Kept for the next frame's _Myviewprev; only its inverse is sent as the current matrix.
		storedView = view;
		material.SetFloat("_Strength", Strength);
		material.SetFloat("_texWidth", Screen.width);
		material.SetFloat("_texHeight", Screen.height);
		material.SetMatrix("_Myview", storedView.inverse);
		material.SetFloat("_smoothTime", Time.smoothDeltaTime);
		material.SetFloat("_Bonus", DistanceMultiplier);
		material.SetFloat("_RotBonus", RotationalMultiplier);
		material.SetFloat("_Clamp", Clamps);
		Graphics.Blit(source, destination, material);
	}
}
