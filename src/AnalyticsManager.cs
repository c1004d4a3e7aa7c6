/*
 * Wraps two game events, a login attempt's outcome and a named timing, into Unity Analytics custom
 * events, each a dictionary of its arguments under fixed keys; the single shared instance holds no
 * state.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's events to Unity Analytics.
/// </summary>
public class AnalyticsManager
{
    public static readonly AnalyticsManager Instance = new AnalyticsManager();

    public void LoggedTo(string service, bool success)
    {
        Analytics.CustomEvent("LoggedTo", new Dictionary<string, object> { { "service", service }, { "success", success } });
    }

    public void LogTiming(string category, long milliseconds, string name, string label)
    {
        Analytics.CustomEvent("Timing", new Dictionary<string, object>
        {
            { "category", category }, { "milliseconds", milliseconds }, { "name", name }, { "label", label }
        });
    }
}
