using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Interface;
using Assets.Scripts.Plugin;
using Assets.Scripts.PlayerControlls;
using UnityEngine;
using Xunit;

public class PluginTests : HostTest
{
    [Fact]
    public void FactoryHandsOutOneHelperForThePlatform()
    {
        // HostTest has set LinuxPlayer, so the factory hands out the fake helper.
        IPluginHelper helper = PluginFactory.GetPluginHelper();
        Assert.IsType<FakePluginHelper>(helper);
        // Getting the same instance again shows the helper stays cached until it is cleared.
        Assert.Same(helper, PluginFactory.GetPluginHelper());

        helper = HelperOn(RuntimePlatform.Android);
        Assert.IsType<AndroidPluginHelper>(helper);
        Assert.Same(helper, PluginFactory.GetPluginHelper());
    }

    [Fact]
    public void FakeHelperGivesIntentDataUntilClearedAndHasNoBilling()
    {
        IPluginHelper helper = PluginFactory.GetPluginHelper();
        // Reading the intent data twice shows that reading does not clear it.
        Assert.Equal("This is cool!", helper.GetIntentData());
        Assert.Equal("This is cool!", helper.GetIntentData());
        helper.ClearIntentData();
        Assert.Null(helper.GetIntentData());

        helper.BillingPurchaseSku(BillingProducts.REMOVE_ADS);
        Assert.False(helper.BillingSupported());
        Assert.False(helper.BillingSkuOwned(BillingProducts.REMOVE_ADS));
    }

    [Fact]
    public void AndroidHelperForwardsEachCallByNameToTheActivity()
    {
        IPluginHelper helper = HelperOn(RuntimePlatform.Android);
        // The helper signs in first because it forwards score and achievement calls only when
        // signed in.
        helper.GameClientSignIn();
        // OrderBy sorts false before true and keeps the interface order otherwise, so
        // GameClientSignOut runs last and cannot silence the signed-in-only calls.
        foreach (MethodInfo method in typeof(IPluginHelper).GetMethods().OrderBy(m => m.Name == "GameClientSignOut"))
        {
            // Only the output printed after this point is searched, so each method must print its
            // own name.
            int before = Output.Length;
            // String parameters get "x" and all other parameters get 7L, which produces the
            // "GameClientSubmitScoreToLeaderboard(x, 7)" line checked below.
            method.Invoke(helper, method.GetParameters().Select(p => p.ParameterType == typeof(string) ? (object)"x" : 7L).ToArray());
            Assert.Contains(method.Name + "(", Output.Substring(before));
        }
        Assert.Contains("GetBillingSupported()", Output);
        Assert.Contains("ShowAd(" + PluginConstants.ANDROID_ADMOB_ID + ")", Output);
        // The page passed as "x" reaches the activity already expanded to
        // platform/application/page/.
        Assert.Contains("TrackPageView(Android/" + PluginConstants.APPLICATION_NAME + "/x/)", Output);
        Assert.Contains("GameClientSubmitScoreToLeaderboard(x, 7)", Output);
        Assert.True(helper.BillingSupported());
    }

    [Fact]
    public void AndroidHelperSubmitsScoresAndUnlocksOnlyWhenSignedIn()
    {
        IPluginHelper helper = HelperOn(RuntimePlatform.Android);
        // Before sign-in these calls print nothing, so they are not forwarded.
        helper.GameClientSubmitScoreToLeaderboard("board", 6);
        helper.GameClientUnlockAchievement("first");
        Assert.DoesNotContain("GameClientSubmitScoreToLeaderboard", Output);
        Assert.DoesNotContain("GameClientUnlockAchievement", Output);

        helper.GameClientSignIn();
        helper.GameClientSubmitScoreToLeaderboard("board", 6);
        helper.GameClientUnlockAchievement("first");
        Assert.Contains("GameClientSubmitScoreToLeaderboard(board, 6)", Output);
        Assert.Contains("GameClientUnlockAchievement(first)", Output);
    }

    [Fact]
    public void PageStringIsPlatformApplicationAndPage()
    {
        Assert.Equal("LinuxPlayer/" + PluginConstants.APPLICATION_NAME + "/Roll/", PluginUtility.GetPageString("Roll"));
    }

    [Fact]
    public void ApplicationNameIsCheckedOnlyInTheWindowsEditor()
    {
        Application.dataPath = "C:/Projects/Other/Assets";
        // On LinuxPlayer this call returns without throwing, even though dataPath names another
        // project.
        PluginUtility.CheckApplicationName();
        // Asking for a helper in the Windows editor runs the name check, which throws for this
        // dataPath.
        Assert.Throws<Exception>(() => HelperOn(RuntimePlatform.WindowsEditor));

        Application.dataPath = "C:/Projects/" + PluginConstants.APPLICATION_NAME + "/Assets";
        Assert.IsType<FakePluginHelper>(HelperOn(RuntimePlatform.WindowsEditor));
    }

    [Fact]
    public void ButtonClickRunsItsCallbackOrSaysItIsNotSet()
    {
        // This button is built on its own; at the default scale of one it is clickable.
        GenericButton button = new GameObject("Button").AddComponent<GenericButton>();
        Host.Click(button.gameObject);
        Assert.Contains("CALLBACK NOT SET", Output);

        bool clicked = false;
        button.Callback = () => clicked = true;
        Host.Click(button.gameObject);
        Assert.True(clicked);
    }
}
