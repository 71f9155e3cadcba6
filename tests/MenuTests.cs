/*
 * Drives the menu through World's typed commands and checks the screen by reading labels and
 * visibility from the "show" dump. Each test begins with World.Start, which resets every static
 * and picks a fresh prefs file, so no test sees another's name, coins or progress. The tests cover
 * the name check, locked and open matches, moving on after a win, and which leaderboard buttons
 * appear in the menu and after a match.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void NameNeedsThreeLettersThenIsWelcomedAndSentAsPName()
	{
		World.Start();
		// "al" has two letters, one short of the three needed, so the required hint shows and
		// continue stays hidden.
		World.Run("name al");
		Assert.True(World.Shown("UserNamePanel/txt_required"));
		Assert.False(World.Shown("UserNamePanel/btn_continue"));

		World.Run("name AlexandriaX");
		Assert.False(World.Shown("UserNamePanel/txt_required"));
		Assert.True(World.Shown("UserNamePanel/btn_continue"));
		// The ten-letter name is expected cut to eight characters plus "..", while the board
		// request is expected to carry it whole and lowercased as pName.
		Assert.Equal("Alexandr..", World.Label("UserNamePanel/txt_welcome"));
		Assert.Contains("\"pName\":\"alexandriax\"", World.Run("board"));
	}

	[Fact]
	public void OnlyTheFirstMatchIsOpenAndFillsTheDetailPanel()
	{
		World.Start();
		// One Run types its commands in order and returns everything printed meanwhile, so the
		// lock message can come from "open 2".
		Assert.Contains("This match is locked", World.Run("matches", "open 2"));
		Assert.False(World.Shown("panel_matchDetail/btn_play"));

		World.Run("open 1");
		Assert.Equal("DELHI VS MUMBAI", World.Label("panel_matchDetail/Head/txt_teams"));
		Assert.Equal("Feroz Shah Kotla, Delhi", World.Label("panel_matchDetail/txt_stadium"));
		Assert.Equal("Mumbai need 11 runs from 11 balls with 3 wickets in hand.", World.Label("panel_matchDetail/txt_details"));
		Assert.Equal("[Delhi]", World.Label("panel_matchDetail/img_team1"));
		Assert.Equal("[Mumbai]", World.Label("panel_matchDetail/img_team2"));
		Assert.Equal("1", World.Label("panel_matchDetail/matchId"));
	}

	[Fact]
	public void NextReloadsTheMenuOnTheNextMatch()
	{
		World.Start();
		// WinMatch plays match 1, hitting every ball until game_over, then lets 1.5 seconds of
		// frames run before returning.
		World.WinMatch();
		World.Run("next");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal("GUJRAT VS KKR", World.Label("panel_matchDetail/Head/txt_teams"));
		Assert.Equal("2", World.Label("panel_matchDetail/matchId"));
		// After "next" the menu is expected to open straight onto match 2's detail, not the main
		// menu text.
		Assert.False(World.Shown("panel_mainMenu/txt_menu"));
	}

	[Fact]
	public void BoardButtonsInTheMenuAndAfterAMatch()
	{
		World.Start();
		World.Run("board");
		Assert.True(World.Shown("LeaderBoard/btn_close"));
		Assert.False(World.Shown("LeaderBoard/btn_home") || World.Shown("LeaderBoard/btn_retry"));
		World.Run("close");
		Assert.False(World.Shown("LeaderBoard/btn_close"));

		World.Run("matches", "open 1", "play");
		// Line(0) sends every ball at the stumps so the match is lost; Until runs frames for up to
		// 60 simulated seconds waiting for the loss panel.
		World.Line(0);
		Assert.True(World.Until(() => World.Shown("panel_gameOverTopMatch/panel/Loose")));
		World.Run("retry");
		// Retry reloads level 1 with the HUD back at the match's opening position: 149 runs, 7
		// wickets, 18.1 overs.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("149/", World.Label("hud/txt_score"));
		Assert.Equal("7", World.Label("hud/txt_wicket"));
		Assert.Equal("18.1", World.Label("hud/txt_balls"));

		World.Run("board");
		Assert.True(World.Shown("LeaderBoard/btn_home") && World.Shown("LeaderBoard/btn_retry"));
		Assert.False(World.Shown("LeaderBoard/btn_close"));
		World.Run("home");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// Going home is expected to clear the shared score and count one step toward the next
		// interstitial.
		Assert.Equal(0, Singleton.instance.score);
		Assert.Equal(1, Scenes.data.IntertialfrequencyCurentCount);
	}
}
