// The host's part: sets the stand-in services' state, builds the scene, runs frames and taps as a
// player would. `dotnet run --project example` plays on Android, `-- ios` on iOS.
using System;
using System.Collections.Generic;
using System.Threading;
using Facebook.Unity;
using Meldera;
using PlayFab;
using TMPro;
using UnityEngine;

// Only the first argument is read: "ios" picks iPhone, and any other value, or none, picks
// Android. GameManager.Start uses this to choose the login chain.
Application.platform = args.Length > 0 && args[0] == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
GooglePlayConnection.SignedInPlayer = new GooglePlayerTemplate { token = "google-token" };
GooglePlayConnection.SignedInPlayer.scores["CggImo6Q72AQAhAB"] = 1500;
GooglePlayConnection.SignedInPlayer.achievements.Add(new GPAchievement { Id = "gp.blocks.100", CurrentSteps = 40 });
GameCenterManager.SignedInPlayer = new GK_Player { Id = "G:1" };
GameCenterManager.SignedInPlayer.scores["com.meldera.blocks.highscore"] = 1700;
GameCenterManager.SignedInPlayer.achievements.Add(new GK_AchievementTemplate { Id = "gc.blocks.100", Progress = 60 });
// Because FB.IsLoggedIn is already true, LoginWithFacebook takes the current token, whose string
// is this user id, without calling LogInWithReadPermissions.
FB.IsLoggedIn = true;
FB.UserId = "fb-42";
// The key must equal the leaderboardId given to GameManager below. Any other key makes
// RequestScores answer with an error.
AGSLeaderboardsClient.FriendsScores["friends"] = new List<AGSScore>
{
    new AGSScore { scoreValue = 320, player = new AGSPlayer { playerId = "a-1", alias = "Ann", avatarUrl = "http://a/1.png" } },
    new AGSScore { scoreValue = 210, player = new AGSPlayer { playerId = "a-2", alias = "Bob", avatarUrl = "http://a/2.png" } }
};
Leaderboard.LeaderboardDataLoaded += () => Console.WriteLine("Friends leaderboard loaded");

// Fields are name-value pairs set by reflection before Awake runs. A misspelled name makes
// GetField return null, and SetValue then throws.
Host.Add<GameManager>("leaderboardId", "friends");
Host.Add<AchievementsManager>("achievements", new List<AchievementsManager.AchievementIds>
{
    new AchievementsManager.AchievementIds { sharedId = "blocks_100", googlePlayId = "gp.blocks.100", gameCenterId = "gc.blocks.100" }
});
// Starts hidden, so the later printout of activeInHierarchy shows whether NetworkManager displayed
// it.
var popup = new GameObject();
popup.SetActive(false);
Host.Add<NetworkManager>("connectionInformer", popup);
var icon = new GameObject();
var likeLabel = new TextMeshProUGUI();
var like = Host.Add<PageLikedReward>("icon", icon, "rewardingAmountLabel", likeLabel, "rewardingAmount", 50, "socialName", "facebook");
var shareLabel = new TextMeshProUGUI();
var share = Host.Add<Reward>("rewardingAmount", 20, "timerValueInSeconds", 1f, "infoPanel", shareLabel);
var scoreLabel = new TextMeshProUGUI();
Host.Add<ShareScreen>("scores", scoreLabel, "blockSprites", new List<Sprite> { new Sprite() }, "block", new SpriteRenderer());
var screenShot = Host.Add<ScreenShot>("screenshotCamera", new Camera());
// The first Frame runs every pending Awake before any Start, so each singleton is set before a
// Start uses it. The logins and the leaderboard load begin here.
Host.Frame();

// FacebookInfo stays null until a Facebook id is linked, hence the null-conditional access.
Console.WriteLine("PlayFab " + PlayFabClientAPI.LoggedInAccount.PlayFabId + ", Facebook " + PlayFabClientAPI.LoggedInAccount.FacebookInfo?.FacebookId
    + " linked, best score " + DataManager.Instance.GameData.BestScore);
foreach (var progress in DataManager.Instance.GameData.AchievementsProgress)
    Console.WriteLine("Achievement " + progress.Key + ": " + progress.Value);
foreach (LeaderboardData friend in DataManager.Instance.LeaderboardFriendsData.Values)
    Console.WriteLine("Friend " + friend.Id + " " + friend.Name + ": " + friend.Coins + " coins, " + friend.AvatarUrl);

like.Reward();
like.Reward();
Console.WriteLine("Liked twice: golden blocks " + DataManager.Instance.GameData.GoldenBlocks + ", label " + likeLabel.text + ", icon shown " + icon.activeInHierarchy);
share.AddReward();
Console.WriteLine("Shared: golden blocks " + DataManager.Instance.GameData.GoldenBlocks + ", label " + shareLabel.text);
// Each pass sleeps 100 ms and runs a Frame, which steps coroutines. The loop does not end if the
// label never reads "+20".
while (shareLabel.text != "+20")
{
    Thread.Sleep(100);
    Host.Frame();
}
Console.WriteLine("Share reward unlocked: label " + shareLabel.text);

// The Frame that follows lets any coroutine started by the request advance.
screenShot.GetScreenshot(texture => Console.WriteLine("Screenshot " + texture.width + "x" + texture.height + ", share screen score " + scoreLabel.text));
Host.Frame();

InGameStopwatchLocator.Round().Start();
Thread.Sleep(120);
// The stop measures the roughly 120 ms sleep only if Round() returns the same stopwatch on both
// calls.
InGameStopwatchLocator.Round().StopWithTimingSending("level 1");

NetworkManager.IsConnectedQuick(true, connected => Console.WriteLine("Quick check: " + connected));
Console.WriteLine("No-connection popup shown: " + popup.activeInHierarchy);
bool? full = null;
// full stays null until the callback runs, so the loop keeps running frames until the answer
// arrives.
NetworkManager.IsConnected(connected => full = connected);
while (full == null)
{
    Thread.Sleep(100);
    Host.Frame();
}
Console.WriteLine("Full check: " + full);
