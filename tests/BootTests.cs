/*
 * Checks boot: with empty preferences the main screen shows zero coins, one heart and fire-speed
 * level 1, the hint hand walks the player and a rewarded ad loads; a second run on rewritten
 * preferences shows the saved coins and the saved level's background.
 */
using System.IO;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootShowsTheMainScreenAndKeepsSavedCoinsAndLevel()
    {
        string prefs = HostRun.NewPrefs();
        string output = HostRun.Run("wait 2;list Player;wait 0.5;list Player;wait 0.5;screen;quit", prefs);
        Assert.Contains("HippoRewardedVideoAd(YOUR_REWARDED_AD_UNIT_ID).load -> onAdLoaded()", output);
        // The hint hand walks the player along the floor.
        Assert.Contains("LayerUI_40/Player (2.81, -4.7)", output);
        Assert.Contains("LayerUI_40/Player (0.87, -4.7)", output);
        Assert.Contains("MainView/TranCoin/TxtCoin: 0", output);
        Assert.Contains("MainView/TranHeart/TxtHeart: 1", output);
        Assert.Contains("MainView/TranTip/TxtContent: SWIPE TO SHOOT", output);
        Assert.Contains("MainView/TranTitle/ImgBg/TxtTopScore: 0", output);
        Assert.Contains("PropertyView/TranProperty/TxtPropertyTitle: Fire Speed:", output);
        Assert.Contains("PropertyView/TranProperty/TxtPropertyValue: Lv 1", output);

        // Rewriting the same file between runs shows values are read from it at boot; CurLevel=1
        // selects TranBg1.
        File.WriteAllText(prefs, "CurCoin=150\nCurLevel=1\n");
        output = HostRun.Run("wait 2;screen;list TranBg1;quit", prefs);
        Assert.Contains("MainView/TranCoin/TxtCoin: 150", output);
        Assert.Contains("BackgroundView/TranBg1 (0, 0)", output);
    }
}
