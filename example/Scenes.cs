// The start's scenes: what Unity's scene files hold for scene 0 "MenuScene" and scene 1 (the match),
// the objects, the scripts on them and their inspector fields, with blank placeholder art.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes in code. Boot reads settings and History.xml, fills store prices and the
/// shared DataGame, and makes the player asset. It then hands Menu and Match to the host as the
/// builders of scenes 0 and 1. Each builder creates objects, adds scripts, wires their fields and
/// resets the statics that Commands taps.
/// </summary>
public static class Scenes
{
	/// <summary>The teams in GameData.AddTeamColors' order: 1-10 IPL, 11 practice, 12-29 World Cup.</summary>
	public static readonly string[] teams = {
		"Delhi", "Gujarat", "Kolkata", "Punjab", "Mumbai", "Bangalore", "Pune", "Hyderabad", "Chennai", "Rajasthan",
		"Practice", "India", "Australia", "Pakistan", "England", "South Africa", "West Indies", "Bangladesh",
		"Sri Lanka", "New Zealand", "Zimbabwe", "Afghanistan", "Scotland", "UAE", "Ireland", "Nepal",
		"Netherlands", "Canada", "Kenya" };
	/// <summary>
	/// GameData field names, one per entry of teams in the same order. Match sets each by
	/// reflection, so every name must be a public field of GameData, or GetField returns null and
	/// the call on it throws.
	/// </summary>
	static readonly string[] colourFields = {
		"DD", "GL", "KKR", "KXIP", "MI", "RCB", "RPS", "SRH", "CSK", "RR", "PRACTICE", "IND", "AUS", "PAK", "ENG",
		"SA", "WI", "BAN", "SRI", "NZ", "ZIM", "AFG", "SCO", "UAE", "IRE", "NEP", "NET", "CAN", "KEN" };
	/// <summary>
	/// The four coin product ids. Commands' buy indexes them one-based, and Boot pairs them with
	/// prices by index.
	/// </summary>
	public static readonly string[] packs = {
		InAppManager.kProductIDConsumable_50Coins, InAppManager.kProductIDConsumable_100Coins,
		InAppManager.kProductIDConsumable_500Coins, InAppManager.kProductIDConsumable_1000Coins };
	/// <summary>
	/// Every bowled ball starts here, and Ball measures each path from it.
	/// </summary>
	static readonly Vector3 bowlFrom = new Vector3(10, 1.8f);

	public static DataGame data;
	/// <summary>
	/// Kept from Boot for every Menu build: the leaderboard base address and the History.xml text.
	/// </summary>
	static string leaderboardUrl, history;

	// What the commands tap, set again with each scene.
	public static GameObject listPanel, detailPanel, playButton, nextButton;
	/// <summary>
	/// These start as empty arrays rather than null, so Commands can call Any and
	/// ElementAtOrDefault in either scene.
	/// </summary>
	public static GameObject[] matchButtons = new GameObject[0], retryButtons = new GameObject[0], homeButtons = new GameObject[0];
	public static Stumps stumps;

