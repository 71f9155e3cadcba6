/*
 * Handles a bowled ball hitting the stumps. The trigger counts a wicket, writes W into the score
 * list and the current ball's score slot, and updates the target and wicket texts. After one
 * second it either readies the next ball or, once the wicket limit is reached, shows the game-over
 * panel. Update picks up the batsman's Animator when Singleton flags that a player was loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stumps : MonoBehaviour {
	public Animator player;
	public GameObject btn_hit;
	public Text txt_wicket;
	public Text txt_toWin;
	public  Text currWicket_score;

	public GameObject panel_gameOverTopMatch;
	public GameObject panel_gameOverteamSupport;
	public GameObject panel_gameOverteamSupport_btnHome;
	public GameObject panel_gameOverteamSupport_btnClose;
	public GameObject panel_gameOverteamSupport_btnRestart;
	public GameObject scrOut;
	public GameObject[] scoreText_list = new GameObject[6];

	void Update() {
		// player_loaded is a one-shot signal. Clearing it here means the Animator is fetched once
		// per load, and the wicket text is refreshed at the same time.
		if(Singleton.instance.player_loaded == true) {
			Singleton.instance.player_loaded = false;
			player = GameData.Player.GetComponent<Animator>();
			txt_wicket.text = Singleton.instance.wickets.ToString();
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Ball") {
			AudioSource audio = GetComponent<AudioSource> ();
			audio.Play ();

			gameObject.GetComponent<Animator>().SetBool("out",true);
			Singleton.instance.wickets ++;
			Singleton.instance.score_list.Add("W");
			// noOfBalls counts the current ball from 1. It must already be raised for this
			// delivery and be no larger than the length of scoreText_list. score_list must hold
			// one entry per ball so far: with noOfBalls 3, slot 2 shows the W just added as the
			// third entry.
			scoreText_list[Singleton.instance.noOfBalls-1].SetActive(true);
			scoreText_list[Singleton.instance.noOfBalls-1].GetComponentInChildren<Text>().text = Singleton.instance.score_list[Singleton.instance.noOfBalls-1];
			scrOut.SetActive(true);
			if(Singleton.instance.isThisTopMatch) {
				// Runs needed are the target minus the score. With target 50, score 38 and 7 balls
				// left, the text reads "need 12 runs in 7".
				txt_toWin.text = "need "+(Singleton.instance.target_score- Singleton.instance.score)+" runs in "+Singleton.instance.balls_left;
			}
			// The innings ends when wickets reach wicket_limit exactly. Both outcomes wait one
			// second, so the out graphic stays visible first.
			if(Singleton.instance.wickets == Singleton.instance.wicket_limit) {
				Singleton.instance.game_over = true;
				btn_hit.SetActive(false);
				player.StopPlayback();
				Invoke("GameOver",1f);
			} else {
				Invoke("GetReadyForNextBall",1f);
			}
			// The last wicket's score is shown before it is reset to 0, so the next partnership
			// counts from zero.
			currWicket_score.text = "Last wicket score: "+Singleton.instance.currWicket_score;
			Singleton.instance.currWicket_score = 0;
			txt_wicket.text = Singleton.instance.wickets.ToString();
			Destroy(col.gameObject);
		}
	}

	//restoring player to default state before next ball
	void ResetPlayer() {
		player.GetComponent<Animator>().Play("idle");
		player.GetComponent<Animator>().SetBool("SittingHit",false);
		player.GetComponent<Animator>().SetBool("StandingHit",false);
		player.GetComponent<Animator>().SetBool("Plate",false);
		player.GetComponent<Animator>().SetBool("Scoop",false);
		player.GetComponent<Animator>().speed = 1f;
	}

	void GetReadyForNextBall() {
		scrOut.SetActive(false);
		Singleton.instance.startBall = true;
	}

	void GameOver() {
		Debug.Log("Stumps GameOver ");
		PlayerPrefs.SetInt("coins",GameData.coins);
		scrOut.SetActive(false);
		if(Singleton.instance.isThisTopMatch) {
			panel_gameOverTopMatch.SetActive(true);
			panel_gameOverTopMatch.transform.FindChild("panel").FindChild("Win").gameObject.SetActive(false);
			panel_gameOverTopMatch.transform.FindChild("panel").FindChild("Loose").gameObject.SetActive(true);
			panel_gameOverTopMatch.transform.FindChild("panel").FindChild("btn_next").gameObject.SetActive(false);
			panel_gameOverTopMatch.transform.FindChild("panel").FindChild("btn_restart").gameObject.SetActive(true);
		}
		else {
			// Below 100 coins, the Disable overlay covers the PayCoins option; at 100 or more it
			// is hidden. For example, 99 coins shows the overlay.
			if (GameData.coins < 100) {
				panel_gameOverteamSupport.transform.FindChild ("panel").FindChild ("PayCoins").FindChild ("Disable").gameObject.SetActive (true);
			} else {
				panel_gameOverteamSupport.transform.FindChild ("panel").FindChild ("PayCoins").FindChild ("Disable").gameObject.SetActive (false);
			}
			panel_gameOverteamSupport.SetActive(true);
			// Online, the score and team name go to the CWC or the regular leaderboard, chosen by
			// isCWC, and only the Close button is offered. Offline, Home and Restart are shown and
			// nothing is submitted.
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				panel_gameOverteamSupport_btnHome.gameObject.SetActive (false);
				panel_gameOverteamSupport_btnRestart.gameObject.SetActive (false);
				panel_gameOverteamSupport_btnClose.gameObject.SetActive (true);
				if (Singleton.instance.isCWC) {
					CWC_LeaderboardUIManager.Instance.dummyLeaderBoardData ();
					LeaderBoardManager.Instance.m_SubmitScore_CWC (Singleton.instance.score.ToString(), Singleton.instance.curr_teamName.ToString());
				} else {
					LeaderBoardUIManager.Instance.dummyLeaderBoardData ();
					LeaderBoardManager.Instance.m_SubmitScore (Singleton.instance.score.ToString(), Singleton.instance.curr_teamName.ToString());
				}

				Debug.Log ("score & Team:" + Singleton.instance.score.ToString () + " ::: " + Singleton.instance.curr_teamName.ToString ());
			} else {
				panel_gameOverteamSupport_btnHome.gameObject.SetActive (true);
				panel_gameOverteamSupport_btnRestart.gameObject.SetActive (true);
				panel_gameOverteamSupport_btnClose.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Opens the leaderboard UI chosen by isCWC, the same choice GameOver makes for score
	/// submission.
	/// </summary>
	public void ShowLeaderBoardUI(){
		if (Singleton.instance.isCWC) {
			CWC_LeaderboardUIManager.Instance.ShowLeaderBoardUI();
		} else {
			LeaderBoardUIManager.Instance.ShowLeaderBoardUI();
		}
	}
}
