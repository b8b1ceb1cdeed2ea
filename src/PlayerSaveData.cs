using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#if STEAMWORKS_NET
using Steamworks;
#endif
[System.Serializable]
public class PlayerSaveData
{
    public bool onPelipe;
    public int coinsCollectedOverall;
    public int coinsSaved;
    public int SharkTeeths;
    public float playTimeInSeconds;
    public float DartHighScore;
    public float GetränkeMixerScore;
    public float BillardScore;
    public float RingFlugScore;
    public float BeerenJagdScore;
    public float WettrennenScore;
    public float KanonenSpielScore;
    public float VolleyballScore;

    public bool gotScythe;
    public bool hasScytheThrow;

    public int currentSavedDungeon;
    public int FindTemusCellKey;
    public int WakeUpBenediktQuest;
    public int BringFoodDeliveryToAngrus;
    public int AusgesperrtQuestLudolf;
    public int BeerenHungerQuestRaupe;
    public int PelipesHungerQuest;
    public int RotschalbanditTagebuchQuest;
    public int VulkanEntdeckerKristallQuest;
    public int VulkanRuhestörungQuest;
    public int VulkanBesiegeDracheQuest;
    public int FangeAlleFischeQuest;
    public int PiratenFluchQuest;
    public int AlteBekannteQuest;

    public bool firstTime = true;
    public bool firstTimeItemPickedUp = true;

    public bool HerzDurchRingFlugBekommen;
    public bool HerzDurchLudolfFischBuchBekommen;

    public bool MakiCoin1;
    public bool MakiCoin2;
    public bool MakiCoin3;
    public bool MakiCoin4;
    public int Dungeon1Keys;
    public bool TemuZellenKeyFound;

    public int lifeSaved = 8;
    public int maxLife = 8;

    public KeyCode JumpKey = KeyCode.Space;
    public KeyCode DashKey = KeyCode.LeftShift;
    public KeyCode InteractKey = KeyCode.E;
    public KeyCode InventoryKey = KeyCode.I;
    public KeyCode pauseKey = KeyCode.Escape;
    public List<string> Items = new List<string>();
    public float[] SavedPos = new float[] { -98.424f, -9.586f, 0f };
    public float[] SavedPos_Wasserwelt = new float[] { 42.19f, 0.3f, 12.22f };
    public float[] SavedPos_VomPiratenschiff = new float[] { -350.8f, 2.15f, 69.6f };
    public float[] SavedPos_NPCInsel = new float[] { -43.88f, -5.97f, 0f };
    public float[] SavedPos_Plantania = new float[] { -61f, -4.2f, 0f };
    public float[] SavedPos_Vulcanio = new float[] { -4.28f, -4.89f, 0f };
    public float[] SavedPos_Piratenschiff = new float[] { -6.44f, -2.37f, 0f };
    public float[] SavedPos_OctosTempel = new float[] { 188.05f, 144.51f, 0f };

    public int currentSavedRoom;
    public List<int> RäumeAufgedeckt_Nekrosi = new List<int>(1);

    public int currentSavedRoom_NPCInsel;

    public bool MakiCoin1_Harbonia;
    public bool MakiCoin2_Harbonia;
    public bool MakiCoin3_Harbonia;
    public bool MakiCoin4_Harbonia;

    public int currentSavedRoom_Plantania;
    public bool MakiCoin1_Plantania;
    public bool MakiCoin2_Plantania;
    public bool MakiCoin3_Plantania;
    public bool MakiCoin4_Plantania;
    public List<int> RäumeAufgedeckt_Plantania = new List<int>(1);

    public int currentSavedRoom_Vulcanio;
    public bool MakiCoin1_Vulkan;
    public bool MakiCoin2_Vulkan;
    public bool MakiCoin3_Vulkan;
    public bool MakiCoin4_Vulkan;
    public List<int> RäumeAufgedeckt_Vulcanio = new List<int>(1);

    public int currentSavedRoom_Piratenschiff;
    public int currentSavedRoom_OctosTempel;

    public bool BlaubarschGefunden;
    public bool SmaragdBarschGefunden;
    public bool KettenFischGefunden;
    public bool GoldfischGefunden;
    public bool FeuerfischGefunden;
    public bool LianenfischGefunden;

    public bool nekrosiGeschafft;
    public bool plantaniaGeschafft;
    public bool VulkanGeschafft;


    public bool FinalesTreffenMitTemuAufNPCInsel;

    public bool Octo2DBesiegt;
    public bool OctoFinalBesiegt;

    public bool MakiBesitzteSchiff;
    public bool MakiFährtImSchiff;

    public bool gotDungeon1Map;
    public bool gotDungeon2Map;
    public bool gotDungeon3Map;

    public bool dart_Gold;
    public bool volleyball_Gold;
    public bool Zapferei_Gold;
    public bool Ringflug_Gold;
    public bool Beerenfang_Gold;
    public bool Kanone_Gold;
    public bool Wettrennen_Gold;
}