	/// <summary>Settings: LEADERBOARD_URL (the server stand-in) and PLAYERPREFS_FILE (saved coins and unlocked matches).</summary>
	public static void Boot()
	{
		// When the variable is unset, a local default is used. Menu builds all four
		// LeaderBoardManager links on this base.
		leaderboardUrl = Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? "http://127.0.0.1:5080";
		PlayerPrefs.file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
		// History.xml is read from the resources embedded in LoadXml's assembly. A missing
		// resource gives a null stream, which the StreamReader constructor rejects with an
		// exception.
		using (var reader = new StreamReader(typeof(LoadXml).Assembly.GetManifestResourceStream("History.xml")))
			history = reader.ReadToEnd();
		// Prices pair with packs by index, so both arrays must keep the same length.
		string[] prices = { "$0.99", "$3.99", "$14.99", "$24.99" };
		for (int i = 0; i < packs.Length; i++) StandInStore.catalog[packs[i]] = prices[i];

		// One DataGame is shared by every script that takes dataGame, in both scenes, so values
		// set here hold everywhere.
		data = ScriptableObject.CreateInstance<DataGame>();
		// With 2 here, ThirdPartyManager shows its pop-up on every second call.
		data.rateUsCount = 2;
		data.maxNameLength = 8;
		data.Banneringameon = 1;
		data.Banneroutgameon = 1;
		data.Intertialfrequency = 2;
		data.IntertialfrequencyGameOver = 2;

		// The player asset: an object with an Animator and seven SpriteRenderer children,
		// registered under Empty1 before any scene is built.
		GameObject player = Obj("Empty1");
		player.AddComponent<Animator>();
		for (int i = 0; i < 7; i++) Obj("part" + i, player).AddComponent<SpriteRenderer>();
		Resources.Register("Empty1", Host.MakeAsset(player));

		// Registered in this order because Commands treats level 0 as the menu and StartTeamMode
		// loads level 1.
		Host.AddScene("MenuScene", Menu);
		Host.AddScene("GameScene", Match);
		Host.Boot(0);
		Host.Frame();
	}

	static void Menu()
	{
		// The match's game-over buttons are dropped, so retry and home on the menu look only at
		// the boards.
		retryButtons = homeButtons = new GameObject[0];
		Obj("FirebaseManager").AddComponent<FirebaseManager>();
		Obj("Singleton").AddComponent<Singleton>();

		GameObject namePanel = Obj("UserNamePanel");
		namePanel.tag = "UserNamePanel";
		InputBox inputBox = namePanel.AddComponent<InputBox>();
		inputBox.ipText = Obj("ipText", namePanel);
		inputBox.ipText.AddComponent<InputField>();
		inputBox.continueButn = Hidden(Label("btn_continue", namePanel, "Continue"));
		inputBox.requiredText = Hidden(Label("txt_required", namePanel, "required"));
		inputBox.welcometext = Label("txt_welcome", namePanel);
		inputBox.dataGame = data;

		GameObject ads = Obj("AdmobManager");
		GoogleMobileAdsDemoScript adUnits = ads.AddComponent<GoogleMobileAdsDemoScript>();
		ads.AddComponent<AdmobManager>();
		adUnits.andoirdAppId = "app-0001";
		adUnits.androidBannerId = "banner-0001";
		adUnits.androidInterstitialId = "interstitial-0001";
		adUnits.androidMediumBannerId = "medium-rect-0001";
		Obj("InAppManager").AddComponent<InAppManager>();

		LeaderBoardManager server = Obj("LeaderBoardManager").AddComponent<LeaderBoardManager>();
		server.dataGame = data;
		server.link_update_score = leaderboardUrl + "/ipl/update";
		server.link_get_leaderboard = leaderboardUrl + "/ipl/get";
		server.link_update_score_CWC = leaderboardUrl + "/cwc/update";
		server.link_get_leaderboard_CWC = leaderboardUrl + "/cwc/get";

		GameObject thirdParty = Obj("ThirdPartyManager");
		thirdParty.AddComponent<NativeRateUsManager>();
		ThirdPartyManager rateUs = thirdParty.AddComponent<ThirdPartyManager>();
		rateUs.dataGame = data;
		rateUs.rateUsPopUp = Hidden(Label("RateUsPopUp", thirdParty, "Enjoying the game? Rate us!"));

		// The IPL board takes the first totalRecords teams (8, Delhi to Hyderabad). The World Cup
		// board takes the 18 from index 11 (India to Kenya). Board sizes its rows to these
		// lengths.
		Board<LeaderBoardUIManager>("LeaderBoard", teams.Take(LeaderBoardUIManager.totalRecords).ToArray());
		Board<CWC_LeaderboardUIManager>("CWC_LeaderBoard", teams.Skip(11).ToArray());
		Obj("Personal_LeaderBoard").AddComponent<Personal_LeaderboardUIManager>();

		GameObject mainMenu = Obj("panel_mainMenu");
		Label("txt_menu", mainMenu, "Top Matches / Team Mode / Leaderboards");
		GameObject coinPanel = Obj("coinPanel");
		// Both panels start hidden. The matches command shows listPanel, and every UserInput is
		// given both panels.
		listPanel = Hidden(Obj("panel_mode2"));
		detailPanel = Hidden(Obj("panel_matchDetail"));
		GameObject loadingText = Hidden(Label("loadingText", null, "Loading..."));
		// Every tappable menu object gets a UserInput wired to the same panels, the loading text
		// and the first ten team logos.
		Func<GameObject, UserInput> userInput = go =>
		{
			UserInput input = go.AddComponent<UserInput>();
			input.panel_matchDetail = detailPanel;
			input.panel_mode2 = listPanel;
			input.panel_mainMenu = mainMenu;
			input.coinPanel = coinPanel;
			input.TeamLogos = teams.Take(10).Select(Blank).ToArray();
			input.loadingText = loadingText;
			return input;
		};

		GameObject handler = Obj("UIHandler");
		UIHandler ui = handler.AddComponent<UIHandler>();
		ui.dataGame = data;
		ui.txt_coins = Label("txt_coins", coinPanel);
		ui.txt_prices = Prices(coinPanel);
		userInput(handler);

		// LoadXml receives the same History.xml text that Boot read.
		Obj("LoadXml").AddComponent<LoadXml>().directorsXML = new TextAsset(history);
		TopMatches topMatches = Obj("TopMatches").AddComponent<TopMatches>();
		// One button per <history> tag. Splitting on the tag gives one more piece than there are
		// tags, so three tags give four pieces and three buttons.
		int count = history.Split("<history>").Length - 1;
		matchButtons = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			matchButtons[i] = Obj("match" + (i + 1), listPanel);
			Label("MatchId", matchButtons[i]);
			Label("LockState", matchButtons[i]);
			userInput(matchButtons[i]);
		}
		topMatches.matchButtons = matchButtons;

