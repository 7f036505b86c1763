// Stand-in for Unity's Android bridge and for the game's Android activity: not Unity, not Android.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        private readonly Type type;

        /// <summary>
        /// Finds the class of that full name among the stand-ins, and throws for an unknown one.
        /// </summary>
        public AndroidJavaClass(string className)
        {
            type = Type.GetType(className);
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
        }
    }

    public class AndroidJavaObject
    {
        private readonly object target;

        internal AndroidJavaObject(object target)
        {
            this.target = target;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        private object Invoke(string methodName, object[] args)
        {
            // Unity matches a Java method by its name and by a signature built from the arguments;
            // here only the name is used, through .NET reflection on the target object.
            MethodInfo method = target.GetType().GetMethod(methodName);
            if (method == null)
            {
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            }
            return method.Invoke(target, args);
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }

    /// <summary>
    /// Stand-in for the game's activity and the ad, analytics, billing, sign-in and push services
    /// behind it, which are not rebuilt: each method prints its name and arguments. Billing answers
    /// unpaid: a purchase grants nothing; only a test's own call to SetSkuOwned owns a SKU.
    /// </summary>
    public class UnityPlayerActivity
    {
        private readonly HashSet<string> ownedSkus = new HashSet<string>();
        private bool signedIn;

        public void SetSkuOwned(string sku)
        {
            ownedSkus.Add(sku);
        }

        private static void Log(string method, params object[] args)
        {
            MonoBehaviour.print(method + "(" + string.Join(", ", args) + ")");
        }

        public void ShowAd(string adUnitId)
        {
            Log("ShowAd", adUnitId);
        }

        public void HideAd()
        {
            Log("HideAd");
        }

        public void ShowInterstitialAd(string adUnitId)
        {
            Log("ShowInterstitialAd", adUnitId);
        }

        public void TrackPageView(string page)
        {
            Log("TrackPageView", page);
        }

        public void BillingPurchaseSku(string sku)
        {
            Log("BillingPurchaseSku", sku);
        }

        public void BillingConsumeSku(string sku)
        {
            Log("BillingConsumeSku", sku);
            ownedSkus.Remove(sku);
        }

        public bool GetBillingSupported()
        {
            Log("GetBillingSupported");
            return true;
        }

        public bool BillingSkuOwned(string sku)
        {
            Log("BillingSkuOwned", sku);
            return ownedSkus.Contains(sku);
        }

        public string GetIntentData()
        {
            Log("GetIntentData");
            return null;
        }

        public void ClearIntentData()
        {
            Log("ClearIntentData");
        }

        public string GetRegId()
        {
            Log("GetRegId");
            return null;
        }

        public void GameClientConnect()
        {
            Log("GameClientConnect");
        }

        public void GameClientSignIn()
        {
            Log("GameClientSignIn");
            signedIn = true;
        }

        public void GameClientSignOut()
        {
            Log("GameClientSignOut");
            signedIn = false;
        }

        public bool GameClientIsSignedIn()
        {
            Log("GameClientIsSignedIn");
            return signedIn;
        }

        public void GameClientShowAchievements()
        {
            Log("GameClientShowAchievements");
        }

        public void GameClientShowLeaderboard(string leaderboardId)
        {
            Log("GameClientShowLeaderboard", leaderboardId);
        }

        public void GameClientSubmitScoreToLeaderboard(string leaderboardId, long score)
        {
            Log("GameClientSubmitScoreToLeaderboard", leaderboardId, score);
        }

        public void GameClientUnlockAchievement(string achievementId)
        {
            Log("GameClientUnlockAchievement", achievementId);
        }
    }
}
