/*
 * Times one span of play and reports its elapsed milliseconds to AnalyticsManager, using the
 * category and name from SetLogData and an optional label.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class InGameStopwatch
{
    string timingCategory;
    string timingName;
    string timingLabel;

    Stopwatch stopwatch = new Stopwatch();

    public void Start()
    {
        // Reset clears both the elapsed time and the label, so a restart neither adds the earlier
        // span nor reuses an old label.
        stopwatch.Reset();
        timingLabel = null;
        stopwatch.Start();
    }

    void Stop()
    {
        stopwatch.Stop();
    }

    public void SetLogData(string timingCategory, string timingName)
    {
        this.timingCategory = timingCategory;
        this.timingName = timingName;
    }

    public void StopWithTimingSending()
    {
        Stop();

        SendTimingToAnalytics();
    }

    public void StopWithTimingSending(string label)
    {
        // The label lasts until the next Start, so a later unlabelled stop without a restart sends
        // it again.
        timingLabel = label;
        Stop();

        SendTimingToAnalytics();
    }

    /// <summary>
    /// If the stopwatch is still running, this reports the time elapsed so far.
    /// </summary>
    public void SendTimingToAnalytics()
    {
        long elapsedMilliseconds = stopwatch.ElapsedMilliseconds;

        AnalyticsManager.Instance.LogTiming(timingCategory, elapsedMilliseconds, timingName, timingLabel);
    }
}
