/*
 * Covers the analytics stopwatches, the connection checks in NetworkManager and real-time
 * coroutine waits. Each test starts from Host.Reset; stopwatch output is captured by redirecting
 * Console, and connection answers are collected by callbacks while Frames.Until pumps frames.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Meldera;
using UnityEngine;
using Xunit;

public class TimingTests
{
    public TimingTests()
    {
        Host.Reset();
    }

    [Fact]
    public void StopwatchesSendTheirTimingsAndALaterTimingHasNoLabel()
    {
        StringWriter output = new StringWriter();
        // Each stop prints one Analytics Timing line, so the captured text splits into one line
        // per timing, in stop order.
        Console.SetOut(output);
        InGameStopwatchLocator.Round().Start();
        Thread.Sleep(50);
        InGameStopwatchLocator.Round().StopWithTimingSending("level 1");
        InGameStopwatchLocator.Round().Start();
        InGameStopwatchLocator.Round().StopWithTimingSending();
        InGameStopwatchLocator.BonusRound().Start();
        InGameStopwatchLocator.BonusRound().StopWithTimingSending();
        string[] timings = output.ToString().Split(Environment.NewLine);
        Match first = Regex.Match(timings[0], "^Analytics Timing: category=Game, milliseconds=(\\d+), name=Round, label=level 1$");
        // The Round stop comes after a 50 ms sleep, so its milliseconds must be at least 50.
        Assert.True(first.Success && int.Parse(first.Groups[1].Value) >= 50, timings[0]);
        Assert.Matches("name=Round, label=$", timings[1]);
        Assert.Matches("name=Bonus round, label=$", timings[2]);
    }

    private static bool? CheckConnection()
    {
        // Stays null if no answer arrives within the ten seconds Frames.Until allows.
        bool? connected = null;
        NetworkManager.IsConnected(answer => connected = answer);
        Frames.Until(() => connected != null);
        return connected;
    }

    [Fact]
    public void InternetChecksAnswerThroughTheRequestAndTheQuickCheckOpensThePopup()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        GameObject popup = new GameObject();
        popup.SetActive(false);
        Host.Add<NetworkManager>("connectionInformer", popup);
        Host.Frame();
        bool quick = true;
        // Before any request has succeeded, the quick check called with true answers false and
        // activates the popup.
        NetworkManager.IsConnectedQuick(true, answer => quick = answer);
        Assert.Equal((false, true), (quick, popup.activeInHierarchy));

        // The request goes through a proxy on this machine that answers 200.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Serves one connection: reads the request and answers 200 with an empty body.
        Task.Run(() =>
        {
            using Socket client = listener.AcceptSocket();
            client.Receive(new byte[4096]);
            client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
        });
        // Port 0 let the system pick a free port, read back here for the proxy address.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Assert.True(CheckConnection());
        // After the request has succeeded, the quick check called with false answers true.
        NetworkManager.IsConnectedQuick(false, answer => quick = answer);
        Assert.True(quick);

        listener.Stop();
        // With the listener stopped, the proxy refuses the connection, so the check answers false.
        Assert.False(CheckConnection());
    }

    private static IEnumerator Wait(float seconds, Action done)
    {
        yield return new WaitForSecondsRealtime(seconds);
        done();
    }

    [Fact]
    public void WaitForSecondsRealtimeHoldsACoroutineUntilItsTimeIsUp()
    {
        bool done = false;
        // NetworkManager serves only as a component to run the coroutine on.
        Host.Add<NetworkManager>().StartCoroutine(Wait(0.2f, () => done = true));
        Host.Frame();
        Assert.False(done);
        // Sleeping 250 ms passes the 0.2 second wait, so the next frame finishes the coroutine.
        Thread.Sleep(250);
        Host.Frame();
        Assert.True(done);
    }
}
