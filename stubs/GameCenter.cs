// Stand-in for the Game Center plugin (a sign-in service, not rebuilt): the host sets the player
// signed in on the device and that player's scores and achievements.
using System;
using System.Collections.Generic;

public enum GK_TimeSpan
{
    ALL_TIME
}

public enum GK_CollectionType
{
    GLOBAL
}

public class GK_Player
{
    public string Id;
    public Dictionary<string, long> scores = new Dictionary<string, long>();
    public List<GK_AchievementTemplate> achievements = new List<GK_AchievementTemplate>();
}

public class GK_AchievementTemplate
{
    public string Id;
    public float Progress;
}

public class GK_Score
{
    public long LongScore;
}

public class GK_Leaderboard
{
    public GK_Score playerScore;

    public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection)
    {
        return playerScore;
    }
}

public class ISN_Result
{
    public bool IsSucceeded;

    public bool IsFailed
    {
        get { return !IsSucceeded; }
    }
}

public class GK_LeaderboardResult : ISN_Result
{
    public GK_Leaderboard Leaderboard;
}

public static class GameCenterManager
{
    public static event Action<ISN_Result> OnAuthFinished;
    public static event Action<GK_LeaderboardResult> OnLeadrboardInfoLoaded;
    public static event Action<ISN_Result> OnAchievementsLoaded;
    // Set by the host: the player signed in on the device, null for nobody.
    public static GK_Player SignedInPlayer;
    public static GK_Player Player;
    public static List<GK_AchievementTemplate> Achievements = new List<GK_AchievementTemplate>();

    public static void Init()
    {
        Player = SignedInPlayer;
        OnAuthFinished?.Invoke(new ISN_Result { IsSucceeded = Player != null });
    }

    public static void LoadLeaderboardInfo(string leaderboardId)
    {
        long score;
        bool held = Player.scores.TryGetValue(leaderboardId, out score);
        OnLeadrboardInfoLoaded?.Invoke(new GK_LeaderboardResult { IsSucceeded = held, Leaderboard = new GK_Leaderboard { playerScore = new GK_Score { LongScore = score } } });
    }

    public static void LoadAchievements()
    {
        Achievements = Player.achievements;
        OnAchievementsLoaded?.Invoke(new ISN_Result { IsSucceeded = true });
    }
}
