/*
 * Builds the match list in Singleton from an XML text asset and marks how many matches are
 * unlocked. Start clears the list before parsing, so loading again replaces entries instead of
 * doubling them. It then unlocks the first matches by the count saved in PlayerPrefs.
 */
using System.Xml;
using UnityEngine;

public class LoadXml : MonoBehaviour {
	public TextAsset directorsXML;
	public static LoadXml instance;
	public HistoryData historyData;

	void Start() {
		Singleton.instance.list.Clear();
		GetXML();

		//fault tolerance for unlocked matches
		TopMatches.unlockedMatches = PlayerPrefs.GetInt("unlockedMatches",1);
		Debug.Log("unlockedMatches "+TopMatches.unlockedMatches);
		// Sets lock_status to 1 on the first unlockedMatches entries; the count defaults to 1 when
		// nothing is saved. A saved count larger than the parsed list throws an out-of-range
		// error.
		for(int i=0;i<TopMatches.unlockedMatches;i++){
			Singleton.instance.list[i].lock_status = 1;
		}
		
	}

	public void GetXML() {
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external entities and DTDs named in the XML are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(directorsXML.text);

		ProcessNodes(xmlDoc.SelectNodes("History/history"));
	}

	void ProcessNodes(XmlNodeList nodes) {
		foreach(XmlNode node in nodes) {
			// A new HistoryData for each node keeps every list entry a separate object. Every
			// child element must exist, and the numeric ones must parse as 16-bit integers, or
			// parsing stops with an exception.
			historyData = new HistoryData();
			historyData.team1_id = System.Convert.ToInt16(node.SelectSingleNode("Team1").InnerText);
			historyData.team2_id = System.Convert.ToInt16(node.SelectSingleNode("Team2").InnerText);
			historyData.matchId = System.Convert.ToInt16(node.SelectSingleNode("Id").InnerText);
			historyData.target_score = System.Convert.ToInt16(node.SelectSingleNode("TargetScore").InnerText);
			historyData.curr_score = System.Convert.ToInt16(node.SelectSingleNode("CurrScore").InnerText);
			historyData.remaining_balls = System.Convert.ToInt16(node.SelectSingleNode("RemainingBalls").InnerText);
			historyData.remaining_wickets = System.Convert.ToInt16(node.SelectSingleNode("RemainingWickets").InnerText);
			historyData.lock_status = System.Convert.ToInt16(node.SelectSingleNode("LockStatus").InnerText);
			historyData.flag = System.Convert.ToInt16(node.SelectSingleNode("Flag").InnerText);
			historyData.details = node.SelectSingleNode("Details").InnerText;
			historyData.date = node.SelectSingleNode("Date").InnerText;
			historyData.ground = node.SelectSingleNode("Ground").InnerText;
			historyData.result = node.SelectSingleNode("Result").InnerText;

			Singleton.instance.list.Add(historyData);
		}
	}

}
