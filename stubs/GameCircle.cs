// Stand-in for Amazon GameCircle's leaderboards (a leaderboard service, not rebuilt): the host sets
// the friends' scores of each leaderboard.
using System;
using System.Collections.Generic;

public enum LeaderboardScope
{
    GlobalAllTime,
    FriendsAllTime
}

public class AGSPlayer
{
    public string alias;
    public string playerId;
    public string avatarUrl;
}

public class AGSScore
{
    public AGSPlayer player;
    public long scoreValue;
}

public class AGSRequestScoresResponse
{
    public List<AGSScore> scores;
    public string error;

    public bool IsError()
    {
        return error != null;
    }
}

public static class AGSLeaderboardsClient
{
    public static event Action<AGSRequestScoresResponse> RequestScoresCompleted;
    // Set by the host: the friends' scores of each leaderboard id.
    public static Dictionary<string, List<AGSScore>> FriendsScores = new Dictionary<string, List<AGSScore>>();

    public static void RequestScores(string leaderboardId, LeaderboardScope scope, int userData)
    {
        List<AGSScore> scores;
        bool held = FriendsScores.TryGetValue(leaderboardId, out scores);
        RequestScoresCompleted?.Invoke(new AGSRequestScoresResponse { scores = scores, error = held ? null : "No leaderboard " + leaderboardId });
    }
}
