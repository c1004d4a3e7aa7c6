/// <summary>
/// Reports whether Google Play or Game Center has a signed-in player, by a null check.
/// </summary>
public static class Utils
{
    public static bool IsGooglePlayWorked()
    {
        return GooglePlayManager.Instance.player != null;
    }

    public static bool IsGameCenterWorked()
    {
        return GameCenterManager.Player != null;
    }
}
