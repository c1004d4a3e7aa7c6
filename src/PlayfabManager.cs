/*
 * Logs in to PlayFab with Google Play, Game Center, Facebook or a device id, and links a Facebook
 * account to the logged-in player. Each login method passes its PlayFab call to Login, which wraps
 * it in an observable: the call runs on each subscription, and success or failure becomes one
 * LoginState followed by completion, so a failed login arrives as LoggedIn false rather than as an
 * error. Every request asks PlayFab to create a missing account. The Google Play and Game Center
 * logins read the token or player id those services loaded earlier, so those services must be
 * signed in first.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;
using UniRx;
using UnityEngine;

/// <summary>
/// The PlayFab logins and the Facebook link. Each answers once through UniRx, and a login creates
/// the PlayFab account when it is missing.
/// </summary>
public class PlayfabManager
{
    public static readonly PlayfabManager Instance = new PlayfabManager();

    public class LoginState
    {
        public bool LoggedIn;
    }

    public IObservable<LoginState> LoginWithGooglePlay()
    {
        return Login((onLogin, onError) => PlayFabClientAPI.LoginWithGoogleAccount(new LoginWithGoogleAccountRequest
        {
            ServerAuthCode = GooglePlayManager.Instance.loadedAuthToken, CreateAccount = true
        }, onLogin, onError));
    }

    public IObservable<LoginState> LoginWithGameCenter()
    {
        return Login((onLogin, onError) => PlayFabClientAPI.LoginWithGameCenter(new LoginWithGameCenterRequest
        {
            PlayerId = GameCenterManager.Player.Id, CreateAccount = true
        }, onLogin, onError));
    }

    public IObservable<LoginState> LoginWithFacebook()
    {
        return Login((onLogin, onError) =>
        {
            Action<AccessToken> login = token => PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest
            {
                AccessToken = token.TokenString, CreateAccount = true
            }, onLogin, onError);

            // A user who is already logged in to Facebook is not asked again. Otherwise a refused
            // login, which has no access token, goes to onError and so becomes LoggedIn false.
            if (FB.IsLoggedIn)
            {
                login(AccessToken.CurrentAccessToken);
            }
            else
            {
                FB.LogInWithReadPermissions(new List<string> { "public_profile" }, result =>
                {
                    if (result.AccessToken != null)
                    {
                        login(result.AccessToken);
                    }
                    else
                    {
                        onError(new PlayFabError { ErrorMessage = "Facebook login refused" });
                    }
                });
            }
        });
    }

    public IObservable<LoginState> LoginWithAndroidDeviceId()
    {
        return Login((onLogin, onError) => PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest
        {
            AndroidDeviceId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true
        }, onLogin, onError));
    }

    public IObservable<LoginState> LoginWithDeviceId()
    {
        return Login((onLogin, onError) => PlayFabClientAPI.LoginWithIOSDeviceID(new LoginWithIOSDeviceIDRequest
        {
            DeviceId = SystemInfo.deviceUniqueIdentifier, CreateAccount = true
        }, onLogin, onError));
    }

    public void GetAccountInfo(Action<UserAccountInfo> callback)
    {
        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest(), result => callback(result.AccountInfo), LogError);
    }

    public bool IsFacebookIdLinked(UserFacebookInfo facebookInfo)
    {
        // Null info and an empty FacebookId both count as not linked.
        return facebookInfo != null && !string.IsNullOrEmpty(facebookInfo.FacebookId);
    }

    public IObservable<bool> LinkFacebookId()
    {
        return Observable.Create<bool>(observer =>
        {
            // Uses the Facebook token that is current when the observable is subscribed, so
            // Facebook must be logged in by then. A failed link is logged and answered as false.
            PlayFabClientAPI.LinkFacebookAccount(new LinkFacebookAccountRequest { AccessToken = AccessToken.CurrentAccessToken.TokenString },
                result => Answer(observer, true),
                error =>
                {
                    LogError(error);
                    Answer(observer, false);
                });
            return Disposable.Empty;
        });
    }

    /// <summary>
    /// The delegate receives the success and error callbacks and must call exactly one of them.
    /// Otherwise the observable never emits a value.
    /// </summary>
    private IObservable<LoginState> Login(Action<Action<LoginResult>, Action<PlayFabError>> login)
    {
        return Observable.Create<LoginState>(observer =>
        {
            login(result => Answer(observer, new LoginState { LoggedIn = true }),
                error =>
                {
                    LogError(error);
                    Answer(observer, new LoginState { LoggedIn = false });
                });
            return Disposable.Empty;
        });
    }

    /// <summary>
    /// Sends one value and then completes, so each subscriber sees one answer and any operator that
    /// waits for completion can finish.
    /// </summary>
    private static void Answer<T>(IObserver<T> observer, T value)
    {
        observer.OnNext(value);
        observer.OnCompleted();
    }

    private static void LogError(PlayFabError error)
    {
        Debug.Log("PlayFab: " + error.ErrorMessage);
    }
}
