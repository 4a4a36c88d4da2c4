/*
 * Each test drives the game host through a HostRun script against a fresh or pre-filled prefs
 * file. It then checks the printed screen dumps, audio and event lines, and the prefs file the
 * host saved. Where a second run reuses the same prefs, it checks what survives a restart. The
 * last test instead calls the game in-process, setting GameGlobalData statics after loading the
 * GameJson tables.
 */
using System.IO;
using jalvoLia;
using TMPro;
using UnityEngine;
using Xunit;

public class MainScreenTests
{
    [Fact]
    public void SoundSwitchIsSavedInvertedAndMutesTheNextStart()
    {
        string prefs = HostRun.NewPrefs();
        // BtnBg is clicked after the switch only to make a click sound, which prints at volume 0
        // once sound is off. The saved flag is inverted: IsMusice=1 means muted.
        string output = HostRun.Run("wait 1;click MainView/TranSound/BtnSound;click BtnBg;screen;quit", prefs);
        Assert.Contains("[Audio] play btnClick volume 0", output);
        Assert.Contains("MainView/TranSound/BtnNotSound", output);
        Assert.Contains("IsMusice=1", File.ReadAllText(prefs));

        // This run starts muted from the saved prefs. It checks that turning sound back on stores
        // IsMusice=0.
        output = HostRun.Run("wait 1;screen;click BtnBg;click BtnNotSound;click BtnBg;screen;quit", prefs);
        // (.|\n) lets each gap span lines. The order required is: muted icon, muted click, click
        // at volume 1 after the switch, then the sound-on icon.
        Assert.Matches("TranSound/BtnNotSound(.|\n)*btnClick volume 0(.|\n)*btnClick volume 1(.|\n)*TranSound/BtnSound ", output);
        Assert.Contains("IsMusice=0", File.ReadAllText(prefs));
    }

    [Fact]
    public void UpgradesWithCoinsShowTabsAndSurviveARestart()
    {
        // Coins go 500 → 480 (fire speed, 20) → 450 (heart, 30). The second run's TxtCoin: 450
        // confirms the spend was saved.
        string prefs = HostRun.NewPrefs("CurCoin=500\n");
        string output = HostRun.Run("wait 1;screen;click BtnUpgrade;list HitEffect_B;list ImgTip1;click BtnProperty1;screen;"
            + "click BtnProperty2;click BtnUpgrade;screen;click BtnProperty3;screen;quit", prefs);
        Assert.Contains("TxtPropertyValue: Lv 1\n  PropertyView/TranProperty/BtnUpgrade/TxtCoin: 20", output);
        // The upgrade logs its event, with type and cost, just before the levelGrade sound.
        Assert.Contains("type=射速, cost=20}\n[Audio] play levelGrade volume 1", output);
        Assert.Contains("LayerUI_40/HitEffect_B", output);
        Assert.Contains("TranProperty/ImgTip1", output);
        Assert.Contains("TxtPropertyTitle: Fire Power:\n  PropertyView/TranProperty/TxtPropertyValue: 120%\n  PropertyView/TranProperty/BtnUpgrade/TxtCoin: 30", output);
        // The heart is bought once in this level: the upgrade button gives way to the video button.
        Assert.Contains("TxtHeart: 2", output);
        // After the heart purchase, BtnUpgrade is missing from the listed buttons and BtnAd
        // appears. BtnProperty2, the tab just opened, is also absent.
        Assert.Contains("TxtPropertyValue: 2\n  buttons: MainView/TranSound/BtnBg MainView/TranSound/BtnSound PropertyView/TranProperty/BtnProperty0 PropertyView/TranProperty/BtnProperty1 PropertyView/TranProperty/BtnProperty3 PropertyView/TranProperty/BtnAd", output);
        Assert.Contains("TxtPropertyTitle: Offline Eranings:\n  PropertyView/TranProperty/TxtPropertyValue: 20%", output);

        output = HostRun.Run("wait 1;screen;quit", prefs);
        Assert.Contains("TxtCoin: 450", output);
        Assert.Contains("TxtHeart: 2", output);
        // The bought fire-speed level shows as Lv 2 after the restart, with its next price 40.
        Assert.Contains("TxtPropertyValue: Lv 2\n  PropertyView/TranProperty/BtnUpgrade/TxtCoin: 40", output);
    }

