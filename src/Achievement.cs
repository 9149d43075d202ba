using EasyMobile;
using Core;

/// <summary>
/// Unlocks the games service's achievements as the profile changes.
/// </summary>
public static class Achievement
{
    static void UnlockAt(int count, int threshold, string achievement)
    {
        if (count >= threshold)
        {
            GameServices.UnlockAchievement(achievement);
        }
    }

    public static void Unlock_FoxUpgradeAchievements(int unlockedFox)
    {
        UnlockAt(unlockedFox, PlayerProfile.MaxUnlockedFox, EM_GPGSIds.achievement_maxed_out_fox);
    }

    public static void Unlock_SizeUpgradeAchievements(int unlockedSize)
    {
        UnlockAt(unlockedSize, PlayerProfile.MaxUnlockedSize, EM_GPGSIds.achievement_maxed_out_board_size);
    }

    public static void Unlock_SpikesUpgradeAchievements(int unlockedSpikes)
    {
        UnlockAt(unlockedSpikes, PlayerProfile.MaxUnlockedSpikes, EM_GPGSIds.achievement_maxed_out_spikes);
    }

    public static void Unlock_OnlineSlotsUpgradeAchievements(int unlockedOnlineSlots)
    {
        UnlockAt(unlockedOnlineSlots, PlayerProfile.MaxUnlockedOnlineSlots, EM_GPGSIds.achievement_maxed_out_defending_slots);
    }

    /// <summary>
    /// Successful defends unlock at 1, 10, 20, 50, 100 and 200.
    /// </summary>
    public static void Unlock_Defend_Achievements(int defends)
    {
        UnlockAt(defends, 1, EM_GPGSIds.achievement_successful_defend);
        UnlockAt(defends, 10, EM_GPGSIds.achievement_10_successful_defends);
        UnlockAt(defends, 20, EM_GPGSIds.achievement_20_successful_defends);
        UnlockAt(defends, 50, EM_GPGSIds.achievement_50_successful_defends);
        UnlockAt(defends, 100, EM_GPGSIds.achievement_100_successful_defends);
        UnlockAt(defends, 200, EM_GPGSIds.achievement_200_successful_defends);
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
