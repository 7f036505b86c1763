/*
 * Tests the dice game through the scene Program.BuildScene makes, on a fresh HostTest scene each
 * time. A launch runs one frame, clicks go through Host.Click, and time passes through Host.Run.
 * The tests check which buttons are clickable through a roll and the settings menu. They also
 * check the run counter kept in PlayerPrefs, the ad and billing lines printed to standard output,
 * and the Remove Ads label.
 */
using System.Linq;
using Assets.Scripts.PlayerControlls;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
    /// <summary>
    /// HostTest's constructor runs before this class's, so the roller is built on the emptied
    /// scene.
    /// </summary>
    private readonly DiceRoller roller;

    public GameTests()
    {
        roller = Program.BuildScene();
    }

    private GameObject[] Dice
    {
        // Only copies carry the "(Clone)" suffix, so the prefab named "Dice" is left out.
        get { return Host.Scene.Where(o => o.name == "Dice(Clone)").ToArray(); }
    }

    private static int TimesRun()
    {
        return PlayerPrefs.GetInt(PrefConstants.TIMES_RUN, 0);
    }

    private static void Launch()
    {
        // One frame is enough for every behaviour's Start and first Update.
        Host.Run(Host.FixedStep);
    }

    [Fact]
    public void LaunchCountsARunAndShowsTheGameMenuWithTheBanner()
    {
        Launch();
        Assert.Contains("Track Page View:LinuxPlayer/PlanningCraps/New Session/", Lines);
        // Setting FilePath to itself drops the prefs held in memory, so the next read comes from
        // the file and proves the count was saved and not only set.
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Assert.Equal(1, TimesRun());
        // ManagerOverride is not clickable before any roll, and the settings group is hidden.
        Assert.Equal("ButtonRoll ButtonSettings", Program.Clickable(roller));
        Assert.Equal("Remove Ads\nBilling Disabled", roller.TextMeshRemoveAds.text);
        Assert.Contains("Ad Shown", Lines);
        Assert.DoesNotContain("Full Screen Ad Shown", Lines);
    }

    [Fact]
    public void RollHidesTheControlsUntilItsOneDieRests()
    {
        Launch();
        Host.Click(roller.ButtonRoll);
        // No frame runs after the click, so the click alone must hide every button.
        Assert.Equal("", Program.Clickable(roller));
        GameObject die = Assert.Single(Dice);
        // After one physics step the die has moved to a higher z, i.e. along the roller's forward
        // axis from z = -3.
        Host.Run(Host.FixedStep);
        Assert.True(die.transform.position.z > roller.transform.position.z);
        Assert.Equal("", Program.Clickable(roller));

        // Five seconds is 250 steps, and velocity is multiplied by 0.95 each step, a total factor
        // of about 3e-6, which brings it under the 0.05 sleep threshold.
        Host.Run(5);
        Assert.True(die.GetComponent<Rigidbody>().IsSleeping());
        Assert.Equal("ButtonRoll ButtonManagerOverride ButtonSettings", Program.Clickable(roller));
        Host.Click(roller.ButtonSettings);
        Host.Run(Host.FixedStep);
        Assert.Equal("ButtonRemoveAds ButtonWebsite ButtonMoreApps ButtonSettingsBack", Program.Clickable(roller));
        Host.Click(roller.ButtonSettingsBack);
        Host.Run(Host.FixedStep);
        Assert.Equal("ButtonRoll ButtonManagerOverride ButtonSettings", Program.Clickable(roller));
        Host.Click(roller.ButtonRoll);
        // A second roll still leaves a single die, but it is a new object.
        Assert.NotSame(die, Assert.Single(Dice));
    }

    [Fact]
    public void OverrideSetsTheSettledDieMoving()
    {
        Launch();
        Host.Click(roller.ButtonRoll);
        Host.Run(5);
        Rigidbody die = Assert.Single(Dice).GetComponent<Rigidbody>();
        Assert.True(die.IsSleeping());

        Host.Click(roller.ButtonManagerOverride);
        // No frame runs in between, so the click itself must have given the die motion.
        Assert.False(die.IsSleeping());
    }

    [Fact]
    public void SettingsOpensOverTheGameMenuAndBackReturns()
    {
        Launch();
        Host.Click(roller.ButtonSettings);
        Assert.Equal("ButtonRemoveAds ButtonWebsite ButtonMoreApps ButtonSettingsBack", Program.Clickable(roller));
        Host.Click(roller.ButtonSettingsBack);
        Assert.Equal("ButtonRoll ButtonSettings", Program.Clickable(roller));
    }

    [Fact]
    public void WebsiteAndMoreAppsOpenTheirUrls()
    {
        Launch();
        Host.Click(roller.ButtonSettings);
        Host.Click(roller.ButtonWebsite);
        Host.Click(roller.ButtonMoreApps);
        Assert.Contains("Open URL: http://www.dice-roller.example/", Lines);
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example+Studio", Lines);
    }

    [Fact]
    public void FifthLaunchShowsTheInterstitialAndOnlyResumesCount()
    {
        // Starting at 4 makes this launch the fifth run, the one that shows the full-screen ad.
        PlayerPrefs.SetInt(PrefConstants.TIMES_RUN, 4);
        Launch();
        Assert.Contains("Full Screen Ad Shown", Lines);
        Assert.Equal(5, TimesRun());

        // Pausing leaves the count alone; resuming counts as another run.
        Host.Pause(true);
        Assert.Equal(5, TimesRun());
        Host.Pause(false);
        Assert.Equal(6, TimesRun());
    }

    [Fact]
    public void RemoveAdsOnAndroidBuysOnceAndHidesTheBannerWhenOwned()
    {
        // The cached helper is replaced before launch so the game gets the Android helper.
        HelperOn(RuntimePlatform.Android);
        Launch();
        Host.Click(roller.ButtonSettings);
        Host.Click(roller.ButtonRemoveAds);
        string purchase = "BillingPurchaseSku(" + BillingProducts.REMOVE_ADS + ")";
        Assert.Contains(purchase, Lines);
        Assert.Equal("Processing...", roller.TextMeshRemoveAds.text);
        Assert.DoesNotContain("HideAd()", Lines);

        UnityPlayer.currentActivity.SetSkuOwned(BillingProducts.REMOVE_ADS);
        Host.Run(1);
        Assert.Equal("Thanks!\nAds Removed", roller.TextMeshRemoveAds.text);
        Assert.Contains("HideAd()", Lines);
        Host.Click(roller.ButtonRemoveAds);
        // The second click must not buy again, so the purchase line appears exactly once.
        Assert.Single(Lines, line => line == purchase);
    }

    [Fact]
    public void RemoveAdsOffAndroidSaysBillingIsDisabledAndBuysNothing()
    {
        Launch();
        Host.Click(roller.ButtonSettings);
        Host.Click(roller.ButtonRemoveAds);
        Assert.Equal("Remove Ads\nBilling Disabled", roller.TextMeshRemoveAds.text);
        Assert.DoesNotContain(Lines, line => line.StartsWith("Purchase Sku"));
    }
}
