using UnityEngine;

/// <summary>
/// The reward flags and dates kept between sessions, in PlayerPrefs.
/// </summary>
public static class GamePreferences
{
    public static string LastScoreShare
    {
        get { return PlayerPrefs.GetString("LastScoreShare"); }
        set { PlayerPrefs.SetString("LastScoreShare", value); }
    }

    public static bool IsRewardedForSocial(string socialName)
    {
        return PlayerPrefs.GetInt("RewardedForSocial_" + socialName) == 1;
    }

    public static void RewardForSocial(string socialName, bool value)
    {
        PlayerPrefs.SetInt("RewardedForSocial_" + socialName, value ? 1 : 0);
    }
}
