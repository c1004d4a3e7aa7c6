/*
 * Connects the shared leaderboard type to AGSLeaderboardsClient. Init stores the board id, and
 * LoadScores asks for friends' all-time scores. When the response arrives, the handler keeps the
 * scores and converts each one into a LeaderboardData entry for DataManager, then raises the
 * loaded notification.
 */
using System.Collections.Generic;
using Meldera;
using UnityEngine;

public class AmazonLeaderboard : Leaderboard
{
    private string leaderboardID;
    private List<AGSScore> scores = new List<AGSScore>();

    public override void Init(string leaderboardID)
    {
        this.leaderboardID = leaderboardID;
    }

    public override void LoadScores()
    {
        // The event is static, so removing the handler before adding it keeps this instance
        // attached once, and repeated LoadScores calls handle each response only once.
        AGSLeaderboardsClient.RequestScoresCompleted -= OnRequestScoresCompleted;
        AGSLeaderboardsClient.RequestScoresCompleted += OnRequestScoresCompleted;

        AGSLeaderboardsClient.RequestScores(leaderboardID, LeaderboardScope.FriendsAllTime, 0);
    }

    private void OnRequestScoresCompleted(AGSRequestScoresResponse response)
    {
        // On error the previous scores stay, nothing is added to DataManager and no loaded
        // notification is raised.
        if (!response.IsError())
        {
            scores = response.scores;
            LoadPlayersDataFromLeaderboard();
        }
    }

    public override void LoadPlayersDataFromLeaderboard()
    {
        for (int i = 0; i < scores.Count; i++)
        {
            AGSScore score = scores[i];
            string name = score.player.alias;
            // No texture is loaded here; only the avatar URL is kept on the entry.
            Texture2D avatar = null;
            // Convert.ToInt32 throws if the score falls outside the int range.
            int coins = System.Convert.ToInt32(score.scoreValue);
            string id = score.player.playerId;

            var leaderboardData = new LeaderboardData(id, name, avatar, coins);
            leaderboardData.AvatarUrl = score.player.avatarUrl;

            DataManager.Instance.AddLeaderboardFriendData(leaderboardData);
        }

        CallLeaderboardDataLoaded();
    }

    public override string GetCurrentUserId()
    {
        return string.Empty;
    }
}
