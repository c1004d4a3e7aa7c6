/*
 * Defines the base for a friends leaderboard: a subclass is initialized with an id, loads scores
 * and players, and calls CallLeaderboardDataLoaded to raise the static LeaderboardDataLoaded
 * event, which all listeners share. LeaderboardData holds one friend's entry.
 */
using System;
using UnityEngine;

namespace Meldera
{
    /// <summary>
    /// A friends leaderboard: it loads the scores, hands each friend to DataManager, then raises
    /// LeaderboardDataLoaded.
    /// </summary>
    public abstract class Leaderboard
    {
        public static event Action LeaderboardDataLoaded;

        public abstract void Init(string leaderboardID);
        public abstract void LoadScores();
        public abstract void LoadPlayersDataFromLeaderboard();
        public abstract string GetCurrentUserId();

        protected void CallLeaderboardDataLoaded()
        {
            // The null check keeps a raise with no subscribers from throwing
            // NullReferenceException.
            if (LeaderboardDataLoaded != null)
            {
                LeaderboardDataLoaded();
            }
        }
    }

    public class LeaderboardData
    {
        public string Id;
        public string Name;
        public Texture2D Avatar;
        public int Coins;
        /// <summary>
        /// AvatarUrl is not a constructor argument, so it stays null until it is set separately.
        /// </summary>
        public string AvatarUrl;

        public LeaderboardData(string id, string name, Texture2D avatar, int coins)
        {
            Id = id;
            Name = name;
            Avatar = avatar;
            Coins = coins;
        }
    }
}