		Label("txt_teams", Obj("Head", detailPanel));
		Label("txt_stadium", detailPanel);
		Img("img_team1", detailPanel);
		Img("img_team2", detailPanel);
		Label("txt_details", detailPanel);
		Label("matchId", detailPanel);
		// The UserInput sits on the label's own object, which is what Commands' play finds through
		// playButton.
		playButton = Label("btn_play", detailPanel, "Play").gameObject;
		userInput(playButton);
	}

	/// <summary>
	/// T is CWC_LeaderboardUIManager or its IPL subclass. The panel gets close, home and retry
	/// Buttons on their labels, and one row per sequence entry with a flag, a score and a
	/// your-score image. It also gets a hidden flag per team and a loading text.
	/// </summary>
	static void Board<T>(string boardName, string[] sequence) where T : CWC_LeaderboardUIManager, new()
	{
		GameObject panel = Obj(boardName);
		T board = panel.AddComponent<T>();
		board.dataGame = data;
		board.dummyTeamSequences = sequence;
		board.btnClose = Label("btn_close", panel, "Close").gameObject.AddComponent<Button>();
		board.btnHome = Label("btn_home", panel, "Home").gameObject.AddComponent<Button>();
		board.btnRetry = Label("btn_retry", panel, "Retry").gameObject.AddComponent<Button>();
		// The three row arrays follow sequence, so the IPL board gets 8 rows and the World Cup
		// board 18.
		board.TeamScroeLabel = new Text[sequence.Length];
		board.TeamFlagImages = new Image[sequence.Length];
		board.YourScoreImages = new Image[sequence.Length];
		for (int i = 0; i < sequence.Length; i++)
		{
			GameObject row = Obj("row" + (i + 1), panel);
			board.TeamFlagImages[i] = Img("flag", row);
			board.TeamScroeLabel[i] = Label("score", row);
			board.YourScoreImages[i] = Img("you", row);
			Label("txt", board.YourScoreImages[i].gameObject);
		}
		// The flags sit under a hidden parent, one per entry of teams. Each image is named after
		// its team and holds a sprite of that name.
		GameObject flags = Hidden(Obj("StaticTeamFlags", panel));
		board.StaticTeamFlags = teams.Select(team => Img(team, flags, Blank(team))).ToArray();
		board.loadingText = Label("loadingText", panel, "Loading...").gameObject;
	}

	/// <summary>
	/// Builds the match: HUD texts, six over slots, run pop-ups and the two game-over panels. Then
	/// come GameData, Stumps, the bowler, bat, keeper and scorer, all wired to those same objects,
	/// plus a UIHandler for coins and prices.
	/// </summary>
	static void Match()
	{
		GameObject hud = Obj("hud");
		Text score = Label("txt_score", hud), toWin = Label("txt_toWin", hud), coins = Label("txt_coins", hud);
		Text balls = Label("txt_balls", hud), wickets = Label("txt_wicket", hud), lastWicket = Label("txt_lastWicketScore", hud);
		Text wicketScore = Label("txt_wicketScore", hud), teamName = Label("txt_teamName", hud);
		Image teamLogo = Img("img_teamLogo", hud);
		GameObject hit = Label("btn_hit", hud, "Hit").gameObject;
		GameObject overList = Obj("overList", hud);
		// Six hidden slots, one per ball of an over, shared by GameData, Stumps, BallBehaviour and
		// BehindWicket.
		GameObject[] overs = new GameObject[6];
		for (int i = 0; i < overs.Length; i++)
		{
			overs[i] = Hidden(Obj("ball" + (i + 1), overList));
			Label("txt", overs[i]);
		}
		// Indexes 0 to 4 are runs 1, 2, 3, 4 and 6, and index 5 is Out. GameData and Scorer take 0
		// to 4, and Stumps takes 5.
		GameObject[] popUps = new[] { "1", "2", "3", "4", "6", "Out" }.Select(s => Hidden(Label("scr" + s, hud, s))).ToArray();

		GameObject topMatchPanel = Hidden(Obj("panel_gameOverTopMatch"));
		GameObject panel = Obj("panel", topMatchPanel);
		Label("Win", panel, "You won!");
		Label("Loose", panel, "You lost");
		nextButton = Label("btn_next", panel, "Next").gameObject;
		nextButton.AddComponent<UserInput>();
		GameObject restartButton = Label("btn_restart", panel, "Restart").gameObject;

		GameObject supportPanel = Hidden(Obj("panel_gameOverteamSupport"));
		GameObject payCoins = Label("PayCoins", Obj("panel", supportPanel), "Support your team: 100 coins").gameObject;
		Hidden(Label("Disable", payCoins, "(not enough coins)"));
		GameObject supportHome = Label("btn_home", supportPanel, "Home").gameObject;
		GameObject supportClose = Label("btn_close", supportPanel, "Close").gameObject;
		GameObject supportRestart = Label("btn_restart", supportPanel, "Restart").gameObject;
		// Commands' retry and home fall back to these when no board is on screen. The top-match
		// panel offers no home button.
		retryButtons = new[] { restartButton, supportRestart };
		homeButtons = new[] { supportHome };

		GameObject batsman = Obj("batsman");
		Animator swing = batsman.AddComponent<Animator>();
		// behindRun is at (-6, 4), and Scorer is placed on the same point further down.
		Transform behindRun = At(Obj("behindRun"), -6, 4).transform;

		GameData gameData = Obj("GameData").AddComponent<GameData>();
		gameData.gameObject.AddComponent<AudioSource>();
		// Each run's three markers step one right and one down: run1 gives (3,-2), (4,-3) and
		// (5,-4).
		gameData.run1 = Markers("run1", 3, -2);
		gameData.run2 = Markers("run2", 5, -3);
		gameData.run3 = Markers("run3", 7, 3);
		gameData.run4 = Markers("run4", 11, 5);
		gameData.run6 = Markers("run6", 13, 8);
		gameData.behindRun = behindRun;
		gameData.player_pos = At(Obj("player_pos"), 0.5f, 0).transform;
		gameData.btn_hit = hit;
		gameData.panel_gameOverTopMatch = topMatchPanel;
		gameData.txt_score = score;
		gameData.txt_toWin = toWin;
		gameData.txt_coins = coins;
		gameData.txt_lastWicketScore = lastWicket;
		gameData.txt_teamName = teamName;
		gameData.img_teamLogo = teamLogo;
		gameData.teamLogos = teams.Select(Blank).ToArray();
		gameData.defautTeamLogo = Blank("default");
		gameData.player_anim = swing;
		gameData.scr1 = popUps[0];
		gameData.scr2 = popUps[1];
		gameData.scr3 = popUps[2];
		gameData.scr4 = popUps[3];
		gameData.scr6 = popUps[4];
		gameData.clip1 = new AudioClip { name = "bat" };
		gameData.clip2 = new AudioClip { name = "crowd" };
		// Team j gets five colours with red j/29, green 0 to 0.8 in steps of 0.2 and blue 0.5.
		// Team 0 runs from (0,0,0.5) to (0,0.8,0.5).
		for (int j = 0; j < colourFields.Length; j++)
			typeof(GameData).GetField(colourFields[j]).SetValue(gameData,
				Enumerable.Range(0, 5).Select(i => new Color(j / 29f, i / 5f, 0.5f)).ToArray());
		gameData.scoreText_list = overs;
		gameData.team_names = teams;

		GameObject stumpsObject = At(Obj("Stumps"), 0, -1);
		stumps = stumpsObject.AddComponent<Stumps>();
		Animator stumpsAnimator = stumpsObject.AddComponent<Animator>();
		stumpsObject.AddComponent<AudioSource>();
		stumpsObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 1.6f);
		stumps.btn_hit = hit;
		stumps.txt_wicket = wickets;
		stumps.txt_toWin = toWin;
		stumps.currWicket_score = wicketScore;
		stumps.panel_gameOverTopMatch = topMatchPanel;
		stumps.panel_gameOverteamSupport = supportPanel;
		stumps.panel_gameOverteamSupport_btnHome = supportHome;
		stumps.panel_gameOverteamSupport_btnClose = supportClose;
		stumps.panel_gameOverteamSupport_btnRestart = supportRestart;
		stumps.scrOut = popUps[5];
		stumps.scoreText_list = overs;

		BallBehaviour bowler = Obj("BallBehaviour").AddComponent<BallBehaviour>();
		bowler.ballPrefab = Enumerable.Range(0, 8).Select(Ball).ToArray();
		bowler.marker_prefab = Host.MakeAsset(Obj("marker"));
		bowler.marker_pos = Enumerable.Range(0, 8).Select(j => 1f + 0.25f * j).ToArray();
		bowler.panel_gameOver = topMatchPanel;
		bowler.scoreText_list = overs;
		bowler.txt_balls = balls;
		bowler.stump_anim = stumpsAnimator;

		GameObject bat = At(Obj("Bat"), 0.75f, 0);
		Hitter hitter = bat.AddComponent<Hitter>();
		BoxCollider2D batTrigger = bat.AddComponent<BoxCollider2D>();
		batTrigger.size = new Vector2(0.5f, 6);
		// The trigger starts off. BatSwing turns it on each physics step while the animator holds
		// any of its shot flags.
		batTrigger.enabled = false;
		bat.AddComponent<BatSwing>();
		hitter.player_anim = swing;
		hitter.player = batsman;
		hitter.txt_score = score;
		hitter.prefab_hitBall = Obj("hitBall");
		hitter.prefab_hitBall.tag = "HitBalls";
		hitter.prefab_hitBall.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
		Host.MakeAsset(hitter.prefab_hitBall);

		GameObject keeper = At(Obj("Keeper"), -3, 0);
		BehindWicket behindWicket = keeper.AddComponent<BehindWicket>();
		// The keeper's box spans y -5 to 5 at x -3, so balls on the odd lines, which pass over the
		// stumps, keep flying until they reach it.
		keeper.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 10);
		behindWicket.player = swing;
		behindWicket.scoreText_list = overs;
		behindWicket.txt_toWin = toWin;

		// Scorer is placed on behindRun's position.
		GameObject scorerObject = At(Obj("Scorer"), behindRun.position.x, behindRun.position.y);
		Scorer scorer = scorerObject.AddComponent<Scorer>();
		scorerObject.AddComponent<AudioSource>();
		scorerObject.AddComponent<BoxCollider2D>();
		scorer.scr1 = popUps[0];
		scorer.scr2 = popUps[1];
		scorer.scr3 = popUps[2];
		scorer.scr4 = popUps[3];
		scorer.scr6 = popUps[4];
		scorer.player = swing;

		UIHandler ui = Obj("UIHandler").AddComponent<UIHandler>();
		ui.dataGame = data;
		ui.txt_coins = coins;
		// The match UIHandler shows coins in the HUD and writes prices into a hidden panel of its
		// own.
		ui.txt_prices = Prices(Hidden(Obj("coinPanel")));
	}

	/// <summary>A bowled ball: even lines are aimed at the stumps, odd ones pass over them to the keeper.</summary>
	static GameObject Ball(int line)
	{
		// Every ball starts at bowlFrom and is tagged Ball.
		GameObject ball = At(Obj("ball" + line), bowlFrom.x, bowlFrom.y);
		ball.tag = "Ball";
		ball.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
		Vector3 path = new Vector3(0, line % 2 == 0 ? -1.2f + 0.1f * line : 0.4f + 0.1f * line) - bowlFrom;
		// Scaling by 12 over the path's length gives every line the same speed of 12 units a
		// second. BallFlight adds velocity times the frame time.
		ball.AddComponent<BallFlight>().velocity = path * (12f / path.magnitude);
		return Host.MakeAsset(ball);
	}

	static Transform[] Markers(string markerName, float x, float y)
	{
		// Three markers per run, the i-th moved i right and i down from (x, y).
		return Enumerable.Range(0, 3).Select(i => At(Obj(markerName + "_" + i), x + i, y - i).transform).ToArray();
	}

	static Text[] Prices(GameObject panel)
	{
		// Four labels, txt_price1 to txt_price4, to fill UIHandler's four price entries.
		return Enumerable.Range(1, 4).Select(i => Label("txt_price" + i, panel)).ToArray();
	}

	/// <summary>
	/// A null parent leaves the new object at the root.
	/// </summary>
	static GameObject Obj(string objectName, GameObject parent = null)
	{
		var go = new GameObject(objectName);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Sets the world position with z 0 and returns the object so the call can be nested.
	/// </summary>
	static GameObject At(GameObject go, float x, float y)
	{
		go.transform.position = new Vector3(x, y);
		return go;
	}

	/// <summary>
	/// Returns the object so hiding fits inside a build expression.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Hides the component's whole object, not only the component.
	/// </summary>
	static GameObject Hidden(Component c) { return Hidden(c.gameObject); }

	static Text Label(string labelName, GameObject parent, string text = "")
	{
		Text label = Obj(labelName, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Img(string imageName, GameObject parent, Sprite sprite = null)
	{
		Image image = Obj(imageName, parent).AddComponent<Image>();
		image.sprite = sprite;
		return image;
	}

	/// <summary>
	/// A sprite holding only a name, which Commands' show prints in brackets.
	/// </summary>
	static Sprite Blank(string spriteName) { return new Sprite { name = spriteName }; }
}
