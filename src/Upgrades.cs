/*
 * Runs the upgrades screen. Four upgrades (fox, spikes, board size and online slots) each cost a
 * fixed number of hops and raise a level on the player profile, up to a maximum set in
 * PlayerProfile. Each Upgrade method asks CanUpgradeItem, then removes the hops, raises the level,
 * refreshes the sliders, counters and prices through UpdateProgress, and plays a sound. OnEnable
 * sets each slider's range and refreshes the display, so the screen matches the profile each time
 * it is enabled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Core;


public class Upgrades : MonoBehaviour
{
    [Header("Instances")]
    public Slider ProgressFox;
    public Slider ProgressSpikes;
    public Slider ProgressSize;
    public Slider ProgressOnlineSlots;

    public TextMeshProUGUI ProgressTextFox;
    public TextMeshProUGUI ProgressTextSpikes;
    public TextMeshProUGUI ProgressTextSize;
    public TextMeshProUGUI ProgressTextOnlineSlots; 

    public TextMeshProUGUI CostFox;
    public TextMeshProUGUI CostSpikes;
    public TextMeshProUGUI CostSize;
    public TextMeshProUGUI CostOnlineSlots;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Prices are keyed by the Item member each upgrade passes: FoxEast for fox, HoleEast for
    /// spikes, ArrowEast for size and Empty for online slots. Any other item costs 999.
    /// </summary>
    int Cost(Item item)
    {
        switch (item)
        {
            case Item.FoxEast:
                return 30;
            case Item.HoleEast:
                return 4;
            case Item.ArrowEast:
                return 40;
            case Item.Empty:
                return 100;
            default:
                return 999;
        }
    }

    /// <summary>
    /// Returns false with no side effect at or above the maximum. When the player can't afford the
    /// cost, it also opens the in-app purchases UI before returning false: below the maximum with
    /// 10 hops, a cost of 30 opens the shop.
    /// </summary>
    bool CanUpgradeItem(int maxItem, int currentItem, int cost)
    {
        if (currentItem >= maxItem)
        {
            return false;
        }
        if (cost <= GameManager.Profile.Hops)
        {
            return true;
        }
        GameMenu.Instance.UIInAppPurchasesShow();

        return false;
    }

    public void UpgradeFox()
    {
        int cost = Cost(Item.FoxEast);
        bool resultUpgrade = CanUpgradeItem(PlayerProfile.MaxUnlockedFox, GameManager.Profile.UnlockedFox, cost);
        // Any false result, whether the upgrade is maxed out or unaffordable, plays the failure
        // sound and changes nothing.
        if (resultUpgrade)
        {
            // Reached only after CanUpgradeItem saw a level below the maximum and cost <= Hops,
            // for example 45 hops against a fox cost of 30.
            GameManager.Profile.RemoveHops(cost);
            GameManager.Profile.UpgradeFox();
            UpdateProgress();
            AudioManager.Instance.PlaySFX(SFX.SuccessfulPurchase);
        }
        else
        {
            AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
        }
    }

    public void UpgradeSpikes()
    {
        int cost = Cost(Item.HoleEast);
        bool resultUpgrade = CanUpgradeItem(PlayerProfile.MaxUnlockedSpikes, GameManager.Profile.UnlockedSpikes, cost);
        if (resultUpgrade)
        {
            GameManager.Profile.RemoveHops(cost);
            GameManager.Profile.UpgradeSpikes();
            UpdateProgress();
            AudioManager.Instance.PlaySFX(SFX.SuccessfulPurchase);
        }
        else
        {
            AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
        }
    }

    /// <summary>
    /// UpdateProgress uses this to choose between showing the price and showing max.
    /// </summary>
    public bool Upgradeable(int currentLevel, int maxLevel)
    {
        if (currentLevel < maxLevel)
        {
            return true;
        }

        return false;
    }

    public void UpgradeSize()
    {
        int cost = Cost(Item.ArrowEast);
        bool resultUpgrade = CanUpgradeItem(PlayerProfile.MaxUnlockedSize, GameManager.Profile.UnlockedSize, cost);
        if (resultUpgrade)
        {
            GameManager.Profile.RemoveHops(cost);
            GameManager.Profile.UpgradeSize();
            UpdateProgress();
            AudioManager.Instance.PlaySFX(SFX.SuccessfulPurchase);
        }
        else
        {
            AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
        }
    }


    public void UpgradeOnlineSlots()
    {
        int cost = Cost(Item.Empty);
        bool resultUpgrade = CanUpgradeItem(PlayerProfile.MaxUnlockedOnlineSlots, GameManager.Profile.UnlockedOnlineSlots, cost);
        if (resultUpgrade)
        {
            GameManager.Profile.RemoveHops(cost);
            GameManager.Profile.UpgradeOnlineSlots();
            UpdateProgress();
            AudioManager.Instance.PlaySFX(SFX.SuccessfulPurchase);
            // Refresh PuzzleMenuOnline if shown
            if (GameMenu.Instance.PuzzleMenuOnline.activeInHierarchy)
            {
                GameMenu.Instance.ReturnToMenuPuzzleSelectOnline();
                GameMenu.Instance.UIUpgradesShow();
            }
        }
        else
        {
            AudioManager.Instance.PlaySFX(SFX.FailedPurchase);
        }

    }

    void UpdateProgress()
    {
        // Slider values are the raw levels, which fit the ranges set in OnEnable.
        ProgressFox.value = GameManager.Profile.UnlockedFox;
        ProgressSpikes.value = GameManager.Profile.UnlockedSpikes;
        ProgressSize.value = GameManager.Profile.UnlockedSize;
        ProgressOnlineSlots.value = GameManager.Profile.UnlockedOnlineSlots;

        // The counters read level/max, such as 2/5.
        ProgressTextFox.text = GameManager.Profile.UnlockedFox + "/" + PlayerProfile.MaxUnlockedFox;
        ProgressTextSpikes.text = GameManager.Profile.UnlockedSpikes + "/" + PlayerProfile.MaxUnlockedSpikes;
        ProgressTextSize.text = GameManager.Profile.UnlockedSize + "/" + PlayerProfile.MaxUnlockedSize;
        ProgressTextOnlineSlots.text = GameManager.Profile.UnlockedOnlineSlots + "/" + PlayerProfile.MaxUnlockedOnlineSlots;

        // At the maximum the price is replaced by max, so a maxed upgrade shows no cost.
        CostFox.text = Upgradeable(GameManager.Profile.UnlockedFox, PlayerProfile.MaxUnlockedFox) ? Cost(Item.FoxEast).ToString() : "max";
        CostSpikes.text = Upgradeable(GameManager.Profile.UnlockedSpikes, PlayerProfile.MaxUnlockedSpikes) ? Cost(Item.HoleEast).ToString() : "max";
        CostSize.text = Upgradeable(GameManager.Profile.UnlockedSize, PlayerProfile.MaxUnlockedSize) ? Cost(Item.ArrowEast).ToString() : "max";
        CostOnlineSlots.text = Upgradeable(GameManager.Profile.UnlockedOnlineSlots, PlayerProfile.MaxUnlockedOnlineSlots) ? Cost(Item.Empty).ToString() : "max";
    }

    void OnEnable()
    {
        ProgressFox.minValue = 0;
        ProgressFox.maxValue = PlayerProfile.MaxUnlockedFox;

        ProgressSpikes.minValue = 0;
        ProgressSpikes.maxValue = PlayerProfile.MaxUnlockedSpikes;

        // Size starts at 3 while the other sliders start at 0, so a size level of 3 shows an empty
        // bar.
        ProgressSize.minValue = 3;
        ProgressSize.maxValue = PlayerProfile.MaxUnlockedSize;

        ProgressOnlineSlots.minValue = 0;
        ProgressOnlineSlots.maxValue = PlayerProfile.MaxUnlockedOnlineSlots;

        // The ranges are set before UpdateProgress assigns values, because a Slider clamps its
        // value to the current range and a level set under an old range could be cut.
        UpdateProgress();

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
