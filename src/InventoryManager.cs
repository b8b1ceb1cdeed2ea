/*
 * Drives one scene's in-game menus: a tabbed menu (inventory, dungeon map, quest list, fish book),
 * a pause menu with a settings page, the game-over panel and a minigame exit hint. Start wires
 * these to mouse buttons, and Update polls keyboard or controller input for them every frame.
 * Opening a tab or the pause menu sets p.canMove to false, zeroes any rigidbody velocity and sets
 * Time.timeScale to 0; closing restores timeScale before an Invoke delay so the closing animation
 * and deactivation can run. Tab content is rebuilt from p.save each time a tab opens, and settings
 * and language are read from and written to the PlayerPrefs keys "Music", "SFX", "Sprache",
 * "ScreenShake" and "Pixelize3D". Controller navigation keeps its own indices (InvSlotsIndex,
 * PauseUIIndex, SettingsUIIndex, choosedItemControllerIndex) and moves one step per stick push,
 * gated by controllerStickBackToMiddle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Audio;
using UnityEngine.EventSystems;

/// <summary>
/// Most references below are assigned in the Inspector; only saver and p are looked up in Start, so
/// menu methods that read p or saver depend on Start having run first.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    /// <summary>
    /// Root of the tabbed menu. Update reads its activeInHierarchy to decide whether the inventory
    /// key opens the menu (inactive) or closes it (active), and whether the shoulder buttons switch
    /// tabs.
    /// </summary>
    public GameObject InventoryParentUI;
    /// <summary>
    /// Tab buttons. Each Open...UI method disables its own tab's button and enables the others, so
    /// the non-interactable tab marks the open page; Update's bumper handling relies on that to
    /// find the neighbouring tab. FischBuchBtn also stays disabled while the save has no "FishBook"
    /// item.
    /// </summary>
    public Button InventoryBtn;
    public Button MapBtn;
    public Button QuestBtn;
    public Button FischBuchBtn;
    public Button LeaveGameBtn;

    public GameObject InventoryUI;
    public GameObject MapUI;
    public GameObject QuestUI;
    public GameObject FischBuchUI;
    
    /// <summary>
    /// Looked up once in Start via FindObjectOfType&lt;Player&gt;(). Nearly every menu method here
    /// reads or writes its canMove flag, rigidbodies, save data or buff timers.
    /// </summary>
    Player p;
    public RaumArray raumManager;

    public GameObject mobileUI;
    /// <summary>
    /// Found in Start by the GameObject name "SaveManager". Besides playedOnMobile, it carries the
    /// HighlightBtn component that HoverInvSlot uses to mark the hovered slot.
    /// </summary>
    [HideInInspector]public SaveManager saver;

    public GameObject GameOverPanel;
    public Button ReviveMakiBtn;
    public Button BackToHomeMenuAfterDeathBtn;

    public Button currentBtn;
    public Button[] HaiZähneBtns;

    public Button SensenButton;
    public Button MapItemBtn;

    /// <summary>
    /// One entry per quest in the quest list. OpenQuestUI activates an entry once its save counter
    /// is above 0, and activates the entry's first child once the counter reaches that quest's
    /// threshold.
    /// </summary>
    [Header("Quest UI")] public GameObject TemusQuestObject;
    public GameObject VorratslieferungQuestObject;
    public GameObject WakeUpBenediktQuestObject;
    public GameObject AusgesperrtLudolfQuestObject;
    public GameObject TagebuchQuestObject;
    public GameObject BeerenHungerQuestObject;
    public GameObject VogelGourmetQuestObject;
    public GameObject BesiegeDenDrachenQuestObject;
    public GameObject KristallSucheQuestObject;
    public GameObject BesiegeDenGolemQuestObject;
    public GameObject FangAlleFischeQuestObject;
    public GameObject AlteBekannteQuestObject;
    public GameObject PiratenFluchQuestObject;

    [Header("Map UI")] public GameObject MapDungeon1;
    [Header("Map UI")] public GameObject MapDungeon2;
    [Header("Map UI")] public GameObject MapDungeon3;
    public TextMeshProUGUI textWhenDontHaveMap;
    /// <summary>
    /// Map marker per saved room for the scene with build index 1, indexed directly by
    /// p.save.currentSavedRoom. Room 4 is not looked up here; its marker comes from the aufzug
    /// markers below.
    /// </summary>
    public GameObject[] RoomPositions;
    /// <summary>
    /// Markers for build index 4, indexed by currentSavedRoom_Plantania. The exception is room 10,
    /// which reuses marker 9.
    /// </summary>
    public GameObject[] RoomPositionsPlantania;
    /// <summary>
    /// Markers for build index 5, indexed directly by currentSavedRoom_Vulcanio without a special
    /// case, so every saved room number there needs an entry.
    /// </summary>
    public GameObject[] RoomPositionsVulcanio;
    /// <summary>
    /// Marker that RefreshMapLocation moves onto the current room's position on the map.
    /// </summary>
    public GameObject MakiHead;

    /// <summary>
    /// Map positions for room 4 of build index 1, one per aufzug Etage position. RefreshMapLocation
    /// pairs Etage1 with UG4, counting up to Etage5 with EG.
    /// </summary>
    public GameObject MapAufzugraumUG4;
    public GameObject MapAufzugraumUG3;
    public GameObject MapAufzugraumUG2;
    public GameObject MapAufzugraumUG1;
    public GameObject MapAufzugraumEG;
    public AufzugMovement aufzug;

    /// <summary>
    /// Objects that block opening the inventory: canOpenInv returns false while any of them is
    /// active in the hierarchy.
    /// </summary>
    public GameObject[] checkBeforeOpenInv;

    [Header("Texte zum Übersetzen")] public TextMeshProUGUI InventarTabBtnText;
    [Header("Texte zum Übersetzen")] public TextMeshProUGUI QuestTabBtnText;
    [Header("Texte zum Übersetzen")]public TextMeshProUGUI MapTabBentText;
    public TextMeshProUGUI KeineMapText;
    public TextMeshProUGUI KeineAufgabenText;
    public TextMeshProUGUI UseBtnText;
    public TextMeshProUGUI DeleteBtnText;
    public TextMeshProUGUI AbbrechenBtnText;
    public TextMeshProUGUI MenüSchließenText;
    public TextMeshProUGUI MapStandortText;
    public TextMeshProUGUI GameOverText;
    public TextMeshProUGUI ReviveBtnText;
    public TextMeshProUGUI BackToMenuInGameOverText;
    public TextMeshProUGUI DuHastXVonDiesemItemText;
    public TextMeshProUGUI DartBeendenText;
    public TextMeshProUGUI DartSteuerungAnweisungText;
    public TextMeshProUGUI PausedText;
    public TextMeshProUGUI ResumeBtnText;
    public TextMeshProUGUI OpenSettingsBtnText;
    public TextMeshProUGUI BackFromSettingsBtnText;
    public TextMeshProUGUI LanguageText;
    public TextMeshProUGUI TemusQuestName;
    public TextMeshProUGUI TemusQuestBeschreibung;
    public TextMeshProUGUI VorratslieferungQuestName;
    public TextMeshProUGUI VorratslieferungQuestBeschreibung;
    public TextMeshProUGUI AusgesperrtQuestName;
    public TextMeshProUGUI TagebuchQuestName;
    public TextMeshProUGUI BeerenHungerQuestName;
    public TextMeshProUGUI VogelGourmetQuestName;
    public TextMeshProUGUI BesiegeDenDrachenQuestName;
    public TextMeshProUGUI BesiegeDenGolemQuestName;
    public TextMeshProUGUI KristallSucheQuestName;
    public TextMeshProUGUI GilbertQuestName;

    public TextMeshProUGUI GilbertQuestBeschreibung;
    public TextMeshProUGUI AusgesperrtQuestBeschreibung;
    public TextMeshProUGUI TagebuchQuestBeschreibung;
    public TextMeshProUGUI BeerenHungerQuestBeschreibung;
    public TextMeshProUGUI VogelGourmetQuestBeschreibung;
    public TextMeshProUGUI BesiegeDenDrachenQuestBeschreibung;
    public TextMeshProUGUI BesiegeDenGolemQuestBeschreibung;
    public TextMeshProUGUI KristallSucheQuestBeschreibung;
    public TextMeshProUGUI SoundeffekteVolTitle;
    public TextMeshProUGUI MusikVolTitle;
    public TextMeshProUGUI VerlassenText;

    /// <summary>
    /// Controller navigation targets indexed by InvSlotsIndex. The jump tables in Update reach
    /// indices 0 to 36, so this array needs at least 37 entries laid out in that order.
    /// </summary>
    public Button[] InventoryBtns; //InventoryButtons + Get Buttons
    /// <summary>
    /// Index of the hovered slot for stick navigation. The jump tables in Update treat 0-27 as four
    /// rows of seven (0-6, 7-13, 14-20, 21-27) and 28-36 as a second block of three rows of three
    /// (28-30, 31-33, 34-36). Each block wraps vertically, and a horizontal move off a row's edge
    /// jumps into the other block.
    /// </summary>
    public int InvSlotsIndex;

    [Header("Inventory Manager")] public GameObject ItemEditPopUp; //UI for Use/Destroy ITEM
    public Button UseButton;
    public Button DeleteButton;
    public Button AbbrechenInItemPopUpBtn;
    /// <summary>
    /// Slot under the cursor, or the slot chosen for the Use/Delete pop-up. HoverInvSlot sets it
    /// even for empty slots, which is why UseItem and DeleteItem test it for null and for a child
    /// before reading the child's ItemBtn. It is set to null when the last item of a stack is used
    /// or deleted.
    /// </summary>
    public GameObject CurrentItemBtn;
    public TextMeshProUGUI currentItemName;
    public TextMeshProUGUI currentItemDescription;
    public Image currentItemSprite;

    public GameObject[] InventorySlots;
    public GameObject[] BasisItemSlots;
    public GameObject[] SharkTeethSlots;
    public GameObject HealPotPrefab;
    public GameObject StrengthPotPrefab;
    public GameObject ShieldPotPrefab;
    public GameObject SpeedPotPrefab;
    /// <summary>
    /// True while the Use/Delete/Cancel pop-up has controller focus; while it is set, Update moves
    /// choosedItemControllerIndex instead of the slot cursor.
    /// </summary>
    public bool itemSelectedController;
    /// <summary>
    /// Pop-up entry under controller focus: 0 Use, 1 Delete, 2 Cancel (Abbrechen), matching what
    /// the jump button triggers in Update.
    /// </summary>
    public int choosedItemControllerIndex;
    /// <summary>
    /// Edge-trigger gate for left-stick navigation. Each stick move that acts sets it false, and
    /// Update sets it true again only once both Vertical and Horizontal read exactly 0, so holding
    /// the stick moves one step rather than one per frame. The volume setters also clear it, which
    /// limits controller volume changes to one 0.05 step per push.
    /// </summary>
    public bool controllerStickBackToMiddle = true;
    /// <summary>
    /// Reset to true in Update whenever both right-stick axes read 0; nothing in this class sets it
    /// false.
    /// </summary>
    public bool rightControllerStickBackToMiddle = true;

    public Animator InvAnim;
    public GameObject[] ItemBtns;

    public Button openInvMobileBtn;

    [Header("Pause UI")]
    public GameObject PauseUI;
    /// <summary>
    /// Pause entries in the order Update navigates them: 0 resumes, 1 opens settings, 2 returns to
    /// the home menu. Each needs an Image on its first child, which ChooseNewPauseObj hides.
    /// </summary>
    public Button[] PauseBtns;
    public Button currentPauseUiObject;
    public int PauseUIIndex;
    public Button ResumeBtn;
    public Button SettingsBtn;

    public Button ExitBtn;

    [Header("Settings UI")] public GameObject PauseAndSettingsParent;
    public GameObject SettingsUI;
    public GameObject PixelizeUI;
    public Toggle PixelizeToggle;
    public Toggle ScreenshakeToggle;
    /// <summary>
    /// Settings rows addressed by SettingsUIIndex, following how Update handles each index: 0 music
    /// slider, 1 SFX slider, 2 language switch, 3 screen-shake toggle, 4 pixelize toggle, 5 back
    /// button. Elements without a Button component show selection through the Image on their first
    /// child.
    /// </summary>
    public GameObject[] SettingsUIObjects;
    public int SettingsUIIndex;
    public GameObject currentEinstellungElements;
    public Slider MusicSlider;
    public Slider sfxSlider;
    public AudioMixer musicAudioMixer;
    public AudioMixer sfxAudioMixer;

    /// <summary>
    /// Decibel range for the mixers' exposed "volume" parameter. Slider values 0..1 map linearly
    /// onto -32..+6 dB, and the 38 used in the setters is VOLUME_DB_MAX - VOLUME_DB_MIN = 6 -
    /// (-32).
    /// </summary>
    const float VOLUME_DB_MIN = -32f;
    const float VOLUME_DB_MAX = 6f;

    public TextMeshProUGUI musikVolumeProzent;
    public TextMeshProUGUI sfxVolumeProzent;

    public UnityEngine.UI.Image LanguageImage;
    public Sprite German;
    public Sprite Englisch;
    public Button SwitchLanguageBtn;
    public Button BackBtnSettings;
    
    public GameObject SceneTransitionUI;
    public GameObject MakiHeadObject;

    [Header("Fische im Fisch Handbuch")] public GameObject Blaubarsch;
    [Header("Fische im Fisch Handbuch")] public GameObject Smaragdbarsch;
    [Header("Fische im Fisch Handbuch")] public GameObject Goldbarsch;
    [Header("Fische im Fisch Handbuch")] public GameObject Kettenbarsch;
    [Header("Fische im Fisch Handbuch")] public GameObject Feuerfisch;
    [Header("Fische im Fisch Handbuch")] public GameObject Lianenfisch;
    public TextMeshProUGUI fischNameText;
    public TextMeshProUGUI fischFundortText;
    public TextMeshProUGUI fischSeltenheitText;
    public TextMeshProUGUI fischBeschreibungText;
    public TextMeshProUGUI fischBuchSeiteText;
    public TextMeshProUGUI fischFundortTitleText;
    public TextMeshProUGUI fischSeltenheitTitleText;
    public TextMeshProUGUI fischBeschreibungTitleText;
    public Button nextFishBtn;
    public Button prevFishBtn;

    public TextMeshProUGUI fishBuchTabBtnText;

    public GameObject QuestContainerToMove;

    /// <summary>
    /// Last opened tab, which openMenu reopens: 1 inventory, 2 map, 3 quests, 4 fish book.
    /// </summary>
    public int currentInvPage = 1;

    /// <summary>
    /// Cover images over each map's rooms, indexed by the room numbers stored in the save's
    /// RäumeAufgedeckt lists. OpenMapUI hides the covers of rooms listed there.
    /// </summary>
    public Image[] NekrosiAbdeckungen;
    public Image[] PlantaniaAbdeckungen;
    public Image[] VulcanioAbdeckungen;
    public Image MCoin;
    public Image ACoin;
    public Image KCoin;
    public Image ICoin;

    public GameObject StrengthIcon_Inventory;
    public GameObject SpeedIcon_Inventory;
    public GameObject ShieldIcon_Inventory;

    /// <summary>
    /// Moved by HoverInvSlot onto the hovered slot's position.
    /// </summary>
    public GameObject InvCursor;

    /// <summary>
    /// Shared cooldown flag for both settings toggles. It is cleared while a toggle coroutine runs
    /// and restored after 0.5 s of real time, so a second change to either toggle in that window is
    /// ignored, including the onValueChanged echo caused when the controller path sets isOn.
    /// </summary>
    private bool canDoSomething = true;

    /// <summary>
    /// Fish book pages. currentFischBuchSeite indexes this array, and nextFish and prevFish wrap
    /// over its length.
    /// </summary>
    public Fisch[] Fische;
    public int currentFischBuchSeite;

    /// <summary>
    /// While true, Update skips the pause and inventory shortcuts. OpenMinigame sets it, and
    /// EndMinigame clears it after a short delay.
    /// </summary>
    public bool inMiniGame;

    public GameObject MinigameBeendenAnweisung;
    public TextMeshProUGUI MinigameBeendenAnweisungText;
    /// <summary>
    /// Button hint appended to the localized end-minigame text in OpenMinigame.
    /// </summary>
    public string MinigameBeendenAnweisungTextBtns;

    /// <summary>
    /// Resolves the scene references, applies the saved audio and toggle settings, wires every
    /// button, slider and toggle listener, and finally localizes the texts. SetMusicVolume and
    /// SetSFXVolume run before the slider listeners are added, so their slider assignment does not
    /// call the setter a second time.
    /// </summary>
    void Start()
    {
        // Requires an active object named "SaveManager" with a SaveManager component. Otherwise
        // GameObject.Find returns null, the GetComponent call throws, and the rest of Start does
        // not run.
        saver = GameObject.Find("SaveManager").GetComponent<SaveManager>();
        p = FindObjectOfType<Player>();

        if (saver.playedOnMobile == true)
        {
            mobileUI.SetActive(true);
        }
        else
        {
            mobileUI.SetActive(false);
        }

        // A missing saved volume defaults to 0.5, which the setters turn into 0.5 * 38 - 32 = -13
        // dB.
        SetMusicVolume(PlayerPrefs.GetFloat("Music", 0.5f));
        SetSFXVolume(PlayerPrefs.GetFloat("SFX", 0.5f));

        //buttons in inventar
        InventoryBtn.onClick.AddListener(OpenInventoryUI);
        MapBtn.onClick.AddListener(OpenMapUI);
        QuestBtn.onClick.AddListener(OpenQuestUI);

        MusicSlider.onValueChanged.AddListener(SetMusicVolume);
        sfxSlider.onValueChanged.AddListener(SetSFXVolume);

        SwitchLanguageBtn.onClick.AddListener(NextLanguage);

        BackToHomeMenuAfterDeathBtn.onClick.AddListener(BackToHomeMenu);
        ReviveMakiBtn.onClick.AddListener(RevivePlayer);

        UseButton.onClick.AddListener(UseItem);
        DeleteButton.onClick.AddListener(DeleteItem);
        AbbrechenInItemPopUpBtn.onClick.AddListener(AbbrechenInItemPopUp);

        openInvMobileBtn.onClick.AddListener(openMenu);

        BackBtnSettings.onClick.AddListener(BackFromSettings);
        ResumeBtn.onClick.AddListener(resumeGame);
        SettingsBtn.onClick.AddListener(openSettings);
        LeaveGameBtn.onClick.AddListener(BackToHomeMenu);

        nextFishBtn.onClick.AddListener(nextFish);
        prevFishBtn.onClick.AddListener(prevFish);
        FischBuchBtn.onClick.AddListener(OpenFischBuchUI);
        
        // The lambdas drop the new bool and pass the Toggle itself. The handlers ignore their
        // argument and only flip the saved preference, guarded by canDoSomething.
        PixelizeToggle.onValueChanged.AddListener((bool a) => { triggertogglePixelization(PixelizeToggle); });
        ScreenshakeToggle.onValueChanged.AddListener((bool a) => { triggertoggleScreenShake(ScreenshakeToggle); });

        

        // A stored 0 means the effect is on, so the toggle shows on for 0. SetIsOnWithoutNotify
        // restores the visual state without firing onValueChanged, which would otherwise start the
        // toggle coroutine and flip the saved value.
        if (PlayerPrefs.GetInt("ScreenShake", 0) == 0)
        {
            ScreenshakeToggle.SetIsOnWithoutNotify(true);
        }
       else
        {
            ScreenshakeToggle.SetIsOnWithoutNotify(false);
        }
       
        if (PlayerPrefs.GetInt("Pixelize3D", 0) == 0)
        {
            PixelizeToggle.SetIsOnWithoutNotify(true);
        }
        else
        {
            PixelizeToggle.SetIsOnWithoutNotify(false);
        }
       
        ApplyLanguageOnInventory();
    }

    /// <summary>
    /// Places MakiHead on the map marker for the saved room in the current scene. The marker set is
    /// chosen by build index (1, 4 or 5), and a marker is used only when the save holds that
    /// scene's map; otherwise MapDungeon1 is hidden and the no-map text is shown. OpenMapUI calls
    /// this after activating the map.
    /// </summary>
    public void RefreshMapLocation()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1 && p.save.gotDungeon1Map)
        {
            // Room 4 takes its marker from aufzug's current position rather than from
            // RoomPositions.
            if (p.save.currentSavedRoom != 4)
            {
                MakiHead.transform.position =
                    RoomPositions[p.save.currentSavedRoom].transform.position;
            }
            else
            {
                // Compares only the x and y of aufzug's position with each Etage value. Unity's
                // Vector2 == allows only a tiny tolerance, so while aufzug is between two Etage
                // positions none of the checks matches and MakiHead keeps its previous position.
                if ( new Vector2(aufzug.gameObject.transform.position.x,aufzug.gameObject.transform.position.y) == aufzug.Etage1)
                {
                   MakiHead.transform.position = MapAufzugraumUG4.transform.position;
                }
               if (new Vector2(aufzug.gameObject.transform.position.x, aufzug.gameObject.transform.position.y) == aufzug.Etage2)
               {
                   MakiHead.transform.position = MapAufzugraumUG3.transform.position;
               }
               if ( new Vector2(aufzug.gameObject.transform.position.x, aufzug.gameObject.transform.position.y) == aufzug.Etage3)
               {
                   MakiHead.transform.position = MapAufzugraumUG2.transform.position;
               }
               if (new Vector2(aufzug.gameObject.transform.position.x, aufzug.gameObject.transform.position.y) == aufzug.Etage4)
               {
                   MakiHead.transform.position = MapAufzugraumUG1.transform.position;
               }
               if (new Vector2(aufzug.gameObject.transform.position.x, aufzug.gameObject.transform.position.y) == aufzug.Etage5)
               {
                   MakiHead.transform.position = MapAufzugraumEG.transform.position;
               }
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 4 && p.save.gotDungeon2Map)
        {
            // Room 10 shares marker 9 with room 9, so a saved room 10 puts MakiHead at
            // RoomPositionsPlantania[9]; every other number indexes the array directly.
            if (p.save.currentSavedRoom_Plantania == 10)
            {
                MakiHead.transform.position = RoomPositionsPlantania[9].transform.position;
            }
            else
            {
                MakiHead.transform.position = RoomPositionsPlantania[p.save.currentSavedRoom_Plantania].transform.position;
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 5 && p.save.gotDungeon3Map)
        {
            MakiHead.transform.position = RoomPositionsVulcanio[p.save.currentSavedRoom_Vulcanio].transform.position;
        }
        else
        {
            // Reached in any scene other than 1, 4 or 5, or when the save lacks that scene's map.
            MapDungeon1.SetActive(false);
            textWhenDontHaveMap.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the pause menu with the first entry (resume) focused, stops p's movement and freezes
    /// game time. Because Time.timeScale becomes 0, later delays must use unscaled time or restore
    /// the scale first, as resumeGame and the toggle coroutines do.
    /// </summary>
    public void pauseGame()
    {
        PauseUIIndex = 0;
        currentPauseUiObject = PauseBtns[PauseUIIndex];
        ChooseNewPauseObj(PauseBtns[PauseUIIndex]);
        p.canMove = false;
        
        // Velocity is zeroed on whichever rigidbody p carries, 2D or 3D, so p starts from rest
        // when time resumes instead of keeping its old velocity.
        if (p.GetComponent<Rigidbody2D>())
        {
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        if (p.GetComponent<Rigidbody>())
        {
            p.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        Time.timeScale = 0;
        PauseAndSettingsParent.SetActive(true);

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    /// <summary>
    /// Restores time before scheduling deactivatePauseUI, because Invoke counts scaled time and
    /// with timeScale still 0 the 0.4 s delay would never elapse. The delay lets the parent's "Out"
    /// animation play before the panel is switched off and p may move again.
    /// </summary>
    public void resumeGame()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.None;
        Time.timeScale = 1;
        PauseAndSettingsParent.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivatePauseUI", 0.4f);
    }

    /// <summary>
    /// Invoked by name from resumeGame, so renaming this method breaks that string reference.
    /// </summary>
    public void deactivatePauseUI()
    {
        PauseAndSettingsParent.SetActive(false);
        p.canMove = true;
    }

    /// <summary>
    /// Switches from the pause page to settings with row 0 (the music slider) focused. All
    /// first-child highlight images are hidden first so that only the row chosen by
    /// ChooseNewSettingsObj shows one. currentEinstellungElements is set to row 0 before that call,
    /// so the call's clean-up step acts on row 0 itself before highlighting it.
    /// </summary>
    public void openSettings()
    {
        foreach (GameObject obj in SettingsUIObjects)
        {
            obj.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }

        SettingsUIIndex = 0;
        currentEinstellungElements = SettingsUIObjects[SettingsUIIndex];
        ChooseNewSettingsObj(SettingsUIObjects[SettingsUIIndex]);

        PauseUI.SetActive(false);
        SettingsUI.SetActive(true);
    }


    /// <summary>
    /// Starts the SceneTrans fade and loads scene 0 two seconds later. timeScale is reset to 1
    /// first because the menu may have frozen time and Invoke waits in scaled time. Both the pause
    /// menu and the game-over panel use this.
    /// </summary>
    public void BackToHomeMenu()
    {
        Time.timeScale = 1;
        FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");

        Invoke("toHomeScene", 2f);
    }

    /// <summary>
    /// Invoked by name from BackToHomeMenu; shows the cursor before loading build index 0.
    /// </summary>
    public void toHomeScene()
    {
        Cursor.visible = true;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Returns from settings to the pause page with the resume entry focused. It is hooked to the
    /// settings back button and, in Update, to Escape or ControllerAttack while settings are open.
    /// </summary>
    public void BackFromSettings()
    {
        foreach (Button btn in PauseBtns)
        {
            btn.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }

        PauseUIIndex = 0;
        currentPauseUiObject = PauseBtns[PauseUIIndex];
        ChooseNewPauseObj(PauseBtns[PauseUIIndex]);
        SettingsUI.SetActive(false);
        PauseUI.SetActive(true);
    }
    
    /// <summary>
    /// Applies a 0..1 slider value to the SFX mixer and stores it under "SFX". It is called by the
    /// slider's listener, by Start with the saved value, and by Update's controller stepping in
    /// 0.05 increments.
    /// </summary>
    public void SetSFXVolume(float volume)
    {
        controllerStickBackToMiddle = false;
        // Keeps the slider in step when the call did not come from the slider. When it did, the
        // value is unchanged, and assigning a Slider the value it already has does not fire
        // onValueChanged again.
        sfxSlider.value = volume;

        float newVolume;

        // Values under 0.0001 mute the mixer at -80 dB instead of landing on the -32 dB floor of
        // the linear map.
        if (volume < 0.0001)
        {
            newVolume = -80;
        }
        else
        {
            // Linear map onto -32..+6 dB: 0.25 gives 0.25 * 38 - 32 = -22.5 dB, and 1.0 gives +6
            // dB.
            newVolume = ( volume * 38) + VOLUME_DB_MIN;
        }

        //alle sounds die SFX sind, nutzen diese Audio Mixer
        sfxAudioMixer.SetFloat("volume", newVolume);

        //speichere aktuelle lautstärke in Playerprefs, um sie für immer gleich zu behalten
        PlayerPrefs.SetFloat("SFX", volume);
    }

    /// <summary>
    /// Same mapping as SetSFXVolume, applied to the music mixer and stored under "Music".
    /// </summary>
    public void SetMusicVolume(float volume)
    {
        controllerStickBackToMiddle = false;
        MusicSlider.value = volume;

        float newVolume;

        if (volume < 0.0001)
        {
            newVolume = -80;
        }
        else
        {
            newVolume = (volume * 38) + VOLUME_DB_MIN;
        }

        //alle sounds die Musik sind, nutzen diese Audio Mixer
        musicAudioMixer.SetFloat("volume", newVolume);

        //speichere aktuelle lautstärke in Playerprefs, um sie für immer gleich zu behalten
        PlayerPrefs.SetFloat("Music", volume);
    }

    /// <summary>
    /// Flips "Sprache" between 0 (English texts) and 1 (German texts) and relocalizes the menu; any
    /// other stored value is left as it is. Clearing controllerStickBackToMiddle means the next
    /// stick move registers only after the stick has centred again.
    /// </summary>
    public void NextLanguage()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        controllerStickBackToMiddle = false;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            PlayerPrefs.SetInt("Sprache", 1);
            ApplyLanguageOnInventory();
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            PlayerPrefs.SetInt("Sprache", 0);
            ApplyLanguageOnInventory();
        }
    }

    /// <summary>
    /// Writes the static menu labels for the stored language: 1 selects the German strings and the
    /// German sprite, 0 the English ones, and any other value changes no text. Item names, fish
    /// pages and the fish book tab label are localized separately when they are shown.
    /// </summary>
    public void ApplyLanguageOnInventory()
    {
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            LanguageImage.sprite = German;
            UseBtnText.text = "Benutzen";
            DeleteBtnText.text = "Zerstören";
            AbbrechenBtnText.text = "Abbrechen";
            QuestTabBtnText.text = "Aufgaben";
            MapTabBentText.text = "Karte";
            InventarTabBtnText.text = "Inventar";
            KeineAufgabenText.text = "-Noch keine Aufgabe bekommen-";
            KeineMapText.text = "-Noch keine Karte gefunden-";
            // The <sprite name=...> tags are TextMeshPro inline sprites resolved from the text's
            // sprite asset.
            MenüSchließenText.text = "Menü schließen: <sprite name=ESC> / <sprite name=XBox Menu>";
            MapStandortText.text = "Standort";
            SoundeffekteVolTitle.text = "Soundeffekte:";
            MusikVolTitle.text = "Musik:";
            VerlassenText.text = "Verlassen";
            GameOverText.text = "Du bist Tot!";
            ReviveBtnText.text = "Wiederbeleben";
            BackToMenuInGameOverText.text = "Zum Menü";
            DuHastXVonDiesemItemText.text = "Im Inventar: ";
            DartBeendenText.text = "Beenden: [ESC] / ";
            DartSteuerungAnweisungText.text = "Richtung bestätigen:";
            ResumeBtnText.text = "Fortfahren";
            PausedText.text = "Pausiert";
            OpenSettingsBtnText.text = "Einstellungen";
            BackFromSettingsBtnText.text = "Zurück";
            LanguageText.text = "Sprache";

            fischBeschreibungTitleText.text = "-BESCHREIBUNG-";
            fischFundortTitleText.text = "FUNDORT";
            fischSeltenheitTitleText.text = "SELTENHEIT";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            LanguageImage.sprite = Englisch;
            UseBtnText.text = "Use";
            DeleteBtnText.text = "Destroy";
            AbbrechenBtnText.text = "Back";
            QuestTabBtnText.text = "Quests";
            MapTabBentText.text = "Map";
            InventarTabBtnText.text = "Inventory";
            KeineAufgabenText.text = "-No Quests yet-";
            KeineMapText.text = "-No maps yet-";
            MenüSchließenText.text = "Close Inventory: <sprite name=ESC> / <sprite name=XBox Menu>";
            MapStandortText.text = "Location";
            SoundeffekteVolTitle.text = "Soundeffects:";
            MusikVolTitle.text = "Music:";
            VerlassenText.text = "Back to Home";
            GameOverText.text = "You are dead!";
            ReviveBtnText.text = "Revive";
            BackToMenuInGameOverText.text = "Back to Menu";
            DuHastXVonDiesemItemText.text = "In your inventory: ";
            DartBeendenText.text = "End Game: [ESC] / ";
            DartSteuerungAnweisungText.text = "Accept direction:";
            ResumeBtnText.text = "Resume";
            PausedText.text = "Paused";
            OpenSettingsBtnText.text = "Settings";
            BackFromSettingsBtnText.text = "Back";
            LanguageText.text = "Language";

            fischBeschreibungTitleText.text = "-DESCRIPTION-";
            fischFundortTitleText.text = "HABITAT";
            fischSeltenheitTitleText.text = "RARITY";
        }
    }

    /// <summary>
    /// Mouse path for the screen-shake toggle. The argument is ignored, and nothing happens while
    /// canDoSomething is false, that is, during either toggle's cooldown.
    /// </summary>
    public void triggertoggleScreenShake(bool screenShakeOnOrOff)
    {
        if (canDoSomething == true)
        {
            StartCoroutine(toggleScreenShake());
        }
    }

    /// <summary>
    /// Flips the saved "ScreenShake" value (0 on, 1 off) and blocks both toggles' handlers through
    /// canDoSomething for 0.5 s. The click has already changed the toggle's visual state, so only
    /// the preference is written here.
    /// </summary>
    public IEnumerator toggleScreenShake()
    {

        canDoSomething = false;
        ScreenshakeToggle.interactable = false;

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();

        if (PlayerPrefs.GetInt("ScreenShake", 0) == 0)
        {
            PlayerPrefs.SetInt("ScreenShake", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ScreenShake", 0);
        }

        // WaitForSecondsRealtime is needed because settings are reached from the pause menu with
        // Time.timeScale at 0, where a scaled wait would never finish.
        yield return new WaitForSecondsRealtime(0.5f);


        ScreenshakeToggleInteractable();
    }

    public void ScreenshakeToggleInteractable()
    {
        canDoSomething = true;
        ScreenshakeToggle.interactable = true;
    }

    /// <summary>
    /// Controller path: flips the preference and sets isOn to match. canDoSomething is cleared
    /// before isOn changes, so the onValueChanged listener fired by isOn reaches
    /// triggertoggleScreenShake and does nothing, and the preference is flipped only once.
    /// </summary>
    public IEnumerator toggleScreenShakeController()
    {
        ScreenshakeToggle.interactable = false;
        canDoSomething = false;

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        if (PlayerPrefs.GetInt("ScreenShake", 0) == 0)
        {
            PlayerPrefs.SetInt("ScreenShake", 1);
            ScreenshakeToggle.isOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("ScreenShake", 0);
            ScreenshakeToggle.isOn = true;
        }

        yield return new WaitForSecondsRealtime(0.5f);

        ScreenshakeToggleInteractable();
    }


    public void triggertogglePixelization(bool PixelizationOnOrOff)
    {
        if (canDoSomething == true)
        {
            StartCoroutine(togglePixelization());
        }
    }

    /// <summary>
    /// Same cooldown scheme for "Pixelize3D" (0 on, 1 off). CheckForPixelization runs on the found
    /// Player before the flip and on p after it, so the last call sees the new value.
    /// </summary>
    public IEnumerator togglePixelization()
    {
        PixelizeToggle.interactable = false;
        canDoSomething = false;

        FindObjectOfType<Player>().CheckForPixelization();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        if (PlayerPrefs.GetInt("Pixelize3D", 0) == 0)
        {
            PlayerPrefs.SetInt("Pixelize3D", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Pixelize3D", 0);
        }

        p.CheckForPixelization();

        yield return new WaitForSecondsRealtime(0.5f);


        PixelizationToggleInteractable();
    }

    public void PixelizationToggleInteractable()
    {
        canDoSomething = true;
        PixelizeToggle.interactable = true;
    }

    /// <summary>
    /// Controller path for pixelization. It does nothing while canDoSomething is false; otherwise
    /// it flips the preference, sets isOn to match (the listener echo is blocked by the cleared
    /// flag), re-applies the setting through p.CheckForPixelization, and waits out the 0.5 s
    /// real-time cooldown.
    /// </summary>
    public IEnumerator togglePixelizationController()
    {
        if (canDoSomething == true)
        {
            PixelizeToggle.interactable = false;
            canDoSomething = false;

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
            if (PlayerPrefs.GetInt("Pixelize3D", 0) == 0)
            {
                PlayerPrefs.SetInt("Pixelize3D", 1);
                PixelizeToggle.isOn = false;
            }
            else
            {
                PlayerPrefs.SetInt("Pixelize3D", 0);
                PixelizeToggle.isOn = true;
            }

            p.CheckForPixelization();

            yield return new WaitForSecondsRealtime(0.5f);
            
            PixelizationToggleInteractable();
        }
    }

    /// <summary>
    /// Shows the game-over panel and asks the ControllerAntwortManager on the object named
    /// "AntwortControllerManager" to select a button for controller input. The cursor is made
    /// visible but locked.
    /// </summary>
    public void OpenGameOverMenu()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.Locked;
        GameOverPanel.SetActive(true);
        GameObject.Find("AntwortControllerManager").GetComponent<ControllerAntwortManager>().SelectButtonWhenAufzugUIOpened();
    }

    /// <summary>
    /// Fades out and reloads the active scene after 2 s. timeScale is set to 1 first so the Invoke
    /// delay runs.
    /// </summary>
    public void RevivePlayer()
    {
        Time.timeScale = 1;
        Cursor.visible = false;
        FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");

        Invoke("restartCurrentScene", 2f);
    }

    /// <summary>
    /// Invoked by name from RevivePlayer; reloads the scene by the active scene's build index.
    /// </summary>
    public void restartCurrentScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void SaveGame()
    {
        //SAVE
        p.Save();
    }

    /// <summary>
    /// Opens the inventory tab: stops p, rebuilds the slots from p.save.Items, shows buff timers
    /// and the current scene's four coins, hovers slot 0 and freezes time. aktualisiereInventar
    /// must run before HoverInvSlot so the hovered slot already holds its newly created item.
    /// </summary>
    public void OpenInventoryUI()
    {
        p.canMove = false;//Maki kann sich nicht bewegen soange INV offen
        if (p.GetComponent<Rigidbody2D>())
        {
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        if (p.GetComponent<Rigidbody>())
        {
            p.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        // Remembered so openMenu returns to this tab.
        currentInvPage = 1;
        aktualisiereInventar();
        InventoryParentUI.SetActive(true);

        // All four coins start black, and only those the save records for this scene turn white.
        // In scenes other than 1, 3, 4 and 5 they stay black.
        MCoin.color = Color.black;
        ACoin.color = Color.black;
        KCoin.color = Color.black;
        ICoin.color = Color.black;
        
        // Remaining buff time is shown as "00:" plus whole seconds, so 42.7 becomes "00:42"; a
        // buff at 0 or below hides its icon.
        if (p.StrenghtDuration > 0)
        {
            StrengthIcon_Inventory.SetActive(true);
            StrengthIcon_Inventory.GetComponentInChildren<TextMeshProUGUI>().text = "00:" + ((int)p.StrenghtDuration).ToString();
        }
        else
        {
            StrengthIcon_Inventory.SetActive(false);
        }
        if (p.SpeedDuration > 0)
        {
            SpeedIcon_Inventory.SetActive(true);
            SpeedIcon_Inventory.GetComponentInChildren<TextMeshProUGUI>().text = "00:" + ((int)p.SpeedDuration).ToString();
        }
        else
        {
            SpeedIcon_Inventory.SetActive(false);
        }
        if (p.ShieldDuration > 0)
        {
            ShieldIcon_Inventory.SetActive(true);
            ShieldIcon_Inventory.GetComponentInChildren<TextMeshProUGUI>().text = "00:" + ((int)p.ShieldDuration).ToString();
        }
        else
        {
            ShieldIcon_Inventory.SetActive(false);
        }
        
        if (SceneManager.GetActiveScene().buildIndex == 1
            || SceneManager.GetActiveScene().buildIndex == 4
            || SceneManager.GetActiveScene().buildIndex == 5
            || SceneManager.GetActiveScene().buildIndex == 3) //Coins in Dungeons zeigen, die behalten wurden
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                if (p.save.MakiCoin1 == true)
                {
                    MCoin.color = Color.white;
                    
                }
                if (p.save.MakiCoin2 == true)
                {
                    ACoin.color = Color.white;
                }
                if (p.save.MakiCoin3 == true)
                {
                    KCoin.color = Color.white;
                }
                if (p.save.MakiCoin4 == true)
                {
                    ICoin.color = Color.white;
                }
            }
            

            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                if (p.save.MakiCoin1_Harbonia == true)
                {
                    MCoin.color = Color.white;
                }
                if (p.save.MakiCoin2_Harbonia == true)
                {
                    ACoin.color = Color.white;
                }
                if (p.save.MakiCoin3_Harbonia == true)
                {
                    KCoin.color = Color.white;
                }
                if (p.save.MakiCoin4_Harbonia == true)
                {
                    ICoin.color = Color.white;
                }
            }

            if (SceneManager.GetActiveScene().buildIndex == 4)
            {
                if (p.save.MakiCoin1_Plantania == true)
                {
                    MCoin.color = Color.white;
                }
                if (p.save.MakiCoin2_Plantania == true)
                {
                    ACoin.color = Color.white;
                }
                if (p.save.MakiCoin3_Plantania == true)
                {
                    KCoin.color = Color.white;
                }
                if (p.save.MakiCoin4_Plantania == true)
                {
                    ICoin.color = Color.white;
                }
            }

            if (SceneManager.GetActiveScene().buildIndex == 5)
            {
                if (p.save.MakiCoin1_Vulkan == true)
                {
                    MCoin.color = Color.white;
                }
                if (p.save.MakiCoin2_Vulkan == true)
                {
                    ACoin.color = Color.white;
                }
                if (p.save.MakiCoin3_Vulkan == true)
                {
                    KCoin.color = Color.white;
                }
                if (p.save.MakiCoin4_Vulkan == true)
                {
                    ICoin.color = Color.white;
                }
            }
        }


        // Focus starts on slot 0, which also fills the name, description and icon panel and moves
        // InvCursor there.
        HoverInvSlot(InventoryBtns[0]);

        InventoryUI.SetActive(true);
        MapUI.SetActive(false);
        QuestUI.SetActive(false);
        FischBuchUI.SetActive(false);


        // Marks this tab as open for the bumper logic in Update.
        InventoryBtn.interactable = false;
        MapBtn.interactable = true;
        QuestBtn.interactable = true;
        
        // The fish book tab is clickable only when the save's Items list contains "FishBook".
        if (p.save.Items.Contains("FishBook"))
        {
            FischBuchBtn.interactable = true;
        }
        else
        {
            FischBuchBtn.interactable = false;
        }

        Cursor.visible = true;
        // Time is frozen last, after the UI is built. Any Invoke or scaled wait started while the
        // menu is open will not advance until closeInventory restores the time scale.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Opens the map tab and shows only the current scene's map, provided the save holds that map;
    /// otherwise the no-map text stays visible. A map that is shown first re-covers all its rooms,
    /// then uncovers those listed in the save's RäumeAufgedeckt list, and finally places MakiHead
    /// through RefreshMapLocation.
    /// </summary>
    public void OpenMapUI()
    {
        // Leaving the inventory tab drops controller focus from the item pop-up.
        itemSelectedController = false;
        currentInvPage = 2;
        InventoryParentUI.SetActive(true);

        p.canMove = false;

        if (p.GetComponent<Rigidbody2D>())
        {
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        if (p.GetComponent<Rigidbody>())
        {
            p.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        Cursor.visible = true;
        Time.timeScale = 0;
        MapUI.SetActive(true);
        InventoryUI.SetActive(false);
        QuestUI.SetActive(false);
        FischBuchUI.SetActive(false);

        InventoryBtn.interactable = true;
        MapBtn.interactable = false;
        QuestBtn.interactable = true;
        
        if (p.save.Items.Contains("FishBook"))
        {
            FischBuchBtn.interactable = true;
        }
        else
        {
            FischBuchBtn.interactable = false;
        }

        // Resets to the no-map state; the blocks below switch on the matching map.
        MapDungeon1.SetActive(false);
        MapDungeon2.SetActive(false);
        MakiHeadObject.SetActive(false);
        textWhenDontHaveMap.gameObject.SetActive(true);

        if (p.save.gotDungeon1Map)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1) //aktuell in diesem Dungeon
            {
                foreach (Image image in NekrosiAbdeckungen)
                {
                    image.enabled = true;
                }
                
                // Each stored number must be a valid index into the cover array. For example, a
                // list [0, 3] uncovers covers 0 and 3 and leaves the rest covered.
                if (p.save.RäumeAufgedeckt_Nekrosi.Count > 0)
                {
                    foreach (int i in p.save.RäumeAufgedeckt_Nekrosi)
                    {
                        NekrosiAbdeckungen[i].enabled = false;
                    }
                }
                
                MakiHeadObject.SetActive(true);
                MapDungeon1.SetActive(true);
                textWhenDontHaveMap.gameObject.SetActive(false);

                RefreshMapLocation();
            }
        }
       
        if (p.save.gotDungeon2Map)
        {
            if (SceneManager.GetActiveScene().buildIndex == 4) //aktuell in diesem Dungeon
            {
                foreach (Image image in PlantaniaAbdeckungen)
                {
                    image.enabled = true;
                }
                
                if (p.save.RäumeAufgedeckt_Plantania.Count > 0)
                {
                    foreach (int i in p.save.RäumeAufgedeckt_Plantania)
                    {
                        PlantaniaAbdeckungen[i].enabled = false;
                    }
                }
                
                MakiHeadObject.SetActive(true);
                MapDungeon2.SetActive(true);
                textWhenDontHaveMap.gameObject.SetActive(false);

                RefreshMapLocation();
            }
        }

        if (p.save.gotDungeon3Map)
        {
            if (SceneManager.GetActiveScene().buildIndex == 5) //aktuell in diesem Dungeon
            {
                foreach (Image image in VulcanioAbdeckungen)
                {
                    image.enabled = true;
                }
                
                if (p.save.RäumeAufgedeckt_Vulcanio.Count > 0)
                {
                    foreach (int i in p.save.RäumeAufgedeckt_Vulcanio)
                    {
                        VulcanioAbdeckungen[i].enabled = false;
                    }
                }
                
                MakiHeadObject.SetActive(true);
                MapDungeon3.SetActive(true);
                textWhenDontHaveMap.gameObject.SetActive(false);

                RefreshMapLocation();
            }
        }
    }

    /// <summary>
    /// Opens the quest tab. A quest entry appears once its save counter is above 0 and shows its
    /// first child once the counter reaches that quest's threshold (2, 3 or 4, depending on the
    /// quest). Entries are only switched on in this method, never off.
    /// </summary>
    public void OpenQuestUI() // calls with button
    {
        itemSelectedController = false;
        currentInvPage = 3;
        InventoryParentUI.SetActive(true);
        // The "no quests yet" text depends only on whether FindTemusCellKey is 0.
        if (p.save.FindTemusCellKey == 0)
        {
            KeineAufgabenText.gameObject.SetActive(true);
        }
        else
        {
            KeineAufgabenText.gameObject.SetActive(false);
        }

        p.canMove = false;

        if (p.GetComponent<Rigidbody2D>())
        {
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        if (p.GetComponent<Rigidbody>())
        {
            p.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        Cursor.visible = true;
        Time.timeScale = 0;

        QuestUI.SetActive(true);
        MapUI.SetActive(false);
        InventoryUI.SetActive(false);
        FischBuchUI.SetActive(false);

        InventoryBtn.interactable = true;
        MapBtn.interactable = true;
        QuestBtn.interactable = false;
        
        if (p.save.Items.Contains("FishBook"))
        {
            FischBuchBtn.interactable = true;
        }
        else
        {
            FischBuchBtn.interactable = false;
        }
        

        if (p.save.FindTemusCellKey > 0)
        {
            TemusQuestObject.SetActive(true);

            // For example, FindTemusCellKey 1 shows the entry alone, while 2 or more also shows
            // its first child.
            if (p.save.FindTemusCellKey >= 2)
            {
                TemusQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        
        if (p.save.BringFoodDeliveryToAngrus > 0)
        {
            VorratslieferungQuestObject.SetActive(true);

            if (p.save.BringFoodDeliveryToAngrus >= 3)
            {
                VorratslieferungQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        
        if (p.save.WakeUpBenediktQuest > 0)
        {
            WakeUpBenediktQuestObject.SetActive(true);

            if (p.save.WakeUpBenediktQuest >= 4)
            {
                WakeUpBenediktQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if(p.save.AusgesperrtQuestLudolf > 0)
        {
             AusgesperrtLudolfQuestObject.SetActive(true);

            if(p.save.AusgesperrtQuestLudolf >= 3)
            {
                AusgesperrtLudolfQuestObject.transform.GetChild(0).gameObject.SetActive(true);

            }
        }


        if(p.save.RotschalbanditTagebuchQuest > 0)
        {
            TagebuchQuestObject.SetActive(true);

            if(p.save.RotschalbanditTagebuchQuest >= 3)
            {
                TagebuchQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if(p.save.BeerenHungerQuestRaupe > 0)
        {
            BeerenHungerQuestObject.SetActive(true);

            if(p.save.BeerenHungerQuestRaupe >= 2)
            {
                 BeerenHungerQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if(p.save.PelipesHungerQuest > 0)
        {
             VogelGourmetQuestObject.SetActive(true);

             if(p.save.PelipesHungerQuest >= 2)
             {
                 VogelGourmetQuestObject.transform.GetChild(0).gameObject.SetActive(true);
             }
        }

         if(p.save.VulkanBesiegeDracheQuest > 0)
        {
            BesiegeDenDrachenQuestObject.SetActive(true);
           
            if(p.save.VulkanBesiegeDracheQuest >= 3)
            {
                BesiegeDenDrachenQuestObject.transform.GetChild(0).gameObject.SetActive(true);

            }
        }

         if(p.save.VulkanEntdeckerKristallQuest > 0)
        {
            KristallSucheQuestObject.SetActive(true);

            if(p.save.VulkanEntdeckerKristallQuest >= 2)
            {
                KristallSucheQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

         if(p.save.VulkanRuhestörungQuest > 0)
        {
            BesiegeDenGolemQuestObject.SetActive(true);

            if(p.save.VulkanRuhestörungQuest >= 3)
            {
                BesiegeDenGolemQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if(p.save.PiratenFluchQuest > 0)
        {
            PiratenFluchQuestObject.SetActive(true);

            if(p.save.PiratenFluchQuest >= 2)
            {
                PiratenFluchQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if(p.save.AlteBekannteQuest > 0)
        {
            AlteBekannteQuestObject.SetActive(true);

            if(p.save.AlteBekannteQuest >= 2)
            {
                AlteBekannteQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        if (p.save.FangeAlleFischeQuest > 0)
        {
            FangAlleFischeQuestObject.SetActive(true);

            if (p.save.FangeAlleFischeQuest >= 2)
            {
                FangAlleFischeQuestObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Opens the fish book tab, enlarges its tab button to 1.2 while resetting the other tabs to 1,
    /// then draws the current page through ShowFischUI. It does not check for the "FishBook" item
    /// itself; the tab button and the bumper logic call it only when that item is owned.
    /// </summary>
    public void OpenFischBuchUI() // calls with button
    {
        currentInvPage = 4;
        InventoryParentUI.SetActive(true);
        InventoryBtn.transform.localScale = new Vector2(1f, 1f);
        MapBtn.transform.localScale = new Vector2(1f, 1f);
        QuestBtn.transform.localScale = new Vector2(1f, 1f);
        FischBuchBtn.transform.localScale = new Vector2(1.2f, 1.2f);
        
        p.canMove = false;

        if (p.GetComponent<Rigidbody2D>())
        {
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        if (p.GetComponent<Rigidbody>())
        {
            p.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        Cursor.visible = true;
        Time.timeScale = 0;

        QuestUI.SetActive(false);
        MapUI.SetActive(false);
        InventoryUI.SetActive(false);
        FischBuchUI.SetActive(true);

        InventoryBtn.interactable = true;
        MapBtn.interactable = true;
        QuestBtn.interactable = true;
        FischBuchBtn.interactable = false;

        ShowFischUI();
    }

    /// <summary>
    /// Fills the fish page for currentFischBuchSeite from Fische in the stored language, then shows
    /// the fish's picture only if the save marks that fish as found; otherwise every text field is
    /// replaced by "----". Pages 0 to 5 map to the found flags in the order Blaubarsch,
    /// Smaragdbarsch, Kettenbarsch, Goldbarsch, Lianenfisch, Feuerfisch, so Fische must follow that
    /// order, and pages past 5 always show "----".
    /// </summary>
    public void ShowFischUI()
    {
        Blaubarsch.SetActive(false);
        Smaragdbarsch.SetActive(false);
        Goldbarsch.SetActive(false);
        Kettenbarsch.SetActive(false);
        Feuerfisch.SetActive(false);
        Lianenfisch.SetActive(false);

        // The page label is one-based: index 0 shows "PAGE: 1".
        int seitenanzahlInBuchMachen = currentFischBuchSeite;
            seitenanzahlInBuchMachen++;

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            fischBuchSeiteText.text = "SEITE: " + seitenanzahlInBuchMachen.ToString();
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            fischBuchSeiteText.text = "PAGE: " + seitenanzahlInBuchMachen.ToString();
        }
        
        // Indexing throws if currentFischBuchSeite is outside Fische; nextFish and prevFish keep
        // it within 0..Fische.Length-1.
        Fisch currenFisch = Fische[currentFischBuchSeite];

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            fischNameText.text = currenFisch.name_Deutsch.ToUpper();
            fischBeschreibungText.text = currenFisch.description_Deutsch.ToUpper();
            fischFundortText.text = currenFisch.Fundort_Deutsch.ToUpper();
            
            // Seltenheit 1, 2 and 3 select common, rare and epic, with grey, blue and purple text.
            // Any other value leaves the previous rarity text and colour.
            if (currenFisch.Seltenheit == 1)
            {
                fischSeltenheitText.color= new Color(0.3867925f,0.3867925f,0.3867925f, 1);
                fischSeltenheitText.text = "GEWÖHNLICH";
            }
            if (currenFisch.Seltenheit == 2)
            {
                fischSeltenheitText.color= new Color(0.1957992f,0.3633986f,0.7547170f, 1);
                fischSeltenheitText.text = "SELTEN";
            }
            if (currenFisch.Seltenheit == 3)
            {
                fischSeltenheitText.color= new Color(0.5909054f,0.2761214f,0.6886792f, 1);
                fischSeltenheitText.text = "EPISCH";
            }
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            fischNameText.text = currenFisch.name_Englisch.ToUpper();
            fischBeschreibungText.text = currenFisch.description_Englisch.ToUpper();
            fischFundortText.text = currenFisch.Fundort_Englisch.ToUpper();
            
            if (currenFisch.Seltenheit == 1)
            {
                fischSeltenheitText.color= new Color(0.3867925f,0.3867925f,0.3867925f, 1);
                fischSeltenheitText.text = "COMMON";
            }
            if (currenFisch.Seltenheit == 2)
            {
                fischSeltenheitText.color= new Color(0.1957992f,0.3633986f,0.7547170f, 1);
                fischSeltenheitText.text = "RARE";
            }
            if (currenFisch.Seltenheit == 3)
            {
                fischSeltenheitText.color= new Color(0.5909054f,0.2761214f,0.6886792f, 1);
                fischSeltenheitText.text = "EPIC";
            }
        }

        

        if (currentFischBuchSeite == 0 && p.save.BlaubarschGefunden == true)
        {
            Blaubarsch.SetActive(true);
            Blaubarsch.GetComponent<Image>().color = Color.white;
        }
        else if (currentFischBuchSeite == 1 && p.save.SmaragdBarschGefunden == true)
        {
            Smaragdbarsch.SetActive(true);
            Smaragdbarsch.GetComponent<Image>().color = Color.white;
        }
        else if (currentFischBuchSeite == 2 && p.save.KettenFischGefunden == true)
        {
            Kettenbarsch.SetActive(true);
            Kettenbarsch.GetComponent<Image>().color = Color.white;
        }
        else if (currentFischBuchSeite == 3 && p.save.GoldfischGefunden == true)
        {
            Goldbarsch.SetActive(true);
            Goldbarsch.GetComponent<Image>().color = Color.white;
        }
        else if (currentFischBuchSeite == 4 && p.save.LianenfischGefunden == true)
        {
            Lianenfisch.SetActive(true);
            Lianenfisch.GetComponent<Image>().color = Color.white;
        }
        else if (currentFischBuchSeite == 5 && p.save.FeuerfischGefunden == true)
        {
            Feuerfisch.SetActive(true);
            Feuerfisch.GetComponent<Image>().color = Color.white;
        }
        else
        {
            // Unfound or unknown pages overwrite the localized text set above and hide every fish
            // picture.
            fischNameText.text = "----";
            fischSeltenheitText.text = "----";
            fischBeschreibungText.text = "----";
            fischFundortText.text = "----";
            fischSeltenheitText.color = Color.white;

            Blaubarsch.SetActive(false);
            Smaragdbarsch.SetActive(false);
            Goldbarsch.SetActive(false);
            Kettenbarsch.SetActive(false);
            Feuerfisch.SetActive(false);
            Lianenfisch.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the page sound, then advances one page with wrap-around; with 6 fish, page 5 goes to
    /// 0.
    /// </summary>
    public void nextFish()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Tagebuch_Blättern();
        if (currentFischBuchSeite < (Fische.Length - 1))
        {
            currentFischBuchSeite++;
        }
        else
        {
            currentFischBuchSeite = 0;
        }
        ShowFischUI();
    }
    
    /// <summary>
    /// Plays the page sound, then goes back one page, wrapping from 0 to Fische.Length-1 (5 with 6
    /// fish).
    /// </summary>
    public void prevFish()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Tagebuch_Blättern();
        if (currentFischBuchSeite > 0)
        {
            currentFischBuchSeite--;
        }
        else
        {
            currentFischBuchSeite = (Fische.Length-1);
        }

        ShowFischUI();
    }

    /// <summary>
    /// Closes the menu: hides the item pop-up, restores time, locks and hides the cursor, plays
    /// "Close Inv", and calls deactivateInv 0.5 s later. timeScale must be 1 before the Invoke,
    /// since Invoke waits in scaled time.
    /// </summary>
    public void closeInventory() // calls with button
    {
        itemSelectedController = false;
        ItemEditPopUp.SetActive(false);
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        InvAnim.SetTrigger("Close Inv");
        Invoke("deactivateInv", 0.5f);
    }
    
    /// <summary>
    /// Invoked by name from closeInventory. p may move again only once the menu object is switched
    /// off.
    /// </summary>
    public void deactivateInv()
    {
        p.canMove = true;
        InventoryParentUI.SetActive(false);
    }
    /// <summary>
    /// Consumes the item in CurrentItemBtn's slot. An empty or missing slot plays the error sound,
    /// and a non-consumable does nothing. An effect that would not apply is refused with the error
    /// sound: healing items at full life, a shield potion while p.hasShield is set, a strength
    /// potion while p.Power is 3, and a speed potion while p.walkSpeed is 10. Otherwise it applies
    /// the effect, removes one matching string from p.save.Items and decrements the slot's stack.
    /// </summary>
    public void UseItem()
    {
        if (CurrentItemBtn == null)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
        }
        else
        {
            // HoverInvSlot can set CurrentItemBtn to an empty slot, so the child is checked before
            // its ItemBtn is read.
            if (CurrentItemBtn.transform.childCount > 0)
            {
                if (CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().consumable)
                {
                    // Items are identified by the string form of ItemBtn.item, which must equal
                    // the names used here and the entries stored in p.save.Items.
                    if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                        "HealPotion" && p.save.lifeSaved == p.save.maxLife)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                             "ShieldPotion" && p.hasShield == true)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                             "StrengthPotion" && p.Power == 3)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                             "SpeedPotion" && p.walkSpeed == 10)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Goldbarsch" && p.save.lifeSaved == p.save.maxLife)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Blueperch" && p.save.lifeSaved == p.save.maxLife)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Emeraldperch" && p.save.lifeSaved == p.save.maxLife)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Kettenfisch" && p.save.lifeSaved == p.save.maxLife)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Laubfisch" && p.save.lifeSaved == p.save.maxLife)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Flammenbarsch" && p.save.lifeSaved == p.save.maxLife)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
                    }
                    else
                    {
                        // Goldbarsch, Kettenfisch, Laubfisch, Flammenbarsch and HealPotion call
                        // p.Heal(4), Emeraldperch calls p.Heal(2) and Blueperch calls p.Heal(1);
                        // the three boost potions pass 59 to their boost methods. A consumable
                        // with none of these names is still removed from the save.
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_SlurpTrank();

                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                            "Goldbarsch")
                        {
                            p.Heal(4);
                        }
                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Kettenfisch")
                        {
                            p.Heal(4);
                        }
                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Laubfisch")
                        {
                            p.Heal(4);
                        }
                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() == "Flammenbarsch")
                        {
                            p.Heal(4);
                        }

                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                            "Emeraldperch")
                        {
                            p.Heal(2);
                        }

                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                            "Blueperch")
                        {
                            p.Heal(1);
                        }

                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                            "HealPotion")
                        {
                            p.Heal(4);
                        }

                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                            "ShieldPotion")
                        {
                            p.ShieldBoost(59);
                        }

                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                            "StrengthPotion")
                        {
                            p.StrengthBoost(59);
                        }

                        if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString() ==
                            "SpeedPotion")
                        {
                            p.SpeedBoost(59);
                        }

                        // List.Remove drops only the first matching entry, so if three
                        // "HealPotion" strings are saved, two remain.
                        p.save.Items.Remove(CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item
                            .ToString());

                        ItemEditPopUp.SetActive(false);

                        // Focus goes back to the slot while CurrentItemBtn is still set, because
                        // the stack handling below may set it to null.
                        CurrentItemBtn.GetComponent<Button>().Select();
                        itemSelectedController = false;
                       
                        if (CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().stackable)
                        {
                            CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().amountOfItem--;

                            if (CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().amountOfItem <=
                                0)
                            {
                                CurrentItemBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                                // Destroy takes effect at the end of the frame, so the slot still
                                // reports a child until then. CurrentItemBtn is cleared so later
                                // presses hit the null check instead.
                                Destroy(CurrentItemBtn.transform.GetChild(0).gameObject);

                                CurrentItemBtn = null;

                                currentItemSprite.enabled = false;
                                currentItemDescription.text = "";
                                currentItemName.text = "";
                            }
                        }
                    }
                }
            }
            else
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
            }
        }
    }

    /// <summary>
    /// Removes one of the slot's item from the save and from the stack, paying coins for items
    /// matched by their German Name: "Heil Trank" 10, "Goldbarsch" 25, "Blitz Trank" 20, "Schild
    /// Trank" 15, "Kraft Trank" 15, each with the shop sound. Other consumables give nothing, and
    /// non-consumables are left untouched. The pop-up closes only when a stackable slot runs out.
    /// </summary>
    public void DeleteItem()
    {
        if (CurrentItemBtn == null)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
        }
        else
        {
            if (CurrentItemBtn.transform.GetChild(0) != null)
            {
                if (CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().consumable)
                {
                    if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().Name == "Heil Trank")
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
                        p.save.coinsSaved += 10;
                    }
                    if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().Name == "Goldbarsch")
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
                        p.save.coinsSaved += 25;
                    }
                    if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().Name == "Blitz Trank")
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
                        p.save.coinsSaved += 20;
                    }
                    if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().Name == "Schild Trank")
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
                        p.save.coinsSaved += 15;
                    }
                    if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().Name == "Kraft Trank")
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
                        p.save.coinsSaved += 15;
                    }

                    // Removes the first matching string, as in UseItem. The coin rewards above
                    // match on Name, while this line matches on the item's string form.
                    p.save.Items.Remove(CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().item.ToString());
                    if (CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().stackable)
                    {
                        CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().amountOfItem--;

                        if (CurrentItemBtn.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().amountOfItem <= 0)
                        {
                            ItemEditPopUp.SetActive(false);
                            CurrentItemBtn.GetComponent<Button>().Select();
                            itemSelectedController = false;
                            
                            // CurrentItemBtn was selected before being cleared below. With it
                            // cleared, further Use or Delete presses play the error sound.
                            Destroy(CurrentItemBtn.transform.GetChild(0).gameObject);
                            CurrentItemBtn.GetComponent<Button>().onClick.RemoveAllListeners();
                            CurrentItemBtn = null;

                            currentItemName.text = "";
                            currentItemDescription.text = "";
                            currentItemSprite.enabled = false;
                        }
                    }
                }
            }
            else
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
            }
        }
    }

    /// <summary>
    /// Shows the localized end-minigame hint with the configured button text appended, and blocks
    /// Update's pause and inventory shortcuts.
    /// </summary>
    public void OpenMinigame()
    {
        MinigameBeendenAnweisung.SetActive(true);

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            MinigameBeendenAnweisungText.text = "Minigame Beenden: " + MinigameBeendenAnweisungTextBtns;
        }
        else if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            MinigameBeendenAnweisungText.text = "End Minigame: " + MinigameBeendenAnweisungTextBtns;
        }

        inMiniGame = true;
    }

    /// <summary>
    /// Hides the hint but clears inMiniGame only 0.1 s later through toggleBoolForMinigame, so an
    /// Escape or menu press read in the frame the minigame ends does not also open the pause menu
    /// or the inventory. Invoke uses scaled time, so the flag stays set while timeScale is 0.
    /// </summary>
    public void EndMinigame()
    {
        MinigameBeendenAnweisung.SetActive(false);
        Invoke("toggleBoolForMinigame", 0.1f);
    }

    /// <summary>
    /// Invoked by name from EndMinigame.
    /// </summary>
    public void toggleBoolForMinigame()
    {
        inMiniGame = false;
    }

    /// <summary>
    /// For a slot holding a consumable, opens the Use/Delete/Cancel pop-up above it and gives
    /// controller focus to Use; non-consumables open nothing. The slot must hold a child with an
    /// ItemBtn.
    /// </summary>
    public void SelectInvSlot(GameObject InvButton)
    {
        if (InvButton.transform.GetChild(0).gameObject.GetComponent<ItemBtn>().consumable)
        {
            CurrentItemBtn = InvButton;
            ItemEditPopUp.SetActive(true);
            // The pop-up is placed 140 world units above the slot's position.
            ItemEditPopUp.transform.position = CurrentItemBtn.transform.position + new Vector3(0, 140, 0);

            UseButton.Select();
            choosedItemControllerIndex = 0;
            itemSelectedController = true;
        }
    }

    /// <summary>
    /// Closes the pop-up and returns focus to the slot; CurrentItemBtn must not be null here.
    /// </summary>
    public void AbbrechenInItemPopUp()
    {
        ItemEditPopUp.SetActive(false);
        CurrentItemBtn.GetComponent<Button>().Select();
        itemSelectedController = false;
    }

    /// <summary>
    /// Opens the menu from the mobile button and from Update's inventory key. It refreshes the
    /// localized labels, sets the fish book tab's state and label, then reopens the tab stored in
    /// currentInvPage (1 inventory, 2 map, 3 quests, 4 fish book); any other value opens no tab.
    /// </summary>
    public void openMenu()
    {
        ApplyLanguageOnInventory();

if (p.save.Items.Contains("FishBook"))
        {
            FischBuchBtn.interactable = true;
            
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                fishBuchTabBtnText.text = "Fisch Buch";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                fishBuchTabBtnText.text = "Fish book";
            }
        }
        else
        {
            FischBuchBtn.interactable = false;
            // Without the fish book, the tab reads "???" in both languages.
            fishBuchTabBtnText.text = "???";
        }

        if (currentInvPage == 1)
        {
            OpenInventoryUI();
        }
        else if (currentInvPage == 2)
        {
            OpenMapUI();
        }
        else if (currentInvPage == 3)
        {
            OpenQuestUI();
        }
        else if (currentInvPage == 4)
        {
            OpenFischBuchUI();
        }
        
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
        
    /// <summary>
    /// Polls keyboard and controller input each frame: the pause and inventory shortcuts,
    /// stick-centre detection, tab switching with the bumpers, then page-specific navigation for
    /// the inventory grid and item pop-up, the pause page, settings, quest scrolling and the fish
    /// book. Each block checks its own page's active state, so more than one can run in a frame.
    /// </summary>
    void Update()
    {
            
        
        if(inMiniGame == false) {
            // && binds tighter than ||, so this reads as (Escape and p can move and no scene
            // transition) or (controller pause with the same two conditions). Opening the
            // inventory sets p.canMove to false, which is why Escape then closes the inventory
            // below instead of pausing.
            if (Input.GetKeyDown(KeyCode.Escape) && p.canMove == true && SceneTransitionUI.activeInHierarchy == false || Input.GetButtonDown("Controller Pause Button") && p.canMove == true && SceneTransitionUI.activeInHierarchy == false) //Open and close PauseMenu
            {
                pauseGame();
            }

            // Opens the menu only when it is closed, p can move and no transition is showing. When
            // the menu is open, Escape or the controller menu button closes it instead.
            if (Input.GetKeyDown(KeyCode.I) && InventoryParentUI.activeInHierarchy == false && p.canMove == true && SceneTransitionUI.activeInHierarchy == false ||
                Input.GetButtonDown("Controller Menu Button") && InventoryParentUI.activeInHierarchy == false && p.canMove == true && SceneTransitionUI.activeInHierarchy == false) //Open and close Inv 
            {
                if (p.canMove == true)
                {
                    openMenu();
                }
            }
            else if (Input.GetKeyDown(KeyCode.Escape) && InventoryParentUI.activeInHierarchy == true ||
                     Input.GetButtonDown("Controller Menu Button") && InventoryParentUI.activeInHierarchy == true) //Open and close Inv 
            {
                closeInventory();
            }
        }
        
        //Vertical - Up, Down ...; Horizontal - Right, Left; Nur für Controller (Needed for OnScreenStick Input)
        if (Input.GetAxisRaw("Vertical") == 0 && Input.GetAxisRaw("Horizontal") == 0)
        {
            // Centre detection uses GetAxisRaw, so only a stick reading exactly 0 on both axes
            // re-arms navigation.
            controllerStickBackToMiddle = true;
        }
        
        if (Input.GetAxisRaw("ControllerRightStickX") == 0 && Input.GetAxisRaw("ControllerRightStickY") == 0)
        {
            rightControllerStickBackToMiddle = true;
        }
        
        //Wechseln Rechter menü-button
        if (Input.GetButtonDown("Right Bumper") && InventoryParentUI.activeInHierarchy == true)
        {
            // The bumpers cycle tabs starting from whichever tab button is non-interactable. With
            // the fish book the order is inventory → map → quests → fish book → inventory. Without
            // it FischBuchBtn is always disabled and cannot mark the open tab, so the order is
            // inventory → map → quests → inventory.
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
            if (p.save.Items.Contains("FishBook"))
            {
                if (InventoryBtn.interactable == false)
                {
                    OpenMapUI();
                }
                else if (MapBtn.interactable == false)
                {
                    OpenQuestUI();
                }
                else if (QuestBtn.interactable == false)
                {
                    OpenFischBuchUI();
                }
                else if (FischBuchBtn.interactable == false)
                {
                    OpenInventoryUI();
                }
            }
            else
            {
                if (InventoryBtn.interactable == false)
                {
                    OpenMapUI();
                }
                else if (MapBtn.interactable == false)
                {
                    OpenQuestUI();
                }
                else if (QuestBtn.interactable == false)
                {
                    OpenInventoryUI();
                }
            }
           
        }

        //Wechseln Linker Menu-Button
        if (Input.GetButtonDown("Left Bumper") && InventoryParentUI.activeInHierarchy == true)
        {
            // The left bumper walks the same cycle backwards, e.g. from the inventory tab to the
            // fish book when it is owned, or to quests when it is not.
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
            if (p.save.Items.Contains("FishBook"))
            {
                if (InventoryBtn.interactable == false)
                {
                    OpenFischBuchUI();
                }
                else if (MapBtn.interactable == false)
                {
                    OpenInventoryUI();
                }
                else if (QuestBtn.interactable == false)
                {
                    OpenMapUI();
                }
                else if (FischBuchBtn.interactable == false)
                {
                    OpenQuestUI();
                }
            }
            else
            {
                if (InventoryBtn.interactable == false)
                {
                    OpenQuestUI();
                }
                else if (MapBtn.interactable == false)
                {
                    OpenInventoryUI();
                }
                else if (QuestBtn.interactable == false)
                {
                    OpenMapUI();
                }
            }
        }

        //Menu Inventory
        if (InventoryUI.activeInHierarchy == true)
        {
            //ALLGEMEINE BUTTONS

            if (Input.GetButtonDown("ControllerJump"))
            {
                // With the pop-up focused, the jump button runs the entry at
                // choosedItemControllerIndex. Without it, the button opens the pop-up for a
                // consumable in the hovered slot, as SelectInvSlot does.
                if (itemSelectedController == true)
                {
                    if (choosedItemControllerIndex == 0)
                    {
                        UseItem();
                    }
                    else if (choosedItemControllerIndex == 1)
                    {
                        DeleteItem();
                    }
                    else if (choosedItemControllerIndex == 2)
                    {
                        AbbrechenInItemPopUp();
                    }
                }
                else
                {
                    if (CurrentItemBtn != null)
                    {
                        if (CurrentItemBtn.transform.childCount > 0)
                        {
                            if (CurrentItemBtn.transform.GetChild(0).GetComponent<ItemBtn>().consumable == true)
                            {
                                ItemEditPopUp.SetActive(true);
                                ItemEditPopUp.transform.position = CurrentItemBtn.transform.position + new Vector3(0, 140, 0);

                                UseButton.Select();
                                choosedItemControllerIndex = 0;
                                itemSelectedController = true;
                            }
                            else
                            {
                                itemSelectedController = false;
                            }
                        }
                    }
                }
            }

            // The attack button closes the pop-up without changing CurrentItemBtn or moving focus
            // back to the slot.
            if (Input.GetButtonDown("ControllerAttack"))
            {
                if (itemSelectedController == true)
                {
                    ItemEditPopUp.SetActive(false);
                    itemSelectedController = false;
                }
            }
          
            //Controller

            if (itemSelectedController == false)
            {

                //Horizontal Inputs
                if (Input.GetAxisRaw("Horizontal") < -0.3 && controllerStickBackToMiddle == true)
                {
                    // Left moves one slot within a row, and from a row's first slot it jumps to
                    // the other block. Examples: 14 → 30 and 21 → 33 land on the last slot of a
                    // 3×3 row, 28 → 20 and 31 → 27 land on the last slot of a grid row, 0 and 7 go
                    // to 36, and 34 goes to 6.
                    controllerStickBackToMiddle = false;

                    if (InvSlotsIndex == 0)
                    {
                        InvSlotsIndex = 36;
                    }
                    else if (InvSlotsIndex == 7)
                    {
                        InvSlotsIndex = 36;
                    }
                    else if (InvSlotsIndex == 14)
                    {
                        InvSlotsIndex = 30;
                    }
                    else if (InvSlotsIndex == 21)
                    {
                        InvSlotsIndex = 33;
                    }
                    else if (InvSlotsIndex == 28)
                    {
                        InvSlotsIndex = 20;
                    }
                    else if (InvSlotsIndex == 31)
                    {
                        InvSlotsIndex = 27;
                    }
                    else if (InvSlotsIndex == 34)
                    {
                        InvSlotsIndex = 6;
                    }
                    else
                    {
                        InvSlotsIndex--;
                    }

                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    HoverInvSlot(InventoryBtns[InvSlotsIndex]);
                }

                if (Input.GetAxisRaw("Horizontal") > 0.3 && controllerStickBackToMiddle == true)
                {
                    controllerStickBackToMiddle = false;

                    // Right mirrors left: 6 and 13 go to 34, 20 → 28, 27 → 31, and from the 3×3
                    // block 30 → 14, 33 → 21, 36 → 0. Every other index steps by +1.
                    if (InvSlotsIndex == 6)
                    {
                        InvSlotsIndex = 34;
                    }
                    else if (InvSlotsIndex == 13)
                    {
                        InvSlotsIndex = 34;
                    }
                    else if (InvSlotsIndex == 20)
                    {
                        InvSlotsIndex = 28;
                    }
                    else if (InvSlotsIndex == 27)
                    {
                        InvSlotsIndex = 31;
                    }
                    else if (InvSlotsIndex == 30)
                    {
                        InvSlotsIndex = 14;
                    }
                    else if (InvSlotsIndex == 33)
                    {
                        InvSlotsIndex = 21;
                    }
                    else if (InvSlotsIndex == 36)
                    {
                        InvSlotsIndex = 0;
                    }
                    else
                    {
                        InvSlotsIndex++;
                    }

                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    HoverInvSlot(InventoryBtns[InvSlotsIndex]);
                }

                //Vertical Input top Items
                if (Input.GetAxisRaw("Vertical") > 0.3 && controllerStickBackToMiddle == true)
                {
                    controllerStickBackToMiddle = false;
                    // Up moves grid rows by 7 (e.g. 15 → 8), with the top row 0-6 wrapping to
                    // 21-27. The 3×3 block moves up by 3, with 28-30 wrapping to 34-36.
                    if (InvSlotsIndex == 0) { InvSlotsIndex = 21; }
                    else if (InvSlotsIndex == 1) { InvSlotsIndex = 22; }
                    else if (InvSlotsIndex == 2) { InvSlotsIndex = 23; }
                    else if (InvSlotsIndex == 3) { InvSlotsIndex = 24; }
                    else if (InvSlotsIndex == 4) { InvSlotsIndex = 25; }
                    else if (InvSlotsIndex == 5) { InvSlotsIndex = 26; }
                    else if (InvSlotsIndex == 6) { InvSlotsIndex = 27; }
                    else if (InvSlotsIndex == 7) { InvSlotsIndex = 0; }
                    else if (InvSlotsIndex == 8) { InvSlotsIndex = 1; }
                    else if (InvSlotsIndex == 9) { InvSlotsIndex = 2; }
                    else if (InvSlotsIndex == 10) { InvSlotsIndex = 3; }
                    else if (InvSlotsIndex == 11) { InvSlotsIndex = 4; }
                    else if (InvSlotsIndex == 12) { InvSlotsIndex = 5; }
                    else if (InvSlotsIndex == 13) { InvSlotsIndex = 6; }
                    else if (InvSlotsIndex == 14) { InvSlotsIndex = 7; }
                    else if (InvSlotsIndex == 15) { InvSlotsIndex = 8; }
                    else if (InvSlotsIndex == 16) { InvSlotsIndex = 9; }
                    else if (InvSlotsIndex == 17) { InvSlotsIndex = 10; }
                    else if (InvSlotsIndex == 18) { InvSlotsIndex = 11; }
                    else if (InvSlotsIndex == 19) { InvSlotsIndex = 12; }
                    else if (InvSlotsIndex == 20) { InvSlotsIndex = 13; }
                    else if (InvSlotsIndex == 21) { InvSlotsIndex = 14; }
                    else if (InvSlotsIndex == 22) { InvSlotsIndex = 15; }
                    else if (InvSlotsIndex == 23) { InvSlotsIndex = 16; }
                    else if (InvSlotsIndex == 24) { InvSlotsIndex = 17; }
                    else if (InvSlotsIndex == 25) { InvSlotsIndex = 18; }
                    else if (InvSlotsIndex == 26) { InvSlotsIndex = 19; }
                    else if (InvSlotsIndex == 27) { InvSlotsIndex = 20; }
                    else if (InvSlotsIndex == 28) { InvSlotsIndex = 34; }
                    else if (InvSlotsIndex == 29) { InvSlotsIndex = 35; }
                    else if (InvSlotsIndex == 30) { InvSlotsIndex = 36; }
                    else if (InvSlotsIndex == 31) { InvSlotsIndex = 28; }
                    else if (InvSlotsIndex == 32) { InvSlotsIndex = 29; }
                    else if (InvSlotsIndex == 33) { InvSlotsIndex = 30; }
                    else if (InvSlotsIndex == 34) { InvSlotsIndex = 31; }
                    else if (InvSlotsIndex == 35) { InvSlotsIndex = 32; }
                    else if (InvSlotsIndex == 36) { InvSlotsIndex = 33; }

                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    HoverInvSlot(InventoryBtns[InvSlotsIndex]);
                }
                //Vertical Input bottom Items
                if (Input.GetAxisRaw("Vertical") < -0.3 && controllerStickBackToMiddle == true)
                {
                    controllerStickBackToMiddle = false;

                    // Down mirrors up: 0-20 add 7, 21-27 wrap to 0-6, 28-33 add 3, and 34-36 wrap
                    // to 28-30. An index outside 0-36 matches no branch and stays unchanged.
                    if (InvSlotsIndex >= 0 && InvSlotsIndex <= 20)
                    {
                        InvSlotsIndex += 7;
                    }
                    else if (InvSlotsIndex >= 21 && InvSlotsIndex <= 27)
                    {
                        InvSlotsIndex -= 21;
                    }
                    else if (InvSlotsIndex >= 28 && InvSlotsIndex <= 30)
                    {
                        InvSlotsIndex += 3;
                    }
                    else if (InvSlotsIndex == 31)
                    {
                        InvSlotsIndex = 34;
                    }
                    else if (InvSlotsIndex == 32)
                    {
                        InvSlotsIndex = 35;
                    }
                    else if (InvSlotsIndex == 33)
                    {
                        InvSlotsIndex = 36;
                    }
                    else if (InvSlotsIndex == 34)
                    {
                        InvSlotsIndex = 28;
                    }
                    else if (InvSlotsIndex == 35)
                    {
                        InvSlotsIndex = 29;
                    }
                    else if (InvSlotsIndex == 36)
                    {
                        InvSlotsIndex = 30;
                    }


                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    HoverInvSlot(InventoryBtns[InvSlotsIndex]);
                }
            }
            else
            {
                // With the pop-up focused, up and down cycle Use (0), Delete (1) and Cancel (2)
                // with wrap-around: down goes 0 → 1 → 2 → 0, and up goes the reverse way.
                if (choosedItemControllerIndex == 0)
                {
                    if (Input.GetAxisRaw("Vertical") > 0.3f && controllerStickBackToMiddle == true)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        controllerStickBackToMiddle = false;
                        choosedItemControllerIndex = 2;
                        AbbrechenInItemPopUpBtn.Select();
                    }

                    if (Input.GetAxisRaw("Vertical") < -0.3f && controllerStickBackToMiddle == true)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        controllerStickBackToMiddle = false;
                        choosedItemControllerIndex = 1;
                        DeleteButton.Select();
                    }
                }
                else if (choosedItemControllerIndex == 1)
                {
                    if (Input.GetAxisRaw("Vertical") > 0.3f && controllerStickBackToMiddle == true)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        controllerStickBackToMiddle = false;
                        choosedItemControllerIndex = 0;
                        UseButton.Select();
                    }

                    if (Input.GetAxisRaw("Vertical") < -0.3f && controllerStickBackToMiddle == true)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        controllerStickBackToMiddle = false;
                        choosedItemControllerIndex = 2;
                        AbbrechenInItemPopUpBtn.Select();
                    }
                }
                else if (choosedItemControllerIndex == 2)
                {
                    if (Input.GetAxisRaw("Vertical") > 0.3f && controllerStickBackToMiddle == true)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        controllerStickBackToMiddle = false;
                        choosedItemControllerIndex = 1;
                        DeleteButton.Select();
                    }

                    if (Input.GetAxisRaw("Vertical") < -0.3f && controllerStickBackToMiddle == true)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                        controllerStickBackToMiddle = false;
                        choosedItemControllerIndex = 0;
                        UseButton.Select();
                    }
                }
            }
        }



        if (PauseUI.activeInHierarchy == true)
        {
            // Pause entries cycle 0 → 1 → 2 → 0 downwards and the reverse way upwards. Holding W
            // or S, which can also feed the Vertical axis, blocks the move.
            if (Input.GetAxisRaw("Vertical") < -0.3 && controllerStickBackToMiddle == true && !(Input.GetKey("w")) && !(Input.GetKey("s")))
            {
                controllerStickBackToMiddle = false;

                if (PauseUIIndex == 0)
                {
                    PauseUIIndex = 1;
                }
                else if (PauseUIIndex == 1)
                {
                    PauseUIIndex = 2;
                }
                else if (PauseUIIndex == 2)
                {
                    PauseUIIndex = 0;
                }


                if (SettingsUIIndex == 3)
                {
                    currentBtn = BackBtnSettings;
                }
                else
                {
                    currentBtn = null;
                }

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                ChooseNewPauseObj(PauseBtns[PauseUIIndex]);
            }

            if (Input.GetAxisRaw("Vertical") > 0.3 && controllerStickBackToMiddle == true && !(Input.GetKey("w")) && !(Input.GetKey("s")))
            {
                controllerStickBackToMiddle = false;

                if (PauseUIIndex == 0)
                {
                    PauseUIIndex = 2;
                }
                else if (PauseUIIndex == 1)
                {
                    PauseUIIndex = 0;
                }
                else if (PauseUIIndex == 2)
                {
                    PauseUIIndex = 1;
                }


                if (SettingsUIIndex == 3)
                {
                    currentBtn = BackBtnSettings;
                }
                else
                {
                    currentBtn = null;
                }

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                ChooseNewPauseObj(PauseBtns[PauseUIIndex]);
            }

            // The jump button activates the focused pause entry: 0 resume, 1 settings, 2 home
            // menu.
            if (PauseUIIndex == 0 && Input.GetButtonDown("ControllerJump"))
            {
                resumeGame();
            }

            if (PauseUIIndex == 1 && Input.GetButtonDown("ControllerJump"))
            {
                openSettings();
            }

            if (PauseUIIndex == 2 && Input.GetButtonDown("ControllerJump"))
            {
                BackToHomeMenu();
            }
        }
        if (SettingsUI.activeInHierarchy == true)
        {
            // Settings rows move downward 0 → 1 → 2 → 3 → 5 → 0, and 4 also goes to 5, since rows
            // 3 and 4 sit side by side. When the new index is 5 (the back button), that button is
            // also stored in currentBtn.
            if (Input.GetAxisRaw("Vertical") < -0.3 && controllerStickBackToMiddle == true && !(Input.GetKey("w")) && !(Input.GetKey("s")))
            {
                controllerStickBackToMiddle = false;

                if (SettingsUIIndex == 0)
                {
                    SettingsUIIndex = 1;
                }
                else if (SettingsUIIndex == 1)
                {
                    SettingsUIIndex = 2;
                }
                else if (SettingsUIIndex == 2)
                {
                    SettingsUIIndex = 3;
                }
                else if (SettingsUIIndex == 3)
                {
                    SettingsUIIndex = 5;
                }
                else if (SettingsUIIndex == 4)
                {
                    SettingsUIIndex = 5;
                }
                else if (SettingsUIIndex == 5)
                {
                    SettingsUIIndex = 0;
                }

                if (SettingsUIIndex == 5)
                {
                    currentBtn = BackBtnSettings;
                }
                else
                {
                    currentBtn = null;
                }

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                ChooseNewSettingsObj(SettingsUIObjects[SettingsUIIndex]);
            }
            if (Input.GetAxisRaw("Vertical") > 0.3 && controllerStickBackToMiddle == true && !(Input.GetKey("w")) && !(Input.GetKey("s")))
            {
                controllerStickBackToMiddle = false;

                // Upward moves: 0 wraps to 5, 5 → 3, 3 and 4 both go to 2, 2 → 1, and 1 → 0.
                if (SettingsUIIndex == 0)
                {
                    SettingsUIIndex = 5;
                }
                else if (SettingsUIIndex == 1)
                {
                    SettingsUIIndex = 0;
                }
                else if (SettingsUIIndex == 2)
                {
                    SettingsUIIndex = 1;
                }
                else if (SettingsUIIndex == 3)
                {
                    SettingsUIIndex = 2;
                }
                else if (SettingsUIIndex == 4)
                {
                    SettingsUIIndex = 2;
                }
                else if (SettingsUIIndex == 5)
                {
                    SettingsUIIndex = 3;
                }

                if (SettingsUIIndex == 5)
                {
                    currentBtn = BackBtnSettings;
                }
                else
                {
                    currentBtn = null;
                }

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                ChooseNewSettingsObj(SettingsUIObjects[SettingsUIIndex]);
            }


            // On the toggle row, left and right swap between screen shake (3) and pixelize (4).
            // Holding A or D blocks the move, as W and S do for vertical moves.
            if (SettingsUIIndex == 3 || SettingsUIIndex == 4)
            {
                if (Input.GetAxisRaw("Horizontal") < -0.3f && controllerStickBackToMiddle == true
                    && !(Input.GetKey("a")))
                {
                    controllerStickBackToMiddle = false;

                    if (SettingsUIIndex == 3)
                    {
                        SettingsUIIndex = 4;
                    }
                    else if (SettingsUIIndex == 4)
                    {
                        SettingsUIIndex = 3;
                    }

                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    ChooseNewSettingsObj(SettingsUIObjects[SettingsUIIndex]);
                }

                if (Input.GetAxisRaw("Horizontal") > 0.3f && controllerStickBackToMiddle == true
                    && !(Input.GetKey("d")))
                {
                    controllerStickBackToMiddle = false;

                    if (SettingsUIIndex == 3)
                    {
                        SettingsUIIndex = 4;
                    }
                    else if (SettingsUIIndex == 4)
                    {
                        SettingsUIIndex = 3;
                    }

                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    ChooseNewSettingsObj(SettingsUIObjects[SettingsUIIndex]);
                }
            }

            // On the slider rows, each left or right push changes the volume by 0.05, e.g. 0.50 →
            // 0.55 gives 0.55 * 38 - 32 = -11.1 dB. The setter clears controllerStickBackToMiddle,
            // so one push makes one step.
            if (SettingsUIIndex == 0)
            {
                if (Input.GetAxisRaw("Horizontal") < -0.3 && controllerStickBackToMiddle == true)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    SetMusicVolume(MusicSlider.value - 0.05f);
                }

                if (Input.GetAxisRaw("Horizontal") > 0.3 && controllerStickBackToMiddle == true)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    SetMusicVolume(MusicSlider.value + 0.05f);
                }
            }

            if (SettingsUIIndex == 1)
            {
                if (Input.GetAxisRaw("Horizontal") < -0.3 && controllerStickBackToMiddle == true)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    SetSFXVolume(sfxSlider.value - 0.05f);
                }

                if (Input.GetAxisRaw("Horizontal") > 0.3 && controllerStickBackToMiddle == true)
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                    SetSFXVolume(sfxSlider.value + 0.05f);
                }
            }

            // The jump button triggers the focused row: 2 switches language, 3 and 4 start the
            // controller toggle coroutines, and 5 goes back.
            if (SettingsUIIndex == 2 && Input.GetButtonDown("ControllerJump"))
            {
                NextLanguage();
            }

            if (SettingsUIIndex == 3 && Input.GetButtonDown("ControllerJump"))
            {
                StartCoroutine(toggleScreenShakeController());
            }

            if (SettingsUIIndex == 4 && Input.GetButtonDown("ControllerJump"))
            {
                StartCoroutine(togglePixelizationController());
            }

            if (SettingsUIIndex == 5 && Input.GetButtonDown("ControllerJump"))
            {
                BackFromSettings();
            }

            // Escape or the attack button leaves settings from any row.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
            {
                BackFromSettings();
            }

            // The percentage labels are refreshed every frame from the sliders, so a value of 0.55
            // shows "55%".
            musikVolumeProzent.text = Mathf.RoundToInt(MusicSlider.value * 100) + "%";
            sfxVolumeProzent.text = Mathf.RoundToInt(sfxSlider.value * 100) + "%";

        }

        if (QuestUI.activeInHierarchy == true)
        {
            // Scrolls the quest list by GetAxis("Vertical") * 6 units per frame, so speed depends
            // on frame rate: a full stick at 60 fps moves 360 units per second.
            QuestContainerToMove.GetComponent<RectTransform>().anchoredPosition +=
                new Vector2(0, Input.GetAxis("Vertical")) * 6;
        }

        if (FischBuchUI.activeInHierarchy == true)
        {
            // Stick left or right turns one fish book page per push.
            if (Input.GetAxisRaw("Horizontal") < -0.3 && controllerStickBackToMiddle == true)
            {
                controllerStickBackToMiddle = false;
                prevFish();
            }

            if (Input.GetAxisRaw("Horizontal") > 0.3 && controllerStickBackToMiddle == true)
            {
                controllerStickBackToMiddle = false;
                nextFish();
            }
        }
    }

    /// <summary>
    /// Moves the settings highlight. The previous element is cleared (deselected in the EventSystem
    /// if it is a Button, otherwise its first child's Image is hidden), and the row at
    /// SettingsUIIndex is highlighted the same way. The row comes from SettingsUIIndex rather than
    /// from the argument, so the index must be updated before calling.
    /// </summary>
    public void ChooseNewSettingsObj(GameObject obj)
    {
        if (currentEinstellungElements != null)
        {
            if (currentEinstellungElements.GetComponent<Button>())
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
            else
            {
                currentEinstellungElements.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
            }
        }

        currentEinstellungElements = SettingsUIObjects[SettingsUIIndex];

        if (SettingsUIObjects[SettingsUIIndex].GetComponent<Button>())
        {
            SettingsUIObjects[SettingsUIIndex].GetComponent<Button>().Select();
        }
        else
        {
            SettingsUIObjects[SettingsUIIndex].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Hides every pause entry's first-child highlight, clears the EventSystem selection and
    /// selects PauseBtns[PauseUIIndex]. Like the settings variant, it goes by the index rather than
    /// the argument.
    /// </summary>
    public void ChooseNewPauseObj(Button btn)
    {
        foreach (Button pauseBtn in PauseBtns)
        {
            pauseBtn.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }

        if (currentPauseUiObject != null)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }

        currentPauseUiObject = PauseBtns[PauseUIIndex];
        PauseBtns[PauseUIIndex].GetComponent<Button>().Select();
    }

    /// <summary>
    /// Moves focus, InvCursor and the HighlightBtn marker to a slot, and fills the detail panel
    /// (icon, name, description) from the slot's ItemBtn in the stored language: 1 uses the German
    /// Name and Description, 0 the _Englisch fields. CurrentItemBtn is set even for empty slots.
    /// </summary>
    public void HoverInvSlot(Button btn)
    {
        CurrentItemBtn = btn.gameObject;
        InvCursor.transform.position = btn.transform.position;
        btn.GetComponent<Button>().Select();
        saver.GetComponent<HighlightBtn>().highlightBtn(CurrentItemBtn);
        
        if (btn.transform.childCount > 0)
        {
            // A child that exists but is inactive is treated like an empty slot, which clears the
            // detail panel.
            if (btn.transform.GetChild(0).gameObject.activeInHierarchy == true)
            {
                currentItemSprite.enabled = true;
                currentItemSprite.sprite = btn.transform.GetChild(0).GetComponent<ItemBtn>().Icon;

                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    currentItemName.text = btn.transform.GetChild(0).GetComponent<ItemBtn>().Name;
                    currentItemDescription.text = btn.transform.GetChild(0).GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    currentItemName.text = btn.transform.GetChild(0).GetComponent<ItemBtn>().Name_Englisch;
                    currentItemDescription.text = btn.transform.GetChild(0).GetComponent<ItemBtn>().Description_Englisch;
                }
            }
            else
            {
                currentItemSprite.enabled = false;
                currentItemName.text = "";
                currentItemDescription.text = "";
            }
        }
        else
        {
            currentItemSprite.enabled = false;
            currentItemName.text = "";
            currentItemDescription.text = "";
        }
    }

    /// <summary>
    /// Returns false as soon as any object in checkBeforeOpenInv is active in the hierarchy; an
    /// empty array gives true.
    /// </summary>
    public bool canOpenInv()
    {
        foreach (GameObject obj in checkBeforeOpenInv)
        {
            if (obj.activeInHierarchy == true)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Rebuilds every slot from p.save.Items. It first empties the inventory, base-item and
    /// shark-tooth slots. Then, for each saved string, it instantiates the prefab in ItemBtns whose
    /// GameObject name equals that string and places it in the first free slot of the matching
    /// group; stackable items go onto an existing slot with the same item instead, raising its
    /// amountOfItem.
    /// </summary>
    public void aktualisiereInventar()
    {
        foreach (GameObject InventoryBtn in InventorySlots)
        {
            InventoryBtn.GetComponent<Button>().onClick.RemoveAllListeners();

            if (InventoryBtn.transform.childCount != 0)
            {
                // DestroyImmediate is required here. With Destroy, the old child would still count
                // until the frame ends, and the refill below, which looks for slots with
                // childCount 0, would find no free slot.
                DestroyImmediate(InventoryBtn.transform.GetChild(0).gameObject);
            }
        }

        foreach (GameObject InventoryBtn in BasisItemSlots)
        {
            InventoryBtn.GetComponent<Button>().onClick.RemoveAllListeners();

            if (InventoryBtn.transform.childCount != 0)
            {
                DestroyImmediate(InventoryBtn.transform.GetChild(0).gameObject);
            }
        }

        foreach (GameObject InventoryBtn in SharkTeethSlots)
        {
            InventoryBtn.GetComponent<Button>().onClick.RemoveAllListeners();

            if (InventoryBtn.transform.childCount != 0)
            {
                DestroyImmediate(InventoryBtn.transform.GetChild(0).gameObject);
            }
        }


        // Saved order decides slot order: the first saved item fills the first free slot of its
        // group.
        foreach (string item in p.save.Items)
        {
            foreach (GameObject itemBtnPrefab in ItemBtns)
            {
                if (item == itemBtnPrefab.name)
                {
                    // Group priority is BasisItem first, then sharkTooth, then stackable, then
                    // everything else into the general slots. A prefab flagged for more than one
                    // group takes the first matching one.
                    if (itemBtnPrefab.GetComponent<ItemBtn>().BasisItem)
                    {
                        GameObject clone = Instantiate(itemBtnPrefab);

                        for (int i = 0; i < BasisItemSlots.Length; i++)
                        {
                            if (BasisItemSlots[i].transform.childCount == 0)
                            {
                                // Assigning parent keeps the world transform, so position, scale
                                // and rotation are reset to sit on the slot at scale (1,1,1) with
                                // no rotation.
                                clone.transform.parent = BasisItemSlots[i].gameObject.transform;
                                clone.transform.position = BasisItemSlots[i].gameObject.transform.position;
                                clone.transform.localScale = new Vector3(1, 1, 1);
                                clone.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                break;
                            }
                        }
                    }
                    else if (itemBtnPrefab.GetComponent<ItemBtn>().sharkTooth)
                    {
                        GameObject clone = Instantiate(itemBtnPrefab);

                        for (int i = 0; i < SharkTeethSlots.Length; i++)
                        {
                             if (SharkTeethSlots[i].transform.childCount == 0)
                             {
                                 clone.transform.parent = SharkTeethSlots[i].gameObject.transform;
                                 clone.transform.position = SharkTeethSlots[i].gameObject.transform.position;
                                 clone.transform.localScale = new Vector3(1, 1, 1);
                                 clone.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                    break;
                             }
                        }
                    }
                    else if (itemBtnPrefab.GetComponent<ItemBtn>().stackable)
                    {
                        // For example, three "HealPotion" strings give one slot whose amountOfItem
                        // is the prefab's starting amount plus 2. The match compares the saved
                        // string with the existing slot item's string form, so the prefab name and
                        // the item value must agree.
                        bool check = false;

                        foreach (GameObject InvPos in InventorySlots)
                        {
                            if (InvPos.transform.childCount > 0)
                            {
                                if (item == InvPos.GetComponentInChildren<ItemBtn>().item.ToString())
                                {
                                    InvPos.GetComponentInChildren<ItemBtn>().amountOfItem++;
                                    check = true;
                                    break;
                                }
                            }
                        }

                        if (check == false)
                        {
                            foreach (GameObject InvPos in InventorySlots)
                            {
                                if (InvPos.transform.childCount == 0)
                                {
                                    GameObject clone = Instantiate(itemBtnPrefab);
                                    clone.transform.parent = InvPos.gameObject.transform;
                                    clone.transform.position = InvPos.gameObject.transform.position;
                                    clone.transform.localScale = new Vector3(1, 1, 1);
                                    clone.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                    break;
                                }
                            }
                        }
                    }
                    else //Geld ist nicht stackable wird also einfach ins Inv gelegt
                    {
                        // Non-stackable general items each take their own free slot.
                        foreach (GameObject InvPos in InventorySlots)
                        {
                            if (InvPos.transform.childCount <= 0)
                            {
                                GameObject clone = Instantiate(itemBtnPrefab);
                                clone.transform.parent = InvPos.gameObject.transform;
                                clone.transform.position = InvPos.gameObject.transform.position;
                                clone.transform.localScale = new Vector3(1, 1, 1);
                                clone.transform.localRotation = Quaternion.Euler(0, 0, 0);

                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
