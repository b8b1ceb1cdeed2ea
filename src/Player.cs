/*
 * Drives the player character. It restores per-scene world and player state from the loaded save,
 * runs the hold-to-open shark selection menu, counts down item boosts, and applies damage,
 * healing, death, coins and key pickups. The base class supplies the save object: StartPreSaveLoad
 * runs before it is filled and StartPostSaveLoad runs after. StartPostSaveLoad branches on the
 * active build index, with index 2 treated as the 3D water world and other indices as 2D rooms.
 * Update polls input every frame, and trigger contacts route into Hurt, Death and GetCoins. The
 * shared canMove flag gates input, damage and the boost timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Rendering;

/// <summary>
/// The save data this component persists covers far more than the player: quest stages, minigame
/// scores, coin flags, dungeon progress, saved positions and key bindings, all of which
/// resetSaveData sets to new-game values.
/// </summary>
public class Player : SaveableMonoBehaviour<PlayerSaveData> {
    [Header("Stats")]
    public int Power = 1;

    /// <summary>
    /// SpeedBoost sets this to 10 and DeactivateSpeedBoost sets it to 7.
    /// </summary>
    public float walkSpeed = 8;

    public float jumpForce = 12;

    /// <summary>
    /// Shared control gate. It is cleared during cutscenes, item popups, the shark menu, minigame
    /// starts and death. Hurt ignores damage while it is false, and the boost countdown in Update
    /// only runs while it is true.
    /// </summary>
    public bool canMove = true;

    [Header("Bools")]
    public bool canSwitchShark = false;

    [HideInInspector]
    public bool canBeDamaged = true;

    [HideInInspector]
    public bool isDead = false;

    [HideInInspector]
    public bool hasShield = false;

    /// <summary>
    /// Debounce for stick navigation in the shark menu. A navigation step clears it, and Update
    /// sets it again only once both axes read exactly zero, so one tilt moves the selection once.
    /// </summary>
    bool stickBackToMiddle = true;

    [Header("UI")]

    public TextMeshProUGUI coinText;

    public Sprite FullHeart;
    public Sprite HalfHeart;

    [HideInInspector]
    public SpriteRenderer sr;

    [HideInInspector]
    public Movement movement;

    [HideInInspector]
    public UIManager ui;

    [HideInInspector]
    public InventoryManager invManager;

    [HideInInspector]
    public RaumArray raumManager;

    /// <summary>
    /// Remaining boost seconds used only for the indicator labels. Each boost itself ends through
    /// the Invoke scheduled when it starts, not when this value reaches zero.
    /// </summary>
    [HideInInspector]
    public float StrenghtDuration;
    [HideInInspector]
    public float ShieldDuration;
    [HideInInspector]
    public float SpeedDuration;
    /// <summary>
    /// GetPoisoned sets this to 30; nothing in this class counts it down.
    /// </summary>
    [HideInInspector]
    public float PoisonDuration;

    
    public GameObject DieVFX;

    public GameObject PoisonVolume;

    public enum Haie { Riffhai, Hammerhai, Makohai }; //Zwischen Haitypen unterscheiden
    public Haie currentHai;

    [Header("Wasser Welt Spezifisch")]
    public GameObject Riffhai3D;
    [Header("Wasser Welt Spezifisch")]
    public GameObject Mako3D;

    [Header("Wasser Welt Spezifisch")]
    public GameObject Hammer3D;

    public GameObject MakiPelipe;
    public GameObject MakiShark;
    public GameObject Piratenschiff;

    public GameObject OctosFestung;
    public Octo3D_FightManager Octo3DManager;

    /// <summary>
    /// ChooseShark sets this on any choice, even one onto a locked shark, and opening the menu
    /// resets it; when the menu closes it decides whether SwitchToShark is called.
    /// </summary>
    public bool sharkSwitched = false;

    /// <summary>
    /// Holds "Riff", "Mako" or "Hammer" after a successful ChooseShark; the empty default matches
    /// no branch in SwitchToShark.
    /// </summary>
    public string selectedShark = "";

    public MakiControllerWaterWorld haiController;

    /// <summary>
    /// StartPostSaveLoad points one of the three cameras below at this texture depending on the
    /// travel mode; CheckForPixelization then either points all three at it or clears all three.
    /// </summary>
    public RenderTexture pixelRenderT;
    public GameObject PixelImg;

    public Camera haiCam;
    public Camera schiffCam;
    public Camera pelipeCam;





    [Header("Stuff to Activate On Harbonia")]
    public GameObject Roberto;
    public GameObject OctoEingang;

    /// <summary>
    /// Runs before the save is loaded.
    /// </summary>
    protected override void StartPreSaveLoad() {
        // Looked up by name before the save loads so CheckForPixelization can toggle it later;
        // GameObject.Find only returns active objects, so the image has to be active in the scene
        // at this point.
        PixelImg = GameObject.Find("PixelIMG");
    }


    /// <summary>
    /// Only acts in the water world. With the "Pixelize3D" preference at its default of 0, the
    /// pixel image is shown and all three 3D cameras render into pixelRenderT. Any other value
    /// hides the image and clears targetTexture, so the cameras render straight to the screen.
    /// </summary>
    public void CheckForPixelization() {
        if (SceneManager.GetActiveScene().buildIndex == 2) { //wasserwelt index ist 2
            if (PlayerPrefs.GetInt("Pixelize3D", 0) == 0) {
                PixelImg.SetActive(true);

                haiCam.targetTexture = pixelRenderT;
                schiffCam.targetTexture = pixelRenderT;
                pelipeCam.targetTexture = pixelRenderT;
            }
            else {
                PixelImg.SetActive(false);

                haiCam.targetTexture = null;
                schiffCam.targetTexture = null;
                pelipeCam.targetTexture = null;
            }

            
        }
    }

    /// <summary>
    /// Applies the loaded save to the scene. It runs after the base class has filled save, so every
    /// branch can read it. It also refills life to maxLife, so every load starts with full hearts.
    /// </summary>
    protected override void StartPostSaveLoad() {
        //RäumeAufgedeckt : Liste mit ints von den RaumCodes die aufgedeckt wurden, wird zu beginn jedes Levels entleert:
        save.RäumeAufgedeckt_Nekrosi.Add(0);
        save.RäumeAufgedeckt_Plantania.Add(0);
        save.RäumeAufgedeckt_Vulcanio.Add(0); //Have to add at least 1 element in these linst for the if funktion in the map markers to work
        // firstTime mirrors whether the slot's metadata is empty, so a fresh slot plays the
        // wake-up sequence in build index 1 further down.
        save.firstTime = FindObjectOfType<SaveManager>().currentMetaData().empty;


        if (SceneManager.GetActiveScene().buildIndex == 2) { //wasserwelt index ist 2
            // The octopus entrance opens once the volcano is done and closes again when both
            // octopus fights are won; the second check comes after the first, so it has the final
            // say.
            if (save.VulkanGeschafft == true) {
                OctoEingang.SetActive(true);
            }
            else {
                OctoEingang.SetActive(false);
            }

            if(save.Octo2DBesiegt == true && save.OctoFinalBesiegt == true) {
                OctoEingang.SetActive(false);
            }
            // Resuming on the bird: the ring-flight minigame is restarted at once, player control
            // stays off, and the shark and ship setup below is skipped.
            if (save.onPelipe) {
                pelipeCam.targetTexture = pixelRenderT;
                haiCam.targetTexture = null;
                schiffCam.targetTexture = null;

                MakiShark.SetActive(false);
                MakiPelipe.SetActive(true);
                canMove = false;
                FindObjectOfType<Ringflug_Manager>().gameObject.SetActive(true);
                FindObjectOfType<Ringflug_Manager>().StartCoroutine(FindObjectOfType<Ringflug_Manager>().StartMinigame());
            }
            else {
                // Otherwise the shark camera takes the pixel texture and the shark model is the
                // active one.
                pelipeCam.targetTexture = null;
                haiCam.targetTexture = pixelRenderT;
                schiffCam.targetTexture = null;
                FindObjectOfType<Ringflug_Manager>().gameObject.SetActive(false);
                MakiPelipe.SetActive(false);
                MakiShark.SetActive(true);

                // With the 2D octopus beaten but the final fight still open, the fortress appears
                // and its pre-fight cutscene starts; in that case the saved shark and ship
                // positions are not restored.
                if (save.Octo2DBesiegt == true && save.OctoFinalBesiegt == false) {
                    OctosFestung.SetActive(true);
                    Octo3DManager.startCutsceneBeforeFinalFight();
                }
                else {
                    OctosFestung.SetActive(false);
                    // Only x and z come from the save; the heights are fixed values, so any saved
                    // y is ignored.
                    MakiShark.transform.position = new Vector3(save.SavedPos_Wasserwelt[0], 0.225f, save.SavedPos_Wasserwelt[2]);
                    if (save.MakiBesitzteSchiff == true) {
                        Piratenschiff.transform.position = new Vector3(save.SavedPos_VomPiratenschiff[0], 1.66f, save.SavedPos_VomPiratenschiff[2]);
                        Piratenschiff.GetComponent<PiratenschiffManager>().FluchVFX.Stop();
                        // Sailing: the ship camera takes the pixel texture, the ship is tagged
                        // Player and gets its controller, and the shark and bird are hidden.
                        if (save.MakiFährtImSchiff == true) {
                            pelipeCam.targetTexture = null;
                            haiCam.targetTexture = null;
                            schiffCam.targetTexture = pixelRenderT;

                            FindObjectOfType<UIManager>().SchiffText.gameObject.SetActive(true);
                            MakiShark.SetActive(false);
                            MakiPelipe.SetActive(false);
                            Piratenschiff.SetActive(true);

                            Piratenschiff.GetComponent<PiratenschiffManager>().KameraObj.SetActive(true);
                            Piratenschiff.gameObject.tag = "Player";
                            Piratenschiff.GetComponent<PiratenschiffManager>().follow.enabled = false;
                            Piratenschiff.GetComponent<PiratenschiffManager>().schiffController.enabled = true;
                        }
                        else {
                            // Ship owned but parked: it stays visible and untagged with neither
                            // follow nor controller enabled, and the shark camera and shark model
                            // take over.
                            pelipeCam.targetTexture = null;
                            haiCam.targetTexture = pixelRenderT;
                            schiffCam.targetTexture = null;

                            FindObjectOfType<UIManager>().SchiffText.gameObject.SetActive(false);
                            MakiShark.SetActive(true);
                            MakiPelipe.SetActive(false);
                            Piratenschiff.SetActive(true);

                            Piratenschiff.GetComponent<PiratenschiffManager>().KameraObj.SetActive(false);
                            Piratenschiff.gameObject.tag = "Untagged";
                            Piratenschiff.GetComponent<PiratenschiffManager>().follow.enabled = false;
                            Piratenschiff.GetComponent<PiratenschiffManager>().schiffController.enabled = false;
                        }
                    }
                    else {
                        // Ship not yet owned: the curse effect plays and the follow component is
                        // enabled, while the shark remains the controlled object.
                        FindObjectOfType<UIManager>().SchiffText.gameObject.SetActive(false);
                        Piratenschiff.GetComponent<PiratenschiffManager>().FluchVFX.Play();
                        MakiShark.SetActive(true);
                        MakiPelipe.SetActive(false);
                        Piratenschiff.SetActive(true);

                        

                        Piratenschiff.GetComponent<PiratenschiffManager>().KameraObj.SetActive(false);
                        Piratenschiff.gameObject.tag = "Untagged";
                        Piratenschiff.GetComponent<PiratenschiffManager>().follow.enabled = true;
                        Piratenschiff.GetComponent<PiratenschiffManager>().schiffController.enabled = false;
                    }
                }
                
            }

            // Runs after the mode-specific camera choice above, so when pixelization is on all
            // three cameras end up targeting the texture.
            CheckForPixelization();

        }
        else { //nur im haubtlevel(oder bisher eben in denen die nicht an den index 2, 3 gebunden sind) sowie pixelmaterial von haien siehe hierzu haicontroller.cs
            // 2D scenes: cache Movement, hide the mobile fight button without the scythe, and hide
            // every room so that only the room chosen below for this build index becomes visible.
            movement = GetComponent<Movement>();
            if (save.gotScythe == false) 
                movement.FightBtnMobile.gameObject.SetActive(false);
            // raumManager here is the reference found in Awake; the lookup by name near the end of
            // this method only happens after this loop.
            foreach (GameObject r in raumManager.Rooms) {
                r.SetActive(false);
            }

            // The first child holds the sprite and its Animator; Death and HurtVFX swap materials
            // on sr.
            sr = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();

            if (SceneManager.GetActiveScene().buildIndex == 1) {
                raumManager.Rooms[save.currentSavedRoom].SetActive(true);

                transform.position = new Vector3(save.SavedPos[0], save.SavedPos[1], 0);

                // New game: Maki starts asleep with the body stopped. MakiWakeUp fires after 4
                // seconds and MakiCanMove 2 seconds after that, so control returns 6 seconds of
                // scaled time after load.
                if (save.firstTime == true) {
                    canMove = false;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero; //Verhindern dass Maki auf dem Bett überhüpft
                    transform.GetChild(0).GetComponent<Animator>().SetTrigger("Sleep");
                    save.firstTime = false;
                    Invoke("MakiWakeUp", 4f);
                }
            }
            if (SceneManager.GetActiveScene().buildIndex == 3) {
                // Roberto appears once PiratenFluchQuest reaches 2.
                if (save.PiratenFluchQuest >= 2) {
                    Roberto.SetActive(true);
                }
                else {
                    Roberto.SetActive(false);
                }
                // Normally the saved NPC-island room and position are restored. Once the final
                // meeting flag is set, room 0 and a fixed spot are used instead, the body is
                // frozen and the cutscene coroutine is started on the Harbonia_Events object.
                if (save.FinalesTreffenMitTemuAufNPCInsel == false) {
                    raumManager.Rooms[save.currentSavedRoom_NPCInsel].SetActive(true);

                    transform.position = new Vector3(save.SavedPos_NPCInsel[0], save.SavedPos_NPCInsel[1], 0);
                }
                else {
                    raumManager.Rooms[0].SetActive(true);
                    transform.position = new Vector3(25.59f, 0.531f, 0);
                    canMove = false;
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    FindObjectOfType<Harbonia_Events>().StartCoroutine(FindObjectOfType<Harbonia_Events>().startTemuCutscene());
                }

            }
            if (SceneManager.GetActiveScene().buildIndex == 4) {
                raumManager.Rooms[save.currentSavedRoom_Plantania].SetActive(true);
                transform.position = new Vector3(save.SavedPos_Plantania[0], save.SavedPos_Plantania[1], 0);
            }
            if (SceneManager.GetActiveScene().buildIndex == 5) {
                raumManager.Rooms[save.currentSavedRoom_Vulcanio].SetActive(true);
                transform.position = new Vector3(save.SavedPos_Vulcanio[0], save.SavedPos_Vulcanio[1], 0);
            }
            if (SceneManager.GetActiveScene().buildIndex == 6) {
                // Once PiratenFluchQuest is 2 or more the pirate NPC is hidden before the saved
                // ship room is shown.
                if (save.PiratenFluchQuest >= 2) {
                    GameObject.Find("NPC_Pirat").SetActive(false);
                }
                raumManager.Rooms[save.currentSavedRoom_Piratenschiff].SetActive(true);
                transform.position = new Vector3(save.SavedPos_Piratenschiff[0], save.SavedPos_Piratenschiff[1], 0);
            }
            if (SceneManager.GetActiveScene().buildIndex == 8) {
                raumManager.Rooms[save.currentSavedRoom_OctosTempel].SetActive(true);
                transform.position = new Vector3(save.SavedPos_OctosTempel[0], save.SavedPos_OctosTempel[1], 0);
            }
            // Build index 7 only shows room 0; the player keeps the position it has in the scene.
            if (SceneManager.GetActiveScene().buildIndex == 7) { //Octos 3D
                raumManager.Rooms[0].SetActive(true);
            }
            // Repeats the scythe check from the top of this branch, so the fight button ends up
            // visible exactly when gotScythe is true.
            if (save.gotScythe == true)
                movement.FightBtnMobile.gameObject.SetActive(true);
            else 
                movement.FightBtnMobile.gameObject.SetActive(false);
        }



        // Each manager is assigned only when an object with that exact name exists; otherwise the
        // earlier reference is kept.
        if (GameObject.Find("UI Manager")) {
            ui = GameObject.Find("UI Manager").GetComponent<UIManager>();
        }

        if (GameObject.Find("Inventory Manager")) {
            invManager = GameObject.Find("Inventory Manager").GetComponent<InventoryManager>();
        }

        if (GameObject.Find("Raum Array")) {
            raumManager = GameObject.Find("Raum Array").GetComponent<RaumArray>();
        }

        // Gameplay starts with the cursor hidden and locked; the shark menu unlocks it and closing
        // the menu locks it again.
        Cursor.visible = false;

        Cursor.lockState = CursorLockMode.Locked;

        // Life is refilled on every load, then the hearts are redrawn from it.
        save.lifeSaved = save.maxLife;
        ui.RefreshMakisHeartUI();

        canBeDamaged = true;

        if (FindObjectOfType<NPC_Ludolf>()) {
            // The fishing spot is shown only while the fishing rod is among the saved items.
            if (save.Items.Contains("FishingRod")) {
                FindObjectOfType<NPC_Ludolf>().Fishingspot.SetActive(true);
            }
            if (!save.Items.Contains("FishingRod")) {
                FindObjectOfType<NPC_Ludolf>().Fishingspot.SetActive(false);
            }
        }

        CheckForPixelization();
        // Called last, once every object toggled above is in its final state.
        FindObjectOfType<Game_Dialog_Handler>().CheckForGameState();
    }

    /// <summary>
    /// Restores new-game values: zero coins, scores and quest stages, 8 of 8 life, default key
    /// bindings, a start room and position for each area, and all progress flags cleared.
    /// </summary>
    public void resetSaveData() {
        save.firstTime = true;
        save.onPelipe = false;

        save.firstTimeItemPickedUp = true;

        save.coinsSaved = 0;


        save.lifeSaved = 8;
        save.maxLife = 8;
        save.SharkTeeths = 0;

        save.playTimeInSeconds = 0;

        save.DartHighScore = 0;
        save.BillardScore = 0;
        save.RingFlugScore = 0;
        save.BeerenJagdScore = 0;
        save.WettrennenScore = 0;
        save.KanonenSpielScore = 0;
        save.VolleyballScore = 0;
        save.GetränkeMixerScore = 0;

        save.gotScythe = false;
        save.hasScytheThrow = false;

        //savedRaum
        save.currentSavedDungeon = 0;

        //Inputs speichern
        save.JumpKey = KeyCode.Space;
        save.DashKey = KeyCode.LeftShift;
        save.InteractKey = KeyCode.E;
        save.InventoryKey = KeyCode.I;
        save.pauseKey = KeyCode.Escape;

        save.Items.Clear();

        //Küstenstadt
        save.FindTemusCellKey = 0;
        save.WakeUpBenediktQuest = 0;
        save.BringFoodDeliveryToAngrus = 0;
        save.AusgesperrtQuestLudolf = 0;
        save.BeerenHungerQuestRaupe = 0;
        save.PelipesHungerQuest = 0;
        save.RotschalbanditTagebuchQuest = 0;
        save.VulkanEntdeckerKristallQuest = 0;
        save.VulkanRuhestörungQuest = 0;
        save.VulkanBesiegeDracheQuest = 0;
        save.FangeAlleFischeQuest = 0;
        save.PiratenFluchQuest = 0;
        save.AlteBekannteQuest = 0;
        save.HerzDurchRingFlugBekommen = false;
        save.HerzDurchLudolfFischBuchBekommen = false;

        //Dungeon 1 Nekrosi
        save.MakiCoin1 = false;
        save.MakiCoin2 = false;
        save.MakiCoin3 = false;
        save.MakiCoin4 = false;
        save.Dungeon1Keys = 0;
        save.TemuZellenKeyFound = false;
        save.currentSavedRoom = 0;
        // Each area keeps a saved room index and an x, y, z array; Save writes all three
        // components back for the areas it handles.
        save.SavedPos = new float[] { -98.424f, -9.586f, 0 };

        //Wasserwelt NPC-Insel
        save.SavedPos_Wasserwelt = new float[] { 42.19f, 0.300f, 12.22f }; //Start position
        save.SavedPos_VomPiratenschiff = new float[] { 42.19f, 0.040f, 12.22f };

        //NPC-Insel
        save.currentSavedRoom_NPCInsel = 0;
        save.SavedPos_NPCInsel = new float[] { -43.88f, -5.97f, 0 };

        //NPC-Insel Münzen
        save.MakiCoin1_Harbonia = false;
        save.MakiCoin2_Harbonia = false;
        save.MakiCoin3_Harbonia = false;
        save.MakiCoin4_Harbonia = false;

        //Dungeon 2 Plantania
        save.currentSavedRoom_Plantania = 0;
        save.SavedPos_Plantania = new float[] { -61f, -4.2f, 0 };

        //Plantania Münzen
        save.MakiCoin1_Plantania = false;
        save.MakiCoin2_Plantania = false;
        save.MakiCoin3_Plantania = false;
        save.MakiCoin4_Plantania = false;

        //Dungeon 3 Vulkanien
        save.currentSavedRoom_Vulcanio = 0;
        save.SavedPos_Vulcanio = new float[] { -4.28f, -4.89f, 0 };

        //Vulkan Münzen
        save.MakiCoin1_Vulkan = false;
        save.MakiCoin2_Vulkan = false;
        save.MakiCoin3_Vulkan = false;
        save.MakiCoin4_Vulkan = false;

        //Piratenschiff im Dungeon
        save.currentSavedRoom_Piratenschiff = 0;
        save.SavedPos_Piratenschiff = new float[] { -6.44f, -2.37f, 0 };

        //OctosTempel im Dungeon
        save.currentSavedRoom_OctosTempel = 0;
        save.SavedPos_OctosTempel = new float[] { 188.05f, 144.51f, 0 };

        //Fishes
        save.BlaubarschGefunden = false;
        save.SmaragdBarschGefunden = false;
        save.KettenFischGefunden = false;
        save.GoldfischGefunden = false;
        save.FeuerfischGefunden = false;
        save.LianenfischGefunden = false;

        //Dungeons gemachet
        save.nekrosiGeschafft = false;
        save.plantaniaGeschafft = false;
        save.VulkanGeschafft = false;

        save.FinalesTreffenMitTemuAufNPCInsel = false;
        save.Octo2DBesiegt = false;
        save.OctoFinalBesiegt = false;

        save.MakiBesitzteSchiff = false;
        save.MakiFährtImSchiff = false;
        

        save.gotDungeon1Map = false;
        save.gotDungeon2Map = false;
        save.gotDungeon3Map = false;

        // The revealed-room lists start empty here with capacity 1; StartPostSaveLoad adds a 0 to
        // each on load.
        save.RäumeAufgedeckt_Nekrosi = new List<int>(1);
        save.RäumeAufgedeckt_Plantania = new List<int>(1);
        save.RäumeAufgedeckt_Vulcanio = new List<int>(1);
    }
    /// <summary>
    /// Second stage of the new-game wake-up: plays the stand-up animation and returns control two
    /// seconds later through MakiCanMove.
    /// </summary>
    public void MakiWakeUp() {
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("StandUp");
        Invoke("MakiCanMove", 2f);
    }
    public void MakiCanMove() {
        canMove = true;
    }

    /// <summary>
    /// Finds the room array by tag when the object is created; the 2D branch of StartPostSaveLoad
    /// iterates its rooms before that method's own lookup by name.
    /// </summary>
    void Awake()
    {
        if (GameObject.FindWithTag("RaumManager"))
        {
            raumManager = GameObject.FindWithTag("RaumManager").GetComponent<RaumArray>();
        }
    }

    /// <summary>
    /// Copies the current position into the active area's save array for build indices 1, 3, 4, 5
    /// and 8, then asks the SaveManager to write. In any other scene only the write happens.
    /// </summary>
    public void Save() {
        if (SceneManager.GetActiveScene().buildIndex == 1) {
            save.SavedPos[0] = transform.position.x;
            save.SavedPos[1] = transform.position.y;
            save.SavedPos[2] = transform.position.z;
        }
        if (SceneManager.GetActiveScene().buildIndex == 3) {
            save.SavedPos_NPCInsel[0] = transform.position.x;
            save.SavedPos_NPCInsel[1] = transform.position.y;
            save.SavedPos_NPCInsel[2] = transform.position.z;
        }
        if (SceneManager.GetActiveScene().buildIndex == 4) {
            save.SavedPos_Plantania[0] = transform.position.x;
            save.SavedPos_Plantania[1] = transform.position.y;
            save.SavedPos_Plantania[2] = transform.position.z;
        }
        if (SceneManager.GetActiveScene().buildIndex == 5) {
            save.SavedPos_Vulcanio[0] = transform.position.x;
            save.SavedPos_Vulcanio[1] = transform.position.y;
            save.SavedPos_Vulcanio[2] = transform.position.z;
        }
        if (SceneManager.GetActiveScene().buildIndex == 8) {
            save.SavedPos_OctosTempel[0] = transform.position.x;
            save.SavedPos_OctosTempel[1] = transform.position.y;
            save.SavedPos_OctosTempel[2] = transform.position.z;
        }

        FindObjectOfType<SaveManager>().save();
    }

    /// <summary>
    /// Writes the save as it stands, leaving every stored position unchanged.
    /// </summary>
    public void SaveWithOutPosition() {
        FindObjectOfType<SaveManager>().save();
    }

    public void DeactivateUIBeforeCutscene() {
        GameObject.Find("UI Manager").GetComponent<UIManager>().DeactiveUIInCutscene.SetActive(false);
    }

    public void ActivateUIAfterCutscene() {
        GameObject.Find("UI Manager").GetComponent<UIManager>().DeactiveUIInCutscene.SetActive(true);
    }

    /// <summary>
    /// True when at least two of the three shark tooth items are owned, checked pair by pair; with
    /// one tooth or none the switch menu does not open.
    /// </summary>
    public bool enoughSharkTeethsToSwitch() {
        if (save.Items.Contains("HammerheadSharkTeeth") && save.Items.Contains("ReefSharkTeeth")) {
            return true;
        }
        else if (save.Items.Contains("HammerheadSharkTeeth") && save.Items.Contains("MakoSharkTeeth")) {
            return true;
        }
        else if (save.Items.Contains("ReefSharkTeeth") && save.Items.Contains("MakoSharkTeeth")) {
            return true;
        }
        else {
            return false;
        }
    }

    void Update() {
        // Re-arms stick navigation once the stick is centred; this runs before the menu input each
        // frame, so a centred stick counts in the same frame.
        if (Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") == 0 && stickBackToMiddle == false) {
            stickBackToMiddle = true;
        }



        // Water-world shark menu, only while swimming as the shark and not while on the bird or
        // sailing the ship.
        if (SceneManager.GetActiveScene().buildIndex == 2) { //Wasserwelt index ist 2
            if ((save.onPelipe == false) && (save.MakiFährtImSchiff == false)) {
                // && binds tighter than ||, so the menu opens on either a fresh R press or a fully
                // pulled left trigger, each only with control on and the menu closed.
                if (Input.GetKeyDown(KeyCode.R) && canMove && ui.SharkSwitchUI.activeInHierarchy == false || Input.GetAxisRaw("Left Trigger") == 1 && canMove && ui.SharkSwitchUI.activeInHierarchy == false) {
                    if (enoughSharkTeethsToSwitch() == true) {
                        // Opening freezes the 3D shark's rigidbody, frees the cursor for clicking,
                        // and greys out and locks each shark whose tooth is missing.
                        canMove = false;

                        MakiShark.GetComponent<Rigidbody>().velocity = Vector2.zero;
                        MakiShark.GetComponent<Rigidbody>().isKinematic = true;

                        sharkSwitched = false;

                        Cursor.visible = true;
                        Cursor.lockState = CursorLockMode.None;

                        ui.SharkSwitchUI.SetActive(true);

                        if (save.Items.Contains("ReefSharkTeeth")) {
                            ui.RiffhaiBtn.interactable = true;
                            ui.RiffhaiBtn.GetComponent<Image>().color = Color.white;

                            ui.RiffhaiIcon.gameObject.SetActive(true);
                            ui.RiffhaiSchloss.gameObject.SetActive(false);
                        }
                        else {
                            ui.RiffhaiBtn.interactable = false;
                            ui.RiffhaiBtn.GetComponent<Image>().color = Color.grey;

                            ui.RiffhaiIcon.gameObject.SetActive(false);
                            ui.RiffhaiSchloss.gameObject.SetActive(true);
                        }

                        if (save.Items.Contains("HammerheadSharkTeeth")) {
                            ui.HammerhaiBtn.interactable = true;
                            ui.HammerhaiBtn.GetComponent<Image>().color = Color.white;

                            ui.HammerhaiIcon.gameObject.SetActive(true);
                            ui.HammerhaiSchloss.gameObject.SetActive(false);
                        }
                        else {
                            ui.HammerhaiBtn.interactable = false;
                            ui.HammerhaiBtn.GetComponent<Image>().color = Color.grey;

                            ui.HammerhaiIcon.gameObject.SetActive(false);
                            ui.HammerhaiSchloss.gameObject.SetActive(true);
                        }

                        if (save.Items.Contains("MakoSharkTeeth")) {
                            ui.MakoHaiBtn.interactable = true;
                            ui.MakoHaiBtn.GetComponent<Image>().color = Color.white;

                            ui.MakohaiIcon.gameObject.SetActive(true);
                            ui.MakohaiSchloss.gameObject.SetActive(false);
                        }
                        else {
                            ui.MakoHaiBtn.interactable = false;
                            ui.MakoHaiBtn.GetComponent<Image>().color = Color.grey;

                            ui.MakohaiIcon.gameObject.SetActive(false);
                            ui.MakohaiSchloss.gameObject.SetActive(true);
                        }
                    }
                }
                else if (Input.GetKeyUp(KeyCode.R) && ui.SharkSwitchUI.activeInHierarchy == true && canMove == false || Input.GetAxisRaw("Left Trigger") == 0 && ui.SharkSwitchUI.activeInHierarchy == true && canMove == false && !Input.GetKey(KeyCode.R)) {


                    // Closing needs R released, or the trigger back at 0 while R is not held, with
                    // the menu open and control off; this inner test repeats the menu check.
                    if (ui.GetComponent<UIManager>().SharkSwitchUI.activeInHierarchy) {
                        canMove = true;

                        MakiShark.GetComponent<Rigidbody>().isKinematic = false;

                        Cursor.visible = false;
                        Cursor.lockState = CursorLockMode.Locked;

                        // The panel's first child plays its "Out" animation, and the panel is
                        // deactivated 0.15 seconds later so the animation can play.
                        ui.SharkSwitchUI.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Out");

                        Invoke("DeactivateSharkSwitchUI", .15f);



                        // sharkSwitched is true after any navigation, even onto a locked shark, so
                        // selectedShark is applied again; SwitchToShark does nothing when that
                        // shark is already current or the string is empty.
                        if (sharkSwitched == true) {
                            SwitchToShark(selectedShark);
                        }
                    }
                }

                if (ui.GetComponent<UIManager>().SharkSwitchUI.activeInHierarchy) {
                    // Keeps time at normal speed on every frame the menu is open.
                    Time.timeScale = 1f;

                    // Left picks Hammer, right picks Mako and up picks Riff, and each branch is
                    // skipped while A, D or W is held. Example: a stick at -0.7 selects Hammer
                    // once and clears stickBackToMiddle, and holding it there does nothing more
                    // until both axes return to 0.
                    if (!Input.GetKey(KeyCode.A) && Input.GetAxis("Horizontal") < -0.5f && stickBackToMiddle == true) {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        stickBackToMiddle = false;
                        ChooseShark("Hammer");
                    }
                    else if (!Input.GetKey(KeyCode.D) && Input.GetAxis("Horizontal") > 0.5f && stickBackToMiddle == true) {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        stickBackToMiddle = false;
                        ChooseShark("Mako");
                    }
                    else if (!Input.GetKey(KeyCode.W) && Input.GetAxis("Vertical") > 0.5f && stickBackToMiddle == true) {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        stickBackToMiddle = false;
                        ChooseShark("Riff");
                    }
                }
            }
        }
        else if (GetComponent<Movement>().swimming == true) {
            if (Input.GetKeyDown(KeyCode.R) && canMove && ui.SharkSwitchUI.activeInHierarchy == false || Input.GetAxisRaw("Left Trigger") == 1 && canMove && ui.SharkSwitchUI.activeInHierarchy == false) {
                if (enoughSharkTeethsToSwitch() == true) {
                    canMove = false;

                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    GetComponent<Rigidbody2D>().isKinematic = true;

                    sharkSwitched = false;

                    Cursor.visible = true;
                    Cursor.lockState = CursorLockMode.None;

                    ui.SharkSwitchUI.SetActive(true);

                    if (save.Items.Contains("ReefSharkTeeth")) {
                        ui.RiffhaiBtn.interactable = true;
                        ui.RiffhaiBtn.GetComponent<Image>().color = Color.white;

                        ui.RiffhaiIcon.gameObject.SetActive(true);
                        ui.RiffhaiSchloss.gameObject.SetActive(false);
                    }
                    else {
                        ui.RiffhaiBtn.interactable = false;
                        ui.RiffhaiBtn.GetComponent<Image>().color = Color.grey;

                        ui.RiffhaiIcon.gameObject.SetActive(false);
                        ui.RiffhaiSchloss.gameObject.SetActive(true);
                    }

                    if (save.Items.Contains("HammerheadSharkTeeth")) {
                        ui.HammerhaiBtn.interactable = true;
                        ui.HammerhaiBtn.GetComponent<Image>().color = Color.white;

                        ui.HammerhaiIcon.gameObject.SetActive(true);
                        ui.HammerhaiSchloss.gameObject.SetActive(false);
                    }
                    else {
                        ui.HammerhaiBtn.interactable = false;
                        ui.HammerhaiBtn.GetComponent<Image>().color = Color.grey;

                        ui.HammerhaiIcon.gameObject.SetActive(false);
                        ui.HammerhaiSchloss.gameObject.SetActive(true);
                    }

                    if (save.Items.Contains("MakoSharkTeeth")) {
                        ui.MakoHaiBtn.interactable = true;
                        ui.MakoHaiBtn.GetComponent<Image>().color = Color.white;

                        ui.MakohaiIcon.gameObject.SetActive(true);
                        ui.MakohaiSchloss.gameObject.SetActive(false);
                    }
                    else {
                        ui.MakoHaiBtn.interactable = false;
                        ui.MakoHaiBtn.GetComponent<Image>().color = Color.grey;

                        ui.MakohaiIcon.gameObject.SetActive(false);
                        ui.MakohaiSchloss.gameObject.SetActive(true);
                    }
                }
            }
            else if (Input.GetKeyUp(KeyCode.R) && canMove == false && ui.SharkSwitchUI.activeInHierarchy == true || Input.GetAxisRaw("Left Trigger") == 0 && canMove == false && ui.SharkSwitchUI.activeInHierarchy == true && !Input.GetKey(KeyCode.R)) {


                // On close the 2D body is stopped and made dynamic again and time scale is set
                // back to 1 before the "Out" animation starts.
                if (ui.GetComponent<UIManager>().SharkSwitchUI.activeInHierarchy) {
                    canMove = true;

                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    GetComponent<Rigidbody2D>().isKinematic = false;

                    Cursor.visible = false;
                    Cursor.lockState = CursorLockMode.Locked;
                    Time.timeScale = 1f;

                    ui.SharkSwitchUI.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Out");

                    Invoke("DeactivateSharkSwitchUI", .15f);



                    if (sharkSwitched == true && selectedShark != null) {
                        SwitchToShark(selectedShark);
                    }
                }
            }

            if (ui.GetComponent<UIManager>().SharkSwitchUI.activeInHierarchy) {
                if (!Input.GetKey(KeyCode.A) && Input.GetAxis("Horizontal") < -0.5f && stickBackToMiddle == true) {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    stickBackToMiddle = false;
                    ChooseShark("Hammer");
                }
                else if (!Input.GetKey(KeyCode.D) && Input.GetAxis("Horizontal") > 0.5f && stickBackToMiddle == true) {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    stickBackToMiddle = false;
                    ChooseShark("Mako");
                }
                else if (!Input.GetKey(KeyCode.W) && Input.GetAxis("Vertical") > 0.5f && stickBackToMiddle == true) {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    stickBackToMiddle = false;
                    ChooseShark("Riff");
                }
            }
        }

        

        // Boost labels tick only with control on and time unpaused, so cutscenes, popups and the
        // shark menu stop the visible countdown. The label shows whole seconds after "00:", so
        // 12.8 seconds left reads "00:12".
        if (canMove == true && Time.timeScale == 1f) { //decrease boost durations
            if (ShieldDuration > 0) {
                ShieldDuration = ShieldDuration - 1 * Time.deltaTime;
                GameObject.Find("UI Manager").GetComponent<UIManager>().ShieldIndicator.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "00:" + ((int)ShieldDuration).ToString();
            }
            if (StrenghtDuration > 0) {
                StrenghtDuration = StrenghtDuration - 1 * Time.deltaTime;
                GameObject.Find("UI Manager").GetComponent<UIManager>().StrengthIndicator.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "00:" + ((int)StrenghtDuration).ToString();
            }
            if (SpeedDuration > 0) {
                SpeedDuration = SpeedDuration - 1 * Time.deltaTime;
                GameObject.Find("UI Manager").GetComponent<UIManager>().SpeedIndicator.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "00:" + ((int)SpeedDuration).ToString();
            }
        }

        // The coin label is refreshed from the save every frame.
        coinText.text = save.coinsSaved.ToString();


        // While dead, the body is held still and control kept off every frame, if this object has
        // a Rigidbody2D.
        if (isDead == true && GetComponent<Rigidbody2D>()) {
            canMove = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Called through Invoke from Update so the panel's "Out" animation plays before it is hidden.
    /// </summary>
    public void DeactivateSharkSwitchUI() {
        ui.SharkSwitchUI.SetActive(false);
    }

    /// <summary>
    /// Marks that a choice was made. If the matching tooth is owned, the choice is stored and its
    /// button highlighted; otherwise the lock plays "Block" and selectedShark keeps its old value.
    /// </summary>
    public void ChooseShark(string Shark) {
        sharkSwitched = true;

        if (Shark == "Riff") {
            if (save.Items.Contains("ReefSharkTeeth") == true) { //SWITCHING POINT
                selectedShark = "Riff";
                ui.RiffhaiBtn.Select();
            }
            else {
                ui.RiffhaiSchloss.GetComponent<Animator>().SetTrigger("Block");
            }
        }
        else if (Shark == "Mako") {
            if (save.Items.Contains("MakoSharkTeeth") == true) { //SWITCHING POINT
                selectedShark = "Mako";
                ui.MakoHaiBtn.Select();
            }
            else {
                ui.MakohaiSchloss.GetComponent<Animator>().SetTrigger("Block");
            }
        }
        else if (Shark == "Hammer") {
            if (save.Items.Contains("HammerheadSharkTeeth") == true) { //SWITCHING POINT
                selectedShark = "Hammer";
                ui.HammerhaiBtn.Select();
            }
            else {
                ui.HammerhaiSchloss.GetComponent<Animator>().SetTrigger("Block");
            }
        }
    }

    /// <summary>
    /// Applies a shark only when it differs from currentHai. In the water world it swaps which 3D
    /// model is active. Elsewhere it fires the swim animation, takes that shark's swim speed from
    /// Movement, and spawns a bubble burst 1 unit and a splash 0.5 units below the player.
    /// </summary>
    public void SwitchToShark(string Shark) {
        if (Shark == "Riff") {
            if (currentHai != Haie.Riffhai) {
                currentHai = Haie.Riffhai;
                if (SceneManager.GetActiveScene().buildIndex == 2) {
                    Riffhai3D.SetActive(true);
                    Mako3D.SetActive(false);
                    Hammer3D.SetActive(false);
                }
                else {
                    movement.TestAnim.SetTrigger("RiffhaiSwim");
                    movement.swimSpeed = movement.RiffHaiSpeed;
                    Instantiate(movement.BubbleExplos, new Vector2(transform.position.x, transform.position.y - 1f), Quaternion.Euler(-90, 0, 0));
                    Instantiate(movement.Splash, new Vector2(transform.position.x, transform.position.y - 0.5f), Quaternion.identity);
                }
            }
        }
        else if (Shark == "Mako") {
            if (currentHai != Haie.Makohai) {
                currentHai = Haie.Makohai;
                if (SceneManager.GetActiveScene().buildIndex == 2) {
                    Mako3D.SetActive(true);
                    Riffhai3D.SetActive(false);
                    Hammer3D.SetActive(false);
                }
                else {
                    movement.TestAnim.SetTrigger("MakohaiSwim");
                    movement.swimSpeed = movement.makoSharkSpeed;
                    Instantiate(movement.BubbleExplos, new Vector2(transform.position.x, transform.position.y - 1f), Quaternion.Euler(-90, 0, 0));
                    Instantiate(movement.Splash, new Vector2(transform.position.x, transform.position.y - 0.5f), Quaternion.identity);
                }
            }
        }
        else if (Shark == "Hammer") {
            if (currentHai != Haie.Hammerhai) {
                currentHai = Haie.Hammerhai;
                if (SceneManager.GetActiveScene().buildIndex == 2) {
                    Hammer3D.SetActive(true);
                    Mako3D.SetActive(false);
                    Riffhai3D.SetActive(false);
                }
                else {
                    movement.TestAnim.SetTrigger("HammerhaiSwim");
                    movement.swimSpeed = movement.HammerHeadSpeed;
                    Instantiate(movement.BubbleExplos, new Vector2(transform.position.x, transform.position.y - 1f), Quaternion.Euler(-90, 0, 0));
                    Instantiate(movement.Splash, new Vector2(transform.position.x, transform.position.y - 0.5f), Quaternion.identity);
                }
            }
        }
    }

    /// <summary>
    /// Parameterless wrappers that forward a fixed string to ChooseShark.
    /// </summary>
    public void SelectRiffhai() {
        ChooseShark("Riff");
    }

    public void SelectHammerhai() {
        ChooseShark("Mako");
    }

    public void SelectMakohai() {
        ChooseShark("Hammer");
    }

    /// <summary>
    /// Parameterless wrappers that forward a fixed string to SwitchToShark.
    /// </summary>
    public void switchToRiffhai() {
        SwitchToShark("Riff");
    }

    public void switchToHammerhai() {
        SwitchToShark("Mako");
    }

    public void switchToMakohai() {
        SwitchToShark("Hammer");
    }
    /// <summary>
    /// Handles 2D trigger contacts by tag or component; the checks are separate ifs, so one
    /// collider can match more than one of them.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Fire"))
        {
            // Fire deals 2 damage and starts knockback; the knockback starts even when Hurt
            // ignores the hit during invulnerability.
            Hurt(2);
            movement.StartCoroutine(movement.GetKnockback(other.gameObject));
        }

        // Lava starts Death directly, skipping Hurt's life, control and invulnerability checks.
        if (other.gameObject.CompareTag("Lava"))
        {
            StartCoroutine(Death());
        }
        if (other.gameObject.CompareTag("Respawn"))
        {
            Hurt(1);
        }
        if (other.gameObject.CompareTag("Key3"))
        {
            // Key pickups stop the player, mark the key collected in its owner's save, and show
            // the popup for that key number. They set Dungeon1Keys to that number instead of
            // adding to it. The OK button's listeners are replaced, so it runs only
            // closeFoundItemUI.
            canMove = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            FindObjectOfType<MiniBossManager>().save.keyCollected = true;
            ui.ShowAufzugSchlüsselItemPopUp(3);
            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);
            save.Dungeon1Keys = 3;
            other.gameObject.SetActive(false);
        }
        // Keys 1, 2 and 4 carry an AufzugKey whose own save records the pickup, and the tag picks
        // the popup number; the object is hidden in every case.
        if (other.gameObject.GetComponent<AufzugKey>())
        {
            canMove = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            other.gameObject.GetComponent<AufzugKey>().save.collected = true;
            if (other.gameObject.CompareTag("Key1"))
            {
                ui.ShowAufzugSchlüsselItemPopUp(1);
                ui.OKButton.onClick.RemoveAllListeners();
                ui.OKButton.onClick.AddListener(closeFoundItemUI);
                save.Dungeon1Keys = 1;
            }
            if(other.gameObject.CompareTag("Key2"))
            {
                ui.ShowAufzugSchlüsselItemPopUp(2);
                ui.OKButton.onClick.RemoveAllListeners();
                ui.OKButton.onClick.AddListener(closeFoundItemUI);
                save.Dungeon1Keys = 2;
            }
            if (other.gameObject.CompareTag("Key4"))
            {
                ui.ShowAufzugSchlüsselItemPopUp(4);
                ui.OKButton.onClick.RemoveAllListeners();
                ui.OKButton.onClick.AddListener(closeFoundItemUI);
                save.Dungeon1Keys = 4;
            }
            other.gameObject.SetActive(false);
        }

        // Coins are ignored once dead. When the coin has a parent, the parent is destroyed, so the
        // whole coin object and its siblings disappear.
        if (other.gameObject.CompareTag("Coin") && isDead == false)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_CoinCollect(transform.position);
            if (other.gameObject.transform.parent != null) {
                Destroy(other.gameObject.transform.parent.gameObject);
            }
            else {
                Destroy(other.gameObject);
            }

            GetCoins(1);
        }
    }

    /// <summary>
    /// Called from the OK button. It restores time scale and plays the panel's "Close" animation,
    /// and 0.5 seconds later closeUI hides the panel.
    /// </summary>
    public void closeFoundItemUI() {

        Time.timeScale = 1;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }

    /// <summary>
    /// Gives control back and hides the cursor; the cursor lock state is left as it is.
    /// </summary>
    public void closeUI() {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        canMove = true;
        Cursor.visible = false;
    }

    /// <summary>
    /// PoisonVolume is set in the inspector, like the player's other scene objects.
    /// </summary>
    public void GetPoisoned()
    {
        PoisonVolume.GetComponent<Volume>().enabled = true;
        PoisonDuration = 30f;
    }

    //Vom Icrease_Decrease_Item_Script, um darüber die effekte zu haben: //Alle Parteien zusammen gefügt + anpassungen
    public void SpeedBoost(int duration)
    {
        // Sets faster walk, swim and dash values and a 1.5x animation speed, and schedules
        // DeactivateSpeedBoost after duration seconds of scaled time; the label starts at the full
        // duration.
        ui.activateSpeedBoost();
        SpeedDuration = duration;
        ui.SpeedIndicator.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "00:" + duration.ToString();
        walkSpeed = 10;
        GetComponent<Movement>().swimSpeed = 18;
        GetComponent<Movement>().dashSpeed = 50;
        Invoke("DeactivateSpeedBoost", duration);
        GetComponent<Movement>().TestAnim.speed = 1.5f;
    }
    public void StrengthBoost(int duration)
    {
        ui.activateStrengthBoost();
        StrenghtDuration = duration;
        ui.StrengthIndicator.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "00:" + duration.ToString();
        // Power stays at 3 until the scheduled DeactivateStrengthBoost runs after duration
        // seconds.
        Power = 3;
        Invoke("DeactivateStrengthBoost", duration);
    }
    public void ShieldBoost(int duration)
    {
        ui.activateShieldBoost();
        ShieldDuration = duration;
        ui.ShieldIndicator.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "00:" + duration.ToString();
        // hasShield makes Hurt halve damage until the scheduled DeactivateShieldBoost runs.
        hasShield = true;
        Invoke("DeactivateShieldBoost", duration);
    }

    /// <summary>
    /// Sets fixed values of 7 walk, 15 swim, 40 dash and animation speed 1, not the values that
    /// were in place before the boost.
    /// </summary>
    public void DeactivateSpeedBoost()
    {
        ui.GetComponent<UIManager>().deactivateSpeedBoost();
        walkSpeed = 7;
        GetComponent<Movement>().swimSpeed  = 15;
        GetComponent<Movement>().dashSpeed = 40;
        GetComponent<Movement>().TestAnim.speed = 1;
    }
    public void DeactivateStrengthBoost()
    {
        ui.GetComponent<UIManager>().deactivateStrengthBoost();
        Power = 1;
    }

    public void DeactivateShieldBoost()
    {
        ui.GetComponent<UIManager>().deactivateShieldBoost();
        hasShield = false;
    }

    /// <summary>
    /// Adds life and clamps it to maxLife: 7 of 8 healed by 3 becomes 10, then 8. Nothing happens
    /// once dead.
    /// </summary>
    public void Heal(int heal)
    {
        if (isDead == false)
        {
            save.lifeSaved += heal;
            if (save.lifeSaved >= save.maxLife)
            {
                save.lifeSaved = save.maxLife;
            }
            ui.GetComponent<UIManager>().RefreshMakisHeartUI();
        }
    }
    /// <summary>
    /// Game-over sequence. It sets the "Gestorben" flag and stops all audio first. Time is frozen
    /// for a 0.5-second hit-stop, so every wait uses real time. After 2 more real seconds the
    /// game-over menu opens, and time stays at 0.
    /// </summary>
    public IEnumerator Death()
    {
        PlayerPrefs.SetInt("Gestorben", 1);
        FindObjectOfType<SoundManager>().StopAllAudioSources();
        if (SceneManager.GetActiveScene().buildIndex != 2) {
            Time.timeScale = 0f;
            sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            yield return new WaitForSecondsRealtime(0.5f);
            Time.timeScale = 1f;
            sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            // A player riding a minecart is detached from its parent and the minecart flag is
            // cleared.
            if (movement.sittingInMinecart == true) {
                if (transform.parent != null) {
                    movement.sittingInMinecart = false;
                    transform.parent = null;
                }
            }
            canMove = false;
            isDead = true;

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Death();


            // The body is stopped and made kinematic and the capsule collider is disabled, so it
            // no longer takes part in collisions or triggers.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().isKinematic = true;
            GetComponent<CapsuleCollider2D>().enabled = false;

            // Grounded deaths play the "Die" animation; airborne ones hide the sprite child and
            // spawn DieVFX instead.
            if (movement.isGrounded == true) {
                transform.GetChild(0).gameObject.GetComponent<Animator>().SetTrigger("Die");
            }
            else {
                transform.GetChild(0).gameObject.SetActive(false);
                Instantiate(DieVFX, transform.position, Quaternion.Euler(-90, 0, 0));
            }

            ui.DeactiveUIInCutscene.SetActive(false);
            yield return new WaitForSecondsRealtime(2f);
            invManager.OpenGameOverMenu();
            Time.timeScale = 0;
        }
        else {
            // Water-world path: the three 3D shark renderers flash white during the hit-stop. Then
            // the shark body on haiController is frozen, its box collider disabled and its first
            // child hidden.
            Time.timeScale = 0f;
            FlashWhite3D();
            yield return new WaitForSecondsRealtime(0.5f);
            Time.timeScale = 1f;
            SetNormalMat3D();
            canMove = false;
            isDead = true;

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Death();
            haiController.GetComponent<Rigidbody>().velocity = Vector2.zero;
            haiController.GetComponent<Rigidbody>().isKinematic = true;
            haiController.GetComponent<BoxCollider>().enabled = false;

            haiController.transform.GetChild(0).gameObject.SetActive(false);
            Instantiate(DieVFX, transform.position, Quaternion.Euler(-90, 0, 0));
            ui.DeactiveUIInCutscene.SetActive(false);
            yield return new WaitForSecondsRealtime(2f);
            invManager.OpenGameOverMenu();
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Hurt feedback and invulnerability window, timed in real time. In 2D there is a 0.3-second
    /// frozen flash with hurtMat, then three blinks at 0.1-second steps on layer 21. After one more
    /// second the layer returns to 10, 1.8 seconds in total before canBeDamaged is set again.
    /// </summary>
    public IEnumerator HurtVFX() {
        if (SceneManager.GetActiveScene().buildIndex != 2) {
            Time.timeScale = 0f;
            sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            yield return new WaitForSecondsRealtime(0.3f);
            Time.timeScale = 1f;
            sr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().whiteOutline;
            sr.enabled = false;
            transform.gameObject.layer = 21;
            yield return new WaitForSecondsRealtime(0.1f);
            sr.enabled = true;
            yield return new WaitForSecondsRealtime(0.1f);
            sr.enabled = false;
            yield return new WaitForSecondsRealtime(0.1f);
            sr.enabled = true;
            yield return new WaitForSecondsRealtime(0.1f);
            sr.enabled = false;
            yield return new WaitForSecondsRealtime(0.1f);
            sr.enabled = true;
            yield return new WaitForSecondsRealtime(1f);
            transform.gameObject.layer = 10;
            canBeDamaged = true;
        }
        else {
            // In the water world, three white flashes at 0.1-second steps run without freezing
            // time, then one more second passes: 1.6 seconds in total before damage is possible
            // again.
            FlashWhite3D();
            yield return new WaitForSecondsRealtime(0.1f);
            SetNormalMat3D();
            yield return new WaitForSecondsRealtime(0.1f);
            yield return new WaitForSecondsRealtime(0.1f);
            FlashWhite3D();
            yield return new WaitForSecondsRealtime(0.1f);
            SetNormalMat3D();
            yield return new WaitForSecondsRealtime(0.1f);
            FlashWhite3D();
            yield return new WaitForSecondsRealtime(0.1f);
            SetNormalMat3D();
            yield return new WaitForSecondsRealtime(1f);
            canBeDamaged = true;
        }
    }

    /// <summary>
    /// Swaps all three shark renderers to their white material sets at once, whichever shark is
    /// active.
    /// </summary>
    public void FlashWhite3D() {
        haiController.riffRenderer.materials = haiController.whiteMatsRiff;
        haiController.hammerRenderer.materials = haiController.whiteMatsHammer;
        haiController.makoRenderer.materials = haiController.whiteMatsMako;
    }

    /// <summary>
    /// Restores the normal material sets on all three renderers; paired with FlashWhite3D.
    /// </summary>
    public void SetNormalMat3D() {
        haiController.riffRenderer.materials = haiController.normalMatsRiff;
        haiController.hammerRenderer.materials = haiController.normalMatsHammer;
        haiController.makoRenderer.materials = haiController.normalMatsMako;
    }

    public void Hurt(int damage)
    {
        // Damage is accepted only while alive, not invulnerable and in control, so cutscenes,
        // popups and the open shark menu block it.
        if (isDead == false && canBeDamaged == true && canMove == true)
        {
            PlayerPrefs.SetInt("LebenVerloren", 1); //Für den Achievement, falls man danach noch alle Dungeons durchspielt wird das Achievement freigeschaltet
            if(SceneManager.GetActiveScene().buildIndex != 2)
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_Hurt(transform.position);

            canBeDamaged = false;
            // Integer halving: 2 becomes 1, 3 becomes 1 and 1 becomes 0.
            if (hasShield == true)
            {
                damage /= 2;
            }
            save.lifeSaved -= damage;
            ui.RefreshMakisHeartUI();
            ui.ActivateHurtUI();
            // Life at 0 or below starts Death; otherwise HurtVFX runs, and its end restores
            // canBeDamaged.
            if (save.lifeSaved <= 0 && isDead == false)
            {
                StartCoroutine(Death());
            }
            else
            {
                StartCoroutine(HurtVFX());
            }
        }
    }

    /// <summary>
    /// Sets life to maxLife without the dead check that Heal has.
    /// </summary>
    public void HealFull() {
        save.lifeSaved = save.maxLife;
        ui.GetComponent<UIManager>().RefreshMakisHeartUI();
    }

    public void GetCoins(int amount)
    {
        // Adds to three counters: this save's spendable coins, this save's overall total and a
        // PlayerPrefs total kept across all saves. The label updates at once and the achievement
        // check runs on every pickup.
        save.coinsSaved += amount;
        save.coinsCollectedOverall += amount;
        int a = PlayerPrefs.GetInt("CoinsCollectedOverall", 0);
        a += amount;
        PlayerPrefs.SetInt("CoinsCollectedOverall", a);
        coinText.text = save.coinsSaved.ToString();

        FindObjectOfType<AchievementManager>().ACH_Millionaire(); //Falls 10k Coins gesammelt werden im Verlauf eines Spiels das Achievement freischalten
    }

    public void RefreshMakiCoinUI() {
        ui.GetComponent<UIManager>().RefreshMakiCoinsUI();
    }

    /// <summary>
    /// Hands control to a minigame by hiding the gameplay UI, disabling Movement and freezing the
    /// body.
    /// </summary>
    public void startMinigame() {
        ui.DeactiveUIInCutscene.SetActive(false);
        GetComponent<Movement>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Reverses startMinigame; velocity is not reset here and stays at the zero set when the
    /// minigame began.
    /// </summary>
    public void leaveMinigame() {
        ui.DeactiveUIInCutscene.SetActive(true);
        GetComponent<Movement>().enabled = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
    }
}
