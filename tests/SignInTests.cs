/*
 * Drives the sign-in chain that reads a Google Play or Game Center player, logs into PlayFab,
 * links the Facebook id and raises the local best score and achievement progress to remote values
 * that are higher. The constructor starts each test with best score 1200, progress 30 on the
 * shared achievement, and Facebook logged in as fb-1. Parallel runs are turned off for the
 * assembly because these tests change the same static state.
 */
using System.Collections.Generic;
using Facebook.Unity;
using PlayFab;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SignInTests
{
    /// <summary>
    /// Key into AchievementsProgress; the manager maps it to gp.100 on Google Play and gc.100 on
    /// Game Center.
    /// </summary>
    private const string Shared = "blocks_100";

    public SignInTests()
    {
        Host.Reset();
        var ids = new AchievementsManager.AchievementIds { sharedId = Shared, googlePlayId = "gp.100", gameCenterId = "gc.100" };
        Host.Add<AchievementsManager>("achievements", new List<AchievementsManager.AchievementIds> { ids });
        AGSLeaderboardsClient.FriendsScores["friends"] = new List<AGSScore>();
        DataManager.Instance.GameData.BestScore = 1200;
        DataManager.Instance.GameData.AchievementsProgress[Shared] = 30;
        FB.IsLoggedIn = true;
        FB.UserId = "fb-1";
    }

    private static void SignInGooglePlayer()
    {
        GooglePlayConnection.SignedInPlayer = new GooglePlayerTemplate { token = "gp-token" };
        // 1500 and 40 beat the local 1200 and 30, so a sign-in should raise both.
        GooglePlayConnection.SignedInPlayer.scores["CggImo6Q72AQAhAB"] = 1500;
        GooglePlayConnection.SignedInPlayer.achievements.Add(new GPAchievement { Id = "gp.100", CurrentSteps = 40 });
    }

    private static void AssertSignedIn(int bestScore, float progress)
    {
        Assert.Equal("fb-1", PlayFabClientAPI.LoggedInAccount.FacebookInfo.FacebookId);
        Assert.Equal(bestScore, DataManager.Instance.GameData.BestScore);
        Assert.Equal(progress, DataManager.Instance.GameData.AchievementsProgress[Shared]);
    }

    [Fact]
    public void AndroidChainSignsInRaisesDataAndLinksFacebook()
    {
        SignInGooglePlayer();
        Host.Add<GameManager>("leaderboardId", "friends");
        Host.Frame();
        AssertSignedIn(1500, 40);
    }

    [Fact]
    public void IosChainSignsInRaisesDataAndLinksFacebook()
    {
        // Switches the chain to Game Center, whose 1700 and 60 also beat the local values.
        Application.platform = RuntimePlatform.IPhonePlayer;
        GameCenterManager.SignedInPlayer = new GK_Player { Id = "G:1" };
        GameCenterManager.SignedInPlayer.scores["com.meldera.blocks.highscore"] = 1700;
        GameCenterManager.SignedInPlayer.achievements.Add(new GK_AchievementTemplate { Id = "gc.100", Progress = 60 });
        Host.Add<GameManager>("leaderboardId", "friends");
        Host.Frame();
        AssertSignedIn(1700, 60);
    }

    [Fact]
    public void FailedPlatformSignInFallsToFacebookThenToTheDeviceId()
    {
        FB.IsLoggedIn = false;
        PlayFabClientAPI.SetStatistic("fb-1", "BestScore", 1300);
        // No platform player is signed in and Facebook is logged out, yet FB.UserId still holds
        // fb-1, so the statistic stored under that id, 1300, is read.
        new PlayfabLoaderAndroid().Load();
        Assert.Equal(1300, DataManager.Instance.GameData.BestScore);

        FB.IsLoggedIn = false;
        FB.UserId = null;
        PlayFabClientAPI.SetStatistic(SystemInfo.deviceUniqueIdentifier, "BestScore", 1400);
        // With the Facebook id gone too, the device id is used, giving 1400.
        new PlayfabLoaderIOS().Load();
        Assert.Equal(1400, DataManager.Instance.GameData.BestScore);
    }

    [Fact]
    public void LowerRemoteValuesStayLocalAndALinkedFacebookIdIsNotLinkedAgain()
    {
        SignInGooglePlayer();
        DataManager.Instance.GameData.BestScore = 2000;
        DataManager.Instance.GameData.AchievementsProgress[Shared] = 90;
        Host.Frame();
        // Local 2000 and 90 beat the remote 1500 and 40 and stay.
        new PlayfabLoaderAndroid().Load();
        AssertSignedIn(2000, 90);

        // Only a login that finds the link in place goes on to read PlayFab's best score.
        PlayFabClientAPI.SetStatistic("gp-token", "BestScore", 2500);
        // This statistic is stored under the Google token, and its 2500 beats the local 2000.
        new PlayfabLoaderAndroid().Load();
        Assert.Equal(2500, DataManager.Instance.GameData.BestScore);
    }
}