    [Fact]
    public void VideoUpgradesForFreeWhenCoinsAreShort()
    {
        // With 5 coins, the video path is the only way to upgrade. It logs cost=0, leaves the
        // coins at 5 and saves UpGradeFireSpeedCount as 0.
        string prefs = HostRun.NewPrefs("CurCoin=5\nUpGradeFireSpeedCount=3\n");
        string output = HostRun.Run("wait 1;click BtnAd;frames 1;screen;quit", prefs);
        Assert.Contains("show -> true -> onAdShow(), onVideoStart(), onRewarded(), onAdClosed()", output);
        // The shown video is loaded again at once; its completion comes on the next frame.
        Assert.Contains("load -> onAdLoaded()", output.Substring(output.IndexOf("> click BtnAd")));
        Assert.Contains("type=射速, cost=0}", output);
        // The reward event is logged only after the "> frames 1" marker, so it is deferred by at
        // least one frame.
        Assert.True(output.IndexOf("Event id=ADSVideoReward") > output.IndexOf("> frames 1"));
        Assert.Contains("TxtCoin: 5", output);
        Assert.Contains("TxtPropertyValue: Lv 2", output);
        Assert.Contains("UpGradeFireSpeedCount=0", File.ReadAllText(prefs));
    }

    [Fact]
    public void NextLevelPriceClampsAtTheLastRowAndAHeartCanBeBoughtAgainInANewLevel()
    {
        // These saved levels sit at or past the end of the price tables. The shown prices are 320
        // for Lv 5 and 480 at 250%.
        string output = HostRun.Run("wait 1;screen;click BtnProperty1;screen;quit", HostRun.NewPrefs("CurCoin=1000\nFireSpeedLevel=5\nFirePowerLevel=9\n"));
        Assert.Contains("TxtPropertyValue: Lv 5\n  PropertyView/TranProperty/BtnUpgrade/TxtCoin: 320", output);
        Assert.Contains("TxtPropertyValue: 250%\n  PropertyView/TranProperty/BtnUpgrade/TxtCoin: 480", output);

        // CurLevel=1 with FirstAddLevel=0 makes this a new level, so the heart can be bought
        // again. The purchase then saves HeartLevel=1, FirstAddLevel=1 and CurHeart=2.
        string prefs = HostRun.NewPrefs("CurCoin=100\nCurLevel=1\nFirstAddLevel=0\n");
        output = HostRun.Run("wait 1;click BtnProperty2;screen;click BtnUpgrade;quit", prefs);
        Assert.Contains("TxtPropertyValue: 1\n  PropertyView/TranProperty/BtnUpgrade/TxtCoin: 30", output);
        Assert.Contains("HeartLevel=1", File.ReadAllText(prefs));
        Assert.Contains("FirstAddLevel=1", File.ReadAllText(prefs));
        Assert.Contains("CurHeart=2", File.ReadAllText(prefs));
    }

    [Fact]
    public void TooFewCoinsOnlyShowTheNotEnoughBubble()
    {
        // The panel hides the upgrade button when coins are short, so this branch is reached directly.
        Singleton<GameJson>.Instance.Init();
        GameGlobalData.CurCoin = 5;
        GameGlobalData.FireSpeedLevel = 0;
        new MainProxy("MainScreenTests").Upgrade(Property.FireSpeed);
        Assert.Equal(5, GameGlobalData.CurCoin);
        Assert.Equal(0, GameGlobalData.FireSpeedLevel);
        // BubbleTip(Clone) is the name the instantiated bubble gets. Its text is the only visible
        // result of the failed purchase.
        Assert.Equal("Coin Not Enough", GameObject.Find("BubbleTip(Clone)").GetComponentInChildren<TextMeshPro>().text);
    }
}
