/// <summary>
/// The IPL leaderboard: the World Cup board's behaviour with its own instance and 8 rows.
/// </summary>
public class LeaderBoardUIManager : CWC_LeaderboardUIManager
{
    public static new LeaderBoardUIManager Instance { get; private set; }

    public static new int totalRecords = 8;

    protected override void Awake()
    {
        arrLeaderBoardData = new LeaderBoardData[totalRecords];
        if (Instance != null)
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
}
