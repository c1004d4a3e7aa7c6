// Stand-in for the PlayFab client SDK and its service (a sign-in service, not rebuilt): accounts live
// in memory, keyed by each login identity; statistics are kept per account and the host can set them.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    public class LoginRequest
    {
        public bool CreateAccount;
    }

    public class LoginWithGoogleAccountRequest : LoginRequest
    {
        public string ServerAuthCode;
    }

    public class LoginWithGameCenterRequest : LoginRequest
    {
        public string PlayerId;
    }

    public class LoginWithFacebookRequest : LoginRequest
    {
        public string AccessToken;
    }

    public class LoginWithAndroidDeviceIDRequest : LoginRequest
    {
        public string AndroidDeviceId;
    }

    public class LoginWithIOSDeviceIDRequest : LoginRequest
    {
        public string DeviceId;
    }

    public class LoginResult
    {
    }

    public class GetAccountInfoRequest
    {
    }

    public class GetAccountInfoResult
    {
        public UserAccountInfo AccountInfo;
    }

    public class UserAccountInfo
    {
        public string PlayFabId;
        public UserFacebookInfo FacebookInfo;
        internal Dictionary<string, int> Statistics = new Dictionary<string, int>();
    }

    public class UserFacebookInfo
    {
        public string FacebookId;
    }

    public class LinkFacebookAccountRequest
    {
        public string AccessToken;
    }

    public class LinkFacebookAccountResult
    {
    }

    public class GetPlayerStatisticsRequest
    {
        public List<string> StatisticNames;
    }

    public class GetPlayerStatisticsResult
    {
        public List<StatisticValue> Statistics;
    }

    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
    }
}

namespace PlayFab
{
    public class PlayFabError
    {
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        /// <summary>
        /// Accounts exist only in memory and are keyed by the raw identity string: auth code,
        /// player id, token or device id. The same string therefore reaches the same account from
        /// any login method, whereas the real service checks each credential with its provider.
        /// </summary>
        private static Dictionary<string, UserAccountInfo> accounts = new Dictionary<string, UserAccountInfo>();

        /// <summary>The logged-in account, null before a login.</summary>
        public static UserAccountInfo LoggedInAccount { get; private set; }

        /// <summary>For the host: sets a statistic of the account with this login identity.</summary>
        public static void SetStatistic(string identity, string name, int value)
        {
            Account(identity).Statistics[name] = value;
        }

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login(request.ServerAuthCode, request, resultCallback, errorCallback);
        }

        public static void LoginWithGameCenter(LoginWithGameCenterRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login(request.PlayerId, request, resultCallback, errorCallback);
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login(request.AccessToken, request, resultCallback, errorCallback);
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login(request.AndroidDeviceId, request, resultCallback, errorCallback);
        }

        public static void LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login(request.DeviceId, request, resultCallback, errorCallback);
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // Answers at once with the last logged-in account and never calls the error callback.
            // Before any login it gives a null AccountInfo, whereas the real API reports an error
            // when there is no session.
            resultCallback(new GetAccountInfoResult { AccountInfo = LoggedInAccount });
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (string.IsNullOrEmpty(request.AccessToken) || accounts.ContainsKey(request.AccessToken))
            {
                errorCallback(new PlayFabError { ErrorMessage = "This Facebook account is linked already" });
                return;
            }
            accounts[request.AccessToken] = LoggedInAccount;
            LoggedInAccount.FacebookInfo = new UserFacebookInfo { FacebookId = request.AccessToken };
            resultCallback(new LinkFacebookAccountResult());
        }

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Dictionary<string, int> statistics = LoggedInAccount.Statistics;
            resultCallback(new GetPlayerStatisticsResult
            {
                Statistics = request.StatisticNames.Where(statistics.ContainsKey)
                    .Select(name => new StatisticValue { StatisticName = name, Value = statistics[name] }).ToList()
            });
        }

        private static void Login(string identity, LoginRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (string.IsNullOrEmpty(identity) || !accounts.ContainsKey(identity) && !request.CreateAccount)
            {
                errorCallback(new PlayFabError { ErrorMessage = "No account for this login" });
                return;
            }
            LoggedInAccount = Account(identity);
            resultCallback(new LoginResult());
        }

        private static UserAccountInfo Account(string identity)
        {
            UserAccountInfo account;
            if (!accounts.TryGetValue(identity, out account))
            {
                // Ids are "PF" followed by the new account count, for example PF1 and then PF2.
                // PlayFab generates its own ids on the service.
                account = accounts[identity] = new UserAccountInfo { PlayFabId = "PF" + (accounts.Count + 1) };
            }
            return account;
        }
    }
}
