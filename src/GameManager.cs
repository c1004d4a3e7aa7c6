/*
 * Starts the game: Start picks the iOS or Android PlayFab login chain by platform and runs it,
 * then loads the friends leaderboard through AmazonLeaderboard using the inspector-set id.
 * AddGoldenBlocks changes the shared DataManager total and writes it to PlayerPrefs only when save
 * is true.
 */
using Meldera;
using UnityEngine;

/// <summary>
/// The start: picks the platform's sign-in chain, loads the friends leaderboard and keeps the
/// player's golden blocks.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [SerializeField] private string leaderboardId;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        PlayfabLogin loader = Application.platform == RuntimePlatform.IPhonePlayer ? new PlayfabLoaderIOS() : new PlayfabLoaderAndroid();
        loader.Load();

        Leaderboard leaderboard = new AmazonLeaderboard();
        leaderboard.Init(leaderboardId);
        leaderboard.LoadScores();
    }

    public void AddGoldenBlocks(int amount, bool save)
    {
        DataManager.Instance.GameData.GoldenBlocks += amount;
        if (save)
        {
            PlayerPrefs.SetInt(DataManager.GoldenBlocksKey, DataManager.Instance.GameData.GoldenBlocks);
        }
    }

    public int GetBestScore()
    {
        return DataManager.Instance.GameData.BestScore;
    }
}
