/*
 * Holds state shared across scenes: ball and shot flags, score and wicket counts, the parsed match
 * list, coin progress and in-app prices. Other components read and write its public fields
 * directly through the static instance. On each scene load it hides the three leaderboard UIs and
 * shows the user name panel only outside scene 1. It also reports the screen name to
 * FirebaseManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class Singleton : MonoBehaviour {
	public static Singleton instance;
	public static bool isFirstTime = true;
	public bool startBall = false;
	public bool bowling = false;
	public bool shotMoving = false;
	public bool scoopShot = false;
	public bool plateShot = false;
	public bool ballDestroyed = false;
	public bool plate_ball = false;
	public bool backfoot1_ball = false;
	public bool backfoot2_ball = false;
	public bool discoop_ball = false;
	public bool sittingHit_ball = false;
	public bool standingHit_ball = false;

	public bool type1 = false;
	public bool type2 = false;
	public bool type3 = false;
	public bool type4 = false;
	public int shot_score = 0;
	public int shot_point = 0;
	public bool firstTimeDone = false;

	public int currMatchId;
	public List<string> score_list = new List<string> ();
	public int score;
	public int currWicket_score = 0;
	public int target_score;
	public int noOfOvers;
	public int noOfBalls = 0;
	public int balls_left;
	public int wickets = 0;
	public int wicket_limit;
	public List<HistoryData> list = new List<HistoryData>();
	public int selected_team;
	public int coins_counter=0;


	public bool count_score = false;
	public bool game_over = false;
	public bool isThisTopMatch;
	public bool isThisPractise;

	public bool player_loaded;
	public string curr_teamName;

	public GameObject userNamePanel;

	//input names
	public bool hit;
	public bool frontFoot;
	public bool backFoot;
	public bool scoop;
	public bool plate_shot;
	public bool scoop_shot;
	public bool helicopter_shot;

	#region IN-APP
	public string price1;
	public string price2;
	public string price3;
	public string price4;
	#endregion

	public bool isCWC;

	void Awake() {
		//keeps upon scene changes
		DontDestroyOnLoad(transform.gameObject);

		//keeps as a single instance upon scene changes
		if(instance!=null && instance!=this) {
			// Destroy takes effect at the end of the frame, so a duplicate still runs the panel
			// lookup and the Firebase call below.
			Destroy(gameObject);
		}
		else {
			instance=this;
		}

		// The loading scene needs an object tagged UserNamePanel; without one the lookup returns
		// null and this line throws.
		userNamePanel = GameObject.FindGameObjectWithTag("UserNamePanel").gameObject;

		FirebaseManager.Instance.SetActiveScreenProperty ("Home");

	}

	void OnLevelWasLoaded(int level) {
		LeaderBoardUIManager.Instance.HideLeaderBoardUI ();
		CWC_LeaderboardUIManager.Instance.HideLeaderBoardUI ();
		Personal_LeaderboardUIManager.Instance.HideLeaderBoardUI ();

		string activeScreenName = string.Empty;

		Debug.Log("loaded scene - "+level);
		// Build index 1 is treated as gameplay, where prices are pushed to UIHandler again; every
		// other index counts as Home.
		if(level==1){
			userNamePanel.SetActive(false);
			activeScreenName = "GamePlay";
			FindObjectOfType<UIHandler>().SetUpInAppPrice();
		}
		else {
			userNamePanel.SetActive(true);
			activeScreenName = "Home";
		}

		Debug.Log ("ActiveScreenName - " + activeScreenName);
		FirebaseManager.Instance.SetActiveScreenProperty(activeScreenName);
	}
}
