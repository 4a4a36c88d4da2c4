/*
 * Plays the fail and result flows through HostRun scripts and checks the printed screens, the
 * analytics records and the saved preferences file. Run seeds a preferences file, appends quit and
 * returns the file path, so a test can read what was saved or reuse it for a second run. Scripts
 * mark moments with echo, and HostRun.Part cuts the output at a mark so each assertion targets one
 * moment. Hits builds a start, held fire and a chosen number of hits on the first ball; the
 * progress reported at a fail follows how many balls came in.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Hurt and fail, the first-death item tutorial, continue by video, the result panel and the rate dialog.
public class FailResultTests
{
    /// <summary>
    /// The waits let boot finish before the start press and give the first ball time to come in.
    /// </summary>
    const string Start = "wait 2;down MainView/BtnStart;wait 4;";

    // Fire held, then hits on the first ball. On level 1 six burst it (coins) and a fourth ball comes in
    // within 4 s: progress 4.
    static string Hits(int hits, string each = "")
    {
        // each runs after every hit, for example frames 2 to let a burst settle; release lifts the
        // finger after the last hit.
        return Start + "touch 540 300;wait 1;" + string.Concat(Enumerable.Repeat("trigger Ball Bullet;" + each, hits)) + "release;";
    }

    // Level 4 at fire power 2.5: sixty hits bring a fifth ball in (progress 4), so the fail offers the continue.
    const string RatePrefs = "FirstDie=1\nCurLevel=3\nFirePowerLevel=5\n";
    /// <summary>
    /// After the hits the run waits for the fifth ball, lets a ball touch the player and waits 3 s
    /// so the continue offer is up.
    /// </summary>
    static readonly string RateFail = Hits(60, "frames 2;") + "wait 4;trigger Ball Player;wait 3;";

    /// <summary>
    /// seed goes to the run; 4 is used where a power-up drop is needed.
    /// </summary>
    static string Run(string prefs, string script, out string file, int seed = 1)
    {
        file = HostRun.NewPrefs(prefs);
        // quit is appended so no script has to end the run itself.
        return HostRun.Run(script + ";quit", file, seed);
    }

    static int Count(string output, string text)
    {
        // Escaping makes brackets in texts such as [Vibrate] match literally.
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    [Fact]
    public void AContactCostsAHeartWithAFourSecondGuardAndTheLastHeartFails()
    {
        // FirstDie=1 skips the item tutorial; with two hearts the first contact costs one, and the
        // 5 coins of the burst first ball bring 100 to 105.
        string o = Run("FirstDie=1\nCurCoin=100\nCurHeart=2\n", Hits(6) + "wait 2;trigger Coin Player;wait 2;"
            + "trigger Ball Player;echo hurt;screen;trigger Ball#1 Player;wait 7;trigger Ball Player;echo flashing;"
            + "wait 0.5;trigger Ball Player;echo failed;screen;wait 3;echo next;screen", out string prefs);
        string hurt = HostRun.Part(o, "hurt");
        // The hurt contact already logs BattleFailed, with life=2, the hearts held before the
        // loss.
        Assert.Contains("BattleFailed attributes={lvId=0, failedTimes=1, curGold=100, speedLv=0, fireLv=0, totalFireValue=8, life=2", o);
        Assert.Contains("BattleView/TranHeart/TxtHeart: 1", hurt);
        Assert.Contains("BattleView/TranCoin/TxtCoin: 105", hurt);
        // Neither the second ball at once nor a ball 3.85 s (scaled) later counts: the flash lasts 4 s.
        Assert.DoesNotContain("[Vibrate]", hurt);
        // Only the ball half a second after that, past the 4 s guard, vibrates and fails the
        // level.
        Assert.Contains("[Vibrate]\n[Umeng] FailLevel level=1\n", HostRun.Part(o, "flashing"));
        string failed = HostRun.Part(o, "failed");
        Assert.Contains("failedTimes=2, curGold=100, speedLv=0, fireLv=0, totalFireValue=8, life=1, progress=4}", o);
        Assert.Contains("BattleView/TranHeart/TxtHeart: 0", failed);
        // The die sound plays once, and a level-1 fail shows no interstitial.
        Assert.Equal(1, Count(o, "[Audio] play die"));
        Assert.DoesNotContain("HippoInterstitialAd(YOUR_INTERSTITIAL_AD_UNIT_ID).show", o);
        Assert.Contains("ResultView/TranContinue/BtnContinue/TxtTime: ", HostRun.Part(o, "next"));
        // The saved file keeps the collected coins and the empty heart count.
        string saved = File.ReadAllText(prefs);
        Assert.Contains("CurCoin=105", saved);
        Assert.Contains("CurHeart=0", saved);

        // The 4 s hurt flash ends on the sprite's own white, not on red.
        jalvoLia.Player player = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<jalvoLia.Player>("Player"));
        // Hurt starts the flash; 4.2 s of engine time run past its end.
        player.Hurt();
        UnityEngine.EngineLoop.RunSeconds(4.2f);
        Assert.Equal(UnityEngine.Color.white, player.GetComponent<UnityEngine.SpriteRenderer>().color);
        UnityEngine.Object.Destroy(player.gameObject);
    }

    [Fact]
    public void TheFirstDeathEverOpensTheItemTutorialWhichDropsAShotAndContinues()
    {
        // Empty preferences mean the first death opens the tutorial instead of the result panel.
        string o = Run("", Start + "trigger Ball Player;wait 2;echo tutorial;screen;click ItemTutorialView/TranTip/BtnConfirm;wait 1;echo confirmed;screen;list SBULLETITEM", out string prefs);
        Assert.Contains("ItemTutorialView/TranTip/BtnConfirm", HostRun.Part(o, "tutorial"));
        Assert.DoesNotContain("ResultView/", HostRun.Part(o, "tutorial"));
        string confirmed = HostRun.Part(o, "confirmed");
        // Confirming logs a retry with useItem=1, restores one heart and drops the SBULLETITEM
        // item at the origin.
        Assert.Contains("BattleRetry attributes={lvId=0, failedTimes=1, curGold=0, speedLv=0, fireLv=0, totalFireValue=8, life=0, progress=2, useItem=1}", o);
        Assert.Contains("BattleView/TranHeart/TxtHeart: 1", confirmed);
        Assert.DoesNotContain("ItemTutorialView", confirmed);
        Assert.Contains("> list SBULLETITEM\n  LayerUI_40/SBULLETITEM (0, 0)", confirmed);
        // FirstDie is saved, so the second run on the same file goes straight to the result panel.
        Assert.Contains("FirstDie=1", File.ReadAllText(prefs));

        o = HostRun.Run(Start + "trigger Ball Player;wait 3;screen;quit", prefs);
        Assert.Contains("ResultView/TranResult/BtnExit", o);
        Assert.DoesNotContain("ItemTutorialView", o);
    }

    [Fact]
    public void ContinueByVideoRestoresTheHeartAndFlashesThePlayer()
    {
        // At 1.9 s the countdown shows 8 and Again is not yet active; a second later it shows 7.
        string o = Run("FirstDie=1\n", Hits(6) + "wait 4;trigger Ball Player;wait 1.9;echo offer;screen;click TranContinue/BtnAgain;"
            + "wait 1;echo seven;screen;echo continued;click TranContinue/BtnContinue;wait 1;screen;trigger Ball Player;wait 9;screen", out _);
        Assert.Contains("progress=4}", o);
        Assert.Contains("ResultView/TranContinue/BtnContinue/TxtTime: 8", HostRun.Part(o, "offer"));
        Assert.Contains("[Host] no active button at TranContinue/BtnAgain", HostRun.Part(o, "offer"));
        Assert.Contains("ResultView/TranContinue/BtnContinue/TxtTime: 7", HostRun.Part(o, "seven"));
        string continued = HostRun.Part(o, "continued");
        // Continue plays a rewarded video, logs the retry with useItem=0 and restores a heart.
        Assert.Contains("HippoRewardedVideoAd(YOUR_REWARDED_AD_UNIT_ID).show -> true", continued);
        Assert.Contains("BattleRetry attributes={lvId=0, failedTimes=1, curGold=0, speedLv=0, fireLv=0, totalFireValue=8, life=0, progress=4, useItem=0}", continued);
        Assert.Contains("BattleView/TranHeart/TxtHeart: 1", continued);
        Assert.DoesNotContain("ResultView/", continued);
        // The countdown stopped (no result panel 9 s on), and a ball on the flashing player does nothing.
        Assert.Equal(1, Count(o, "[Vibrate]"));
    }

    [Fact]
    public void ResultShowsTheRoundDoublesItsCoinsByVideoAndExitResetsTheRound()
    {
        // Five hits score 5, beating the saved TopScore of 3, so BEST shows 5.
        string o = Run("FirstDie=1\nCurCoin=100\nTopScore=3\n", Hits(5) + "trigger Ball Player;wait 3;echo result;screen;"
            + "echo doubled;click TranResult/BtnAdReward;click TranResult/BtnExit;wait 1.5;screen;echo main;click TranResult/BtnExit;wait 2;screen;list Ball;"
            + "echo again;down MainView/BtnStart;wait 4;trigger Ball Player;wait 3;screen", out string prefs);
        Assert.Contains("progress=3}", o);
        string result = HostRun.Part(o, "result");
        Assert.DoesNotContain("TranContinue", result);
        // The reward button offers the round's +29 while TxtCoin still shows the saved 100.
        Assert.Contains("ResultView/TranResult/TxtScore: 5\n  ResultView/TranResult/TxtTopScore: BEST: 5\n"
            + "  ResultView/TranResult/ImgProgressBg/ImgCurLevel/TxtCurLevel: 1\n  ResultView/TranResult/ImgProgressBg/ImgNextLevel/TxtNextLevel: 2\n"
            + "  ResultView/TranResult/TranCoin/TxtCoin: 100\n  ResultView/TranResult/BtnAdReward/TxtReward: +29\n  ResultView/TranResult/BtnExit/TxtCotent: CONTINUE", result);
        string doubled = HostRun.Part(o, "doubled");
        // Exit is ignored while the coins fly; the sequence adds the round's 29 coins again.
        Assert.DoesNotContain("btnClick", doubled);
        Assert.Contains("HippoRewardedVideoAd(YOUR_REWARDED_AD_UNIT_ID).show -> true", doubled);
        // 100 plus the doubled 29 gives 129, and the used reward button disappears.
        Assert.Contains("ResultView/TranResult/TranCoin/TxtCoin: 129", doubled);
        // One coin sound for each of the five flying coin images.
        Assert.Equal(5, Count(doubled, "[Audio] play coin"));
        Assert.DoesNotContain("ResultView/TranResult/BtnAdReward/TxtReward", doubled);
        string main = HostRun.Part(o, "main");
        Assert.Contains("MainView/TranHeart/TxtHeart: 1", main);
        Assert.Contains("MainView/TranCoin/TxtCoin: 129", main);
        Assert.DoesNotContain("ResultView/", main);
        Assert.DoesNotContain("BattleView/", main);
        // The second Exit returns to the main screen with one heart, no battle view and no balls.
        Assert.EndsWith("> list Ball\n", main);
        string again = HostRun.Part(o, "again");
        // A new round starts the score at 0 yet offers +29 again.
        Assert.Contains("ResultView/TranResult/TxtScore: 0", again);
        Assert.Contains("ResultView/TranResult/BtnAdReward/TxtReward: +29", again);
        Assert.Contains("CurCoin=129", File.ReadAllText(prefs));
    }

    [Fact]
    public void AgainFromTheFourthLevelOpensTheRateDialogAndFiveStarsOpenTheStore()
    {
        // A full row locks: the star 0 clicked after it does not lower the rating.
        string o = Run(RatePrefs, RateFail + "click TranContinue/BtnAgain;echo rate;screen;echo closed;click GradeView/BtnStar4;click GradeView/BtnStar0;click GradeView/BtnConfirm;wait 1;screen", out string prefs);
        // lvId is zero-based: CurLevel=3 is reported as lvId=3 and shown as level 4.
        Assert.Contains("lvId=3, failedTimes=1, curGold=0, speedLv=0, fireLv=5, totalFireValue=20, life=1, progress=4}", o);
        Assert.Contains("ResultView/TranResult/ImgProgressBg/ImgCurLevel/TxtCurLevel: 4", HostRun.Part(o, "rate"));
        Assert.Contains("GradeView/BtnConfirm/TxtContent: CONFIRM", HostRun.Part(o, "rate"));
        // Five stars and Confirm open the store page.
        Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.app", HostRun.Part(o, "closed"));
        Assert.DoesNotContain("GradeView/BtnConfirm/TxtContent", HostRun.Part(o, "closed"));
        // The rating is saved as GradeState=1, which later runs use to skip the dialog.
        Assert.Contains("GradeState=1", File.ReadAllText(prefs));
    }

    [Fact]
    public void OnlyAnUnprotectedLivingPlayerIsHurtAndThenOnce()
    {
        // Seed 4 and ten fails make the first burst drop a Protect power-up.
        string o = Run("FirstDie=1\nFailCount=10\n", Hits(6) + "wait 1;echo protected;trigger SBULLETITEM Player;list Protect;trigger Ball Player;"
            + "wait 23;echo failed;list Protect;trigger Ball Player;trigger Ball#1 Player;screen", out _, 4);
        // The shield absorbs the contact, so there is no vibration yet.
        Assert.Contains("LayerUI_40/Player/Protect", HostRun.Part(o, "protected"));
        Assert.DoesNotContain("[Vibrate]", HostRun.Part(o, "protected"));
        // Once the shield is gone the last heart fails, and the dead player ignores a second ball.
        string failed = HostRun.Part(o, "failed");
        Assert.DoesNotContain("LayerUI_40/Player/Protect", failed);
        Assert.Contains("BattleView/TranHeart/TxtHeart: 0", failed);
        // Exactly one vibration and one die sound across both later balls.
        Assert.Equal(1, Count(o, "[Vibrate]"));
        Assert.Equal(1, Count(o, "[Audio] play die"));
    }

    [Theory]
    [InlineData(0, 149, false)]
    [InlineData(9, 151, true)]
    [InlineData(10, 89, false)]
    [InlineData(10, 91, true)]
    public void InterstitialsWait150SecondsBeforeLevel11And90FromThere(int level, int secondsAgo, bool shown)
    {
        // Timestamps are in milliseconds, so secondsAgo * 1000 back-dates the last interstitial;
        // index 9 still waits 150 s and index 10 waits 90 s.
        GameGlobalData.CurLevel = level;
        GameGlobalData.ADSTimestamp = GameGlobalData.GetTimestamp() - secondsAgo * 1000L;
        // The second check runs at once, well inside either cool-down.
        Assert.Equal(shown, GameGlobalData.CanShowADSScreen());
        // A shown one starts the cool-down again.
        Assert.False(GameGlobalData.CanShowADSScreen());
    }

    [Fact]
    public void TheCountdownEndsInTheResultAndTheRateDialogOnlyFromLevel4UntilRated()
    {
        // Level 1: the countdown runs from 8 to 0, then the result comes without the rate dialog.
        string o = Run("FirstDie=1\n", Hits(6) + "wait 4;trigger Ball Player;wait 1.9;echo at8;screen;wait 8;echo at0;screen;wait 1;echo over;screen", out _);
        // Eight seconds later the countdown reads 0 but the result panel has not opened yet.
        Assert.Contains("BtnContinue/TxtTime: 8", HostRun.Part(o, "at8"));
        Assert.Contains("BtnContinue/TxtTime: 0", HostRun.Part(o, "at0"));
        Assert.DoesNotContain("TranResult", HostRun.Part(o, "at0"));
        // A second after that the result opens, and level 1 brings no rate dialog.
        string over = HostRun.Part(o, "over");
        Assert.Contains("ResultView/TranResult/BtnExit", over);
        Assert.DoesNotContain("TranContinue", over);
        Assert.DoesNotContain("GradeView/", over);

        // Level 4, already rated: no rate dialog either.
        o = Run(RatePrefs + "GradeState=1\n", RateFail + "wait 9;echo over;screen", out _);
        // With GradeState=1 saved, level 4 also goes straight to the result.
        Assert.Contains("ResultView/TranResult/BtnExit", HostRun.Part(o, "over"));
        Assert.DoesNotContain("GradeView/", HostRun.Part(o, "over"));
    }

    [Theory]
    [InlineData("BtnStar3;BtnConfirm")]
    [InlineData("BtnStar4;BtnExit")]
    public void FewerStarsOrExitCloseTheDialogWithoutTheStore(string clicks)
    {
        // clicks becomes one click per button, e.g. click GradeView/BtnStar3;click
        // GradeView/BtnConfirm.
        string o = Run(RatePrefs, RateFail + "click TranContinue/BtnAgain;click GradeView/" + clicks.Replace(";", ";click GradeView/") + ";wait 1;echo closed;screen", out string prefs);
        Assert.DoesNotContain("[OpenURL]", o);
        Assert.DoesNotContain("GradeView/", HostRun.Part(o, "closed"));
        // Closing without five stars still records GradeState=1, so the dialog is not offered
        // again.
        Assert.Contains("GradeState=1", File.ReadAllText(prefs));
    }
}
