using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using jalvoLia;
using UnityEngine;
using Xunit;

public class BattleTests
{
    const string Start = "wait 3;down MainView/BtnStart;";
    const string Play = Start + "touch 540 300;wait 1.2;";

    static string Hits(string ball, int n)
    {
        return string.Concat(Enumerable.Repeat("trigger " + ball + " Bullet#0;", n));
    }

    // What the n-th run of a command printed (up to the next command).
    static string Out(string output, string command, int n = 0)
    {
        string rest = output.Split("> " + command + "\n")[n + 1];
        int to = rest.StartsWith("> ") ? 0 : rest.IndexOf("\n> ");
        return (to < 0 ? rest : rest.Substring(0, to)).TrimEnd('\n');
    }

    // A copy of the resources whose combine table is the given one.
    static string WithCombine(string json)
    {
        string from = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Resources");
        string to = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        File.WriteAllText(Path.Combine(to, "GameJson", "BarrierCombine.json"), json);
        return to;
    }

    [Fact]
    public void StartShowsTheBattleHudAndBallsSlideInOneByOne()
    {
        string o = HostRun.Run(Start + "wait 1;screen;list TranBg0;list Ball;wait 1.5;list Ball;wait 0.5;list Ball;wait 8;list Ball;quit", HostRun.NewPrefs("CurCoin=150\n"));
        string screen = Out(o, "screen");
        Assert.DoesNotContain("MainView/", screen);
        // The property panel slides out and is hidden too, its buttons with it.
        Assert.DoesNotContain("PropertyView/", screen);
        Assert.Contains("BattleView/TranProgress/TranProgress/TxtScore: 0", screen);
        Assert.Contains("ImgPreLevel/TxtPreLevel: 1", screen);
        Assert.Contains("ImgNextLevel/TxtNextLevel: 2", screen);
        Assert.Contains("BattleView/TranCoin/TxtCoin: 150", screen);
        Assert.Contains("BattleView/TranHeart/TxtHeart: 1", screen);
        Assert.Contains("LayerUI_40/Ball/Num: 6", screen);
        Assert.Contains("BackgroundView/TranBg0 (0, 0)", o);
        // The first ball of combine 1 slides in from x 6 to FallX 3.5; the next comes 2 s later from
        // the left; the fourth waits while three are shown (ShowBound 3).
        Assert.Equal("  LayerUI_40/Ball (5.78, 5)", Out(o, "list Ball"));
        Assert.Equal("  LayerUI_40/Ball (3.5, 5)", Out(o, "list Ball", 1));
        Assert.Contains("LayerUI_40/Ball (-5.9, 6)", Out(o, "list Ball", 2));
        Assert.Equal("  LayerUI_40/Ball (3.5, 5)\n  LayerUI_40/Ball (-3.25, 6)\n  LayerUI_40/Ball (3.5, 6)", Out(o, "list Ball", 3));

        o = HostRun.Run(Start + "wait 1;screen;quit", HostRun.NewPrefs("CurLevel=2\n"));
        Assert.Contains("BattleView/TranProgress/TxtTime:", o);
        Assert.DoesNotContain("TxtScore", o);
    }

