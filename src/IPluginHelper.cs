/*
 * Defines the platform services the game calls: banner and interstitial ads, page-view tracking,
 * in-app billing, launch intent data, a registration id, and game-services sign-in, leaderboards
 * and achievements. PluginFactory chooses which implementation backs it.
 */
using System;

public interface IPluginHelper
{
    void ShowAd();
    void HideAd();
    void ShowInterstitialAd();
    void TrackPageView(string page);
    void BillingPurchaseSku(string sku);
    void BillingConsumeSku(string sku);
    bool BillingSupported();
    /// <summary>
    /// DiceRoller calls this each second, so implementations should return quickly.
    /// </summary>
    bool BillingSkuOwned(string sku);
    string GetIntentData();
    void ClearIntentData();
    string GetRegId();

    // GameClient
    void GameClientConnect();
    void GameClientSignIn();
    void GameClientSignOut();
    bool GameClientIsSignedIn();
    void GameClientShowAchievements();
    void GameClientShowLeaderboard(string leaderboardId);
    void GameClientSubmitScoreToLeaderboard(string leaderboardId, Int64 score);
    void GameClientUnlockAchievement(string achievementId);
}
