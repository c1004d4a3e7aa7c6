/*
 * Gives each game phase one shared InGameStopwatch, created on first use and cached in a static
 * dictionary by key. Every lookup also reapplies that phase's analytics category and name.
 */
using System.Collections.Generic;

public static class InGameStopwatchLocator
{
    static Dictionary<string, InGameStopwatch> inGameStopwatches = new Dictionary<string, InGameStopwatch>();

    /// <summary>
    /// The first call for a name creates and stores the stopwatch, and later calls return that same
    /// instance. A Start from any caller therefore resets the timing for every holder of it.
    /// </summary>
    static InGameStopwatch Get(string name)
    {
        InGameStopwatch inGameStopwatch = null;

        if (!inGameStopwatches.TryGetValue(name, out inGameStopwatch))
        {
            inGameStopwatch = new InGameStopwatch();
            inGameStopwatches.Add(name, inGameStopwatch);
        }

        return inGameStopwatch;
    }

    public static InGameStopwatch Pause()
    {
        var inGameStopwatch = Get("Pause");
        inGameStopwatch.SetLogData("Game", "Pause");
        return inGameStopwatch;
    }

    public static InGameStopwatch Round()
    {
        var inGameStopwatch = Get("Round");
        inGameStopwatch.SetLogData("Game", "Round");
        return inGameStopwatch;
    }

    public static InGameStopwatch BonusRound()
    {
        var inGameStopwatch = Get("BonusRound");
        // The cache key and the logged name can differ: the key "BonusRound" is reported as "Bonus
        // round".
        inGameStopwatch.SetLogData("Game", "Bonus round");
        return inGameStopwatch;
    }

    public static InGameStopwatch MainMenu()
    {
        var inGameStopwatch = Get("MainMenu");
        inGameStopwatch.SetLogData("Game", "Main menu");
        return inGameStopwatch;
    }

    public static InGameStopwatch Tutorial()
    {
        var inGameStopwatch = Get("Tutorial");
        inGameStopwatch.SetLogData("Game", "Tutorial");
        return inGameStopwatch;
    }
}
