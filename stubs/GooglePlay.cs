// Stand-in for the Google Play Games plugin (a sign-in service, not rebuilt): the host sets the
// player signed in on the device and that player's token, scores and achievements.
using System;
using System.Collections.Generic;

public enum GPBoardTimeSpan
{
    ALL_TIME
}

public enum GPCollectionType
{
    GLOBAL
}

public class GooglePlayerTemplate
{
    public string token;
    public Dictionary<string, long> scores = new Dictionary<string, long>();
    public List<GPAchievement> achievements = new List<GPAchievement>();
}

public class GPAchievement
{
    public string Id;
    public int CurrentSteps;
}

public class GPScore
{
    public long LongScore;
}

public class GPLeaderBoard
{
    public GPScore playerScore;

    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection)
    {
        return playerScore;
    }
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}

public class GooglePlayResult
{
    public bool IsSucceeded;
}

public class GooglePlayConnection
{
    public static GooglePlayConnection Instance = new GooglePlayConnection();
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    // Set by the host: the player signed in on the device, null for nobody.
    public static GooglePlayerTemplate SignedInPlayer;

    public void Connect()
    {
        GooglePlayManager.Instance.player = SignedInPlayer;
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = SignedInPlayer != null });
    }
}

public class GooglePlayManager
{
    public static GooglePlayManager Instance = new GooglePlayManager();
    public static event Action<string> ActionOAuthTokenLoaded;
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;

    public GooglePlayerTemplate player;
    public string loadedAuthToken;
    public List<GPAchievement> Achievements = new List<GPAchievement>();

    public void LoadToken()
    {
        loadedAuthToken = player.token;
        ActionOAuthTokenLoaded?.Invoke(loadedAuthToken);
    }

    /// <summary>
    /// Raises success at once without loading anything. GetLeaderBoard then reads the scores set by
    /// the host, whereas the plugin would first fetch the leaderboards from Google Play.
    /// </summary>
    public void LoadLeaderBoards()
    {
        ActionLeaderboardsLoaded?.Invoke(new GooglePlayResult { IsSucceeded = true });
    }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        return new GPLeaderBoard { playerScore = new GPScore { LongScore = player.scores[leaderboardId] } };
    }

    public void LoadAchievements()
    {
        Achievements = player.achievements;
        ActionAchievementsLoaded?.Invoke(new GooglePlayResult { IsSucceeded = true });
    }
}
