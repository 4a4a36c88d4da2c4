/*
 * Drives the game through HostRun scripts or direct calls and checks the analytics and statistics
 * traffic by matching the printed or posted text. HostRun.NewPrefs writes a preferences file that
 * seeds saved values such as coins. HostRun.Run plays a semicolon-separated command script against
 * that file and returns the console text. The statistics test serves a loopback listener on a
 * background thread and passes its port to the run as an HTTP proxy, so posted records collect in
 * a shared writer. The other tests call UmSdk, JSON and MultiplySprite directly, without a run.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Umeng;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
    [Fact]
    public void GameEventsLevelsAndAppStatesReachTheAnalyticsStandIn()
    {
        // With 500 coins saved, the Grownup event reports curGold=500 together with cost=20 for
        // the fire-speed upgrade clicked in the script.
        string prefs = HostRun.NewPrefs("CurCoin=500\n");
        // The upgrade click, the start press and a ball touching the player produce the Grownup,
        // StartLevel and FailLevel records; pause, resume and quit then exercise the app-state
        // callbacks.
        string output = HostRun.Run("wait 2;click PropertyView/TranProperty/BtnUpgrade;down MainView/BtnStart;wait 2;trigger Ball Player;pause;resume;quit", prefs);
        Assert.Contains("[Umeng] Start", output);
        Assert.Contains("[Umeng] Event id=GameBaseLoadTime attributes={type=新手第一次加载} value=0", output);
        Assert.Contains("[Umeng] Event id=Grownup attributes={lvId=0, failedTimes=0, curGold=500, speedLv=0, fireLv=0, totalFireValue=8, life=1, type=射速, cost=20}", output);
        Assert.Contains("[Umeng] StartLevel level=1", output);
        Assert.Contains("[Umeng] FailLevel level=1", output);
        // Carriage returns are stripped so the exact sequence matches on any platform: resume
        // prints its own Umeng:----onResume line ahead of the SDK's onResume record.
        Assert.Contains("[Umeng] onPause\n> resume\nUmeng:----onResume\n[Umeng] onResume\n> quit\n[Umeng] onKillProcess", output.Replace("\r", ""));
    }

    [Fact]
    public void PlayStatisticsArePostedThroughTheProxyToTheStatsStandIn()
    {
        // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint to build
        // the proxy address.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        StringWriter text = new StringWriter();
        // The listener thread writes while the test reads at the end, so the writer is wrapped to
        // serialise access.
        TextWriter stats = TextWriter.Synchronized(text);
        // A background thread cannot keep the test process alive if the listener is still waiting.
        new Thread(() => StatsServer.Serve(listener, stats)) { IsBackground = true }.Start();
        // 20 coins equal the upgrade cost seen above, so the paid upgrade leaves curGold=0 at
        // stageStart and the next upgrade goes through the ad button, logged with isVedio=1.
        string prefs = HostRun.NewPrefs("CurCoin=20\n");
        HostRun.Run("wait 2;click PropertyView/TranProperty/BtnUpgrade;wait 1;click PropertyView/TranProperty/BtnAd;down MainView/BtnStart;wait 2;trigger Ball Player;wait 1;quit",
            prefs, proxy: "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        listener.Stop();
        string posted = text.ToString();
        // The middle fields vary between runs, so the pattern spans them and pins only the game
        // name, the build platform, a dotted IPv4 address and newGuide=0.
        Assert.Matches(@"\[Stats\] loginStart host=game-stats.example:8202 \{gameName=Game, .*, platform=releaseForXiaoMi, ip=\d+\.\d+\.\d+\.\d+, newGuide=0, ", posted);
        Assert.Contains("] loginEnd host=game-stats.example:8202 {", posted);
        // One fire-speed upgrade lifts speedLv to 1 and the total fire value from 8 to 10.
        Assert.Contains("speedLv=1, fireLv=0, totalFireValue=10, gameName=Game", posted);
        Assert.Contains("isVedio=0, upgradeType=FireSpeed}", posted);
        Assert.Contains("isVedio=1, upgradeType=FireSpeed}", posted);
        Assert.Contains("vedioType=1, path=levelup}", posted);
        Assert.Matches(@"\] stageStart host=game-stats.example:8202 \{lvId=0, failedTimes=0, curGold=0, ", posted);
        // One ball contact on level 0 counts as the first failure; no finger moved, so path stays
        // 0.
        Assert.Matches(@"\] stageEnd host=game-stats.example:8202 \{lvId=0, failedTimes=1, .*, status=0, path=0\}", posted);
    }

    [Fact]
    public void UmSdkKeepsEntriesSplittingInTwoAndSkipsTheRest()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            UmSdk sdk = new UmSdk(false);
            sdk.OnEvent("Plain");
            sdk.OnEvent("Labelled", "lv1");
            // Each entry is split on '@' and kept only when it gives exactly two parts: "plain"
            // (one part) and "b@2@3" (three) are dropped, while "c@" and "@d" keep an empty value
            // or key.
            sdk.OnEvent("Args", new[] { "a@1", "plain", "b@2@3", "c@", "@d" }, '@');
            // The value is printed after the attributes; "y" has no separator and is skipped.
            sdk.OnEventValue("Valued", new[] { "type@x", "y" }, '@', 7);
            // A repeated key throws, and the event is never printed.
            Assert.Throws<ArgumentException>(() => sdk.OnEvent("Twice", new[] { "a@1", "a@2" }, '@'));
        }
        finally
        {
            // Restoring the console in finally keeps later tests' output on the real console even
            // if a call above throws.
            Console.SetOut(console);
        }
        string text = output.ToString();
        // The trailing newline proves a plain event prints no label, attributes or value.
        Assert.Contains("[Umeng] Event id=Plain\n", text);
        Assert.Contains("[Umeng] Event id=Labelled label=lv1", text);
        Assert.Contains("[Umeng] Event id=Args attributes={a=1, c=, =d}", text);
        Assert.Contains("[Umeng] Event id=Valued attributes={type=x} value=7", text);
        Assert.DoesNotContain("Twice", text);
    }

    [Fact]
    public void JsonParsesPrintsEditsAndSerializes()
    {
        JSONNode root = JSON.Parse("{\"a\": 1, \"b\": \"x\\\"y\", \"c\": [true, null]}");
        Assert.Equal("\"x\\\"y\"", root["b"].ToString());
        // A missing key yields a lazy placeholder node, while an integer index past the end yields
        // null.
        Assert.IsType<JSONLazyCreator>(root["missing"]);
        // Integer indexing follows insertion order, so index 0 is "a".
        Assert.Equal("1", root[0].ToString());
        Assert.Null(root[3]);
        // Adding an existing key replaces its value in place: "a" stays first and the count stays
        // 3.
        root.Add("a", JSON.Parse("2"));
        Assert.Equal("{\"a\":2, \"b\":\"x\\\"y\", \"c\":[true, null]}", root.ToString());
        root.Add("", JSON.Parse("false"));
        Assert.Equal(4, root.Count);
        // Removal by index, by node and by key each return the removed node, and null once it is
        // gone.
        Assert.Equal("false", root.Remove(3).ToString());
        Assert.Null(root.Remove(3));
        JSONNode c = root["c"];
        Assert.Same(c, root.Remove(c));
        Assert.Null(root.Remove(c));
        Assert.Equal("2", root.Remove("a").ToString());
        Assert.Null(root.Remove("a"));
        // With an indent string, every member gets its own line and each nesting level adds one
        // more tab.
        Assert.Equal("{ \n\t\"x\" : [ \n\t\t1, \n\t\t{ \n\t\t\t\"y\" : \"q\"\n\t\t}\n\t], \n\t\"w\" : true\n}",
            JSON.Parse("{\"x\":[1,{\"y\":\"q\"}],\"w\":true}").ToString("\t"));

        MemoryStream bytes = new MemoryStream();
        // Only "b" is left after the removals, so the stream holds that single entry.
        root.Serialize(new BinaryWriter(bytes));
        Assert.Equal(new byte[] { 2, 1, 0, 0, 0, 1, (byte)'b', 3, 3, (byte)'x', (byte)'"', (byte)'y' }, bytes.ToArray());
    }

    [Fact]
    public void MultiplySpriteInitTablesSpritesByKeyAndRefusesADuplicate()
    {
        // Sprites are taken from prefab renderers; Init maps Keys[i] to Sprites[i].
        Sprite ball = Resources.Load<SpriteRenderer>("Ball").sprite;
        Sprite coin = Resources.Load<SpriteRenderer>("Coin").sprite;
        MultiplySprite multiply = new MultiplySprite { Keys = new[] { "x2", "x3" }, Sprites = new[] { ball, coin } };
        multiply.Init();
        Assert.Same(coin, multiply.SpriteDic["x3"]);
        Assert.Same(ball, multiply.SpriteDic["x2"]);
        // A duplicate key makes Init throw, as a dictionary Add does.
        multiply.Keys = new[] { "x2", "x2" };
        Assert.Throws<ArgumentException>(() => multiply.Init());
    }
}
