/*
 * Draws an immediate-mode main menu on every OnGUI pass and picks the screen from menuNumber.
 * Buttons store the chosen player, game mode and track in static fields on AllSceneScript, which
 * other scenes can read. They also play a click sound and move between screens by changing
 * menuNumber. The start buttons fade the music and run StartGame, which waits and then loads a
 * scene chosen by track number.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class NavigationScript : MonoBehaviour
{
	public GUISkin newSkin;
	public Texture2D background;
	public Texture2D backgroundcredits;
	public Texture2D playerTexture;
	public Texture2D playerNone;
	public Texture2D playerGrinsven;
	public Texture2D playerHolmes;
	public Texture2D playerVlaeymans;
	public Texture2D playerMengelis;
	/// <summary>
	/// Indexed by playerName from 0 to 4, so it needs at least five entries; entry 0 is shown
	/// before a rider is picked.
	/// </summary>
	public string[] playerNameArray;
	public int playerName;
	public AllSceneScript remember;
	public MusicFadeIn musicFadeIn;
	public Transform rememberObject;
	public GameObject buttonClick;
	/// <summary>
	/// Screen shown: 0 main, 1 player select, 4 credits, 5 race type, 6 track choice; any other
	/// value draws only the background.
	/// </summary>
	public int menuNumber;

	public virtual void theNavMenu()
	{
		GUI.DrawTexture(new Rect(0, 0, 700, 350), background, ScaleMode.ScaleToFit);
		// The screen checks are separate ifs, so a change made in one block can show a later block
		// in the same pass; for example, Credits turns 0 into 4 and the credits block draws at
		// once.
		if (menuNumber == 0)
		{
			// Runs every frame on the main screen, so going Back from player select clears any
			// rider chosen there.
			playerTexture = playerNone;
			AllSceneScript.choosenPlayer = 0;
			playerName = 0;
			// Child rects inside the group are offset by (8, 60).
			GUI.BeginGroup(new Rect(8, 60, 700, 350));
			if (GUI.Button(new Rect(5, 10, 130, 24), "Single Player"))
			{
				menuNumber++;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(5, 40, 130, 24), "-"))
			{
			}
			if (GUI.Button(new Rect(5, 70, 130, 24), "-"))
			{
			}
			if (GUI.Button(new Rect(5, 100, 130, 40), "Credits"))
			{
				menuNumber += 4;
				buttonClick.audio.Play();
			}
			GUI.EndGroup();
		}
		if (menuNumber == 1)
		{
			GUI.BeginGroup(new Rect(8, 60, 700, 350));
			GUI.Label(new Rect(5, 15, 600, 24), "Select player");
			if (GUI.Button(new Rect(5, 40, 130, 24), "#02 Rider A"))
			{
				AllSceneScript.choosenPlayer = 3;
				playerName = 3;
				playerTexture = playerHolmes;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(5, 70, 130, 24), "#18 Rider B"))
			{
				AllSceneScript.choosenPlayer = 2;
				playerName = 2;
				playerTexture = playerVlaeymans;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(5, 100, 130, 24), "#91 Rider C"))
			{
				AllSceneScript.choosenPlayer = 1;
				playerName = 1;
				playerTexture = playerGrinsven;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(5, 130, 130, 24), "#95 Rider D"))
			{
				AllSceneScript.choosenPlayer = 4;
				playerName = 4;
				playerTexture = playerMengelis;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(5, 250, 130, 24), "Back"))
			{
				menuNumber--;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(545, 250, 130, 40), "Next"))
			{
				// Next does nothing until a rider is chosen; this path sets mode and track to 1
				// itself and never passes through screens 5 or 6.
				if (AllSceneScript.choosenPlayer != 0)
				{
					AllSceneScript.choosenGameMode = 1;
					AllSceneScript.choosenTrack = 1;
					musicFadeIn.ButtonPressed();
					buttonClick.audio.Play();
					StartCoroutine(StartGame());
				}
			}
			GUI.EndGroup();
			// Drawn after EndGroup, so these rects are not shifted by the group offset.
			GUI.DrawTexture(new Rect(485, 15, 200, 200), playerTexture);
			GUI.Label(new Rect(485, 215, 200, 200), playerNameArray[playerName]);
		}
		if (menuNumber == 4)
		{
			GUI.DrawTexture(new Rect(0, 0, 700, 350), backgroundcredits, ScaleMode.ScaleToFit);
			GUI.BeginGroup(new Rect(8, 60, 700, 350));
			GUI.Label(new Rect(5, 15, 600, 24), String.Empty);
			GUI.Label(new Rect(5, 32, 600, 24), String.Empty);
			GUI.Label(new Rect(5, 46, 600, 24), String.Empty);
			if (GUI.Button(new Rect(5, 250, 130, 40), "Back"))
			{
				// Subtracting 4 returns to the main screen.
				menuNumber -= 4;
				buttonClick.audio.Play();
				GUI.DrawTexture(new Rect(0, 0, 700, 350), background, ScaleMode.ScaleToFit);
			}
			GUI.EndGroup();
		}
		if (menuNumber == 5)
		{
			GUI.BeginGroup(new Rect(8, 60, 700, 350));
			GUI.Label(new Rect(5, 15, 600, 24), "Race type:");
			if (GUI.Button(new Rect(5, 40, 130, 24), "Free Ride"))
			{
				AllSceneScript.choosenGameMode = 1;
				buttonClick.audio.Play();
				print("button made");
			}
			if (GUI.Button(new Rect(5, 250, 130, 24), "Back"))
			{
				menuNumber--;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(545, 250, 130, 40), "Next"))
			{
				// Next on this screen only advances once a game mode is set, moving to track
				// choice.
				if (AllSceneScript.choosenGameMode != 0)
				{
					buttonClick.audio.Play();
					menuNumber++;
				}
			}
			GUI.EndGroup();
		}
		if (menuNumber == 6)
		{
			GUI.BeginGroup(new Rect(8, 60, 700, 350));
			GUI.Label(new Rect(5, 15, 600, 24), "Choose Track:");
			if (GUI.Button(new Rect(5, 40, 130, 24), "Demo level"))
			{
				AllSceneScript.choosenTrack = 1;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(5, 250, 130, 24), "Back"))
			{
				menuNumber--;
				buttonClick.audio.Play();
			}
			if (GUI.Button(new Rect(545, 250, 130, 40), "Start"))
			{
				// Start here depends only on a game mode being set; the track keeps whatever value
				// it already held.
				if (AllSceneScript.choosenGameMode != 0)
				{
					musicFadeIn.ButtonPressed();
					buttonClick.audio.Play();
					StartCoroutine(StartGame());
				}
			}
			GUI.EndGroup();
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = newSkin;
		// Set on every GUI pass, so the cursor stays visible while this menu is active.
		Screen.showCursor = true;
		theNavMenu();
	}

	public virtual IEnumerator StartGame()
	{
		// WaitForSeconds counts scaled game time.
		yield return new WaitForSeconds(2);
		// Tracks 1 to 3 each map to one scene name; any other value loads nothing.
		if (AllSceneScript.choosenTrack == 1) Application.LoadLevel("Scene");
		if (AllSceneScript.choosenTrack == 2) Application.LoadLevel("Genk");
		if (AllSceneScript.choosenTrack == 3) Application.LoadLevel("Reutlingen");
	}
}
