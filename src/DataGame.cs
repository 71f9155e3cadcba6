/*
 * Holds game settings and counters as a ScriptableObject asset whose public fields other
 * components read and change directly. AdmobManager reaches it through UIHandler and uses the
 * banner flags and both interstitial counter pairs.
 */
using UnityEngine;

[System.Serializable]
public class DataGame : ScriptableObject
{
	
	public int  rateUsCurentCount;
	public int rateUsCount=1;
	public string m_userName = string.Empty;
	public int inGameCurentCount;
	public int inGameCount;
	public int inGameOn;
	public string inGameLinkToBeopenedInAndroid;
	public string inGameLinkToBeopenedInIOS;
	/// <summary>
	/// Serialized fields like this start at 20 only in new assets; a value saved in the asset
	/// replaces it.
	/// </summary>
	public int maxNameLength=20;
	/// <summary>
	/// AdmobManager treats both banner flags as on only when they equal 1. It counts each
	/// interstitial CurentCount field up to its frequency, then resets the field to 0 there.
	/// </summary>
	public int Banneringameon;
	public int Banneroutgameon;
	public int IntertialfrequencyCurentCount;
	public int Intertialfrequency;
	public int NativeAdsExitOn;
	public int IntertialfrequencyGameOverCurentCount;
	public int IntertialfrequencyGameOver;
	public bool b_editName;
	public int GAME_SCORE_NEW;


	public string inGameName=string.Empty;
	public string inGameName1=string.Empty;
	public string inGameName2=string.Empty;
	public string inGameName3=string.Empty;
	public string inGameName4=string.Empty;
	public string inGameImageLink=string.Empty;
	public string inGameImageLink1=string.Empty;
	public string inGameImageLink2=string.Empty;
	public string inGameImageLink3=string.Empty;
	public string inGameImageLink4=string.Empty;

	public Sprite inGameImage;
	public Sprite inGameImage1;
	public Sprite inGameImage2;
	public Sprite inGameImage3;
	public Sprite inGameImage4;

	public string inGameLink_Andoid=string.Empty;
	public string inGameLink_Andoid1=string.Empty;
	public string inGameLink_Andoid2=string.Empty;
	public string inGameLink_Andoid3=string.Empty;
	public string inGameLink_Andoid4=string.Empty;

	public string inGameLink_iOS=string.Empty;
	public string inGameLink_iOS1=string.Empty;
	public string inGameLink_iOS2=string.Empty;
	public string inGameLink_iOS3=string.Empty;
	public string inGameLink_iOS4=string.Empty;

	public Sprite inGameImageOffline;
	public int inGameDisplaySequenceCounter;
}
