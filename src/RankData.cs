// One leaderboard row: a name and a score.
public class RankData
{
    public string PlayerName { get; private set; }
    public int Score { get; set; }

    public RankData(string playerName, int score)
    {
        PlayerName = playerName;
        Score = score;
    }
}
