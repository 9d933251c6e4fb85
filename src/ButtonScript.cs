/*
 * Draws an immediate-mode "Start Demo" button; a click starts the music fade-out and destroys this
 * object, so the button disappears.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonScript : MonoBehaviour
{
	public MusicFadeIn musicFadeIn;

	public virtual void OnGUI()
	{
		GUI.Box(new Rect(80, 120, 100, 90), string.Empty);
		if (GUI.Button(new Rect(90, 130, 80, 20), "Start Demo"))
		{
			this.musicFadeIn.ButtonPressed();
			Destroy(this.gameObject);
		}
	}
}
