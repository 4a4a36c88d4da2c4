/*
 * These tests start levels through host scripts: they fire, trigger collisions, and pass normal
 * and reward levels. They read the printed log in slices cut at marker lines with After. Repeat
 * builds long scripts by concatenating one command block. Some checks run in-process instead, on
 * the level tables, GameGlobalData statics, an AnimatorWidget and the GameUtils formatters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using jalvoLia;
using Xunit;

public class PassTests
{
    static string Repeat(string commands, int times)
    {
        return string.Concat(Enumerable.Repeat(commands, times));
    }

    static string After(string output, string mark)
    {
        // The slice starts at the first ordinal match of mark and keeps it. A missing mark gives
        // IndexOf -1, so Substring throws and the test fails.
        return output.Substring(output.IndexOf(mark, StringComparison.Ordinal));
    }

    [Fact]
    public void PassingALevelCelebratesCommitsAndGoesToTheNextLevel()
    {
        // FailCount=3 shows up as failedTimes=3 in the pass event and is then saved as 0. Coins go
        // from 20 to 25 by the result screen.
        string prefs = HostRun.NewPrefs("FailCount=3\nCurCoin=20\n");
        string output = HostRun.Run("wait 2;down MainView/BtnStart;wait 2;touch 540 300;" + Repeat("trigger Ball#0 Bullet#0;frames 4;", 67)
            + "list Lihua;screen;wait 1.2;list TranProgress;trigger Coin#0 Player;screen;"
            + "click ResultView/TranWomman/BtnNextLevel;wait 2;screen;list Lihua;list TranBg1;list TranProgress;quit", prefs);
        // Log levels count from 1 while lvId counts from 0. Passing level 1 (lvId=0) saves
        // CurLevel=1 and starts level 2 (lvId=1).
        string passed = After(output, "[Umeng] FinishLevel level=1");
        Assert.Contains("BattleSuc attributes={lvId=0, failedTimes=3", passed);
        // Fireworks and the win sound come 0.25 s (8 frames) after the last burst.
        string beforeWin = passed.Substring(0, passed.IndexOf("[Audio] play win", StringComparison.Ordinal));
        // Every 4-frame block after FinishLevel adds one "> frames 4" marker. Exactly two before
        // the win sound means the sound plays within the 8 frames after the finish.
        Assert.Equal(2, Regex.Matches(beforeWin, "> frames 4").Count);
        string celebration = After(passed, "> list Lihua");
        Assert.Contains("LayerUI_40/Lihua (0, 0)", celebration);
        // The next-level button waits for the end of the animation.
        Assert.DoesNotContain("BtnNextLevel", celebration.Substring(0, celebration.IndexOf("> wait 1.2", StringComparison.Ordinal)));
        Assert.Contains("BattleView/TranProgress (0, 24.6)", celebration);
        Assert.Contains("ResultView/TranWomman/TxtTitle: PASSING", celebration);
        Assert.Contains("ResultView/TranWomman/TxtLevel: LEVEL  1", celebration);
        Assert.Contains("ResultView/TranWomman/TranCoin/TxtCoin: 25", celebration);
        Assert.Contains("ResultView/TranWomman/TranHeart/TxtHeart: 1", celebration);
        Assert.Contains("ResultView/TranWomman/BtnNextLevel", celebration);
        string next = After(celebration, "StartLevel level=2");
        Assert.Contains("StartBattle attributes={lvId=1", next);
        Assert.Contains("ImgPreLevel/TxtPreLevel: 2", next);
        Assert.Contains("LayerUI_40/Ball/Num: 10", next);
        Assert.DoesNotContain("MainView/", next);
        Assert.DoesNotContain("ResultView/", next);
        // Lihua lists nothing in the new level, so the fireworks were removed.
        Assert.Contains("> list Lihua\n> list TranBg1\n  MainCanvas/LayerUI_1/BackgroundView/TranBg1", next);
        Assert.Contains("BattleView/TranProgress (0, 8.2)", next);
        string saved = File.ReadAllText(prefs);
        Assert.Contains("CurLevel=1", saved);
        Assert.Contains("CurCoin=25", saved);
        Assert.Contains("FailCount=0", saved);

        // The panel's animation-end callback runs once per play, not on every frame after the end.
        UnityEngine.GameObject womman = new UnityEngine.GameObject("TranWomman");
        womman.AddComponent<UnityEngine.Animator>();
        AnimatorWidget widget = womman.AddComponent<AnimatorWidget>();
        int ends = 0;
        widget.SetCallback(() => ends++);
        widget.Play("WommenAnim");
        UnityEngine.EngineLoop.RunSeconds(2f);
        widget.Play("WommenAnim");
        UnityEngine.EngineLoop.RunSeconds(2f);
        UnityEngine.Object.Destroy(womman);
        Assert.Equal(2, ends);
    }

    [Fact]
    public void RewardLevelCratesFallAreShotOrLostAndThenPass()
    {
        // CurLevel=2 is the third level, so the pass logs level=3.
        string prefs = HostRun.NewPrefs("CurLevel=2\nCurCoin=20\n");
        string output = HostRun.Run("wait 2;down MainView/BtnStart;touch 540 300;wait 1.2;screen;list reward;"
            + Repeat("trigger reward#0 Bullet#0;frames 1;", 5) + "list reward;list effect_hit;trigger reward#0 Bullet#0;frames 1;list reward;list Explosion3;list Coin;"
            + "wait 1.7;list reward;trigger reward#0 WallButtom;frames 2;list reward;frames 2;list reward;list Coin;"
            + "wait 2;trigger reward#0 WallButtom;wait 2;trigger reward#0 WallButtom;wait 1;screen;quit", prefs);
        string start = After(output, "> wait 1.2");
        Assert.Contains("BattleView/TranProgress/TxtTime: 19:", start);
        // A crate appears at x ±1 to ±3 and y 8.
        Assert.Matches(@"> list reward\n  LayerUI_40/reward \(-?[123], 8\)\n", start);
        // Five hits lower the crate's count and flash it; the sixth bursts its coins.
        string shot = After(start, "> list effect_hit");
        Assert.Matches(@"^> list effect_hit\n  LayerUI_40/effect_hit", shot);
        Assert.Contains("> list reward\n> list Explosion3\n  LayerUI_40/Explosion3 (", shot);
        Assert.Contains("> list Coin\n  LayerUI_40/Coin (", shot);
        // A crate on the floor vanishes after 0.1 s without coins.
        string floor = After(shot, "> wait 1.7");
        // At 33 ms a frame, the crate is still listed after 2 frames (66 ms) and gone after 4 (132
        // ms). The Coin listed is left from the earlier burst.
        Assert.Matches(@"> frames 2\n> list reward\n  LayerUI_40/reward \(.*\)\n> frames 2\n> list reward\n> list Coin\n  LayerUI_40/Coin \(.*\)\n> wait 2", floor);
        string passed = After(floor, "[Umeng] FinishLevel level=3");
        Assert.Contains("ResultView/TranWomman/TxtLevel: LEVEL  3", passed);
        Assert.Matches(@"BattleView/TranProgress/TxtTime: 1[0-8]:", passed);
        Assert.Contains("CurLevel=3", File.ReadAllText(prefs));
        // The timer follows game time: a second held takes a second off (33 ms a frame), a paused one nothing.
        output = HostRun.Run("wait 2;down MainView/BtnStart;touch 540 300;wait 1.2;screen;wait 1;screen;down BattleView/BtnPause;wait 1;screen;quit", HostRun.NewPrefs("CurLevel=2\n"));
        // TxtTime reads seconds:hundredths, so the digits joined and multiplied by 10 give
        // milliseconds. For example, "19:45" gives 1945 × 10 = 19450.
        int[] left = Regex.Matches(output, @"TxtTime: (\d+):(\d+)").Select(m => int.Parse(m.Groups[1].Value + m.Groups[2].Value) * 10).ToArray();
        // The held second takes 990 ms, 30 frames of 33 ms; the paused second takes nothing.
        Assert.Equal(new[] { 990, 0 }, new[] { left[0] - left[1], left[1] - left[2] });

        // A crate shot dead just after touching the floor counts once: three crates do not pass.
        output = HostRun.Run("wait 2;down MainView/BtnStart;touch 540 300;wait 1.2;trigger reward#0 WallButtom;" + Repeat("trigger reward#0 Bullet#0;", 6)
            + "wait 2;trigger reward#0 WallButtom;wait 2;trigger reward#0 WallButtom;wait 1;echo three;wait 2;trigger reward#0 WallButtom;wait 1;quit", HostRun.NewPrefs("CurLevel=2\n"));
        Assert.DoesNotContain("FinishLevel", output.Substring(0, output.IndexOf("> echo three", StringComparison.Ordinal)));
        Assert.Contains("[Umeng] FinishLevel level=3", HostRun.Part(output, "three"));
    }

    /// <summary>
    /// Exposes LevelReward's _dataList so the generated crates can be checked.
    /// </summary>
    class RewardProbe : LevelReward
    {
        public List<BallVO> Data { get { return _dataList; } }
    }

    [Fact]
    public void LevelCounterStopsAtTheLastRowAndRewardDataFollowsTheTables()
    {
        // Points the in-process prefs at a fresh file, through the same variable HostRun sets for
        // the host.
        Environment.SetEnvironmentVariable("GAME_PREFS", HostRun.NewPrefs());
        Singleton<GameJson>.Instance.Init();
        LevelStruct[] levels = Singleton<GameJson>.Instance.LevelJson;
        // Starting at the second-to-last index, the first AddCurLevel reaches the last row. The
        // second stays there, and the saved CurLevel matches.
        GameGlobalData.CurLevel = levels.Length - 2;
        GameGlobalData.AddCurLevel(1);
        Assert.Equal(levels.Length - 1, GameGlobalData.CurLevel);
        GameGlobalData.AddCurLevel(1);
        Assert.Equal(levels.Length - 1, GameGlobalData.CurLevel);
        Assert.Equal(levels.Length - 1, UnityEngine.PlayerPrefs.GetInt("CurLevel", -1));

        LevelStruct level = levels[2];
        // CombineIDs count from 1, hence the - 1 when indexing the table.
        RewardCombineStruct combine = Singleton<GameJson>.Instance.RewardCombineJson[level.CombineIDs[0] - 1];
        GameGlobalData.FirePowerLevel = 0;
        RewardProbe probe = new RewardProbe();
        probe.SetLevelData(2, level);
        Assert.Equal(combine.BallID.Length, GameGlobalData.NeedHitCount);
        // EndTime is in seconds; GameEndTime is in milliseconds.
        Assert.Equal(combine.EndTime * 1000, GameGlobalData.GameEndTime);
        for (int i = 0; i < probe.Data.Count; i++)
        {
            BallVO crate = probe.Data[i];
            Assert.Contains((double)Math.Abs(crate.InitPos.x), level.InitPos);
            // Crates spawn at y 11, with z spaced 2 apart by index. The table gives x only by
            // magnitude, so its sign may vary.
            Assert.Equal(new[] { 11f, 2f * i }, new[] { crate.InitPos.y, crate.InitPos.z });
            Assert.Equal(level.ShowBound, crate.ShowBound);
            Assert.Equal(combine.HitCont[i], crate.HitCount);
            // Each crate holds one coin group, whose cost × count sum equals the table's Coin
            // entry.
            Assert.Equal(combine.Coin[i], crate.CoinDatas.Single().Sum(c => c.Cost * c.Count));
        }
    }

    [Fact]
    public void TimerCoinAndNumberFormats()
    {
        // ParseSecond takes milliseconds and prints seconds:hundredths, so 5230 becomes "05:23".
        Assert.Equal(new[] { "20:00", "05:23" }, new[] { 20000, 5230 }.Select(GameUtils.ParseSecond));
        // UnitParse keeps 1000 as is and shows 10000 as 10.0K. Only 25000 takes W, as 2.5.
        Assert.Equal(new[] { "1000", "1.5K", "10.0K", "2.5W" }, new[] { 1000, 1500, 10000, 25000 }.Select(GameUtils.UnitParse));
        Assert.Equal(new[] { "1000", "1.50k" }, new[] { 1000, 1500 }.Select(GameUtils.CoinParse));
        // ParseNumber switches to k at 1000 and drops trailing zeros: 1200 gives 1.2k and 1000
        // gives 1k.
        Assert.Equal(new[] { "999", "1k", "1.23k", "1.2k", "1.05k", "2k" },
            new[] { 999, 1000, 1234, 1200, 1050, 2005 }.Select(GameUtils.ParseNumber));
    }
}
