using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes each match button's MatchId and LockState texts from Singleton.list, which LoadXml fills.
/// </summary>
public class TopMatches : MonoBehaviour {
	public static int unlockedMatches;
	public GameObject[] matchButtons;

	void Start() {
		for(int i=0;i<matchButtons.Length;i++){
			matchButtons[i].transform.FindChild("MatchId").GetComponent<Text>().text = Singleton.instance.list[i].matchId+"";
			matchButtons[i].transform.FindChild("LockState").GetComponent<Text>().text = Singleton.instance.list[i].lock_status+"";
		}
	}
}
