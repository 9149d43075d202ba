// Stand-in for the EasyMobile SDK: a test-ad service whose shown rewarded ad completes, a billing
// stand-in that answers every purchase unpaid, and a sign-in stand-in that keeps the scores and
// achievements it is given. Its enums are the game's own, in src/EasyMobile/Enums.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;

        public static bool IsInitialized() => initialized;

        public static void Init()
        {
            initialized = true;
        }
    }

    public enum RewardedAdNetwork
    {
        None = 0,
        UnityAds = 9,
    }

    public class AdLocation
    {
        public static readonly AdLocation Default = new AdLocation();
    }

    public static class Advertising
    {
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdSkipped;

        public static void GrantDataPrivacyConsent()
        {
        }

        public static void GrantDataPrivacyConsent(AdNetwork network)
        {
        }

        public static void LoadInterstitialAd()
        {
        }

        public static bool IsRewardedAdReady() => RuntimeManager.IsInitialized();

        /// <summary>
        /// The test ad is watched to its end.
        /// </summary>
        public static void ShowRewardedAd()
        {
            RewardedAdCompleted?.Invoke(RewardedAdNetwork.UnityAds, AdLocation.Default);
        }
    }

    public class IAPProduct
    {
        public string Name;
    }

    public class ProductMetadata
    {
        public string localizedTitle;
        public string localizedPriceString;
    }

    public static class InAppPurchasing
    {
        static readonly Dictionary<string, ProductMetadata> listing = new Dictionary<string, ProductMetadata>
        {
            { "20 Hops", new ProductMetadata { localizedTitle = "20 Hops", localizedPriceString = "$0.99" } },
            { "50 Hops", new ProductMetadata { localizedTitle = "50 Hops", localizedPriceString = "$1.99" } },
            { "200 Hops", new ProductMetadata { localizedTitle = "200 Hops", localizedPriceString = "$4.99" } },
        };

        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;

        public static bool IsInitialized() => RuntimeManager.IsInitialized();

        public static ProductMetadata GetProductLocalizedData(string productName)
        {
            return listing.TryGetValue(productName, out var data) ? data : null;
        }

        /// <summary>
        /// No payment can be taken here, so every purchase fails.
        /// </summary>
        public static void Purchase(string productName)
        {
            PurchaseFailed?.Invoke(new IAPProduct { Name = productName });
        }

        /// <summary>
        /// Stand-in only, for a test's own call: the store reports the product as paid.
        /// </summary>
        public static void CompletePurchaseForTest(string productName)
        {
            PurchaseCompleted?.Invoke(new IAPProduct { Name = productName });
        }
    }

    public class UserProfile
    {
        public string id;
        public string userName;
    }

    public static class GameServices
    {
        /// <summary>
        /// Stand-in only: the user that signs in; none means the login fails.
        /// </summary>
        public static UserProfile LocalUser;
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly HashSet<string> Achievements = new HashSet<string>();

        public static event Action UserLoginSucceeded;
        public static event Action UserLoginFailed;

        /// <summary>
        /// The login result arrives in a later frame.
        /// </summary>
        public static void Init()
        {
            Engine.Later(() => (LocalUser != null ? UserLoginSucceeded : UserLoginFailed)?.Invoke());
        }

        public static void ReportScore(long score, string leaderboardName, Action<bool> callback)
        {
            Scores[leaderboardName] = score;
            callback?.Invoke(true);
        }

        public static void UnlockAchievement(string achievementName)
        {
            Achievements.Add(achievementName);
        }
    }
}
