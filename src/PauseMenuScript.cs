/*
 * Draws the pause menu on every OnGUI call while enabled, and drawing it pauses audio. Resume
 * restores time scale and audio and disables this component, so the menu stops drawing. Main Menu
 * and Restart load a scene.
 */
using UnityEngine;

[System.Serializable]
public class PauseMenuScript : MonoBehaviour
{
	public GUISkin newSkin;
	public Texture2D logoTexture;
	public AllSceneScript remember;
	
	public virtual void  thePauseMenu (){
		GUI.DrawTexture(new Rect(0,0,700,350), logoTexture, ScaleMode.ScaleToFit, true);
		GUI.BeginGroup(new Rect(5, 5, 700, 350));
		AudioListener.pause = true;
		if(GUI.Button(new Rect(5,10, 130, 24), "Resume")){
			Time.timeScale = 1;
			AudioListener.pause = false;
			enabled = false;
		}  
			
		if(GUI.Button(new Rect(5, 70, 130, 24), "Main Menu")){
			Application.LoadLevel("Mainmenu");
			AudioListener.pause = false;
			Time.timeScale = 1;
		}
		// Buttons are placed by their rects, not by code order, so Restart sits between Resume and
		// Main Menu.
		if(GUI.Button(new Rect(5, 40, 130, 24), "Restart")){
			// For a track number outside 1 to 3, no scene loads, but time and audio still resume.
			if(AllSceneScript.choosenTrack == 1)
				Application.LoadLevel("Scene");
			if(AllSceneScript.choosenTrack == 2)
				Application.LoadLevel("Genk");
			if(AllSceneScript.choosenTrack == 3)
				Application.LoadLevel("Reutlingen");
			AudioListener.pause = false;
			Time.timeScale = 1;
		}
		GUI.EndGroup();
		
		
	}
	
	public virtual void  OnGUI (){
		GUI.skin = newSkin;
		Screen.showCursor = true;
		thePauseMenu();
	}
	
}
