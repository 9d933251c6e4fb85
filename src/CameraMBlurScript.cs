using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Image Effects/CameraMBlur")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode()]
public class CameraMBlurScript : MonoBehaviour
{
	/// <summary>
	/// Holds the view matrix from the previous rendered frame, so the shader can compare the old
	/// and current views to find per-pixel motion.
	/// </summary>
	private Matrix4x4 values;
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
		// The composite shader samples scene depth, so the main camera must render a depth
		// texture.
		Camera.main.depthTextureMode = DepthTextureMode.Depth;
	}

	private Material GetCompositeMaterial()
	{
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
		// Must be set before values is overwritten below, so the shader gets the previous frame's
		// matrix. On the first frame it is the default all-zero matrix.
		material.SetMatrix("_Myviewprev", values);
		Matrix4x4 matrix4x = camera.worldToCameraMatrix.transpose;
		Vector4 row = matrix4x.GetRow(0);
		Vector4 row2 = matrix4x.GetRow(1);
		Vector4 row3 = matrix4x.GetRow(2);
		Vector4 row4 = matrix4x.GetRow(3);
		// These sign flips change the transposed world-to-camera matrix into the convention the
		// shader expects; the exact pattern matters to the shader.
		row.z = -row.z;
		row2.z = -row2.z;
		row3.x = -row3.x;
		row3.y = -row3.y;
		row4.z = -row4.z;
		matrix4x.SetRow(0, row);
		matrix4x.SetRow(1, row2);
		matrix4x.SetRow(2, row3);
		matrix4x.SetRow(3, row4);
		values = matrix4x;
		material.SetFloat("_Strength", Strength);
		material.SetFloat("_texWidth", Screen.width);
		material.SetFloat("_texHeight", Screen.height);
		material.SetMatrix("_Myview", values.inverse);
		// Smoothed frame time lets the shader scale blur by elapsed time, so frame-rate spikes
		// cause less blur jitter.
		material.SetFloat("_smoothTime", Time.smoothDeltaTime);
		material.SetFloat("_Bonus", DistanceMultiplier);
		material.SetFloat("_RotBonus", RotationalMultiplier);
		material.SetFloat("_Clamp", Clamps);
		Graphics.Blit(source, destination, material);
	}
}
