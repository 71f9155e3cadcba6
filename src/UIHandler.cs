using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour {
	public DataGame dataGame;
	public Text txt_coins;
	//coin panel: prices of the four coin packs
	public Text[] txt_prices = new Text[4];

	void Start() {
		//saved coins are read back once, when the game is launched
		if (Singleton.isFirstTime) {
			Singleton.isFirstTime = false;
			GameData.coins = PlayerPrefs.GetInt("coins", 0);
		}
		txt_coins.text = GameData.coins.ToString();
		SetUpInAppPrice();
	}

	public void SetUpInAppPrice() {
		txt_prices[0].text = Singleton.instance.price1;
		txt_prices[1].text = Singleton.instance.price2;
		txt_prices[2].text = Singleton.instance.price3;
		txt_prices[3].text = Singleton.instance.price4;
	}

	/// <summary>
	/// Team mode: teams 1-10 are IPL, 11 is practice, 12-29 are World Cup countries. The game ends
	/// when wickets fall to the limit.
	/// </summary>
	public void StartTeamMode(int team, int wickets) {
		Singleton.instance.selected_team = team;
		Singleton.instance.wicket_limit = wickets;
		Singleton.instance.isThisTopMatch = false;
		Singleton.instance.isThisPractise = team == 11;
		Singleton.instance.isCWC = team >= 12;
		Singleton.instance.score = 0;
		Singleton.instance.wickets = 0;
		Singleton.instance.noOfBalls = 0;
		Singleton.instance.noOfOvers = 0;
		Singleton.instance.currWicket_score = 0;
		Singleton.instance.game_over = false;
		Singleton.instance.score_list.Clear();
		Application.LoadLevel(1);
	}
}
