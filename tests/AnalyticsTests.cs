using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        string prefs = HostRun.NewPrefs("CurCoin=500\n");
        string output = HostRun.Run("wait 2;click PropertyView/TranProperty/BtnUpgrade;down MainView/BtnStart;wait 2;trigger Ball Player;pause;resume;quit", prefs);
        Assert.Contains("[Umeng] Start", output);
        Assert.Contains("[Umeng] Event id=GameBaseLoadTime attributes={type=新手第一次加载} value=0", output);
        Assert.Contains("[Umeng] Event id=Grownup attributes={lvId=0, failedTimes=0, curGold=500, speedLv=0, fireLv=0, totalFireValue=8, life=1, type=射速, cost=20}", output);
        Assert.Contains("[Umeng] StartLevel level=1", output);
        Assert.Contains("[Umeng] FailLevel level=1", output);
        Assert.Contains("[Umeng] onPause\n> resume\nUmeng:----onResume\n[Umeng] onResume\n> quit\n[Umeng] onKillProcess", output.Replace("\r", ""));
    }

    [Fact]
    public void PlayStatisticsArePostedThroughTheProxyToTheStatsStandIn()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        StringWriter text = new StringWriter();
        TextWriter stats = TextWriter.Synchronized(text);
        new Thread(() => StatsServer.Serve(listener, stats)) { IsBackground = true }.Start();
        string prefs = HostRun.NewPrefs("CurCoin=20\n");
        HostRun.Run("wait 2;click PropertyView/TranProperty/BtnUpgrade;wait 1;click PropertyView/TranProperty/BtnAd;down MainView/BtnStart;wait 2;trigger Ball Player;wait 1;quit",
            prefs, proxy: "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        listener.Stop();
        string posted = text.ToString();
        Assert.Matches(@"\[Stats\] loginStart host=game-stats.example:8202 \{gameName=Game, .*, platform=releaseForXiaoMi, ip=\d+\.\d+\.\d+\.\d+, newGuide=0, ", posted);
        Assert.Contains("] loginEnd host=game-stats.example:8202 {", posted);
        Assert.Contains("speedLv=1, fireLv=0, totalFireValue=10, gameName=Game", posted);
        Assert.Contains("isVedio=0, upgradeType=FireSpeed}", posted);
        Assert.Contains("isVedio=1, upgradeType=FireSpeed}", posted);
        Assert.Contains("vedioType=1, path=levelup}", posted);
        Assert.Matches(@"\] stageStart host=game-stats.example:8202 \{lvId=0, failedTimes=0, curGold=0, ", posted);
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
            sdk.OnEvent("Args", new[] { "a@1", "plain", "b@2@3", "c@", "@d" }, '@');
            sdk.OnEventValue("Valued", new[] { "type@x", "y" }, '@', 7);
            Assert.Throws<ArgumentException>(() => sdk.OnEvent("Twice", new[] { "a@1", "a@2" }, '@'));
        }
        finally
        {
            Console.SetOut(console);
        }
        string text = output.ToString();
        Assert.Contains("[Umeng] Event id=Plain\n", text);
        Assert.Contains("[Umeng] Event id=Labelled label=lv1", text);
        Assert.Contains("[Umeng] Event id=Args attributes={a=1, c=, =d}", text);
        Assert.Contains("[Umeng] Event id=Valued attributes={type=x} value=7", text);
        Assert.DoesNotContain("Twice", text);
    }

    [Fact]
    public void JsonParsesPrintsEditsAndSerializes()
    {
        JSONNode root = JSON.Parse(" {\"a\": 1.5, \"b\": [true, false, null], \"c\": \"x\\\"y\\n\", \"d\": {\"e\": -2e1}} ");
        Assert.Equal("{\"a\":1.5, \"b\":[true, false, null], \"c\":\"x\\\"y\\n\", \"d\":{\"e\":-20}}", root.ToString());
        Assert.Equal(new[] { JSONNodeType.Number, JSONNodeType.Array, JSONNodeType.String, JSONNodeType.Object }, root.Children.Select(n => n.Tag));
        Assert.Equal(JSONNodeType.NullValue, root["b"][2].Tag);
        Assert.Throws<FormatException>(() => JSON.Parse("{\"a\" 1}"));

        JSONObject obj = (JSONObject)root;
        Assert.Equal(JSONNodeType.None, obj["missing"].Tag);
        obj["new"]["k"] = new JSONString("v");
        obj["n"] = null;
        obj.Add("", new JSONNumber(3));
        Assert.Equal(7, obj.Count);
        Assert.Equal("{\"k\":\"v\"}", obj["new"].ToString());
        Assert.Equal(JSONNodeType.NullValue, obj["n"].Tag);
        Assert.Equal("\"x\\\"y\\n\"", obj[2].ToString());
        Assert.Null(obj[7]);
        Assert.Equal("a,b,c,d,new,n", string.Join(",", obj.Cast<KeyValuePair<string, JSONNode>>().Take(6).Select(p => p.Key)));
        Assert.Equal("1.5", obj.Remove("a").ToString());
        Assert.Null(obj.Remove("a"));
        Assert.Equal("3", obj.Remove(5).ToString());
        JSONNode d = obj["d"];
        Assert.Same(d, obj.Remove(d));
        Assert.Null(obj.Remove(d));
        Assert.Equal("b,c,new,n", string.Join(",", obj.Cast<KeyValuePair<string, JSONNode>>().Select(p => p.Key)));
        Assert.Equal("{ \n  \"a\" : 1, \n  \"b\" : [ \n    true\n  ]\n}", JSON.Parse("{\"a\":1,\"b\":[true]}").ToString("  "));

        MemoryStream bytes = new MemoryStream();
        JSON.Parse("{\"k\":[true,null,\"s\",0.5]}").Serialize(new BinaryWriter(bytes));
        byte[] half = BitConverter.GetBytes(0.5);
        Assert.Equal(new byte[] { 2, 1, 0, 0, 0, 1, (byte)'k', 1, 4, 0, 0, 0, 6, 1, 5, 3, 1, (byte)'s', 4 }.Concat(half).ToArray(), bytes.ToArray());
    }

    [Fact]
    public void MultiplySpriteInitTablesSpritesByKeyAndRefusesADuplicate()
    {
        Sprite ball = Resources.Load<SpriteRenderer>("Ball").sprite;
        Sprite coin = Resources.Load<SpriteRenderer>("Coin").sprite;
        MultiplySprite multiply = new MultiplySprite { Keys = new[] { "x2", "x3" }, Sprites = new[] { ball, coin } };
        multiply.Init();
        Assert.Same(coin, multiply.SpriteDic["x3"]);
        Assert.Same(ball, multiply.SpriteDic["x2"]);
        multiply.Keys = new[] { "x2", "x2" };
        Assert.Throws<ArgumentException>(() => multiply.Init());
    }
}
