/*
 * Unlocks Steam achievements from gameplay events and keeps the counters they depend on in
 * PlayerPrefs. Some methods first increment a counter, some only read a counter or a helper check,
 * and others unlock on the call alone. Each unlock happens only if SteamManager reports an
 * initialized client and the condition holds. The achievement is then queried and is set and
 * stored only while still locked. Three helper checks read completion flags and quest states from
 * the save of the scene's Player, and ResetAchievements zeroes the local counters.
 */
using UnityEngine;
using Steamworks;

public class AchievementManager : MonoBehaviour
{
    public void ACH_LawnMower()
    {
        // The count is saved even when Steam is not initialized. Because the check is >= rather
        // than ==, a threshold passed offline still unlocks on the next call made with Steam
        // running.
        int LawnMowerAch= PlayerPrefs.GetInt("GräserZerhackt", 0);
        LawnMowerAch++;
        PlayerPrefs.SetInt("GräserZerhackt", LawnMowerAch);
        if (SteamManager.Initialized && PlayerPrefs.GetInt("GräserZerhackt")>=1000)
        {
            bool AchUnlocked;
            // Querying first means a call made after the unlock neither sets nor stores stats
            // again.
            SteamUserStats.GetAchievement("ACH_Lawn_Mower", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Lawn_Mower");
                // StoreStats uploads the newly set achievement; SetAchievement alone only changes
                // the local stats.
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_BiggestMistake()
    {
        if (SteamManager.Initialized)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Biggest_Mistake", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Biggest_Mistake");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Thief()
    {
        if (SteamManager.Initialized)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Thief", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Thief");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Millionaire()
    {
        // This counter is only read here, never incremented by this class. ResetAchievements
        // zeroes it.
        if (SteamManager.Initialized && PlayerPrefs.GetInt("CoinsCollectedOverall")>=1000000)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Millionaire", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Millionaire");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_TrophyHunter()
    {
        if (SteamManager.Initialized && AlleMinispieleGold())
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Trophy_Hunter", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Trophy_Hunter");
                SteamUserStats.StoreStats();
            }
        }
    }