    [Fact]
    public void TouchMovesAndTurnsTheClampedPlayerFiresWhileHeldAndReleaseSlowsTime()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        StringWriter posted = new StringWriter();
        TextWriter stats = TextWriter.Synchronized(posted);
        new Thread(() => StatsServer.Serve(listener, stats)) { IsBackground = true }.Start();
        string o = HostRun.Run(Start + "wait 1;touch 1080 300;frames 1;release;wait 1;list Bullet;wait 0.7;list Bullet;"
            + "touch 1080 300;wait 0.9;list Bullet;list Player;list BulletShell;touch 0 300;frames 2;list Player;list Player/ShellPos;"
            + "touch 540 300;frames 1;touch 648 300;frames 1;touch 756 300;frames 1;touch 864 300;frames 1;list Player;list Player/ShellPos;"
            + "frames 30;trigger Ball Player;wait 1;quit", proxy: "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        listener.Stop();
        // One shot on the press; released, the bullet still climbs after 1 s (it takes 0.9 s at full time).
        Assert.Equal("  LayerUI_40/Bullet (-2.36, 3.5)", Out(o, "list Bullet"));
        Assert.Equal("  LayerUI_40/Bullet (-2.36, 11)", Out(o, "list Bullet", 1));
        // Held: a shot every 0.1 s, the player runs to the clamp at 4.5 and drops shells.
        Assert.Equal(9, Out(o, "list Bullet", 2).Split('\n').Length);
        Assert.Equal("  LayerUI_40/Player (4.5, -4.7)", Out(o, "list Player"));
        Assert.Contains("LayerUI_40/BulletShell (4.23, -4.34)", o);
        // Dragging left faces left (shell point on the left), dragging right faces right.
        Assert.Equal("  LayerUI_40/Player (-0.5, -4.7)", Out(o, "list Player", 1));
        Assert.Equal("  LayerUI_40/Player/ShellPos (-0.77, -4.34)", Out(o, "list Player/ShellPos"));
        Assert.Equal("  LayerUI_40/Player (1.62, -4.7)", Out(o, "list Player", 2));
        Assert.Equal("  LayerUI_40/Player/ShellPos (1.89, -4.34)", Out(o, "list Player/ShellPos", 1));
        // Once a second the finger's last step (here 1.08) is added to the distance the level reports.
        Assert.Matches(@"\] stageEnd .*, status=0, path=1\.080\d*\}", posted.ToString());
    }

    [Fact]
    public void BulletsLowerTheBallByTheAttackUntilItSplitsOrBurstsIntoCoins()
    {
        string o = HostRun.Run(Play + Hits("Ball#0", 1) + "frames 1;screen;list effect_hit;" + Hits("Ball#0", 4)
            + "frames 1;screen;list Ball;list Coin;list Explosion3;wait 2.5;" + Hits("Ball#0", 9) + "frames 1;screen;list Ball;"
            + "collide Ball#0 WallButtom;frames 3;list LayerUI_1;wait 1;list LayerUI_1;quit", HostRun.NewPrefs("FirePowerLevel=1\n"));
        // Attack 1.2: 6 shows 5 after one hit and bursts on the fifth.
        Assert.Contains("LayerUI_40/Ball/Num: 5", Out(o, "screen"));
        Assert.Contains("TxtScore: 1", Out(o, "screen"));
        Assert.Contains("LayerUI_40/effect_hit", Out(o, "list effect_hit"));
        Assert.Contains("TxtScore: 5", Out(o, "screen", 1));
        Assert.Equal("", Out(o, "list Ball"));
        Assert.Equal("  LayerUI_40/Coin (5.1, 5)", Out(o, "list Coin"));
        Assert.Equal("  LayerUI_40/Explosion3 (5.1, 5)", Out(o, "list Explosion3"));
        // The 10 of the second ball falls in 9 hits and splits into two smaller 5s beside it.
        Assert.Contains("TxtScore: 14", Out(o, "screen", 2));
        Assert.Equal(2, Out(o, "screen", 2).Split("LayerUI_40/Ball/Num: 5").Length - 1);
        Assert.Equal("  LayerUI_40/Ball (-4.6, 6)\n  LayerUI_40/Ball (-3.6, 6)", Out(o, "list Ball", 1));
        // The floor shakes the background layer, which settles again.
        Assert.DoesNotContain("(0, 0)", Out(o, "list LayerUI_1"));
        Assert.Contains("(0, 0)", Out(o, "list LayerUI_1", 1));
    }

    [Fact]
    public void CoinsLandSpinAndFadeOrAreCollectedByThePlayer()
    {
        // Level 2's first ball (10) bursts into a 1-coin and a 5-coin.
        string o = HostRun.Run(Play + Hits("Ball#0", 10) + "frames 1;list Coin;stay Coin#0 WallButtom;list Coin/Shadow;"
            + "trigger Coin#1 Player;frames 1;screen;wait 2.5;list Coin;wait 8;list Coin;quit", HostRun.NewPrefs("CurLevel=1\n"));
        string at = Out(o, "list Coin").Split('\n')[0];
        Assert.Contains("LayerUI_40/Coin/Shadow", Out(o, "list Coin/Shadow"));
        Assert.Contains("[Audio] play coin", o);
        Assert.Contains("LayerUI_40/BubbleCoin/Text: +5", Out(o, "screen"));
        Assert.Contains("BattleView/TranCoin/TxtCoin: 5", Out(o, "screen"));
        // The landed coin stays 3 s, then fades and is parked.
        Assert.StartsWith(at + "\n", Out(o, "list Coin", 1));
        Assert.StartsWith("  LayerUI_40/Coin (2000, 2000)\n", Out(o, "list Coin", 2));
    }

