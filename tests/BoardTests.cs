/*
 * Each test starts the Board scene afresh, because the constructor restarts it. It drives the
 * scene through Play's Run commands. It then reads the menu buttons' texture offsets, the board
 * animation, which menu is active and the static rider pick.
 */
using UnityEngine;
using Xunit;

public class BoardTests : Play
{
	public BoardTests() => Game.Start("Board");

	/// <summary>
	/// Reads the "_MainTex" offset that the button's material holds. A material that was never
	/// given one reads as "(0, 0)".
	/// </summary>
	static string Offset(string button) => Get<Renderer>(button).material.values.TryGetValue("_MainTex", out object offset) ? offset.ToString() : "(0, 0)";

	[Fact]
	public void SinglePlaysTheBoardBackThenSwapsTheMenusAndPlaysItForward()
	{
		BoardScript board = Get<BoardScript>("Board");
		AnimationState clip = board.animation["boardAnimation"];
		Assert.True(board.menu1.active);
		Assert.False(board.menu2.active);
		Assert.Equal(new[] { "(0, 0)", "(0, -0.12)", "(0, -0.24)" }, new[] { Offset("single"), Offset("multi"), Offset("options") });
		Run("mouse multi", "mouse options", "wait 0.02");
		// "pressed" is a non-public field, so it is read by reflection through Play.Private.
		Assert.True((bool)Private(Get<Menu_Offset>("multi"), "pressed"));
		Assert.Null(board.animation.playing);
		Run("mouse single", "wait 1");
		Assert.Equal("boardAnimation", board.animation.playing);
		Assert.Equal(-0.6f, clip.speed);
		// Written as 1 - 0.6: one second at speed -0.6 takes 0.6 off a start time of 1, leaving
		// 0.4, checked to three places.
		Assert.Equal(1 - 0.6f, clip.time, 3);
		Run("wait 0.98");
		Assert.True(board.menu1.active);
		Run("wait 0.02");
		Assert.False(board.menu1.active);
		Assert.True(board.menu2.active);
		Assert.Equal(1, clip.speed);
		Assert.Equal("boardAnimation", board.animation.playing);
	}

	/// <summary>
	/// Each rider's row is its offset in y. After the pick, x moves to 0.5 and the row stays.
	/// </summary>
	[Theory]
	[InlineData("melvenia", 1, "0")]
	[InlineData("velroro", 2, "-0.24")]
	[InlineData("allazo", 3, "-0.72")]
	[InlineData("jalnevex", 4, "-0.48")]
	public void EachRiderButtonShowsItsRowAndPicksItsRiderOnce(string button, int id, string row)
	{
		Run("mouse single", "wait 2.1");
		Assert.Equal("(0, " + row + ")", Offset(button));
		Run("mouse " + button);
		Assert.Equal("(0.5, " + row + ")", Offset(button));
		Assert.Equal(id, AllSceneScript.choosenPlayer);
		Assert.True(Get<MusicFadeIn>("Music").startGame);
		// The pick is reset by hand, so the second click can show it is not made again.
		AllSceneScript.choosenPlayer = 0;
		Run("mouse " + button);
		Assert.Equal(0, AllSceneScript.choosenPlayer);
	}

	[Fact]
	public void StartDemoFadesTheMusicAndTheButtonIsGoneAfterTheFrame()
	{
		Run("click Start Demo");
		Assert.True(Get<MusicFadeIn>("Music").startGame);
		// The StartDemo object is gone at once, but its button stays in what was drawn until a
		// frame has passed.
		Assert.Null(GameObject.Find("StartDemo"));
		Run("wait 0.02");
		Assert.DoesNotContain("Button \"Start Demo\"", Host.drawn);
	}
}
