/*
 * Signs the player in on Android by trying Google Play Games first, then Facebook, then the
 * Android device ID, and copies the best score and achievement progress from Google Play into
 * local game data. Load attaches a one-shot handler to the connection result and then starts the
 * connection. A good connection requests an OAuth token, and the token event starts the PlayFab
 * login and both loads. Each load method subscribes to its completion event before sending its
 * request, and the PlayFab result goes to the shared fallback and linking chain in PlayfabLogin.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayfabLoaderAndroid : PlayfabLogin
{
    public override void Load()
    {
        // Take(1) detaches the handler after the first connection result, so a later reconnect
        // does not run the login chain again.
        Observable.FromEvent<GooglePlayConnectionResult>(
                handler => GooglePlayConnection.ActionConnectionResultReceived += handler,
                handler => GooglePlayConnection.ActionConnectionResultReceived -= handler)
            .Take(1)
            .Subscribe(result =>
            {
                Debug.Log("Start connect to GPGS");
                AnalyticsManager.Instance.LoggedTo("GooglePlayGames", result.IsSuccess);

                if (result.IsSuccess)
                {
                    Debug.Log("Logged to GPGS: " + result.IsSuccess);
                    // A successful connection is not enough on its own: when
                    // Utils.IsGooglePlayWorked is false, the code falls back to Facebook, the same
                    // as on a failed connection.
                    if (Utils.IsGooglePlayWorked())
                    {
                        // This handler has no Take(1), so it stays attached and every token event
                        // starts another PlayFab login and both loads.
                        Observable.FromEvent<string>(
                                handler => GooglePlayManager.ActionOAuthTokenLoaded += handler,
                                handler => GooglePlayManager.ActionOAuthTokenLoaded -= handler)
                            .Subscribe(token =>
                               {
                                   Debug.Log("get token, continue with login to playfab");
                                   PlayfabManager.Instance.LoginWithGooglePlay().Subscribe(loginState =>
                                   {
                                       ContinueAfterNativeLogin(loginState);
                                   });
                                   // The loads start right after the PlayFab request without
                                   // waiting for its result, so local data is still raised if the
                                   // PlayFab login fails.
                                   LoadLeaderboard();
                                   LoadAchievements();
                               });
                        // This is called only after the handler is attached, because a token event
                        // raised before that would be missed.
                        GooglePlayManager.Instance.LoadToken();
                    }
                    else
                    {
                        LoginWithFacebook();
                    }
                }
                else
                {
                    LoginWithFacebook();
                }

            });
        GooglePlayConnection.Instance.Connect();
    }

    protected override void LoadLeaderboard()
    {
        Observable.FromEvent<GooglePlayResult>(
                handler => GooglePlayManager.ActionLeaderboardsLoaded += handler,
                handler => GooglePlayManager.ActionLeaderboardsLoaded -= handler)
            .Take(1)
            .Subscribe(result =>
            {
                Debug.Log("Load leaderboards");
                if (result.IsSucceeded)
                {
                    string leaderboardId = "CggImo6Q72AQAhAB";
                    var leaderboard = GooglePlayManager.Instance.GetLeaderBoard(leaderboardId);
                    // This reads the player's all-time global score, and the local best only goes
                    // up: a local 120 with a remote 150 becomes 150, while a remote 90 keeps 120.
                    long score = leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore;
                    if (DataManager.Instance.GameData.BestScore < (int) score)
                    {
                        DataManager.Instance.GameData.BestScore = (int) score;
                    }
                }
            });

        GooglePlayManager.Instance.LoadLeaderBoards();
    }

    protected override void LoadAchievements()
    {
        Observable.FromEvent<GooglePlayResult>(
                handler => GooglePlayManager.ActionAchievementsLoaded += handler,
                handler => GooglePlayManager.ActionAchievementsLoaded -= handler)
            .Take(1)
            .Subscribe(resultOfLoad =>
            {
                if (resultOfLoad.IsSucceeded)
                {
                    Debug.Log("Load achievements");
                    for (int i = 0; i < GooglePlayManager.Instance.Achievements.Count; ++i)
                    {
                        GPAchievement achievement = GooglePlayManager.Instance.Achievements[i];
                        string realId = achievement.Id;
                        string sharedId = AchievementsManager.Instance.GetSharedId(realId);

                        float currentProgress = 0f;
                        // TryGetValue leaves currentProgress at 0 when the shared ID has no entry,
                        // so a new entry is written only for positive steps; a stored 5 with a
                        // remote 3 stays 5.
                        DataManager.Instance.GameData.AchievementsProgress.TryGetValue(sharedId, out currentProgress);
                        if (achievement.CurrentSteps > currentProgress)
                        {
                            DataManager.Instance.GameData.AchievementsProgress[sharedId] = achievement.CurrentSteps;
                        }
                    }
                }
            });

        GooglePlayManager.Instance.LoadAchievements();
    }

    protected override void LoginWithDeviceId()
    {
        // This is the last step of the fallback chain, and ProcessData does nothing if this login
        // fails too.
        PlayfabManager.Instance.LoginWithAndroidDeviceId().Subscribe(loginWithAndroidDeviceState =>
        {
            ProcessData(loginWithAndroidDeviceState);
        });
    }
}
