/*
 * Holds one player's unlocks, hop currency, attack results, audio switches and tutorial flags, all
 * persisted in PlayerPrefs. Load fills every field from its key, with defaults for missing keys.
 * The setters, upgrades and hop or attack methods write their own key at once, while Save stores
 * only the online slot count and board names. Hop, upgrade and win changes also reach the menu,
 * achievements and leaderboard through singletons such as GameMenu.Instance and
 * AudioManager.Instance, so those must exist before Load or any of these calls.
 */
using UnityEngine;
using EasyMobile;

namespace Core
{
    public class PlayerProfile
	{
		public static int MaxUnlockedFox = 8;
		public static int MaxUnlockedSize = 8;
        /// <summary>
        /// Evaluated after MaxUnlockedSize is set, giving 8 * (8 / 2) = 32, the top of the 3 - 32
        /// range noted on UnlockedSpikes.
        /// </summary>
        public static int MaxUnlockedSpikes = MaxUnlockedSize * (MaxUnlockedSize / 2);

		public static int MaxUnlockedOnlineSlots = 3;

		/// <summary>
		/// Lower bounds, used only as the defaults Load reads when no key is stored.
		/// </summary>
		public static int MinUnlockedFox = 1;
		public static int MinUnlockedSize = 4;
        public static int MinUnlockedSpikes = 3;

		public static int MinUnlockedOnlineSlots = 1;

        public int Hops = 0;
		

        /// <summary>
        /// Three entries, matching MaxUnlockedOnlineSlots and the keys OnlineBoardName1 to
        /// OnlineBoardName3 used by Load and Save.
        /// </summary>
        public string[] OnlineBoardNames = new string[3];

        /// <summary>
        /// The login handlers in ObjectPool overwrite both with the local user's id and user name.
        /// </summary>
        public string AuthorName = "anonymous";
        public string AuthorUsername = "anonymous";
        
        public int AttackWins;
        public int AttackFails;

        public int UnlockedFox; // 1 - 8
		public int UnlockedSize;// 4 - 8
        public int UnlockedSpikes;// 3 - 32

		public int UnlockedOnlineSlots;

        /// <summary>
        /// 1 means on; UpdateMixers treats any other value as off.
        /// </summary>
        public int BGM;
        public int SFX;

        /// <summary>
        /// Read with default 1 by Load; each setter stores its value under a key equal to the
        /// field's name.
        /// </summary>
        public int ShowTutorialMainMenu;
        public int ShowTutorialStartMenu;
        public int ShowTutorialCreate;
        public int ShowTutorialCreatePlay;
        public int ShowTutorialPlay;
        public int ShowTutorialOnline;
        
        public PlayerProfile()
        {
            UnlockedOnlineSlots = 1;
        }

        public void SetShowTutorialMainMenu(int show)
        {
            ShowTutorialMainMenu = show;
            PlayerPrefs.SetInt("ShowTutorialMainMenu", ShowTutorialMainMenu);
        }
        public void SetShowTutorialStartMenu(int show)
        {
            ShowTutorialStartMenu = show;
            PlayerPrefs.SetInt("ShowTutorialStartMenu", ShowTutorialStartMenu);
        }
        public void SetShowTutorialCreate(int show)
        {
            ShowTutorialCreate = show;
            PlayerPrefs.SetInt("ShowTutorialCreate", ShowTutorialCreate);
        }
        public void SetShowTutorialCreatePlay(int show)
        {
            ShowTutorialCreatePlay = show;
            PlayerPrefs.SetInt("ShowTutorialCreatePlay", ShowTutorialCreatePlay);
        }
        public void SetShowTutorialPlay(int show)
        {
            ShowTutorialPlay = show;
            PlayerPrefs.SetInt("ShowTutorialPlay", ShowTutorialPlay);
        }
        public void SetShowTutorialOnline(int show)
        {
            ShowTutorialOnline = show;
            PlayerPrefs.SetInt("ShowTutorialOnline", ShowTutorialOnline);
        }

        /// <summary>
        /// Stores the flag and then reapplies both mixer volumes, so the SFX level is set again as
        /// well.
        /// </summary>
        public void SetBGM(bool on)
        {
            if(on)
            {
                BGM = 1;
                PlayerPrefs.SetInt("BGM", BGM);
            }else{
                BGM = 0;
                PlayerPrefs.SetInt("BGM", BGM);
            }
            UpdateMixers();
        }

