using EasyMobile;
using Core;

/// <summary>
/// Unlocks the games service's achievements as the profile changes.
/// </summary>
public static class Achievement
{
    public static void Unlock_FoxUpgradeAchievements(int unlockedFox)
    {
        if (unlockedFox >= PlayerProfile.MaxUnlockedFox)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_maxed_out_fox);
        }
    }

    public static void Unlock_SizeUpgradeAchievements(int unlockedSize)
    {
        if (unlockedSize >= PlayerProfile.MaxUnlockedSize)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_maxed_out_board_size);
        }
    }

    public static void Unlock_SpikesUpgradeAchievements(int unlockedSpikes)
    {
        if (unlockedSpikes >= PlayerProfile.MaxUnlockedSpikes)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_maxed_out_spikes);
        }
    }

    public static void Unlock_OnlineSlotsUpgradeAchievements(int unlockedOnlineSlots)
    {
        if (unlockedOnlineSlots >= PlayerProfile.MaxUnlockedOnlineSlots)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_maxed_out_defending_slots);
        }
    }

    /// <summary>
    /// Successful defends unlock at 1, 10, 20, 50, 100 and 200.
    /// </summary>
    public static void Unlock_Defend_Achievements(int defends)
    {
        if (defends >= 1)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_successful_defend);
        }
        if (defends >= 10)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_10_successful_defends);
        }
        if (defends >= 20)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_20_successful_defends);
        }
        if (defends >= 50)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_50_successful_defends);
        }
        if (defends >= 100)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_100_successful_defends);
        }
        if (defends >= 200)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_200_successful_defends);
        }
    }

    /// <summary>
    /// Any change of hops counts as hops rescued; none left unlocks hitting bottom.
    /// </summary>
    public static void Unlock_Hop_Achievements(int hops)
    {
        GameServices.UnlockAchievement(EM_GPGSIds.achievement_hop_hop_rescued);
        if (GameManager.Profile.Hops == 0)
        {
            GameServices.UnlockAchievement(EM_GPGSIds.achievement_hop_bottom);
        }
    }
}
