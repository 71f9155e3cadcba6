/*
 * Runs a leaderboard panel that lives across scenes. Awake keeps one instance, fills placeholder
 * rows from dummyTeamSequences and parks the panel off-screen. ShowLeaderBoardUI brings it back
 * and picks buttons by scene. setLeaderBoardData copies arrLeaderBoardData into labels, flags and
 * score badges, all indexed by the same row number. Home and Retry reset match state in Singleton,
 * restore Time.timeScale and load scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One row as display text: teamScore goes straight into a label, and teamFlagName is matched
/// against flag GameObject names and the player's country.
/// </summary>
public class LeaderBoardData
{
    public string teamScore;
    public string teamFlagName;
}

public class CWC_LeaderboardUIManager : MonoBehaviour
{ 
    public static CWC_LeaderboardUIManager Instance { get; private set; }

    /// <summary>
    /// Read once when each instance creates arrLeaderBoardData, so later changes don't resize it.
    /// setLeaderBoardData walks all these slots, so TeamScroeLabel, TeamFlagImages and
    /// YourScoreImages need at least this many entries and every slot must be filled first.
    /// </summary>
    public static int totalRecords = 18;
	public LeaderBoardData[] arrLeaderBoardData = new LeaderBoardData[totalRecords];
    public Button btnClose;
    public Button btnHome;
    public Button btnRetry;
    public string[] dummyTeamSequences;
    public Text[] TeamScroeLabel;
    public Image[] TeamFlagImages;
    public Image[] YourScoreImages;
    public Image[] StaticTeamFlags;

    public DataGame dataGame;

    public GameObject loadingText;

    
    private NativeRateUsManager nativeRateUsManager;


    protected virtual void Awake()
    {
        // A second copy destroys its GameObject, but Destroy only takes effect at the end of the
        // frame, so SetUp below still runs on that copy too.
        if (Instance != null )
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        SetUp();
    }

    protected void SetUp()
    {
        dummyLeaderBoardData();
        HideLeaderBoardUI();
        HideAllYourScore();
        nativeRateUsManager = FindObjectOfType<NativeRateUsManager>();
    }

     public void ShowLeaderBoardUI()
    {
        Debug.Log("ShowEnterNameBg_DJ LBUIManager");
        // Show and hide move the RectTransform between the origin and (10000, 10000) instead of
        // deactivating it, so the object stays active.
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        
        // The menu offers only Close and hides the badges. Other scenes swap in Home and Retry and
        // keep the badges as setLeaderBoardData left them.
        if (Application.loadedLevelName == "MenuScene")
        {
            HideAllYourScore();
            btnClose.gameObject.SetActive(true);
            btnHome.gameObject.SetActive(false);
            btnRetry.gameObject.SetActive(false);

        }
        else
        {
            btnClose.gameObject.SetActive(false);
            btnHome.gameObject.SetActive(true);
            btnRetry.gameObject.SetActive(true);
        }


    }

    public void CloseButtonClick()
    {
        HideLeaderBoardUI();
        
		// The popup is requested on every close; the scene check below only logs.
		ThirdPartyManager.Instance.ShowNativeRateUsPopUp();

		if (Application.loadedLevelName == "MenuScene")
        {
        	Debug.Log("should not dispaly");
        }
        else
        {
        	Debug.Log("should  dispaly");
        }

    }



    public void HomeButtonClick()
    {
        loadingText.SetActive(true);
        // Zeroes the run's score, wicket and over counters in the shared Singleton so the menu
        // starts with no match in progress.
        Singleton.instance.score = 0;
        Singleton.instance.game_over = false;
        Singleton.instance.noOfBalls = 0;
        Singleton.instance.wickets = 0;
        Singleton.instance.noOfOvers = 0;

        Singleton.instance.score_list.Clear();

        Singleton.instance.currWicket_score = 0;
        // timeScale goes back to 1 so the next scene does not inherit a paused or slowed clock.
        Time.timeScale = 1f;
        Application.LoadLevel(0);

        // The interstitial is only requested when some network is reachable.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            AdmobManager.Instance.ShowInterstitialAds();
        }
    }

    public void RestartButtonClick()
    {
        loadingText.SetActive(true);
        // A top match resumes from its stored state instead of starting from zero.
        if (Singleton.instance.isThisTopMatch)
        {
            int curr_matchId = Singleton.instance.currMatchId;
            // Match ids are 1-based: currMatchId 1 reads list[0].
            int balls_left = Singleton.instance.list[curr_matchId - 1].remaining_balls;
            // A match is 120 balls. Remaining 45 gives balls_done 75, so noOfOvers is 12 and
            // noOfBalls is 3.
            int balls_done = 120 - balls_left;

            Singleton.instance.balls_left = balls_left;
            Singleton.instance.isThisTopMatch = true;
            Singleton.instance.noOfBalls = balls_done % 6;
            Singleton.instance.noOfOvers = Mathf.Abs(balls_done / 6);
            Singleton.instance.wicket_limit = 10;
            // Wickets fallen is 10 minus those remaining, e.g. 7 remaining means 3 down.
            Singleton.instance.wickets = 10 - Singleton.instance.list[curr_matchId - 1].remaining_wickets;
            Singleton.instance.score = Singleton.instance.list[curr_matchId - 1].curr_score;
            Singleton.instance.target_score = Singleton.instance.list[curr_matchId - 1].target_score;
            Singleton.instance.selected_team = Singleton.instance.list[curr_matchId - 1].team2_id;
            Singleton.instance.game_over = false;
            Singleton.instance.score_list.Clear();


            Time.timeScale = 1f;
            Application.LoadLevel(1);
        }

        else
        {
            // A plain retry also zeroes coins_counter, which the Home path leaves as is.
            Singleton.instance.score = 0;
            Singleton.instance.game_over = false;
            Singleton.instance.noOfBalls = 0;
            Singleton.instance.noOfOvers = 0;
            Singleton.instance.score_list.Clear();
            Singleton.instance.wickets = 0;
            Singleton.instance.coins_counter = 0;
            Singleton.instance.currWicket_score = 0;
            Time.timeScale = 1f;
            Application.LoadLevel(1);
        }
    }



    public void HideLeaderBoardUI()
    {
        loadingText.SetActive(false);
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
    }

    void HideAllYourScore()
    {
        for (int i = 0; i < YourScoreImages.Length; i++)
        {
            YourScoreImages[i].gameObject.SetActive(false);
        }
    }
    
    public void dummyLeaderBoardData()
    {
        Debug.Log("arrLeaderBoardData.count:" + arrLeaderBoardData.Length);

        // Fills one row per score label, with score "-" and the team at the same index in
        // dummyTeamSequences; slots past that count stay null.
        for (int i = 0; i < TeamScroeLabel.Length; i++)
        {
            LeaderBoardData miLeaderBoardData = new LeaderBoardData();
            miLeaderBoardData.teamScore = "-";
            miLeaderBoardData.teamFlagName = dummyTeamSequences[i];

            arrLeaderBoardData[i] = miLeaderBoardData;
        }

        Debug.Log("arrLeaderBoardData.count:" + arrLeaderBoardData.Length);

        // Empty score and country with the flag true: every row is drawn and every badge cleared.
        setLeaderBoardData("","",true);
    }


    public void setLeaderBoardData(string myScore, string currentCountry, bool isFromGetLeaderBoard)
    {
        // With the flag false, the row whose team equals currentCountry (case ignored) shows "+"
        // plus myScore, e.g. "india" matches "India" and "12" shows "+12". Every other badge is
        // emptied and hidden.
        if (!isFromGetLeaderBoard)
        {
            //set Score & Flag
            for (int i = 0; i < arrLeaderBoardData.Length; i++)
            {
                TeamScroeLabel[i].text = arrLeaderBoardData[i].teamScore;
                TeamFlagImages[i].sprite = getFlagImageFromName(arrLeaderBoardData[i].teamFlagName);

                Debug.Log("arrLeaderBoardData[i].teamFlagName:" + arrLeaderBoardData[i].teamFlagName + "currentCountry:" + currentCountry);

                //Check You Play For
                if (string.Equals(arrLeaderBoardData[i].teamFlagName, currentCountry, System.StringComparison.OrdinalIgnoreCase))

                {
                    YourScoreImages[i].gameObject.GetComponentInChildren<Text>().text = "+" + myScore;
                    YourScoreImages[i].gameObject.SetActive(true);
                }
                else
                {
                    YourScoreImages[i].gameObject.GetComponentInChildren<Text>().text = string.Empty;
                    YourScoreImages[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            //set Score & Flag
            for (int i = 0; i < arrLeaderBoardData.Length; i++)
            {
                TeamScroeLabel[i].text = arrLeaderBoardData[i].teamScore;
                TeamFlagImages[i].sprite = getFlagImageFromName(arrLeaderBoardData[i].teamFlagName);

                Debug.Log("arrLeaderBoardData[i].teamFlagName:" + arrLeaderBoardData[i].teamFlagName + "currentCountry:" + currentCountry);

                YourScoreImages[i].gameObject.GetComponentInChildren<Text>().text = string.Empty;
                YourScoreImages[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Compares the flag Image's GameObject name exactly, case included, and returns the first
    /// match's sprite. Returns null when no name matches.
    /// </summary>
    private Sprite getFlagImageFromName(string countryName)
    {
        for (int i = 0; i < StaticTeamFlags.Length; i++)
        {
            if (StaticTeamFlags[i].name == countryName)
            {
                return StaticTeamFlags[i].sprite;
            }
        }
        return null;
    }

}