        /// <summary>
        /// Maps each flag to an exposed AudioMixer parameter: 1 gives 0 dB and anything else -80
        /// dB, the mixer's lowest level.
        /// </summary>
        public void UpdateMixers()
        {
            if(SFX == 1)
            {
                 AudioManager.Instance.mixer.SetFloat("VolumeSFX", 0);
            }else{
                 AudioManager.Instance.mixer.SetFloat("VolumeSFX", -80);
            }

            if(BGM == 1)
            {
                 AudioManager.Instance.mixer.SetFloat("VolumeBGM", 0);
            }else{
                 AudioManager.Instance.mixer.SetFloat("VolumeBGM", -80);
            }
        }

        public void SetSFX(bool on)
        {
            if(on)
            {
                SFX = 1;
                PlayerPrefs.SetInt("SFX", SFX);
            }else{
                SFX = 0;
                PlayerPrefs.SetInt("SFX", SFX);
            }
            UpdateMixers();
        }


        /// <summary>
        /// Increments and then clamps, so at the cap the value stays put but the achievement call
        /// and the write still happen: UnlockedFox 8 goes to 9 and back to 8. The other Upgrade
        /// methods follow the same pattern.
        /// </summary>
        public void UpgradeFox()
        {
            UnlockedFox ++;
            if(UnlockedFox > MaxUnlockedFox)
            {
                UnlockedFox = MaxUnlockedFox;
            }
            Achievement.Unlock_FoxUpgradeAchievements(UnlockedFox);
            PlayerPrefs.SetInt("UnlockedFox", UnlockedFox);
        }


        public void UpgradeOnlineSlots()
        {
            UnlockedOnlineSlots ++;
            if(UnlockedOnlineSlots > MaxUnlockedOnlineSlots)
            {
                UnlockedOnlineSlots = MaxUnlockedOnlineSlots;
            }
            Achievement.Unlock_OnlineSlotsUpgradeAchievements(UnlockedOnlineSlots);
            PlayerPrefs.SetInt("UnlockedOnlineSlots", UnlockedOnlineSlots);
        }


		public void UpgradeSize()
        {
            UnlockedSize ++;
            if(UnlockedSize > MaxUnlockedSize)
            {
                UnlockedSize = MaxUnlockedSize;
            }
            Achievement.Unlock_SizeUpgradeAchievements(UnlockedSize);
            PlayerPrefs.SetInt("UnlockedSize", UnlockedSize);
        }
        
        public void UpgradeSpikes()
        {
            UnlockedSpikes ++;
            if(UnlockedSpikes > MaxUnlockedSpikes)
            {
                UnlockedSpikes = MaxUnlockedSpikes;
            }
            Achievement.Unlock_SpikesUpgradeAchievements(UnlockedSpikes);
            PlayerPrefs.SetInt("UnlockedSpikes", UnlockedSpikes);
        }

        public void UIHopsUpdate()
        {
            GameMenu.Instance.HopsCount.text = Hops.ToString();
        }

        public void AddHopsOne()
        {
            AddHops(1);
        }

        /// <summary>
        /// Saves the new total before the menu calls, so the stored count is updated even if those
        /// throw. The notify colour is set with zero alpha before NotifyHops, whose flag is false
        /// here and true in RemoveHops.
        /// </summary>
        public void AddHops(int hops)
        {
            Hops += hops;
            PlayerPrefs.SetInt("Hops", Hops);
            UIHopsUpdate();
            GameMenu.Instance.PurchaseNotify.color = new Color(0.5416938f, 1f, 0f, 0);
            GameMenu.Instance.NotifyHops(hops, false);
            Achievement.Unlock_Hop_Achievements(hops);
        }

        public void RemoveHopsOne()
        {
            RemoveHops(1);
        }

        /// <summary>
        /// Clamps at zero, so removing 5 from 2 leaves 0, while NotifyHops and the achievement call
        /// still receive the requested 5.
        /// </summary>
        public void RemoveHops(int hops)
        {
            Hops -= hops;
            if(Hops < 0)
            {
                Hops = 0;
            }
            PlayerPrefs.SetInt("Hops", Hops);
            UIHopsUpdate();
            GameMenu.Instance.PurchaseNotify.color = new Color(1f, 0f, 0.6f, 0);
            GameMenu.Instance.NotifyHops(hops, true);
            Achievement.Unlock_Hop_Achievements(hops);
        }