    [Fact]
    public void PauseStopsTimeAndContinueRestoresTheSlowTime()
    {
        // Started with the finger held and lifted as the first ball comes: the next one waits 2 s of
        // game time, 3.6 s at 0.55, and none comes while paused.
        const string Slow = "wait 2;touch 540 960;down MainView/BtnStart 540 960;wait 1;release;";
        string o = HostRun.Run(Slow + "wait 2.6;list Ball;down BattleView/BtnPause;screen;wait 5;list Ball;click BattleView/BtnContinue;screen;wait 1;list Ball;quit");
        Assert.Single(Out(o, "list Ball").Split('\n'));
        Assert.Contains("BattleView/BtnPause BattleView/BtnContinue", Out(o, "screen"));
        Assert.Equal(Out(o, "list Ball"), Out(o, "list Ball", 1));
        Assert.DoesNotContain("BtnContinue", Out(o, "screen", 1));
        // After the pause the balls are where they are in a run without one: time goes on at 0.55.
        string unpaused = HostRun.Run(Slow + "wait 3.6;list Ball;quit");
        Assert.Equal(2, Out(o, "list Ball", 2).Split('\n').Length);
        Assert.Equal(Out(unpaused, "list Ball"), Out(o, "list Ball", 2));
        // A second press while paused changes nothing: Continue still brings back the slow time.
        string twice = HostRun.Run(Slow + "wait 2.6;down BattleView/BtnPause;down BattleView/BtnPause;wait 5;click BattleView/BtnContinue;wait 1;list Ball;quit");
        Assert.Equal(Out(o, "list Ball", 2), Out(twice, "list Ball"));
    }

    [Theory]
    [InlineData(7, "3", "4")]
    [InlineData(1, "1", "1")]
    public void BallSplitsInHalvesWithTheOddPointToTheRightAndAtLeastOneEach(int count, string left, string right)
    {
        string resources = WithCombine("[{\"ID\": \"1\", \"BallID\": [2], \"HitCont\": [" + count + "], \"Dir\": [1], \"Coin\": [3]}]");
        string o = HostRun.Run(Play + Hits("Ball#0", count) + "frames 1;screen;list Ball;" + Hits("Ball#0", int.Parse(left)) + "list Coin;"
            + Hits("Ball#0", int.Parse(right)) + "list Coin;quit", null, 1, "--resources \"" + resources + "\"");
        Directory.Delete(resources, true);
        Assert.Contains("LayerUI_40/Ball/Num: " + left + "\n  LayerUI_40/Ball/Num: " + right + "\n", Out(o, "screen"));
        Assert.Equal("  LayerUI_40/Ball (4.75, 5)\n  LayerUI_40/Ball (5.75, 5)", Out(o, "list Ball"));
        // Each piece bursts into the coins of its fork (3 coins: 1 on the left path, 2 on the right),
        // and only both bursts (NeedHitCount 2) pass the level.
        Assert.Single(Out(o, "list Coin").Split('\n'));
        Assert.DoesNotContain("FinishLevel", o.Substring(0, o.IndexOf("> list Coin")));
        Assert.Equal(3, Out(o, "list Coin", 1).Split('\n').Length);
        Assert.Contains("[Umeng] FinishLevel level=1", o);
    }

    [Theory]
    [InlineData(5, 4, "51", "3")]
    [InlineData(5, 20, "45", "3")]
    [InlineData(4, 4, "40", "-3")]
    public void LevelDataLowersHpAfterFailuresFromLevel5AndSetsTheFallX(int level, int fails, string hp, string fallX)
    {
        string o = HostRun.Run(Start + "wait 1;screen;wait 2.5;list Ball;quit", HostRun.NewPrefs("CurLevel=" + level + "\nFailCount=" + fails + "\n"));
        Assert.Contains("LayerUI_40/Ball/Num: " + hp + "\n", Out(o, "screen"));
        Assert.StartsWith("  LayerUI_40/Ball (" + fallX + ", ", Out(o, "list Ball"));
    }

