/*
 * A character selection entry. Start shows the character's texture row. The first click shifts to
 * the selected half of the texture, stores the character's ID in AllSceneScript.choosenPlayer and
 * starts the music fade-out.
 */
using System;
using UnityEngine;

[Serializable]
public class Menu_Offset_Player : MonoBehaviour
{
	public bool melvenia;
	public bool allazo;
	public bool jalnevex;
	public bool velroro;
	/// <summary>
	/// Once set, later clicks on this entry do nothing. The flag is per entry, so another
	/// character's entry can still be clicked and overwrite the stored ID.
	/// </summary>
	private bool pressed;
	public MusicFadeIn musicFadeIn;
	public BoardScript _parent;
	public AllSceneScript remember;
	[NonSerialized]
	public static int choosenPlayer;

	public virtual void Start()
	{
		// Each character gets its row in the texture, and melvenia keeps row 0.
		if (this.allazo)
		{
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -0.72f));
		}
		if (this.jalnevex)
		{
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -0.48f));
		}
		if (this.velroro)
		{
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -0.24f));
		}
	}

	/// <summary>
	/// x offset 0.5 shows the selected half of the texture. IDs written are melvenia 1, velroro 2,
	/// allazo 3, jalnevex 4.
	/// </summary>
	public virtual void OnMouseDown()
	{
		// If several character flags are set on one entry, only the first matching branch in this
		// order runs, because that branch sets pressed first.
		if (this.melvenia && !this.pressed)
		{
			this.pressed = true;
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, 0));
			AllSceneScript.choosenPlayer = 1;
			this.musicFadeIn.ButtonPressed();
		}
		if (this.allazo && !this.pressed)
		{
			this.pressed = true;
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, -0.72f));
			AllSceneScript.choosenPlayer = 3;
			this.musicFadeIn.ButtonPressed();
		}
		if (this.velroro && !this.pressed)
		{
			this.pressed = true;
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, -0.24f));
			AllSceneScript.choosenPlayer = 2;
			this.musicFadeIn.ButtonPressed();
		}
		if (this.jalnevex && !this.pressed)
		{
			this.pressed = true;
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0.5f, -0.48f));
			AllSceneScript.choosenPlayer = 4;
			this.musicFadeIn.ButtonPressed();
		}
	}
}
