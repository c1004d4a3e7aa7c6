using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Frames
{
    /// <summary>Runs frames until done, for at most ten seconds.</summary>
    public static void Until(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 10)
        {
            Thread.Sleep(20);
            Host.Frame();
        }
    }
}
