/*
 * Drives a one-die roller scene. Start wires the button callbacks, counts the launch, shows a
 * banner ad and starts a coroutine that polls billing state once a second. RollDice spawns a fresh
 * die and pushes it with forward, upward and random spin forces while hiding the controls, and
 * Update shows the controls again once the die's rigidbody sleeps. Menus are shown and hidden by
 * scaling their parent objects between one and zero, and Update reads the settings menu's scale to
 * decide visibility. Banner and interstitial ads go through the plugin helper and are suppressed
 * whenever the remove-ads SKU is owned.
 */
using System.Collections;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.PlayerControlls
{
    public class DiceRoller : MonoBehaviour
    {
        public float MaxRotationForce = 50.0f;
        public float MaxForwardForce = 150.0f;
        public float MaxUpwardForce = 10.0f;
        /// <summary>
        /// Used as the magnitude of every push in ManagerOverride: toward the centre, upward, and
        /// for each random force and torque axis.
        /// </summary>
        public float MaxManagerOverrideForce = 10.0f;

        public GameObject PrefabDice;
        public GameObject TextMeshTitle;

        public GameObject ButtonRoll;
        public GameObject ButtonManagerOverride;
        public GameObject OuterButtonRoll;
        public GameObject OuterButtonManagerOverride;
        public GameObject OuterButtonGameMenu;
        public GameObject ButtonSettings;
        public GameObject OuterButtonSettings;
        public GameObject ButtonRemoveAds;
        public GameObject ButtonWebsite;
        public GameObject ButtonMoreApps;
        public GameObject ButtonSettingsBack;
        public GameObject OuterSettingsMenu;
        public TextMesh TextMeshRemoveAds;

        /// <summary>
        /// At most one die exists at a time. The override button is hidden in Start and only
        /// reappears in Update once a die exists, so ManagerOverride is only reachable after a
        /// roll.
        /// </summary>
        private GameObject currentRoll;

        private IPluginHelper pluginHelper;
        /// <summary>
        /// These snapshots are taken only in Start, so once a live value differs from them, the
        /// coroutine repeats its action on every later tick.
        /// </summary>
        private bool oldRemoveAdsIapStatus;
        private bool oldBillingSupported;

        public void Start()
        {
            // The factory caches its helper, so every caller shares this instance.
            pluginHelper = PluginFactory.GetPluginHelper();
            pluginHelper.TrackPageView("New Session");

            // Hidden until the first die has settled.
            OuterButtonManagerOverride.transform.localScale = Vector3.zero;

            // Counts this launch explicitly. Calls that run before pluginHelper is set return
            // early at the method's null check.
            OnApplicationPause(false);

            ShowGameMenu();

            ButtonRoll.GetComponent<GenericButton>().Callback = RollDice;
            ButtonManagerOverride.GetComponent<GenericButton>().Callback = ManagerOverride;
            ButtonSettings.GetComponent<GenericButton>().Callback = OpenSettingsMenu;
            ButtonRemoveAds.GetComponent<GenericButton>().Callback = RemoveAds;
            ButtonSettingsBack.GetComponent<GenericButton>().Callback = SettingsBack;
            ButtonWebsite.GetComponent<GenericButton>().Callback = Website;
            ButtonMoreApps.GetComponent<GenericButton>().Callback = MoreMelroBex;

            oldRemoveAdsIapStatus = pluginHelper.BillingSkuOwned(BillingProducts.REMOVE_ADS);
            oldBillingSupported = pluginHelper.BillingSupported();

            // The loop never exits, so it runs for as long as this component is active.
            StartCoroutine(RefreshBillingStatus());
            ShowAd();
        }

        IEnumerator RefreshBillingStatus()
        {
            while (true)
            {
                print("owned = " + pluginHelper.BillingSkuOwned(BillingProducts.REMOVE_ADS));

                // When ownership changes from the Start snapshot, for example after a purchase
                // completes, ShowAd refreshes the label and hides the banner.
                if (oldRemoveAdsIapStatus != pluginHelper.BillingSkuOwned(BillingProducts.REMOVE_ADS))
                {
                    ShowAd();
                }
                if (oldBillingSupported != pluginHelper.BillingSupported())
                {
                    SetRemoveAdsText();
                }
                // Re-hides the banner on every tick while the SKU is owned.
                HideAdIfPurchased();

                yield return new WaitForSeconds(1.0f);
            }
        }

        private void ShowAd()
        {
            // The label is refreshed before the ownership check, so it is up to date even when no
            // ad is shown.
            SetRemoveAdsText();

            if (HideAdIfPurchased())
            {
                return;
            }
            
            pluginHelper.ShowAd();
        }

        public void ShowInterstitialAd()
        {
            if (HideAdIfPurchased())
            {
                return;
            }

            pluginHelper.ShowInterstitialAd();
        }

        /// <summary>
        /// Returns true when ad removal is owned, which tells callers to skip showing any ad.
        /// </summary>
        private bool HideAdIfPurchased()
        {
            if (pluginHelper.BillingSkuOwned(BillingProducts.REMOVE_ADS))
            {
                pluginHelper.HideAd();
                return true;
            }
            return false;
        }

        private void MoreMelroBex()
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }

        private void Website()
        {
            Application.OpenURL("http://www.dice-roller.example/");
        }

        private void SetRemoveAdsText()
        {
            if (pluginHelper.BillingSupported())
            {
                // Uses the billing state at this moment: the thank-you text appears only when
                // billing is supported and the SKU is owned.
                TextMeshRemoveAds.text = pluginHelper.BillingSkuOwned(BillingProducts.REMOVE_ADS) ? "Thanks!\nAds Removed" : "Remove Ads!";
            }
            else
            {
                TextMeshRemoveAds.text = "Remove Ads\nBilling Disabled";
            }
        }

        public void RemoveAds()
        {
            SetRemoveAdsText();
            
            // A purchase starts only when billing works and the SKU is not yet owned. Otherwise
            // the click only refreshes the label.
            if (pluginHelper.BillingSupported() && !pluginHelper.BillingSkuOwned(BillingProducts.REMOVE_ADS))
            {
                pluginHelper.BillingPurchaseSku(BillingProducts.REMOVE_ADS);
                // This placeholder stays until the coroutine calls SetRemoveAdsText, which happens
                // once ownership or support differs from the Start snapshot.
                TextMeshRemoveAds.text = "Processing...";

                pluginHelper.TrackPageView("RemoveAds_Clicked");
            }
        }

        private void SettingsBack()
        {
            ShowGameMenu();
        }

        /// <summary>
        /// Closing settings restores the menu and settings buttons. The roll and override buttons
        /// are left to Update.
        /// </summary>
        private void ShowGameMenu()
        {
            OuterButtonGameMenu.transform.localScale = Vector3.one;
            OuterButtonSettings.transform.localScale = Vector3.one;

            OuterSettingsMenu.transform.localScale = Vector3.zero;
        }

        private void OpenSettingsMenu()
        {
            OuterButtonGameMenu.transform.localScale = Vector3.zero;
            OuterButtonSettings.transform.localScale = Vector3.zero;
            OuterSettingsMenu.transform.localScale = Vector3.one;
        }

        public void OnApplicationPause(bool paused)
        {
            if (pluginHelper == null)
            {
                return;
            }
            if (!paused)
            {
                int timesRun;
                timesRun = PlayerPrefs.GetInt(PrefConstants.TIMES_RUN, 0);
                // The count is read before it is incremented, so stored values 4, 8, 12 trigger an
                // interstitial. For example, reading 4 shows the ad and stores 5. The first launch
                // reads 0 and never triggers.
                if (timesRun > 0 && timesRun % 4 == 0)
                {
                    ShowInterstitialAd();
                }
                // Pre-increment makes both the stored value and the tracked page include this run.
                PlayerPrefs.SetInt(PrefConstants.TIMES_RUN, ++timesRun);
                pluginHelper.TrackPageView("TimesRun_" + timesRun);
                // Writes the count to storage now, so it is not lost if the process is killed.
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Once the die's rigidbody sleeps, the roll is over and the roll, override and settings
        /// buttons reappear, unless the settings menu is open over them.
        /// </summary>
        public void Update()
        {
            if (currentRoll != null)
            {
                // The controls reappear only when the die has come to rest and the settings menu,
                // at scale zero, is closed.
                if (currentRoll.GetComponent<Rigidbody>().IsSleeping() && OuterSettingsMenu.transform.localScale == Vector3.zero)
                {
                    OuterButtonManagerOverride.transform.localScale = Vector3.one;
                    OuterButtonRoll.transform.localScale = Vector3.one;
                    OuterButtonSettings.transform.localScale = Vector3.one;
                }
            }
        }

        private void ManagerOverride()
        {
            pluginHelper.TrackPageView("Manager Override");

            float overrideForce = MaxManagerOverrideForce;

            // Points from the die toward the world origin, so the nudge pulls it back toward the
            // table centre.
            Vector3 directionToCenter = Vector3.zero - currentRoll.transform.position;
            directionToCenter = directionToCenter.normalized;
            currentRoll.GetComponent<Rigidbody>().AddForce(directionToCenter * overrideForce);

            currentRoll.GetComponent<Rigidbody>().AddForce(Vector3.up * overrideForce);

            // Each axis gets a random force within plus or minus the override force; the default
            // of 10 gives a range of -10 to 10.
            currentRoll.GetComponent<Rigidbody>().AddForce(new Vector3(
                                                                            Random.Range(-overrideForce, overrideForce),
                                                                            Random.Range(-overrideForce, overrideForce),
                                                                            Random.Range(-overrideForce, overrideForce)));

            currentRoll.GetComponent<Rigidbody>().AddTorque(new Vector3(
                                                                            Random.Range(-overrideForce, overrideForce),
                                                                            Random.Range(-overrideForce, overrideForce),
                                                                            Random.Range(-overrideForce, overrideForce)));
        }

        private void RollDice()
        {
            pluginHelper.TrackPageView("Roll");

            // Every control is hidden while a die is in motion, and an open settings menu is
            // closed too.
            OuterButtonManagerOverride.transform.localScale = Vector3.zero;
            OuterButtonRoll.transform.localScale = Vector3.zero;
            OuterButtonSettings.transform.localScale = Vector3.zero;
            OuterSettingsMenu.transform.localScale = Vector3.zero;
            
            // The previous die is destroyed before a new one is spawned, so only one die is in the
            // scene.
            if (currentRoll != null)
            {
                Destroy(currentRoll);
                currentRoll = null;
            }
            
            // The die spawns at the roller's position, and the forces below follow the roller's
            // local forward and up axes.
            currentRoll = (GameObject)Instantiate(PrefabDice, transform.position, Quaternion.identity);
            
            Vector3 forwardForce = transform.forward * MaxForwardForce;
            currentRoll.GetComponent<Rigidbody>().AddForce(forwardForce);

            Vector3 upForce = transform.up * MaxUpwardForce;
            currentRoll.GetComponent<Rigidbody>().AddForce(upForce);

            // The torque range is ten times MaxRotationForce; the default of 50 gives each axis a
            // random value in -500 to 500.
            float rotationForce = MaxRotationForce * 10;
            currentRoll.GetComponent<Rigidbody>().AddTorque(new Vector3(
                                                                            Random.Range(-rotationForce, rotationForce),
                                                                            Random.Range(-rotationForce, rotationForce),
                                                                            Random.Range(-rotationForce, rotationForce)));
  
        }
    }
}
