// Stand-in for the Facebook SDK's login (a sign-in service, not rebuilt): the host sets the device's
// Facebook user; the access token carries that user's id.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public string TokenString;

        public static AccessToken CurrentAccessToken
        {
            get { return FB.IsLoggedIn ? new AccessToken { TokenString = FB.UserId } : null; }
        }
    }

    public interface ILoginResult
    {
        AccessToken AccessToken { get; }
    }

    public static class FB
    {
        // Set by the host: whether the user is logged in already, and the user's id (null refuses a login).
        public static bool IsLoggedIn;
        public static string UserId;

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            IsLoggedIn = UserId != null;
            callback(new LoginResult());
        }

        private class LoginResult : ILoginResult
        {
            public AccessToken AccessToken
            {
                get { return AccessToken.CurrentAccessToken; }
            }
        }
    }
}
