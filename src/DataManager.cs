using System.Collections.Generic;
using Meldera;
using UnityEngine;

public class GameData
{
    public int BestScore;
    public int GoldenBlocks;
    public Dictionary<string, float> AchievementsProgress = new Dictionary<string, float>();
}

/// <summary>
/// The player's data and the friends' leaderboard entries. The saved golden blocks are read back
/// when it is created.
/// </summary>
public class DataManager
{
    public const string GoldenBlocksKey = "GoldenBlocks";

    private static DataManager instance;

    public static DataManager Instance
    {
        get { return instance ?? (instance = new DataManager()); }
    }

    public GameData GameData = new GameData();
    public Dictionary<string, LeaderboardData> LeaderboardFriendsData = new Dictionary<string, LeaderboardData>();

    private DataManager()
    {
        GameData.GoldenBlocks = PlayerPrefs.GetInt(GoldenBlocksKey);
    }

    public void AddLeaderboardFriendData(LeaderboardData leaderboardData)
    {
        LeaderboardFriendsData[leaderboardData.Id] = leaderboardData;
    }
}
