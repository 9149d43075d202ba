/*
 * Drives the shop. It labels three hop packs with their localized titles and prices, starts
 * purchases, and adds hops when a purchase or a rewarded ad completes. The handlers are subscribed
 * to InAppPurchasing and Advertising events in OnEnable and removed in OnDisable, so they run only
 * while this component is enabled. A private flag throttles rewarded-ad requests and is reset by a
 * delayed Invoke.
 */
using UnityEngine;
using EasyMobile;
using TMPro;
using UnityEngine.UI;

#pragma warning disable 618
public class InAppPurchases : MonoBehaviour
{
    [Header("Bindings")]
    public TextMeshProUGUI PurchaseHop20;
    public TextMeshProUGUI PurchaseHop50;
    public TextMeshProUGUI PurchaseHop100;


    /// <summary>
    /// True when a rewarded ad may be requested. PurchaseWatchAd clears it, and CooldownAd sets it
    /// back 30 seconds later.
    /// </summary>
    private bool _playAd = true;


    void OnEnable()
    {
        InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;

        
        Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
        Advertising.RewardedAdSkipped += RewardedAdSkippedHandler;

        // The title is upper-cased before "(HOP HOP FOX)" is removed, so the removal matches
        // whatever case the store uses. The button then reads GET, the bare title, and the
        // localized price on the next line.
        PurchaseHop20.text = "GET " + InAppPurchasing.GetProductLocalizedData("20 Hops").localizedTitle.ToUpper().Replace("(HOP HOP FOX)", string.Empty) + "\n" + InAppPurchasing.GetProductLocalizedData("20 Hops").localizedPriceString;
        PurchaseHop50.text = "GET " + InAppPurchasing.GetProductLocalizedData("50 Hops").localizedTitle.ToUpper().Replace("(HOP HOP FOX)", string.Empty) + " \n" + InAppPurchasing.GetProductLocalizedData("50 Hops").localizedPriceString;
        // PurchaseHop100 shows the "200 Hops" product, the same one Purchase100Hops buys and
        // PurchaseCompletedHandler grants 200 hops for.
        PurchaseHop100.text = "GET " + InAppPurchasing.GetProductLocalizedData("200 Hops").localizedTitle.ToUpper().Replace("(HOP HOP FOX)", string.Empty) + " \n" + InAppPurchasing.GetProductLocalizedData("200 Hops").localizedPriceString;
    }

    void OnDisable()
    {
        InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;

        Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
        Advertising.RewardedAdSkipped -= RewardedAdSkippedHandler;
    }

    void RewardedAdCompletedHandler(RewardedAdNetwork network, AdLocation location)
    {
        // Grant the player the reward.
        GameManager.Profile.AddHops(3);
        AudioManager.Instance.PlaySFX(SFX.SuccessfulPurchase);
    }

    void RewardedAdSkippedHandler(RewardedAdNetwork network, AdLocation location)
    {
        // No reward given to the user.
        AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
        Debug.Log("Rewarded ad was skipped. The user should NOT be rewarded.");
    }

    /// <summary>
    /// Called by name through Invoke, so renaming this method breaks the cooldown reset without a
    /// compile error.
    /// </summary>
    public void CooldownAd()
    {
        _playAd = true;
    }

    /// <summary>
    /// Cooldown of 30 seconds so the player can't spam the Advertising provider API
    /// </summary>
    public void PurchaseWatchAd()
    {
        // A running cooldown and an ad that isn't ready both play the failure sound, and no ad is
        // shown.
        if (_playAd)
        {
            var isReady = Advertising.IsRewardedAdReady();

            if (isReady)
            {
                AudioManager.Instance.PlaySFX(SFX.Select);

                // The cooldown starts before the ad is shown, so it applies whether or not the
                // player finishes the ad. Invoke uses scaled time, so the 30 seconds don't pass
                // while Time.timeScale is 0.
                Invoke("CooldownAd", 30);
                _playAd = false;
                Advertising.ShowRewardedAd();
            }
            else
            {
                AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
            }
        }
        else
        {
            AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
        }
    }

    #region IAP handling
    /// <summary>
    /// The product names passed here must match the cases in PurchaseCompletedHandler, or a
    /// completed purchase adds no hops.
    /// </summary>
    public void Purchase20Hops()
    {
        AudioManager.Instance.PlaySFX(SFX.Select);
        InAppPurchasing.Purchase("20 Hops");
    }

    public void Purchase50Hops()
    {
        AudioManager.Instance.PlaySFX(SFX.Select);
        InAppPurchasing.Purchase("50 Hops");
    }

    public void Purchase100Hops()
    {
        AudioManager.Instance.PlaySFX(SFX.Select);
        InAppPurchasing.Purchase("200 Hops");
    }

    // Called when a purchase completes.
    void PurchaseCompletedHandler(IAPProduct product)
    {
        AudioManager.Instance.PlaySFX(SFX.SuccessfulPurchase);
        // Matching is by product name. An unrecognised name falls to default, and the success
        // sound has already played by then.
        switch (product.Name)
        {
            case "20 Hops":
                GameManager.Profile.AddHops(20);
                Debug.Log("20_Product was purchased. The user should be granted it now.");
                break;
            case "50 Hops":
                GameManager.Profile.AddHops(50);
                Debug.Log("50_Product was purchased. The user should be granted it now.");
                break;
            case "200 Hops":
                GameManager.Profile.AddHops(200);
                Debug.Log("100_Product was purchased. The user should be granted it now.");
                break;
            default:
                break;
        }
    }

    // Called when a purchase fails
    void PurchaseFailedHandler(IAPProduct product)
    {
        // A failed purchase changes no hops; it only plays the failure sound and logs the product
        // name.
        AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
        Debug.Log("The purchase of product " + product.Name + " has failed.");
    }

    #endregion
}