        /// <summary>
        /// A fresh install gets 15 hops, sound and music on, every tutorial shown, the Min unlock
        /// levels and null board names. The final UIHopsUpdate needs GameMenu.Instance.
        /// </summary>
        public void Load()
        {
			UnlockedOnlineSlots = PlayerPrefs.GetInt("UnlockedOnlineSlots", MinUnlockedOnlineSlots);
            UnlockedFox = PlayerPrefs.GetInt("UnlockedFox", MinUnlockedFox);
			UnlockedSize = PlayerPrefs.GetInt("UnlockedSize", MinUnlockedSize);
            UnlockedSpikes = PlayerPrefs.GetInt("UnlockedSpikes", MinUnlockedSpikes);
            
            OnlineBoardNames[0] = PlayerPrefs.GetString("OnlineBoardName1", null);
            OnlineBoardNames[1] = PlayerPrefs.GetString("OnlineBoardName2", null);
            OnlineBoardNames[2] = PlayerPrefs.GetString("OnlineBoardName3", null);

            Hops = PlayerPrefs.GetInt("Hops", 15);
            AttackWins = PlayerPrefs.GetInt("AttackWins", 0);
            AttackFails = PlayerPrefs.GetInt("AttackFails", 0);

            SFX = PlayerPrefs.GetInt("SFX", 1);
            BGM = PlayerPrefs.GetInt("BGM", 1);

            ShowTutorialMainMenu = PlayerPrefs.GetInt("ShowTutorialMainMenu", 1);
            ShowTutorialCreate = PlayerPrefs.GetInt("ShowTutorialCreate", 1);
            ShowTutorialCreatePlay = PlayerPrefs.GetInt("ShowTutorialCreatePlay", 1);
            ShowTutorialPlay = PlayerPrefs.GetInt("ShowTutorialPlay", 1);            
            ShowTutorialOnline = PlayerPrefs.GetInt("ShowTutorialOnline", 1);
            ShowTutorialStartMenu = PlayerPrefs.GetInt("ShowTutorialStartMenu", 1);

            UIHopsUpdate();
        }

        /// <summary>
        /// Counts the win, reports the new total to the leaderboard, passes
        /// GameManager.Profile.AttackWins to the achievement check, adds one hop through AddHops,
        /// and then saves the win count.
        /// </summary>
        public void AttackWin()
        {
            AttackWins++;
            GameServices.ReportScore(AttackWins, "leaderboard_games_won", null);
            Achievement.Unlock_Defend_Achievements(GameManager.Profile.AttackWins);
            AddHopsOne();
            PlayerPrefs.SetInt("AttackWins", AttackWins);
        }

        public void AttackFail()
        {
            AttackFails++;
            PlayerPrefs.SetInt("AttackFails", AttackFails);
        }
        
        /// <summary>
        /// Rewards the rise since the last call for the same board. With 3 stored and 9 now, the
        /// rise is 6, so 3 hops are added; a rise of exactly 5 gives nothing. The new count is
        /// stored either way, so the next call measures from 9.
        /// </summary>
        public void DefendReward(string boardName, int defends)
        {
            var prevDefends = PlayerPrefs.GetInt("Defends_" + boardName, 0);
            if(defends - prevDefends > 5)
            {
                AddHops(3);
            }
            PlayerPrefs.SetInt("Defends_" + boardName, defends);
        }

        /// <summary>
        /// Null board names are skipped, so a null entry leaves any previously stored name in
        /// place.
        /// </summary>
        public void Save()
        {
            PlayerPrefs.SetInt("UnlockedOnlineSlots", UnlockedOnlineSlots);
            if(OnlineBoardNames[0] != null)
            {
                PlayerPrefs.SetString("OnlineBoardName1", OnlineBoardNames[0]);
            }
            if(OnlineBoardNames[1] != null)
            {
                PlayerPrefs.SetString("OnlineBoardName2", OnlineBoardNames[1]);
            }
            if(OnlineBoardNames[2] != null)
            {
                PlayerPrefs.SetString("OnlineBoardName3", OnlineBoardNames[2]);
            }
        }
    }
}
