/*
 * Connects each IPluginHelper call to the running Android activity through Unity's JNI wrappers.
 * The constructor looks up the activity once from the UnityPlayer class. Every method then calls a
 * Java method of the same name on that activity, passing ad unit ids, formatted page strings, SKUs
 * or leaderboard ids, and reads back a bool or string where the interface returns one. If the
 * lookup fails, the application quits.
 */
using System;
using Assets.Scripts.Plugin;
using UnityEngine;

public class AndroidPluginHelper : IPluginHelper
{
    private readonly AndroidJavaClass unityPlayer;

    internal readonly AndroidJavaObject CurrentActivity;

    public AndroidPluginHelper()
    {
        if (CurrentActivity != null)
        {
            return;
        }

        try
        {
            unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The activity is read from a static field of the Java player class, so it is the
            // activity hosting Unity at construction time.
            CurrentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        catch
        {
            // Any failure while loading the class or reading the activity quits the application
            // rather than rethrowing.
            Application.Quit();
        }

    }

    public void ShowAd()
    {
        CurrentActivity.Call("ShowAd", PluginConstants.ANDROID_ADMOB_ID);
    }

    public void HideAd()
    {
        CurrentActivity.Call("HideAd");
    }

    public void ShowInterstitialAd()
    {
        CurrentActivity.Call("ShowInterstitialAd", PluginConstants.ANDROID_ADMOB_INTERSTITIAL_ID);
    }

    public void TrackPageView(string page)
    {
        // Page names are expanded before crossing to Java, e.g. "Roll" on Android becomes
        // "Android/PlanningCraps/Roll/".
        CurrentActivity.Call("TrackPageView", PluginUtility.GetPageString(page));
    }

    public void BillingPurchaseSku(string sku)
    {
        CurrentActivity.Call("BillingPurchaseSku", sku);
    }

    public void BillingConsumeSku(string sku)
    {
        CurrentActivity.Call("BillingConsumeSku", sku);
    }

    public bool BillingSupported()
    {
        // The Java method name differs from the C# member name.
        return CurrentActivity.Call<bool>("GetBillingSupported");
    }

    public bool BillingSkuOwned(string sku)
    {
        return CurrentActivity.Call<bool>("BillingSkuOwned", sku);
    }

    public string GetIntentData()
    {
        return CurrentActivity.Call<string>("GetIntentData");
    }

    public void ClearIntentData()
    {
        CurrentActivity.Call("ClearIntentData");
    }

    public string GetRegId()
    {
        return CurrentActivity.Call<string>("GetRegId");
    }

    // GameClient

    public void GameClientConnect()
    {
        CurrentActivity.Call("GameClientConnect");
    }

    public void GameClientSignIn()
    {
        CurrentActivity.Call("GameClientSignIn");
    }

    public void GameClientSignOut()
    {
        CurrentActivity.Call("GameClientSignOut");
    }

    public bool GameClientIsSignedIn()
    {
        return CurrentActivity.Call<bool>("GameClientIsSignedIn");
    }

    public void GameClientShowAchievements()
    {
        CurrentActivity.Call("GameClientShowAchievements");
    }

    public void GameClientShowLeaderboard(string leaderboardId)
    {
        CurrentActivity.Call("GameClientShowLeaderboard", leaderboardId);
    }

    public void GameClientSubmitScoreToLeaderboard(string leaderboardId, Int64 score)
    {
        // Submitting a score costs an extra JNI round trip for the sign-in check, and a signed-out
        // player's score is dropped without notice.
        if (GameClientIsSignedIn())
        {
            CurrentActivity.Call("GameClientSubmitScoreToLeaderboard", leaderboardId, score);
        }
    }

    public void GameClientUnlockAchievement(string achievementId)
    {
        // Achievements use the same sign-in gate, so an unlock while signed out is not sent.
        if (GameClientIsSignedIn())
        {
            CurrentActivity.Call("GameClientUnlockAchievement", achievementId);
        }
    }
}
