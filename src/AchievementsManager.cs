using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps Google Play and Game Center achievement ids to the shared id that progress is stored under.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
    [Serializable]
    public class AchievementIds
    {
        public string sharedId;
        public string googlePlayId;
        public string gameCenterId;
    }

    public static AchievementsManager Instance;

    [SerializeField] private List<AchievementIds> achievements = new List<AchievementIds>();

    private void Awake()
    {
        Instance = this;
    }

    public string GetSharedId(string realId)
    {
        AchievementIds ids = achievements.Find(a => a.googlePlayId == realId || a.gameCenterId == realId);
        // An id that is not listed is its own shared id.
        return ids != null ? ids.sharedId : realId;
    }
}
