// Stand-in for the image-effect base script that CameraZoomBlurScript extends: a plain behaviour with the
// two members its child calls, written from that caller.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
	public virtual void CreateMaterials()
	{
	}

	/// <summary>Whether the shader is there and this machine supports it.</summary>
	public virtual bool CheckShader(Shader s) => s && s.isSupported;
}
