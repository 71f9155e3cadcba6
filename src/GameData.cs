/*
 * Runs the batting screen. Start spawns and colours the player, fills the score, target and team
 * display, and labels the screen. Update then applies each hit that Hitter reports through
 * Singleton flags. When count_score is set it adds shot_score to the totals once, then moves
 * BallBehaviour.hitBall toward a landing point picked by run value until it arrives. On arrival
 * DestroyBall clears the movement flags and, one second later, GetReadyForNextBall sets startBall
 * and hides the run popups. In a top match, reaching the target schedules GameWon, which opens the
 * win panel and unlocks the next match.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameData : MonoBehaviour {

	/// <summary>
	/// Landing points for hit balls, one array per run value; Update indexes them with shot_point,
	/// which Hitter sets to 1.
	/// </summary>
	public Transform[] run1 = new Transform[3];
	public Transform[] run2 = new Transform[3];
	public Transform[] run3 = new Transform[3];
	public Transform[] run4 = new Transform[3];
	public Transform[] run6 = new Transform[3];
	public GameObject player_prefab;
	public GameObject ball;
	public GameObject btn_hit;
	public GameObject panel_gameOverTopMatch;

	/// <summary>
	/// Target for a scoop shot; the ball is destroyed when it reaches this point.
	/// </summary>
	public Transform behindRun;
	public Transform player_pos;
	/// <summary>
	/// Ball speed in units per second; Start overwrites the inspector value with 25, and fours and
	/// sixes add 5 and 10 to it.
	/// </summary>
	public int shot_speed;
	public Text txt_score;
	public Text txt_toWin;
	public Text txt_coins;
	public Text txt_lastWicketScore;
	public Text txt_teamName;
	public Image img_teamLogo;
	public Sprite[] teamLogos;
	public Sprite defautTeamLogo;
	public Animator player_anim;
	/// <summary>
	/// Set once in Start from the spawned prefab, and used by GameWon to stop the player's
	/// animator.
	/// </summary>
	public static GameObject Player;

	/// <summary>
	/// Run popups, shown when the ball lands (or at once for a scoop) and all hidden again by
	/// GetReadyForNextBall.
	/// </summary>
	public GameObject scr1, scr2, scr3, scr4, scr6; 
	public AudioClip clip1, clip2;

	/// <summary>
	/// Shared across instances; Update redraws it every frame, and a win writes it to PlayerPrefs.
	/// </summary>
	public static int coins;
	public static bool isSoundOn;

	//Team colors 
	public Color[] DD, GL, KKR, KXIP, MI, RCB, RPS, SRH, CSK, RR, PRACTICE;

	public Color[] IND, AUS, PAK, ENG, SA, WI, BAN, SRI, NZ, ZIM, AFG, SCO, UAE, IRE, NEP, NET, CAN, KEN;

	/// <summary>
	/// One slot per ball of the over, indexed by noOfBalls - 1, so noOfBalls must be between 1 and
	/// 6 whenever a score is shown.
	/// </summary>
	public GameObject[] scoreText_list = new GameObject[6];

	/// <summary>
	/// Filled by AddTeamColors; entry j belongs to selected_team j + 1 and to team_names[j].
	/// </summary>
	public List<Color[]> team_colors = new List<Color[]>();
	public string[] team_names;

	/// <summary>
	/// Clears the texts in Awake so that no leftover value shows before Start fills them.
	/// </summary>
	void Awake () {

		txt_score.text = string.Empty;
		txt_toWin.text = string.Empty;
		txt_lastWicketScore.text = string.Empty;
		txt_teamName.text = string.Empty;
		AdmobManager.Instance.ShowInGameBannerAds();

	}
	void Start ()
	{
		// Must run before SetTeam, which looks up the selected team in this list; as Start calls
		// it once, the list holds no duplicates.
		AddTeamColors ();
		Application.targetFrameRate = 60;

		Debug.Log ("selected_team "+Singleton.instance.selected_team);
		// The player is loaded from Resources by name and placed at player_pos.
		Player = Instantiate (Resources.Load ("Empty1"), player_pos.position, Quaternion.identity) as GameObject;
		SetTeam (Player);
		Singleton.instance.player_loaded = true;

		// Overrides any inspector value so every scene starts at the same speed.
		shot_speed = 25;
		txt_score.text = string.Empty + Singleton.instance.score + "/";
		Debug.Log("Singleton.instance.selected_team: "+Singleton.instance.selected_team);
		// selected_team 0 gives -1 and the default logo and name; otherwise logos share the
		// team_colors index, so selected_team 3 shows teamLogos[2].
		int t = Singleton.instance.selected_team-1;
		if(t == -1)
		{
			img_teamLogo.sprite = defautTeamLogo;
			txt_teamName.text = "VALMELOR";
		}
		else
		{
			img_teamLogo.sprite = teamLogos[t];
			txt_teamName.text = Singleton.instance.curr_teamName;
		}

		// When balls of the over have been bowled, score_list is padded with random 1 to 4
		// entries, one per ball already faced, so later lookups by noOfBalls - 1 find an entry.
		if (Singleton.instance.noOfBalls > 0) {
			for (int k = 0; k < Singleton.instance.noOfBalls; k++) {
				Singleton.instance.score_list.Add (Random.Range(1,5).ToString());
			}
		}
		Debug.Log ("Singleton.instance.score_list "+Singleton.instance.score_list.Count);

		if (Singleton.instance.isThisTopMatch) {
			// Keeps the remaining runs from going negative: with target 30 and score 34 it shows 0
			// instead of -4.
			if (Singleton.instance.score > Singleton.instance.target_score) {
				txt_toWin.text = "need 0 runs in " + Singleton.instance.balls_left;
			} else {
				txt_toWin.text = "need " + (Singleton.instance.target_score - Singleton.instance.score) + " runs in " + Singleton.instance.balls_left;
			}
		}
		string activeScreenName = string.Empty;
		// Practice takes precedence over top match; any other game is labelled by team name and
		// wicket limit before being passed to SetActiveScreenTeamProperty.
		if(Singleton.instance.isThisPractise)
		{
			activeScreenName = "Practice Mode";
		}
		else if(Singleton.instance.isThisTopMatch)
		{
			activeScreenName = "Top Matches -  Match -  " +Singleton.instance.currMatchId;
		}
		else{
			activeScreenName = Singleton.instance.curr_teamName + " - " +Singleton.instance.wicket_limit+" wickets";
		}
		Debug.Log("active screen name: "+activeScreenName);
		FirebaseManager.Instance.SetActiveScreenTeamProperty (activeScreenName);
	}
	/// <summary>
	/// The order of these calls fixes each team's index, so it must match team_names and teamLogos.
	/// </summary>
	private void AddTeamColors()
	{
		team_colors.Add (DD);
		team_colors.Add (GL);
		team_colors.Add (KKR);
		team_colors.Add (KXIP);
		team_colors.Add (MI);
		team_colors.Add (RCB);
		team_colors.Add (RPS);
		team_colors.Add (SRH);
		team_colors.Add (CSK);
		team_colors.Add (RR);
		team_colors.Add (PRACTICE);
		team_colors.Add (IND);
		team_colors.Add (AUS);
		team_colors.Add (PAK);
		team_colors.Add (ENG);
		team_colors.Add (SA);
		team_colors.Add (WI);
		team_colors.Add (BAN);
		team_colors.Add (SRI);
		team_colors.Add (NZ);
		team_colors.Add (ZIM);
		team_colors.Add (AFG);
		team_colors.Add (SCO);
		team_colors.Add (UAE);
		team_colors.Add (IRE);
		team_colors.Add (NEP);
		team_colors.Add (NET);
		team_colors.Add (CAN);
		team_colors.Add (KEN);

	}
	void Update () {

		txt_coins.text = coins.ToString ();
		if (Singleton.instance.shotMoving) {
			// Hitter.Hit sets count_score; clearing it here ensures the runs are added once,
			// although shotMoving stays true for many frames.
			if (Singleton.instance.count_score) {

				AudioSource audio = GetComponent<AudioSource>();

				Debug.Log("playing audio");
				audio.clip = clip1;
				audio.Play ();

				Singleton.instance.count_score = false;
				Singleton.instance.score += Singleton.instance.shot_score;

				Singleton.instance.currWicket_score += Singleton.instance.shot_score;

				// The comparison uses >=, so reaching the target exactly wins; GameWon runs one
				// second later through Invoke.
				if (Singleton.instance.score >= Singleton.instance.target_score && Singleton.instance.isThisTopMatch) {
					Singleton.instance.game_over = true;
					btn_hit.SetActive (false);
					Debug.Log ("You Won");
					PlayerPrefs.SetInt ("unlockedMatches", TopMatches.unlockedMatches);

					PlayerPrefs.SetInt ("coins", coins);
					Invoke ("GameWon", 1f);
				} 
					
					
				txt_score.text = string.Empty + Singleton.instance.score + "/";

				txt_lastWicketScore.text = "Curr Wicket Score: " + Singleton.instance.currWicket_score;
				// score_list holds one entry per ball, so entry noOfBalls - 1 is this ball's runs;
				// Start padded it for balls already bowled.
				Singleton.instance.score_list.Add(Singleton.instance.shot_score.ToString());
				scoreText_list [Singleton.instance.noOfBalls - 1].SetActive (true);
				scoreText_list [Singleton.instance.noOfBalls - 1].GetComponentInChildren<Text> ().text = Singleton.instance.score_list [Singleton.instance.noOfBalls - 1];
				if (Singleton.instance.isThisTopMatch) {
					if (Singleton.instance.score > Singleton.instance.target_score) {
						txt_toWin.text = "need 0 runs in " + Singleton.instance.balls_left;
					}
					else{
						txt_toWin.text = "need " + (Singleton.instance.target_score - Singleton.instance.score) + " runs in " + Singleton.instance.balls_left;
					}
				}
			}

			// Each run value has its own landing array, sound and speed; shot_score 5 never
			// reaches here because Hitter maps 5 to 4.
			if (Singleton.instance.shot_score == 1) {

				// Arrival is checked before moving. MoveTowards lands exactly on the target once
				// it is within one step, so the ball is seen there on the next frame. Destroy
				// waits until the end of the frame, so the move line below still finds the ball.
				if (BallBehaviour.hitBall.transform.position == run1 [Singleton.instance.shot_point].position) {
					scr1.SetActive (true);
					DestroyBall ();

					// Every run adds to coins_counter, and once it passes 5 one coin is paid and 5
					// removed. From 5, a six makes 11, pays one coin and leaves 6, which pays on
					// the next run.
					Singleton.instance.coins_counter++;
					if (Singleton.instance.coins_counter > 5) {
						coins++;
						Singleton.instance.coins_counter -= 5;
					}
				}

				// Plate-shot singles move at a fixed 15 units per second, whatever shot_speed is.
				if (Singleton.instance.plateShot) {
					BallBehaviour.hitBall.transform.position = Vector3.MoveTowards (BallBehaviour.hitBall.transform.position, run1 [Singleton.instance.shot_point].position, 15 * Time.deltaTime);

				} else {
					BallBehaviour.hitBall.transform.position = Vector3.MoveTowards (BallBehaviour.hitBall.transform.position, run1 [Singleton.instance.shot_point].position, shot_speed * Time.deltaTime);
				}

			} else if (Singleton.instance.shot_score == 2) {	
				if (BallBehaviour.hitBall.transform.position == run2 [Singleton.instance.shot_point].position) {
					scr2.SetActive (true);
					DestroyBall ();
					Singleton.instance.coins_counter +=2;
					if (Singleton.instance.coins_counter > 5) {
						coins++;
						Singleton.instance.coins_counter -= 5;
					}

				}
				BallBehaviour.hitBall.transform.position = Vector3.MoveTowards (BallBehaviour.hitBall.transform.position, run2 [Singleton.instance.shot_point].position, shot_speed * Time.deltaTime);
			} else if (Singleton.instance.shot_score == 3) {

				if (BallBehaviour.hitBall.transform.position == run3 [Singleton.instance.shot_point].position) {
					scr3.SetActive (true);
					DestroyBall ();
					Singleton.instance.coins_counter += 3;
					if (Singleton.instance.coins_counter > 5) {
						coins++;
						Singleton.instance.coins_counter -= 5;
					}
				}
				BallBehaviour.hitBall.transform.position = Vector3.MoveTowards (BallBehaviour.hitBall.transform.position, run3 [Singleton.instance.shot_point].position, shot_speed * Time.deltaTime);
			} else if (Singleton.instance.shot_score == 4) {
				if (BallBehaviour.hitBall.transform.position == run4 [Singleton.instance.shot_point].position) {
					scr4.SetActive (true);

					AudioSource audio = GetComponent<AudioSource>();
					audio.clip = clip2;
					audio.Play ();
					DestroyBall ();
					Singleton.instance.coins_counter += 4;
					if (Singleton.instance.coins_counter > 5) {
						coins++;
						Singleton.instance.coins_counter -= 5;
					}

				}
				// Fours travel at shot_speed + 5, that is 30 units per second after Start.
				BallBehaviour.hitBall.transform.position = Vector3.MoveTowards (BallBehaviour.hitBall.transform.position, run4 [Singleton.instance.shot_point].position, (shot_speed+5) * Time.deltaTime);
			} else if (Singleton.instance.shot_score == 6) {
				if (BallBehaviour.hitBall.transform.position == run6 [Singleton.instance.shot_point].position) {
					scr6.SetActive (true);

					AudioSource audio = GetComponent<AudioSource>();
					audio.clip = clip2;
					audio.Play ();
					DestroyBall ();

					Singleton.instance.coins_counter += 6;
					if (Singleton.instance.coins_counter > 5) {
						coins++;
						Singleton.instance.coins_counter -= 5;
					}
				}
				// Sixes travel at shot_speed + 10, that is 35 units per second.
				BallBehaviour.hitBall.transform.position = Vector3.MoveTowards (BallBehaviour.hitBall.transform.position, run6 [Singleton.instance.shot_point].position, (shot_speed+10) * Time.deltaTime);
			}

		}
		// A scoop scores at once: the sound and popup play immediately rather than on landing.
		// Hitter only gives it 4 or 6, so any value other than 6 shows the four popup.
		if (Singleton.instance.scoopShot) {
			if (Singleton.instance.count_score) {
				Singleton.instance.count_score = false;

				Singleton.instance.score += Singleton.instance.shot_score;

				Singleton.instance.currWicket_score += Singleton.instance.shot_score;

				txt_score.text = string.Empty + Singleton.instance.score + "/";

				txt_lastWicketScore.text = "Curr Wicket Score: " + Singleton.instance.currWicket_score;

				AudioSource audio = GetComponent<AudioSource>();
				audio.clip = clip2;
				audio.Play ();

				if (Singleton.instance.shot_score == 6) {
					scr6.SetActive (true);
				} else {
					scr4.SetActive (true);
				}
				if (Singleton.instance.score >= Singleton.instance.target_score && Singleton.instance.isThisTopMatch) {
					Singleton.instance.game_over = true;
					btn_hit.SetActive (false);
					Debug.Log ("You Won");
					PlayerPrefs.SetInt ("coins", coins);
					Invoke ("GameWon", 1f);
				} 

				Singleton.instance.score_list.Add(Singleton.instance.shot_score.ToString());
				scoreText_list [Singleton.instance.noOfBalls - 1].SetActive (true);
				scoreText_list [Singleton.instance.noOfBalls - 1].GetComponentInChildren<Text> ().text = Singleton.instance.score_list [Singleton.instance.noOfBalls - 1];
				if (Singleton.instance.isThisTopMatch) {
					if (Singleton.instance.score > Singleton.instance.target_score) {
						txt_toWin.text = "need 0 runs in " + Singleton.instance.balls_left;
					} else {
						txt_toWin.text = "need " + (Singleton.instance.target_score - Singleton.instance.score) + " runs in " + Singleton.instance.balls_left;
					}
				}
			}
	
			// The scoop ball has no run landing point; it ends when it reaches behindRun.
			if (BallBehaviour.hitBall.transform.position == behindRun.position) {
				DestroyBall ();
			}

			BallBehaviour.hitBall.transform.position = Vector3.MoveTowards (BallBehaviour.hitBall.transform.position, behindRun.position, shot_speed * Time.deltaTime);

		}


	}

	/// <summary>
	/// Clearing all three flags stops both movement branches of Update; the next ball is set up one
	/// second later.
	/// </summary>
	void DestroyBall(){
		Singleton.instance.shotMoving = false;
		Singleton.instance.scoopShot = false;
		Singleton.instance.plateShot = false;
		Destroy (BallBehaviour.hitBall);
		Invoke ("GetReadyForNextBall", 1f);
	}

	/// <summary>
	/// startBall is left for the bowling side to pick up; the popups are hidden so that the next
	/// shot shows only its own.
	/// </summary>
	void GetReadyForNextBall(){

		Singleton.instance.startBall = true;
		scr1.SetActive (false);
		scr2.SetActive (false);
		scr3.SetActive (false);
		scr4.SetActive (false);
		scr6.SetActive (false);
	}

	/// <summary>
	/// Shows Win and the next button, hides Loose and the restart button, then shows the panel
	/// after the unlock check.
	/// </summary>
	void GameWon()
	{

		Player.GetComponent<Animator> ().StopPlayback ();
		panel_gameOverTopMatch.transform.FindChild ("panel").FindChild ("Win").gameObject.SetActive (true);
		panel_gameOverTopMatch.transform.FindChild ("panel").FindChild ("Loose").gameObject.SetActive (false);
		panel_gameOverTopMatch.transform.FindChild ("panel").FindChild ("btn_next").gameObject.SetActive (true);
		panel_gameOverTopMatch.transform.FindChild ("panel").FindChild ("btn_restart").gameObject.SetActive (false);
		// Only a match that is still locked raises unlockedMatches, so winning it again does not
		// count twice; the last match has no next one to unlock.
		if (Singleton.instance.currMatchId < Singleton.instance.list.Count && Singleton.instance.list [Singleton.instance.currMatchId].lock_status == 0) {
			Singleton.instance.list [Singleton.instance.currMatchId].lock_status = 1;
			TopMatches.unlockedMatches +=1;
			PlayerPrefs.SetInt("unlockedMatches", TopMatches.unlockedMatches);
		}
		// Resets the per-wicket tally once the match is won.
		Singleton.instance.currWicket_score = 0;
		panel_gameOverTopMatch.SetActive (true);

	}

	/// <summary>
	/// Finds the team whose position j matches selected_team - 1, stores its name, and tints the
	/// player. With selected_team 0 nothing matches, so the name and colours stay as they were.
	/// </summary>
	void SetTeam (GameObject player) {
		
		for (int j = 0; j < team_colors.Count; j++) {
			if (Singleton.instance.selected_team == (j + 1)) {
				Singleton.instance.curr_teamName = team_names [j];
				
				SpriteRenderer[] child_sprites = player.transform.GetComponentsInChildren<SpriteRenderer> ();
				// Colours child renderers 2 to 6 with colours 0 to 4 of the team. This needs at
				// least seven SpriteRenderers, counting the player's own, and five colours per
				// team.
				for (int i = 0; i < 5; i++) {
					Debug.Log ("team_colors count "+team_colors.Count);
					Debug.Log ("team_colors length "+team_colors[j].Length);
					Debug.Log ("team_colors "+team_colors[j][i]);
					Debug.Log ("spriteRend count "+child_sprites.Length);
					Debug.Log ("j "+j);
					Debug.Log ("i "+i);
					child_sprites [i + 2].color = team_colors [j] [i];
				}
			}
		}
	}
}
