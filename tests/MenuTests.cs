/*
 * Each test starts from a fresh main menu and clicks GUI buttons by their text through Run. It
 * checks the menu number, what was drawn, the music and the static rider and track choice. The
 * last two tests follow Next through the two-second wait into the "Scene" level.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	public MenuTests() => Game.Start("Mainmenu");

	NavigationScript Menu => Get<NavigationScript>("Menu");

	[Fact]
	public void MainMenuOpensRiderSelectAndCreditsAndBackClearsTheRiderPick()
	{
		Run("click Single Player");
		Assert.Equal(1, Menu.menuNumber);
		Assert.Contains("Label \"Select player\"", Host.drawn);
		// Back, after a frame, clears the pick to 0 and puts the "no rider" portrait back.
		Run("click #02 Rider A", "click Back", "wait 0.02");
		Assert.Equal(0, Menu.menuNumber);
		Assert.Equal(0, AllSceneScript.choosenPlayer);
		Assert.Equal("no rider", Menu.playerTexture.name);
		Run("click Credits");
		Assert.Equal(4, Menu.menuNumber);
		Assert.Contains("Texture credits", Host.drawn);
		Run("click Back");
		Assert.Equal(0, Menu.menuNumber);
	}

	/// <summary>
	/// Ids do not follow the button order: Rider A is 3, B is 2, C is 1 and D is 4.
	/// </summary>
	[Theory]
	[InlineData("#02 Rider A", 3)]
	[InlineData("#18 Rider B", 2)]
	[InlineData("#91 Rider C", 1)]
	[InlineData("#95 Rider D", 4)]
	public void EachRiderButtonSetsItsIdPortraitAndName(string button, int id)
	{
		Run("click Single Player", "click " + button, "wait 0.02");
		// Drops the four-character number prefix, so "#02 Rider A" gives "Rider A".
		string rider = button.Substring(4);
		Assert.Equal(id, AllSceneScript.choosenPlayer);
		Assert.Equal(rider, Menu.playerTexture.name);
		Assert.Contains("Label \"" + rider + "\"", Host.drawn);
	}

	[Fact]
	public void NextNeedsARiderThenFadesTheMusicAndLoadsTrackOneTwoSecondsLater()
	{
		MusicFadeIn music = Get<MusicFadeIn>("Music");
		// With no rider picked, Next does nothing: three seconds later the menu is still 1 and the
		// music has not begun its fade.
		Run("click Single Player", "click Next", "wait 3");
		Assert.Equal(1, Menu.menuNumber);
		Assert.False(music.startGame);
		Run("click #91 Rider C", "click Next");
		Assert.True(music.startGame);
		// The level loads about two seconds after Next: at 1.9 s the menu is still loaded, and at
		// 2.1 s the track is.
		Run("wait 1.9");
		Assert.Equal("Mainmenu", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Scene", Application.loadedLevelName);
		Assert.Equal(1, AllSceneScript.choosenTrack);
	}

	[Fact]
	public void MenuMusicPlaysRisesToAboutPointEightAndFallsOnceStartIsPressed()
	{
		AudioSource music = Get<AudioSource>("Music");
		Assert.True(music.isPlaying);
		Assert.Equal("menu music", music.clip.name);
		Assert.InRange(music.volume, 0.1f, 0.15f);
		Run("wait 3");
		Assert.InRange(music.volume, 0.79f, 0.81f);
		Run("wait 3");
		Assert.InRange(music.volume, 0.79f, 0.81f);
		// One second into the fade after Next, the volume is down from about 0.8 to between 0.55
		// and 0.65.
		Run("click Single Player", "click #91 Rider C", "click Next", "wait 1");
		Assert.InRange(music.volume, 0.55f, 0.65f);
	}

	[Fact]
	public void TheAllSceneObjectAndTheRiderChoiceOutliveTheLoad()
	{
		AllSceneScript remember = Get<AllSceneScript>("AllScene");
		Run("click Single Player", "click #18 Rider B", "click Next", "wait 2.1");
		Assert.Equal("Scene", Application.loadedLevelName);
		Assert.True(remember);
		// The same AllSceneScript instance is found after the load, not a new one.
		Assert.Same(remember, Get<AllSceneScript>("AllScene"));
		Assert.Equal(2, AllSceneScript.choosenPlayer);
		// Rider B's id 2 puts "Velroro(Clone)" on the track as the player.
		Assert.Equal("Velroro(Clone)", Find("Player").name);
	}
}
