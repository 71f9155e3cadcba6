/*
 * xUnit tests that drive the game through the World helper and check what a player would see. Each
 * test starts a fresh world, or restarts on the same saved prefs, and sends text commands. It then
 * runs frames until a condition holds and reads HUD labels, which panels are shown, Singleton
 * state, GameData and the prefs file. Random.InitState fixes the shot sequence where a test counts
 * shots or runs, so those checks can be repeated.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Opens match 1 from the match list and plays it; four tests start from the HUD this leaves:
	/// 149 scored, 7 wickets, over 18.1, 11 needed from 11 balls.
	/// </summary>
	static void PlayFirstMatch()
	{
		World.Start();
		World.Run("matches", "open 1", "play");
	}

	[Fact]
	public void PlayShowsTheListEntryAndTheTeam()
	{
		PlayFirstMatch();
		Assert.Equal("149/", World.Label("hud/txt_score"));
		Assert.Equal("7", World.Label("hud/txt_wicket"));
		Assert.Equal("18.1", World.Label("hud/txt_balls"));
		Assert.Equal("need 11 runs in 11", World.Label("hud/txt_toWin"));
		Assert.Equal("Mumbai", World.Label("hud/txt_teamName"));
		Assert.Equal("[Mumbai]", World.Label("hud/img_teamLogo"));
		// Skip(2).Take(5) takes the third to seventh sprite renderers in tree order; their colours
		// must equal GameData.MI element by element.
		Color[] colours = GameData.Player.GetComponentsInChildren<SpriteRenderer>().Skip(2).Take(5).Select(s => s.color).ToArray();
		Assert.Equal(World.Find<GameData>().MI, colours);
	}

	[Fact]
	public void EachBallMovesTheOverAndTheLastEndsTheChase()
	{
		PlayFirstMatch();
		// One ball after World.Line(1) takes balls_left from 11 to 10, which the over label shows
		// as 18.1 becoming 18.2.
		World.Line(1);
		Assert.True(World.Until(() => Singleton.instance.balls_left == 10));
		Assert.Equal("18.2", World.Label("hud/txt_balls"));
		Assert.NotNull(GameObject.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == "marker(Clone)"));
		Assert.True(World.Until(() => GameObject.FindGameObjectWithTag("Ball") != null));
		Assert.True(GameObject.FindGameObjectWithTag("Ball").transform.position.x > 9);

		// Six more balls, from 11 down to 5 left, carry the over from 18.1 past 18.6 to 19.1.
		Assert.True(World.Until(() => Singleton.instance.balls_left == 5));
		Assert.Equal("19.1", World.Label("hud/txt_balls"));
		// At 19.1 a new over has begun, so the show output must list no overList ball slot.
		Assert.DoesNotContain("overList/ball", World.Run("show"));

		// With balls_left at 0 and the 11 runs not made, the lost panel and its restart button
		// show, and by then the prefs file holds a coins key.
		Assert.True(World.Until(() => World.Shown("panel_gameOverTopMatch/panel/Loose")));
		Assert.True(World.Shown("panel_gameOverTopMatch/panel/btn_restart"));
		Assert.Equal(0, Singleton.instance.balls_left);
		Assert.Contains("\"coins\"", System.IO.File.ReadAllText(World.prefs));
	}

	[Fact]
	public void EachShotScoresByItsRule()
	{
		World.Start();
		// Seed 5 fixes the shots, so the 40 balls below meet all four shot kinds that the final
		// count of 4 checks.
		Random.InitState(5);
		World.Run("team 11 10");
		Animator swing = World.Find<Hitter>().player_anim;
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int ball = 0; ball < 40; ball++)
		{
			int runs = World.Hit();
			// The shot kind is the first of the three animator bools that is set, or other when
			// none is.
			string shot = new[] { "Plate", "Scoop", "helicopter" }.FirstOrDefault(swing.GetBool) ?? "other";
			seen.Add(shot);
			if (shot == "Plate") Assert.Equal(1, runs);
			else if (shot == "other") Assert.InRange(runs, 1, 4);
			else Assert.Contains(runs, new[] { 4, 6 });
			GameData gameData = World.Find<GameData>();
			// A Scoop must land on behindRun and any other shot on element 1 of the GameData field
			// named run plus its runs; 4 runs reads run4[1].
			Transform target = shot == "Scoop" ? gameData.behindRun : ((Transform[])typeof(GameData).GetField("run" + runs).GetValue(gameData))[1];
			Vector3 last = BallBehaviour.hitBall.transform.position;
			// Keeps the hit ball's last position until no HitBalls object is left; that position
			// must lie within 1 unit of the target.
			Assert.True(World.Until(() => { if (GameObject.FindGameObjectWithTag("HitBalls") == null) return true; last = BallBehaviour.hitBall.transform.position; return false; }, 3));
			Assert.True((last - target.position).magnitude < 1);
		}
		Assert.Equal(4, seen.Count);

		// A helicopter swing that misses leaves no helicopter shot for the next ball.
		do
		{
			Assert.True(World.Until(() => Singleton.instance.type1 && !Singleton.instance.hit && GameObject.FindGameObjectWithTag("Ball") == null));
			World.Run("hit");
		} while (!swing.GetBool("helicopter"));
		Assert.True(World.Until(() => !Singleton.instance.hit));
		Assert.False(Singleton.instance.helicopter_shot);
	}

	[Fact]
	public void RunsAreCountedAndPaidInCoins()
	{
		World.Start();
		Random.InitState(6);
		World.Run("team 11 10");
		// counter adds each ball's runs and pays one coin once it passes 5, keeping the rest: 4
		// then 4 makes 8, so one coin with 3 carried.
		int score = 0, counter = 0, coins = 0;
		for (int ball = 1; ball <= 12; ball++)
		{
			int runs = World.Hit();
			score += runs;
			Assert.Equal(score + "/", World.Label("hud/txt_score"));
			Assert.Equal("Curr Wicket Score: " + score, World.Label("hud/txt_lastWicketScore"));
			// The over list has six slots that repeat: ball 7 writes ball1 again, since (7 - 1) %
			// 6 + 1 is 1.
			Assert.Equal(runs.ToString(), World.Label("hud/overList/ball" + ((ball - 1) % 6 + 1) + "/txt"));
			Assert.True(World.Until(() => World.Shown("hud/scr" + runs), 3));
			Assert.True(World.Until(() => GameObject.FindGameObjectWithTag("HitBalls") == null, 3));
			Host.Frame();
			counter += runs;
			if (counter > 5) { coins++; counter -= 5; }
			Assert.Equal(coins, GameData.coins);
			Assert.Equal(coins.ToString(), World.Label("hud/txt_coins"));
		}
		Assert.Contains("(sound: bat)", string.Join("\n", World.log));
	}

	[Fact]
	public void WinningUnlocksTheNextMatchForGood()
	{
		World.Start();
		// A won match hides the hit button and shows Win and Next but not Restart.
		int coins = World.WinMatch();
		Assert.False(World.Shown("hud/btn_hit"));
		Assert.True(World.Shown("panel_gameOverTopMatch/panel/Win"));
		Assert.True(World.Shown("panel_gameOverTopMatch/panel/btn_next"));
		Assert.False(World.Shown("panel_gameOverTopMatch/panel/btn_restart"));

		// samePrefs keeps the saved file, so coins and the unlock of match 2 must outlast the
		// restart while match 3 stays locked.
		World.Start(samePrefs: true);
		Assert.Equal(coins, GameData.coins);
		Assert.DoesNotContain("This match is locked", World.Run("matches", "open 2"));
		Assert.Equal("GUJRAT VS KKR", World.Label("panel_matchDetail/Head/txt_teams"));
		Assert.Contains("This match is locked", World.Run("matches", "open 3"));
	}

	[Fact]
	public void WinningTheLastMatchShowsNextThatGoesBackToTheMenu()
	{
		World.Start();
		// unlockedMatches set to 10 and a restart on those prefs make match 10 playable; winning
		// it leaves the count at 10.
		PlayerPrefs.SetInt("unlockedMatches", 10);
		World.Start(samePrefs: true);
		World.WinMatch(10);
		Assert.True(World.Shown("panel_gameOverTopMatch/panel/Win"));
		Assert.True(World.Shown("panel_gameOverTopMatch/panel/btn_next"));
		Assert.Equal(10, PlayerPrefs.GetInt("unlockedMatches"));

		// Next after the last match must load MenuScene within a second with no error logged,
		// showing the main menu and not the match detail.
		World.Run("next");
		Host.Run(1);
		Assert.DoesNotContain("ERROR", string.Join("\n", World.log));
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.True(World.Shown("panel_mainMenu/txt_menu"));
		Assert.False(World.Shown("panel_matchDetail/matchId"));
	}

	[Fact]
	public void AnUnplayedBallIsADot()
	{
		PlayFirstMatch();
		// The over stands at 18.1, so the next ball fills slot 2; an unhit ball shows 0, costs a
		// ball and leaves the score at 149.
		World.Line(1);
		Assert.True(World.Until(() => World.Shown("hud/overList/ball2/txt")));
		Assert.Equal("0", World.Label("hud/overList/ball2/txt"));
		Assert.Equal("Mumbai need 11 runs in 10", World.Label("hud/txt_toWin"));
		Assert.Equal("149/", World.Label("hud/txt_score"));
	}

	[Fact]
	public void WicketsFallUntilTheTopMatchIsLost()
	{
		PlayFirstMatch();
		// A wicket on the next ball shows W in slot 2, takes wickets from 7 to 8 with 0 as the
		// last wicket score, and the loss at 10 wickets comes without the PayCoins panel.
		World.Line(0);
		Assert.True(World.Until(() => World.Shown("hud/overList/ball2/txt")));
		Assert.Equal("W", World.Label("hud/overList/ball2/txt"));
		Assert.Equal("8", World.Label("hud/txt_wicket"));
		Assert.Equal("Last wicket score: 0", World.Label("hud/txt_wicketScore"));
		Assert.True(World.Shown("hud/scrOut"));
		Assert.True(World.Until(() => World.Shown("panel_gameOverTopMatch/panel/Loose")));
		Assert.Equal("10", World.Label("hud/txt_wicket"));
		Assert.False(World.Shown("panel_gameOverteamSupport/panel/PayCoins"));
	}
}