    class Forks : LevelCoomon
    {
        public CoinVO[][] Vo(int cost, int divideCount) => GetCoinVO(cost, divideCount);

        public int[] Cost(int cost) => GetCoinCost(GameJson.Instance.CoinJson, cost);
    }

    static int[] Totals(CoinVO[][] forks)
    {
        return forks.Select(f => f.Sum(c => c.Cost * c.Count)).ToArray();
    }

    [Fact]
    public void CoinsSplitIntoOneForkPerFinalPieceAndIntoCoinValues()
    {
        if (GameJson.Instance.CoinJson == null)
        {
            GameJson.Instance.Init();
        }
        Forks forks = new Forks();
        Assert.Equal(new[] { 2, 1, 2 }, forks.Cost(27));
        Assert.Equal(new[] { 0, 0, 1 }, forks.Cost(10));
        Assert.Equal(new[] { 4, 0, 0 }, forks.Cost(4));
        Assert.Equal(new[] { 0, 0, 0 }, forks.Cost(0));
        Assert.Equal(new[] { 3, 1, 0 }, forks.Vo(8, 1)[0].Select(c => c.Count));
        Assert.Equal(new[] { 1, 1, 1, 0 }, Totals(forks.Vo(3, 3)));
        int[] totals = Totals(forks.Vo(20, 3));
        Assert.Equal(4, totals.Length);
        Assert.Equal(20, totals.Sum());
        Assert.All(totals, t => Assert.True(t >= 1));
    }

    [Theory]
    [InlineData(2.1f, 3)]
    [InlineData(-1.5f, 0)]
    public void HitCountRoundsUpAndNeverBelowZero(float value, int shown)
    {
        // A ball keeps any fraction left by the attack and shows (and lives on) the rounded-up count.
        Assert.Equal(shown, GameUtils.HitCountParse(value));
    }

    [Theory]
    [InlineData(ShooterType.Change, 40, 2, 0.05f)]
    [InlineData(ShooterType.Constant, 8, 1, 0.125f)]
    [InlineData(ShooterType.Constant, 60, 3, 0.05f)]
    [InlineData(ShooterType.Shot, 40, 2, 0.05f)]
    [InlineData(ShooterType.Super, 10, 2, 0.05f)]
    [InlineData(ShooterType.Line, 40, 1, 0.05f)]
    public void ShootersFireMoreBulletsOncePastTheFastestInterval(ShooterType type, float fireSpeed, int bullets, float interval)
    {
        // Bullets per shot (Shot adds two angled ones) and the interval, capped at FireSpeedMax.
        ShooterVO vo = new ShooterVO { FireSpeed = fireSpeed, FireSpeedMax = 0.05f, Type = type };
        Shooter shooter = ShooterManager.Instance.Spawn(vo, null);
        float count = (float)typeof(Shooter).GetField("_fireCountFrame", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shooter);
        Assert.Equal(bullets, count);
        Assert.Equal(interval, shooter.fireSpeed, 4);
    }

    [Fact]
    public void BallColourFollowsTheCountInBandsUpToTheRedValue()
    {
        Ball ball = new Ball();
        GameGlobalData.BallRedValue = 8;
        Assert.Equal(GameGlobalData.BallColor_0, ball.GetBallColor(0));
        Assert.Equal(GameGlobalData.BallColor_1, ball.GetBallColor(2));
        Assert.Equal(GameGlobalData.BallColor_3, ball.GetBallColor(6));
        Assert.Equal(Color.Lerp(GameGlobalData.BallColor_3, GameGlobalData.BallColor_4, 0.5f), ball.GetBallColor(7));
        Assert.Equal(GameGlobalData.BallColor_4, ball.GetBallColor(30));
        // Levels 1 to 3 set no red value (-1): every ball stays in the first colour.
        GameGlobalData.BallRedValue = -1;
        Assert.Equal(GameGlobalData.BallColor_0, ball.GetBallColor(30));
    }
}