    public bool AlleMinispieleGold()
    {
        // Returns false at the first of the seven minigame gold flags that is unset. Each check
        // calls FindObjectOfType again, so a Player must be in the scene.
        if(FindObjectOfType<Player>().save.dart_Gold == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.volleyball_Gold == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.Ringflug_Gold == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.Zapferei_Gold == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.Beerenfang_Gold == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.Kanone_Gold == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.Wettrennen_Gold == false)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void ACH_Demonic()
    {
        // LebenVerloren reads 0 when the key was never written, so this unlocks only while no life
        // has been lost since the key was last zeroed or created.
        if (SteamManager.Initialized && PlayerPrefs.GetInt("LebenVerloren",0)==0)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Demonic", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Demonic");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_ShoppingQueen()
    {
        int ShoppingQueen = PlayerPrefs.GetInt("TränkeGekauft", 0);
        ShoppingQueen++;
        PlayerPrefs.SetInt("TränkeGekauft", ShoppingQueen);
        // Unlocks on the 50th recorded purchase, or on any later call if that count was reached
        // while Steam was unavailable.
        if (SteamManager.Initialized && PlayerPrefs.GetInt("TränkeGekauft",0)>=50)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_ShoppingQueen", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_ShoppingQueen");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_LuckyOne()
    {
        if (SteamManager.Initialized)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_LuckyOne", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_LuckyOne");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Fishing_Pro()
    {
        if (SteamManager.Initialized && AlleFischeGefangen())
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Fishing_Pro", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Fishing_Pro");
                SteamUserStats.StoreStats();
            }
        }
        
    }

    public bool AlleFischeGefangen()
    {
        // Returns false at the first of the six fish flags that is unset. Like the minigame check,
        // it needs a Player in the scene.
        if (FindObjectOfType<Player>().save.BlaubarschGefunden == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.SmaragdBarschGefunden == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.KettenFischGefunden == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.LianenfischGefunden == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.FeuerfischGefunden == false)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.GoldfischGefunden == false)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void ACH_Pet_The_Dog()
    {
        if (SteamManager.Initialized)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Pet_The_Dog", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Pet_The_Dog");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Power_Of_Friendship()
    {
        if (SteamManager.Initialized && AlleAufgabenErledigt())
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Power_Of_Friendship", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Power_Of_Friendship");
                SteamUserStats.StoreStats();
            }
        }
    }

    /// <summary>
    /// Every quest must be done, as its completion banner (which runs this check) finds it: at the
    /// final state the quest list marks as done, or for Gilbert and Ludolf, whose reward follows
    /// the banner in the same talk, one state before it.
    /// </summary>
    public bool AlleAufgabenErledigt()
    {
        // The checks mix exact values (!=) with minimums (<). WakeUpBenediktQuest and
        // AusgesperrtQuestLudolf pass at or beyond their value, while each other quest must sit
        // exactly at its value, so a state past it fails.
        if (FindObjectOfType<Player>().save.FindTemusCellKey != 2)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.WakeUpBenediktQuest < 3)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.BringFoodDeliveryToAngrus != 3)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.AusgesperrtQuestLudolf < 2)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.BeerenHungerQuestRaupe != 2)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.PelipesHungerQuest != 2)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.RotschalbanditTagebuchQuest != 3)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.VulkanEntdeckerKristallQuest != 2)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.VulkanBesiegeDracheQuest != 3)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.FangeAlleFischeQuest != 2)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.PiratenFluchQuest != 2)
        {
            return false;
        }
        if (FindObjectOfType<Player>().save.AlteBekannteQuest != 2)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void ACH_Reaper()
    {
        int ReaperAch = PlayerPrefs.GetInt("SensenKills", 0);
        ReaperAch++;
        PlayerPrefs.SetInt("SensenKills", ReaperAch);
        // Unlocks from the 300th counted kill onward.
        if (SteamManager.Initialized && PlayerPrefs.GetInt("SensenKills") >= 300)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Reaper", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Reaper");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Maneater()
    {
        int ManeaterAch = PlayerPrefs.GetInt("HaiKills", 0);
        ManeaterAch++;
        PlayerPrefs.SetInt("HaiKills", ManeaterAch);
        // Unlocks from the 300th counted kill onward, using the same count-then-check pattern as
        // ACH_Reaper.
        if (SteamManager.Initialized && PlayerPrefs.GetInt("HaiKills") >= 300)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Maneater", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Maneater");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Kangaroo()
    {
        int KangarooAch = PlayerPrefs.GetInt("Jumps", 0);
        KangarooAch++;
        // Every jump is saved; the unlock check starts at 1000.
        PlayerPrefs.SetInt("Jumps", KangarooAch);

        if (SteamManager.Initialized && PlayerPrefs.GetInt("Jumps") >= 1000)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Kangaroo", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Kangaroo");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Reckless()
    {
        // Gestorben is read without a default, and PlayerPrefs returns 0 for a missing key, so a
        // never-written key also counts as zero deaths.
        if (SteamManager.Initialized && PlayerPrefs.GetInt("Gestorben")==0)
        {
            bool AchUnlocked;
            SteamUserStats.GetAchievement("ACH_Reckless", out AchUnlocked);
            if (AchUnlocked == false)
            {
                SteamUserStats.SetAchievement("ACH_Reckless");
                SteamUserStats.StoreStats();
            }
        }
    }

    public void ACH_Collector()
    {
        // Only counts; no achievement is checked or set here.
        int CollectorAch = PlayerPrefs.GetInt("MakiCoins", 0);
        CollectorAch++;
        PlayerPrefs.SetInt("MakiCoins", CollectorAch);
    }

    public void ResetAchievements()
    {
        // Only local PlayerPrefs counters are zeroed; achievements already unlocked on Steam stay
        // unlocked. A counter that climbs back to its threshold is queried again, but the set is
        // skipped while the achievement is still unlocked.
        PlayerPrefs.SetInt("CoinsCollectedOverall", 0);
        PlayerPrefs.SetInt("Jumps", 0);
        PlayerPrefs.SetInt("HaiKills", 0);
        PlayerPrefs.SetInt("SensenKills", 0);
        PlayerPrefs.SetInt("MakiCoins", 0);
        PlayerPrefs.SetInt("TränkeGekauft", 0);
        PlayerPrefs.SetInt("GräserZerhackt", 0);
        PlayerPrefs.SetInt("Gestorben", 0);
        PlayerPrefs.SetInt("LebenVerloren", 0);
    }


    
}
