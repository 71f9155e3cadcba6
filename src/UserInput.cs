/*
 * Drives the match menu. OpenMatch fills the match detail panel from the shared Singleton match
 * list. PlayMatch copies the chosen match's state into the Singleton and loads scene 1. NextMatch
 * reloads scene 0 with the static openNextTopMatch flag set. Because the flag is static, it
 * survives the reload, and Update on the object named UIHandler then uses it to show the match
 * after currMatchId. Match ids and team ids are 1-based, so the match list and the logo array are
 * indexed with the id minus one. UI elements are looked up by child name on each call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UserInput : MonoBehaviour {
	public GameObject panel_matchDetail, panel_mode2, panel_mainMenu, coinPanel;
	public Sprite [] TeamLogos;
	public static bool openNextTopMatch;
	public GameObject loadingText;
	
	void Update(){
		// Only the object named UIHandler reacts, so other UserInput instances leave the flag for
		// it. Clearing the flag first makes this run once per reload.
		if (openNextTopMatch && gameObject.name=="UIHandler") {
			openNextTopMatch = false;
			coinPanel.SetActive (false);
			Singleton.instance.userNamePanel.SetActive(false);
			// currMatchId is the 1-based id of the match just played, so the next match sits at
			// list index currId-1. For example, after match 3, currId is 4 and index 3 is shown.
			int currId = Singleton.instance.currMatchId+1;
			panel_matchDetail.transform.FindChild("Head").FindChild("txt_teams").GetComponent<Text>().text = ReturnTeams(Singleton.instance.list[currId-1].team1_id)+" VS "+ReturnTeams(Singleton.instance.list[currId-1].team2_id);
			panel_matchDetail.transform.FindChild("txt_stadium").GetComponent<Text>().text = Singleton.instance.list[currId-1].ground;
			panel_matchDetail.transform.FindChild("img_team1").GetComponent<Image>().sprite = TeamLogos[Singleton.instance.list[currId-1].team1_id-1];
			panel_matchDetail.transform.FindChild("img_team2").GetComponent<Image>().sprite = TeamLogos[Singleton.instance.list[currId-1].team2_id-1];
			panel_matchDetail.transform.FindChild("txt_details").GetComponent<Text>().text = Singleton.instance.list[currId-1].details;
			panel_matchDetail.transform.FindChild("matchId").GetComponent<Text>().text = Singleton.instance.list[currId-1].matchId+"";
			panel_matchDetail.SetActive(true);
			panel_mainMenu.SetActive(false);
		}
	}
	
	public void OpenMatch(){
		// A LockState of 0 means the match is locked; any other number opens it. Convert.ToInt16
		// throws if the text is not a number.
		if (Convert.ToInt16(gameObject.transform.FindChild("LockState").GetComponent<Text>().text) == 0){
			Debug.Log ("This match is locked");
		}else{
			int matchId = Convert.ToInt16(gameObject.transform.FindChild("MatchId").GetComponent<Text>().text);
			panel_matchDetail.transform.FindChild("Head").FindChild("txt_teams").GetComponent<Text>().text = ReturnTeams(Singleton.instance.list[matchId-1].team1_id)+" VS "+ReturnTeams(Singleton.instance.list[matchId-1].team2_id);
			panel_matchDetail.transform.FindChild("txt_stadium").GetComponent<Text>().text = Singleton.instance.list[matchId-1].ground;
			panel_matchDetail.transform.FindChild("img_team1").GetComponent<Image>().sprite = TeamLogos[Singleton.instance.list[matchId-1].team1_id-1];
			panel_matchDetail.transform.FindChild("img_team2").GetComponent<Image>().sprite = TeamLogos[Singleton.instance.list[matchId-1].team2_id-1];
			panel_matchDetail.transform.FindChild("txt_details").GetComponent<Text>().text = Singleton.instance.list[matchId-1].details;
			panel_matchDetail.transform.FindChild("matchId").GetComponent<Text>().text = Singleton.instance.list[matchId-1].matchId+"";
			panel_matchDetail.SetActive(true);
			panel_mode2.SetActive(false);
			Singleton.instance.isCWC=false;
		}
	}
	
	public void PlayMatch(){
		loadingText.SetActive (true);
		// Reads the matchId text from a sibling of this button, the field that OpenMatch and
		// Update fill in.
		int matchId = Convert.ToInt16(gameObject.transform.parent.FindChild("matchId").GetComponent<Text>().text);
		Singleton.instance.currMatchId = matchId;
		int balls_left = Singleton.instance.list[matchId-1].remaining_balls;
		// Turns the balls remaining in a 120-ball innings into balls bowled, then into overs and
		// balls. For example, 45 left gives 75 bowled: 12 overs and 3 balls.
		int balls = 120- balls_left;
		Singleton.instance.balls_left=balls_left;
		Singleton.instance.isThisTopMatch=true;
		Singleton.instance.noOfBalls = balls%6;
		Singleton.instance.noOfOvers=Mathf.Abs(balls/6);
		Singleton.instance.wicket_limit = 10;
		// Wickets fallen are ten minus the wickets remaining.
		Singleton.instance.wickets = 10-Singleton.instance.list[matchId-1].remaining_wickets;
		Singleton.instance.score = Singleton.instance.list[matchId-1].curr_score;
		Singleton.instance.target_score = Singleton.instance.list[matchId-1].target_score;
		// The player takes the match's second team.
		Singleton.instance.selected_team = Singleton.instance.list[matchId-1].team2_id;
		Application.LoadLevel (1);
	}
	
	public void NextMatch(){
		Singleton.instance.game_over = false;
		// Resets the last result before scene 0 reloads and Update opens the next match, if there is one.
		Singleton.instance.score_list.Clear ();
		// Ids run from 1 to Count, so the flag is set only when a match follows the current one.
		openNextTopMatch = Singleton.instance.currMatchId < Singleton.instance.list.Count;
		Application.LoadLevel (0);
	}
	
	/// <summary>
	/// Maps team ids 1 to 9 to display names; any other id falls back to the default name.
	/// </summary>
	private string ReturnTeams(int teamId){
		switch (teamId) {
		case 1:
			return "DELHI";
		case 2:
			return "GUJRAT";
		case 3:
			return "KKR";
		case 4:
			return "PUNJAB";
		case 5:
			return "MUMBAI";
		case 6:
			return "RCB";
		case 7:
			return "PUNE";
		case 8:
			return "HYDRABAD";
		case 9:
			return "CHENNAI";
		default:
			return "RR";
		}
	}
}
