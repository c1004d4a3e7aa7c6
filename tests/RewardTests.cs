/*
 * Checks reward and leaderboard components through Host, which builds components with named field
 * values and advances frames with Frame. The constructor resets Host and adds a GameManager
 * pointed at the friends leaderboard, so each test starts from fresh shared state and its first
 * Frame loads that leaderboard. Results are read back from DataManager's GameData, PlayerPrefs and
 * the shared label.
 */
using System;
using System.Collections.Generic;
using Meldera;
using TMPro;
using UnityEngine;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own label for a reward to
    /// write its amount or countdown into.
    /// </summary>
    private TextMeshProUGUI label = new TextMeshProUGUI();

    public RewardTests()
    {
        Host.Reset();
        Host.Add<GameManager>("leaderboardId", "friends");
    }

    [Fact]
    public void LeaderboardFillsDataManagerAndAnErrorKeepsTheEntries()
    {
        int loaded = 0;
        // Counts raises of LeaderboardDataLoaded; a failed load leaves it at one.
        Leaderboard.LeaderboardDataLoaded += () => loaded++;
        AGSLeaderboardsClient.FriendsScores["friends"] = new List<AGSScore>
        {
            new AGSScore { scoreValue = 320, player = new AGSPlayer { playerId = "a-1", alias = "Ann", avatarUrl = "http://a/1.png" } }
        };
        Host.Frame();
        LeaderboardData ann = DataManager.Instance.LeaderboardFriendsData["a-1"];
        Assert.Equal(("Ann", 320, "http://a/1.png", 1), (ann.Name, ann.Coins, ann.AvatarUrl, loaded));

        // FriendsScores has no entry for this id, so the load fails, and DataManager keeps its
        // single entry.
        Leaderboard missing = new AmazonLeaderboard();
        missing.Init("missing");
        missing.LoadScores();
        Assert.Equal((1, 1), (DataManager.Instance.LeaderboardFriendsData.Count, loaded));
    }

    [Fact]
    public void PageLikedRewardGrantsOnceShowsItsAmountAndHidesTheIcon()
    {
        PlayerPrefs.SetInt(DataManager.GoldenBlocksKey, 5);
        GameObject icon = new GameObject();
        var like = Host.Add<PageLikedReward>("icon", icon, "rewardingAmountLabel", label, "rewardingAmount", 50, "socialName", "fb");
        Host.Frame();
        like.Reward();
        // The second call grants nothing: 5 stored blocks plus 50 gives 55 in both GameData and
        // PlayerPrefs, not 105.
        like.Reward();
        Assert.Equal((55, 55, "+50", false), (DataManager.Instance.GameData.GoldenBlocks,
            PlayerPrefs.GetInt(DataManager.GoldenBlocksKey), label.text, icon.activeInHierarchy));
    }

    [Fact]
    public void ShareRewardGrantsOnceCountsDownAndUnlocks()
    {
        var reward = Host.Add<Reward>("rewardingAmount", 20, "timerValueInSeconds", 0.3f, "infoPanel", label);
        Host.Frame();
        reward.AddReward();
        reward.AddReward();
        // Two calls grant 20 once and start a 0.3 second countdown; when it runs out the label
        // returns to +20 and a third call grants again, for 40.
        Assert.Equal((20, "00:00:00"), (DataManager.Instance.GameData.GoldenBlocks, label.text));
        Frames.Until(() => label.text == "+20");
        reward.AddReward();
        Assert.Equal(40, DataManager.Instance.GameData.GoldenBlocks);
    }

    [Fact]
    public void RewardStartedInsideItsCooldownResumesItInTotalHours()
    {
        // A share 23.5 hours ago with a 48 hour timer (172800 seconds) leaves 24.5 hours, shown as
        // 24:29 plus seconds, with hours not wrapped at 24.
        GamePreferences.LastScoreShare = DateTime.UtcNow.AddHours(-23.5).ToString();
        Host.Add<Reward>("rewardingAmount", 20, "timerValueInSeconds", 172800f, "infoPanel", label);
        Host.Frame();
        Assert.StartsWith("24:29:", label.text);
    }

    [Fact]
    public void ScreenshotHandsOnItsTextureAfterTheShareScreenShowsTheBestScore()
    {
        DataManager.Instance.GameData.BestScore = 1234;
        var sprites = new List<Sprite> { new Sprite(), new Sprite() };
        var block = new SpriteRenderer();
        Host.Add<ShareScreen>("scores", label, "blockSprites", sprites, "block", block);
        var screenShot = Host.Add<ScreenShot>("screenshotCamera", new Camera(), "resWidth", 64, "resHeight", 32);
        Host.Frame();
        string seen = null;
        // The callback runs on a later frame, after ShareScreen has put the best score 1234 in the
        // label.
        screenShot.GetScreenshot(texture => seen = texture.width + "x" + texture.height + " " + label.text);
        Host.Frame();
        Assert.Equal("64x32 1234", seen);
        Assert.Contains(block.sprite, sprites);
    }
}
