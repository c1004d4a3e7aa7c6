/*
 * Signs the player in on iOS through Game Center, falling back to Facebook and then the device ID,
 * and copies the best score and achievement progress from Game Center into local game data. Load
 * attaches a one-shot handler to the authentication result and then calls Init to start it. On
 * success, the PlayFab Game Center login and both loads start together. Each load subscribes to
 * its completion event before requesting the data.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayfabLoaderIOS : PlayfabLogin
{
    public override void Load()
    {
        Observable.FromEvent<ISN_Result>(
                handler => GameCenterManager.OnAuthFinished += handler,
                handler => GameCenterManager.OnAuthFinished -= handler)
            .Take(1)
            .Subscribe(result =>
            {
                Debug.Log("Start connect to GC");
                AnalyticsManager.Instance.LoggedTo("GameCenter", result.IsSucceeded);

                // Only an explicit IsFailed result falls back to Facebook, so a result that
                // reports neither success nor failure starts no login at all.
                if (result.IsSucceeded)
                {
                    if (Utils.IsGameCenterWorked())
                    {
                        PlayfabManager.Instance.LoginWithGameCenter().Subscribe(loginState =>
                        {
                            ContinueAfterNativeLogin(loginState);
                        });
                        // These start without waiting for the PlayFab reply, so Game Center data
                        // reaches local data even when the PlayFab login fails.
                        LoadLeaderboard();
                        LoadAchievements();
                    }
                    else
                    {
                        LoginWithFacebook();
                    }
                }
                else if (result.IsFailed)
                {
                    LoginWithFacebook();
                }
            });
        GameCenterManager.Init();
    }
    protected override void LoadLeaderboard()
    {
        Observable.FromEvent<GK_LeaderboardResult>(
            handler => GameCenterManager.OnLeadrboardInfoLoaded += handler,
            handler => GameCenterManager.OnLeadrboardInfoLoaded -= handler).Take(1).Subscribe(leaderboardInfo =>
        {
            if (leaderboardInfo.IsSucceeded)
            {
                // The local best only rises: a local 200 with a Game Center score of 250 becomes
                // 250, while a score of 180 leaves it at 200.
                GK_Score score = leaderboardInfo.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
                int bestScore = Convert.ToInt32(score.LongScore);
                if (DataManager.Instance.GameData.BestScore < bestScore)
                {
                    DataManager.Instance.GameData.BestScore = bestScore;
                }
            }
        });
        string leaderboardId = "com.meldera.blocks.highscore";
        GameCenterManager.LoadLeaderboardInfo(leaderboardId);
    }

    protected override void LoadAchievements()
    {
        Observable.FromEvent<ISN_Result>(
            handler => GameCenterManager.OnAchievementsLoaded += handler,
            handler => GameCenterManager.OnAchievementsLoaded -= handler).Take(1).Subscribe(resultOfLoad =>
        {
            if (resultOfLoad.IsSucceeded)
            {
                for (int i = 0; i < GameCenterManager.Achievements.Count; ++i)
                {
                    GK_AchievementTemplate achievement = GameCenterManager.Achievements[i];
                    string realId = achievement.Id;
                    string sharedId = AchievementsManager.Instance.GetSharedId(realId);

                    float currentProgress = 0f;
                    // A missing shared ID leaves currentProgress at 0, so progress is copied only
                    // when Game Center reports more than what is stored.
                    DataManager.Instance.GameData.AchievementsProgress.TryGetValue(sharedId, out currentProgress);
                    if (achievement.Progress > currentProgress)
                    {
                        DataManager.Instance.GameData.AchievementsProgress[sharedId] = achievement.Progress;
                    }
                }
            }
        });
        GameCenterManager.LoadAchievements();
    }

    protected override void LoginWithDeviceId()
    {
        // Unlike the Android loader, this uses the generic device ID login, and a failure here
        // ends the chain because ProcessData ignores a logged-out state.
        PlayfabManager.Instance.LoginWithDeviceId().Subscribe(loginWithDeviceIdState =>
        {
            ProcessData(loginWithDeviceIdState);
        });
    }
}
