public class HistoryData
{
    public int matchId;
    public int team1_id;
    public int team2_id;
    public int target_score;
    public int curr_score;
    public int remaining_balls;
    public int remaining_wickets;
    /// <summary>
    /// Holds either 0 or 1: GameWon changes 0 to 1 when the match before it is first won.
    /// </summary>
    public int lock_status;
    public int flag;
    public string details;
    public string date;
    public string ground;
    public string result;
}
