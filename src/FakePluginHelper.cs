/*
 * Stands in for the native plugin on every platform except Android. It logs each call to the Unity
 * console instead of reaching any ad, billing or game service. Billing always reports unsupported
 * and unowned, so DiceRoller labels the button as billing disabled and never starts a purchase.
 * Sign-in state and intent data are kept in fields, so sign-in, sign-out and clearing behave
 * consistently across calls.
 */
using System;
using Assets.Scripts.Plugin;
using UnityEngine;

public class FakePluginHelper : IPluginHelper
{
    /// <summary>
    /// False until GameClientSignIn is called, and reset by GameClientSignOut.
    /// </summary>
    private bool gameClientIsSignedIn;
    /// <summary>
    /// Sample data returned until ClearIntentData sets the field to null.
    /// </summary>
    private string intentData = "This is cool!";
    
    public FakePluginHelper()
    {
        // Throws in the Windows editor if the project folder name differs from APPLICATION_NAME.
        PluginUtility.CheckApplicationName();
    }

    public void ShowAd()
    {
        MonoBehaviour.print("Ad Shown");
    }

    public void HideAd()
    {
        MonoBehaviour.print("Ad Hidden");
    }

    public void ShowInterstitialAd()
    {
        MonoBehaviour.print("Full Screen Ad Shown");
    }

    public void TrackPageView(string page)
    {
        MonoBehaviour.print("Track Page View:" + PluginUtility.GetPageString(page));
    }

    public void BillingPurchaseSku(string sku)
    {
        MonoBehaviour.print("Purchase Sku:" + sku);
    }

    public void BillingConsumeSku(string sku)
    {
        MonoBehaviour.print("Consume Sku" + sku);
    }

    public bool BillingSupported()
    {
        MonoBehaviour.print("Is Billing Supported?");
        // Always false, so no purchase flow is reachable through this helper.
        return false;
    }

    public bool BillingSkuOwned(string sku)
    {
        // Never owned, and unlike the other billing members it logs nothing; this matters because
        // DiceRoller polls it every second.
        return false;
    }

    public string GetIntentData()
    {
        MonoBehaviour.print("Get Intent Data");
        return intentData;
    }

    public void ClearIntentData()
    {
        MonoBehaviour.print("ClearIntentData");
        // Later GetIntentData calls return null.
        intentData = null;
    }

    public string GetRegId()
    {
        MonoBehaviour.print("Get RegId");
        // Returns a fixed placeholder rather than a real registration.
        return "REGISTRATION_ID_PLACEHOLDER";
    }

    // GameClient

    public void GameClientConnect()
    {
        MonoBehaviour.print("GameClientConnect");
    }

    public void GameClientSignIn()
    {
        MonoBehaviour.print("GameClientSignIn" );
        gameClientIsSignedIn = true;
    }

    public void GameClientSignOut()
    {
        MonoBehaviour.print("GameClientSignOut");
        gameClientIsSignedIn = false;
    }

    public bool GameClientIsSignedIn()
    {
        MonoBehaviour.print("GameClientIsSignedIn");
        return gameClientIsSignedIn;
    }

    public void GameClientShowAchievements()
    {
        MonoBehaviour.print("GameClientShowAchievements");
    }

    public void GameClientShowLeaderboard(string leaderboardId)
    {
        MonoBehaviour.print("GameClientShowLeaderboard" + leaderboardId);
    }

    public void GameClientSubmitScoreToLeaderboard(string leaderboardId, Int64 score)
    {
        // Unlike the Android helper, this logs the submission without checking sign-in.
        MonoBehaviour.print("GameClientSubmitScoreToLeaderboard" + leaderboardId + "_" + score);
    }

    public void GameClientUnlockAchievement(string achievementId)
    {
        MonoBehaviour.print("GameClientUnlockAchievement" + achievementId);
    }
}
