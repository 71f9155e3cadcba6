/*
 * Plays team games and checks the team names and flags, the leaderboard rows and the game-over
 * buttons, both online and offline. One test starts a LeaderboardServer on a free local port and
 * points the game at it through World.Start. The other tests keep World.Start's default URL.
 * PlayTeam scores once and then loses every ball, so each game ends quickly with a known score to
 * compare.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class TeamTests
{
	static int FreePort()
	{
		// Port 0 lets the OS pick a free port; it is read, then released for the server to bind.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>A team game in which the batsman scores once, then every ball is bowled at the stumps.</summary>
	static int PlayTeam(string team)
	{
		World.Run("team " + team);
		int runs = World.Hit();
		World.Line(0);
		// Waits for the team game-over panel, then runs half a second of frames; the result is the
		// single shot's score from Hit.
		Assert.True(World.Until(() => World.Shown("panel_gameOverteamSupport/panel/PayCoins")));
		Host.Run(0.5f);
		return runs;
	}

	[Fact]
	public void TeamModeNamesPracticeIplAndWorldCupTeams()
	{
		World.Start();
		// The second number is the wicket limit; team 11 is practice, 3 is Kolkata, 12 is India
		// and sets the World Cup flag.
		Assert.Contains("ActiveTeam=Practice Mode", World.Run("team 11 3"));
		Assert.True(Singleton.instance.isThisPractise && !Singleton.instance.isCWC && !Singleton.instance.isThisTopMatch);
		Assert.Equal("Practice", World.Label("hud/txt_teamName"));

		World.Start();
		Assert.Contains("ActiveTeam=Kolkata - 2 wickets", World.Run("team 3 2"));
		Assert.False(Singleton.instance.isCWC || Singleton.instance.isThisPractise);

		World.Start();
		Assert.Contains("ActiveTeam=India - 4 wickets", World.Run("team 12 4"));
		Assert.True(Singleton.instance.isCWC);
		Assert.Equal(4, Singleton.instance.wicket_limit);
		Assert.Equal("0/", World.Label("hud/txt_score"));
	}

	[Fact]
	public void ScoresAreSubmittedAndViewedOnBothBoards()
	{
		int port = FreePort();
		var server = new LeaderboardServer(port);
		server.Start();
		try
		{
			World.Start("http://127.0.0.1:" + port);
			int india = PlayTeam("12 2");
			World.Run("board");
			// Right after the game the CWC board shows India first, with its score and a "+runs"
			// marker for this player.
			Assert.Equal("[India]", World.Label("CWC_LeaderBoard/row1/flag"));
			Assert.Equal(india.ToString(), World.Label("CWC_LeaderBoard/row1/score"));
			Assert.Equal("+" + india, World.Label("CWC_LeaderBoard/row1/you/txt"));

			World.Run("home", "board cwc");
			Assert.Equal(india.ToString(), World.Label("CWC_LeaderBoard/row1/score"));
			// Reopened from home, the score stays but the "+runs" marker is gone.
			Assert.Null(World.Label("CWC_LeaderBoard/row1/you/txt"));
			World.Run("close");

			int delhi = PlayTeam("1 1");
			World.Run("board");
			Assert.Equal("[Delhi]", World.Label("LeaderBoard/row1/flag"));
			Assert.Equal("+" + delhi, World.Label("LeaderBoard/row1/you/txt"));
			World.Run("home", "board");
			Assert.Equal(delhi.ToString(), World.Label("LeaderBoard/row1/score"));
		}
		finally { server.Stop(); }

		// With the server stopped, scores show "-" while flags are still filled in, down to row
		// 18.
		World.Run("close", "board cwc");
		Assert.Equal("-", World.Label("CWC_LeaderBoard/row1/score"));
		Assert.Equal("[India]", World.Label("CWC_LeaderBoard/row1/flag"));
		Assert.Equal("-", World.Label("CWC_LeaderBoard/row18/score"));
	}

	[Fact]
	public void TeamGameOverOnlineSubmitsOfflineOffersHomeAndRestart()
	{
		World.Start();
		PlayTeam("12 2");
		// An online team game posts to /cwc/update and offers only close, with paying coins
		// disabled.
		Assert.Contains("/cwc/update", string.Join("\n", World.log));
		Assert.True(World.Shown("panel_gameOverteamSupport/btn_close"));
		Assert.False(World.Shown("panel_gameOverteamSupport/btn_home") || World.Shown("panel_gameOverteamSupport/btn_restart"));
		Assert.True(World.Shown("panel_gameOverteamSupport/panel/PayCoins/Disable"));

		World.Start();
		// The coins are written to prefs, then a restart with the same prefs loads them before
		// going offline.
		PlayerPrefs.SetInt("coins", 150);
		World.Start(samePrefs: true);
		World.Run("offline");
		PlayTeam("2 1");
		Assert.DoesNotContain("/update", string.Join("\n", World.log));
		Assert.True(World.Shown("panel_gameOverteamSupport/btn_home") && World.Shown("panel_gameOverteamSupport/btn_restart"));
		Assert.False(World.Shown("panel_gameOverteamSupport/btn_close"));
		Assert.False(World.Shown("panel_gameOverteamSupport/panel/PayCoins/Disable"));
		// Retry restarts the same team, Gujarat, from a score of 0.
		World.Run("retry");
		Assert.Equal("0/", World.Label("hud/txt_score"));
		Assert.Equal("Gujarat", World.Label("hud/txt_teamName"));
	}
}
