/*
 * Holds the login steps shared by the platform loaders. Each subclass starts its native login in
 * Load and passes the outcome to ContinueAfterNativeLogin, which falls back to Facebook and then
 * to the subclass's device ID login. After any successful PlayFab login, ProcessData pulls the
 * BestScore statistic.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public abstract class PlayfabLogin
{
    public abstract void Load();
    protected abstract void LoadLeaderboard();
    protected abstract void LoadAchievements();
    protected abstract void LoginWithDeviceId();

    protected void ProcessData(PlayfabManager.LoginState loginState)
    {
        if (loginState.LoggedIn)
        {
            // Only the BestScore statistic is requested; on an error the message is logged and
            // local data is left unchanged.
            PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest { StatisticNames = new List<string> { "BestScore" } }, result =>
            {
                foreach (StatisticValue statistic in result.Statistics)
                {
                    // The best score kept on PlayFab only raises the local one, as the platform pulls do.
                    if (DataManager.Instance.GameData.BestScore < statistic.Value)
                    {
                        DataManager.Instance.GameData.BestScore = statistic.Value;
                    }
                }
            }, error => Debug.Log("PlayFab: " + error.ErrorMessage));
        }
    }

    protected void LoginWithFacebook()
    {
        PlayfabManager.Instance.LoginWithFacebook().Subscribe(loginState =>
        {
            if (loginState.LoggedIn)
            {
                ProcessData(loginState);
            }
            else
            {
                // A Facebook failure hands off to the subclass's device ID login, which is the
                // last step.
                LoginWithDeviceId();
            }
        });
    }

    protected void LinkFacebookAccountIfNeeded(PlayfabManager.LoginState loginState)
    {
        if (FB.IsLoggedIn) //если мы вошли к fb то привязать аккаунт если надо
        {
            PlayfabManager.Instance.GetAccountInfo(accountInfo =>
            {
                if (PlayfabManager.Instance.IsFacebookIdLinked(accountInfo.FacebookInfo))
                {
                    ProcessData(loginState);
                }
                else
                {
                    // If linking fails, ProcessData is not called, so the PlayFab best score is
                    // not pulled on this path.
                    PlayfabManager.Instance.LinkFacebookId().Subscribe(linked =>
                    {
                        if (linked)
                        {
                            ProcessData(loginState);
                        }
                    });
                }
            });
        }
        else
        {
            ProcessData(loginState);
        }
    }

    protected void ContinueAfterNativeLogin(PlayfabManager.LoginState loginState)
    {
        if (loginState.LoggedIn)
        {
            LinkFacebookAccountIfNeeded(loginState);
        }
        else
        {
            // A failed native PlayFab login takes the same Facebook path as a failed platform
            // connection.
            LoginWithFacebook();
        }
    }
}
