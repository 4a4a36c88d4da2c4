using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using jalvoLia;
using Xunit;

public class PowerUpTests
{
    // Level 1 started, fire held at the middle (x 0), six hits burst its first ball at 50% progress.
    const string Burst = "wait 2;down MainView/BtnStart;wait 3;touch 540 500;wait 0.5;trigger Ball Bullet;trigger Ball Bullet;"
        + "trigger Ball Bullet;trigger Ball Bullet;trigger Ball Bullet;trigger Ball Bullet;frames 1;";

    // FailCount=4 makes the drop certain; the seed picks its kind: 1 Wingman, 2 Ice, 3 Protect, 4 Shot, 5 Super.
    static string Run(int seed, string script, string prefs = "FailCount=4\n")
    {
        return HostRun.Run(Burst + script + ";quit", HostRun.NewPrefs(prefs), seed);
    }

    // Bullets still in flight (below y 10) whose x passes the filter.
    static int Flying(string part, Func<float, bool> x = null)
    {
        return Regex.Matches(part, @"Bullet \((-?[\d.]+), (-?[\d.]+)\)").Count(m =>
            float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) < 10 && (x == null || x(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))));
    }

    [Fact]
    public void ABurstBallDropsAPowerUpThatIsPickedUpAndEndsAfterTwelveSeconds()
    {
        string output = Run(1, "list SBULLETITEM;list Coin;collide SBULLETITEM WallButtom;trigger SBULLETITEM Player;list SBULLETITEM;"
            + "touch 800 500;wait 2;echo A;list Wingman;wait 9.8;echo B;list Wingman;wait 0.4;echo C;list Wingman");
        Assert.Contains("> list SBULLETITEM\n  LayerUI_40/SBULLETITEM (3.5, 5)\n> list Coin\n> collide", output);
        Assert.Contains("LayerUI_40/SBULLETITEM (2000, 2000)", output);
        Assert.Contains("LayerUI_40/Wingman (2.59, -4.7)", HostRun.Part(output, "A"));
        Assert.Contains("LayerUI_40/Wingman", HostRun.Part(output, "B"));
        Assert.DoesNotContain("LayerUI_40/Wingman", HostRun.Part(output, "C"));

        // A role taken again from the cache (as the Wingman is on each pick-up) keeps its layer's
        // sorting order; a null parent keeps the parent.
        Player role = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<Player>("Player"));
        UnityEngine.Transform layer = new UnityEngine.GameObject("LayerUI_40").transform;
        layer.localPosition = new UnityEngine.Vector3(0, 0, 40);
        role.Init(new PlayerVO { Name = "Player" }, layer);
        role.Init(new PlayerVO { Name = "Player" }, layer);
        role.Init(new PlayerVO { Name = "Player" }, null);
        Assert.Equal(45, role.GetComponent<UnityEngine.SpriteRenderer>().sortingOrder);
        Assert.Same(layer, role.transform.parent);
        UnityEngine.Object.Destroy(layer.gameObject);
    }

    [Fact]
    public void ADropComesOnceALevelStrictlyBetween25And80PercentMoreOftenAfterFails()
    {
        const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        MethodInfo chance = typeof(CoinManager).GetMethod("ChanceOperate", hidden);
        LevelCoomon level = new LevelCoomon();
        typeof(BallManger).GetField("_curLevel", hidden).SetValue(BallManger.Instance, level);
        typeof(LevelCoomon).GetField("_listLength", hidden).SetValue(level, 20);
        FieldInfo progress = typeof(LevelBase).GetField("_levelProgress", hidden);
        Func<int, int, CoinManager.Type> roll = (spawned, fails) =>
        {
            progress.SetValue(level, spawned);
            GameGlobalData.FailCount = fails;
            GameGlobalData.HasDropWeapon = false;
            return (CoinManager.Type)chance.Invoke(CoinManager.Instance, null);
        };

        Assert.Equal(CoinManager.Type.Coin, roll(5, 4));
        Assert.Equal(CoinManager.Type.Coin, roll(16, 4));
        Assert.NotEqual(CoinManager.Type.Coin, roll(15, 4));
        Assert.NotEqual(CoinManager.Type.Coin, roll(6, 4));
        Assert.True(GameGlobalData.HasDropWeapon);
        Assert.Equal(CoinManager.Type.Coin, (CoinManager.Type)chance.Invoke(CoinManager.Instance, null));

        // The roll 1-99 must be at most (FailCount+1)*20; every drop is one of the five kinds.
        foreach (int fails in new[] { 0, 1 })
        {
            CoinManager.Type[] drops = Enumerable.Range(0, 2000).Select(i => roll(10, fails)).Where(t => t != CoinManager.Type.Coin).ToArray();
            Assert.InRange(drops.Length / 2000.0, (fails + 1) * 0.2 - 0.05, (fails + 1) * 0.2 + 0.05);
            Assert.Equal(5, drops.Distinct().Count());
        }
    }

    [Fact]
    public void EachKindStartsOnPickUpAndRevertsAfterTwelveSeconds()
    {
        // Super: many more bullets a shot; fire still held at the timeout goes on with the plain weapon.
        string output = Run(5, "trigger SBULLETITEM Player;frames 2;list HitEffect_B;wait 1;echo A;list Bullet;wait 12.5;echo B;list Bullet");
        Assert.Contains("LayerUI_40/HitEffect_B (0.5, -4.7)", output);
        int super = Flying(HostRun.Part(output, "A")), plain = Flying(HostRun.Part(output, "B"));
        Assert.True(super > 2 * plain && plain > 0, super + " against " + plain);

        // Shot: two angled bullets beside each volley; picked up with the finger lifted (time at 0.55), it
        // fires without a touch and stops at the timeout.
        output = Run(4, "release;wait 1;trigger SBULLETITEM Player;wait 1;echo A;list Bullet;wait 24;echo B;list Bullet");
        Assert.True(Flying(HostRun.Part(output, "A"), x => Math.Abs(x) > 1) >= 4);
        Assert.Equal(0, Flying(HostRun.Part(output, "B")));

        // Ice: HUD overlay and snowflake burst at once, falling snow after 1 s; all gone at 12 s.
        output = Run(2, "trigger SBULLETITEM Player;frames 2;echo A;list ImgIce;list xuhuafashe;wait 1.2;list piaoxue;wait 11;echo B;list ImgIce;list piaoxue");
        Assert.Contains("BattleView/ImgIce (0, 0)", HostRun.Part(output, "A"));
        Assert.Contains("LayerUI_40/xuhuafashe (0, -4.7)", HostRun.Part(output, "A"));
        Assert.Contains("LayerUI_40/piaoxue", HostRun.Part(output, "A"));
        Assert.DoesNotContain(" (", HostRun.Part(output, "B"));

        // Protect: the shield is shown and a ball on the player does not hurt; after 12 s it does.
        output = Run(3, "trigger SBULLETITEM Player;frames 2;echo A;list Protect;trigger Ball Player;wait 12.2;echo B;list Protect;trigger Ball Player");
        Assert.Contains("LayerUI_40/Player/Protect (0, -4.7)", HostRun.Part(output, "A"));
        Assert.DoesNotContain("FailLevel", HostRun.Part(output, "A"));
        Assert.DoesNotContain("Protect (", HostRun.Part(output, "B"));
        Assert.Contains("[Umeng] FailLevel level=1", HostRun.Part(output, "B"));

        // A shield taken again while one runs lasts 12 s from the second pick-up.
        Player player = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<Player>("Player"));
        UnityEngine.GameObject shield = player.transform.Find("Protect").gameObject;
        player.SetProtectActive(true);
        UnityEngine.EngineLoop.RunSeconds(6f);
        player.SetProtectActive(true);
        UnityEngine.EngineLoop.RunSeconds(7f);
        Assert.True(shield.activeSelf);
        UnityEngine.EngineLoop.RunSeconds(5.5f);
        Assert.False(shield.activeSelf);
        UnityEngine.Object.Destroy(player.gameObject);
    }

    [Fact]
    public void PausingOrFailingHoldsTheEffectTimerAndContinuingResumesIt()
    {
        // Wingman: 2 s run, 5 s paused, 2 s run, 5 s failed (item tutorial), confirmed: 4 s used, 8 s left.
        string output = Run(1, "trigger SBULLETITEM Player;wait 2;down BattleView/BtnPause;wait 5;click BattleView/BtnContinue;wait 2;"
            + "trigger Ball Player;wait 5;click ItemTutorialView/TranTip/BtnConfirm;wait 7.5;echo A;list Wingman;wait 1;echo B;list Wingman");
        Assert.Contains("\nPause\n", output);
        Assert.Contains("\nContinueTimer\n", output);
        Assert.Contains("LayerUI_40/Wingman", HostRun.Part(output, "A"));
        Assert.DoesNotContain("LayerUI_40/Wingman", HostRun.Part(output, "B"));
    }

    [Fact]
    public void ALandedItemLeftAloneVanishesAfter7Point5SecondsAndIsNoRunningEffect()
    {
        string output = Run(1, "collide SBULLETITEM WallButtom;wait 7.3;echo A;list SBULLETITEM;wait 0.4;echo B;list SBULLETITEM;trigger Ball Player;wait 1");
        Assert.Contains("SBULLETITEM (3.5, 5)", HostRun.Part(output, "A"));
        Assert.Contains("SBULLETITEM (2000, 2000)", HostRun.Part(output, "B"));
        // The fail that follows does not take the vanished Wingman item for a running effect to pause.
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("[Audio] play die", output);
    }

    [Fact]
    public void PassingTheLevelOrResettingTheRoundEndsARunningEffect()
    {
        string hits = string.Concat(Enumerable.Repeat("trigger Ball Bullet;", 8)) + "wait 0.5;";
        string output = Run(1, "trigger SBULLETITEM Player;" + string.Concat(Enumerable.Repeat(hits, 12)) + "echo A;list Wingman");
        Assert.Contains("[Umeng] FinishLevel level=1", output);
        Assert.DoesNotContain("LayerUI_40/Wingman", HostRun.Part(output, "A"));

        // Ice, then fail, result, back to the main screen and a new start: no ice overlay nor snow left.
        output = Run(2, "trigger SBULLETITEM Player;frames 2;trigger Ball Player;wait 2.5;click ResultView/TranResult/BtnExit;wait 2;"
            + "down MainView/BtnStart;wait 2;echo A;list ImgIce;list piaoxue", "FailCount=4\nFirstDie=1\n");
        Assert.Equal(2, Regex.Matches(output, "StartLevel level=1").Count);
        Assert.DoesNotContain(" (", HostRun.Part(output, "A"));
    }
}
