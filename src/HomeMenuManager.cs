/*
 * Runs the title screen as a state machine keyed on the integer MenuPoint. Update polls keyboard
 * and controller input every frame and runs only the branch for the current state. Button
 * listeners wired in Start, and the open and close methods, change that state, spawn a one-shot
 * sound prefab and trigger panel animations. Most transitions clear canDoSomething and restore it
 * with a delayed Invoke, so input stays blocked while a panel animates and a delayed deactivate
 * method finishes the switch. Save slots are read and cleared through the SaveManager found in
 * Start. Language, volumes and the two toggles persist in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using TMPro;
using System.IO;
using System;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

/// <summary>
/// MonoBehaviour holding the menu state and every UI reference it drives. Its public methods serve
/// both as button listeners and as Invoke targets called by string name, so renaming any method
/// used in an Invoke call silently breaks that delayed step.
/// </summary>
public class HomeMenuManager : MonoBehaviour
{
    [Header("Backend")]
    public int MenuPoint;
    /// <summary>
    /// Button that a controller jump press clicks in Update. States that handle jump themselves set
    /// it to null, so the press then does nothing through this path.
    /// </summary>
    public Button currentSelectedBtn;

    /// <summary>
    /// Decibel range for both volume sliders. A slider value v above 0.0001 maps linearly to v * (6
    /// - (-32)) - 32 = v * 38 - 32 dB, so 0.5 gives -13 dB and 1 gives 6 dB.
    /// </summary>
    private const float VOLUME_DB_MIN = -32f;
    private const float VOLUME_DB_MAX = 6f;
    //Start:         MenuPoint = 0
    //Start Buttons: MenuPoint = 1
    //Settings :     MenuPoint = 2
    //Extras :       MenuPoint = 3
    //Videoplayer :  MenuPoint = 4
    //Credits :      MenuPoint = 5
    //Patchnotes :   MenuPoint = 6
    //SaveSelection  MenuPoint = 7
    //SaveButtons    MenuPoint = 8
    //SaveCutscene   MenuPoint = 9
    //AboutMe        MenuPoint = 10



    [Header("Start Btns")]
    public GameObject SchriftRolleUI;
    /// <summary>
    /// Start-scroll buttons in navigation order. StartUIButtonIndex points into this array, wraps
    /// at both ends, and is kept between visits so returning to the scroll reselects the same
    /// button.
    /// </summary>
    public Button[] StartUIButtons;
    public int StartUIButtonIndex;
    public Button StartBtn;
    public Button SettingsBtn;
    public Button QuitBtn;
    public Button ExtrasBtn;


    [Header("Settings")]
    public Button closeSettingsBtn;
    public GameObject SettingsUI;
    public Image LangImg;
    public Sprite[] LangSprites;
    public Slider MusicSlider;
    public Slider sfxSlider;
    public AudioMixer sfxAudioMixer;
    public AudioMixer musicAudioMixer;
    /// <summary>
    /// Settings entries addressed by SettingsObjIndex 0 to 5. Update treats 0 as music volume, 1 as
    /// sound-effect volume, 2 as language, 3 as screen shake and 4 as pixelization, and jump clicks
    /// closeSettingsBtn at 5. Entries without a Button component need an Image on child 0, which
    /// serves as their highlight.
    /// </summary>
    public GameObject[] SettingObjects;
    /// <summary>
    /// Index of the highlighted settings entry. It is not reset on close, so settings reopen on the
    /// last used entry.
    /// </summary>
    public int SettingsObjIndex;
    /// <summary>
    /// Entry highlighted last. ChooseNewSettingsObj removes its highlight before highlighting the
    /// next entry.
    /// </summary>
    public GameObject currentEinstellungElements;

    /// <summary>
    /// Shows the flag sprite for the current language. RefreshLanguageOnUI swaps it between the
    /// English and German sprites.
    /// </summary>
    public Image LanguageSettingsImg;
    public Sprite EnglischSprite;
    public Sprite DeutschSprite;

    /// <summary>
    /// Screen-shake toggle. Start shows it on when the ScreenShake pref is 0, so the pref stores 0
    /// for on and 1 for off.
    /// </summary>
    public Toggle ScreenshakeToggle;
    public Button SwitchLanguageBtn;
    /// <summary>
    /// Pixelization toggle, following the same 0-means-on convention with the Pixelize3D pref.
    /// </summary>
    public Toggle PixelizationToggle;

    [Header("Extra Btns")]
    public Button[] ExtrasBtns;
    /// <summary>
    /// Index into ExtrasBtns, cycled through 0 to 3 in Update, so that array needs at least four
    /// buttons.
    /// </summary>
    public int currentExtrasUIIndex;
    public Button VideoPlayerBtn;
    public Button CreditsBtn;
    public Button PatchnotesBtn;
    public Button openAboutMeBtn;

    [Header("Videoplayer UI")]
    public Button closeVideoBtn;
    public GameObject VideoUI;
    /// <summary>
    /// Video buttons arranged as a two-row grid of six. Vertical input swaps rows (0 and 3, 1 and
    /// 4, 2 and 5), and horizontal input steps through 0 to 5 with wrap.
    /// </summary>
    public Button[] VideoUIBtns;
    public int currentVideoUIIndex;
    public Button WillkommensVideoBtn;
    public Button SaveFileTutorialBtn;
    /// <summary>
    /// Plays the tutorial clips. pauseVideo toggles it against BGMusic so that only one of them is
    /// heard.
    /// </summary>
    public VideoPlayer videoPlayer;
    public VideoClip Willkommen_Ger;
    public VideoClip Willkommen_Eng;

    public VideoClip SaveTut_Ger;
    public VideoClip SaveTut_Eng;

    /// <summary>
    /// Surface that shows the video. It is enabled only while a clip is open in state 12.
    /// </summary>
    public RawImage rawImageVideo;

    [Header("Credits UI")]
    public GameObject CreditsUI;

    [Header("About Me UI")]
    public GameObject AboutMeUI;
    /// <summary>
    /// About-me buttons. Indexes 0 to 6 form a row cycled horizontally, and index 7 is reached by
    /// any vertical move from that row and leads back to 3, so the array needs eight buttons.
    /// </summary>
    public Button[] AboutMeBtns;
    public int currentAboutMeBtn;
    public Button closeAboutMeBtn;
    public TextMeshProUGUI AboutMeTitle;
    public TextMeshProUGUI AboutMeParagraph;
    [TextArea(3, 10)]
    public string AboutMe_German;
    [TextArea(3, 10)]
    public string AboutMe_Englisch;

    public Button SteamBtn;
    public Button TiktokBtn;
    public Button TwitterBtn;
    public Button InstaBtn;
    public Button WebsiteBtn;
    public Button DiscordBtn;
    public Button YTBtn;

    [Header("Patchnotes")]
    public Button closePatchNotesBtn;
    /// <summary>
    /// Scroll pivot for the patch notes. Update moves its anchored y position directly from the
    /// Vertical axis while in state 6.
    /// </summary>
    public GameObject PatchNotesPivotToMove;
    public GameObject PatchnotesUI;
    public TextMeshProUGUI PatchnotesText;
    public TextMeshProUGUI PatchnotesVersionText;
    [TextArea(3, 10)]
    public string Patchnotes_German;
    [TextArea(3, 10)]
    public string Patchnotes_Englisch;
    [Header("Save Selection")]


    public GameObject SaveSelection;
    /// <summary>
    /// The three slot buttons, cycled horizontally in state 7. SaveSlotIndex survives closing, so
    /// the same slot is reselected on return.
    /// </summary>
    public Button[] SaveSlotsButtons;
    public int SaveSlotIndex;
    public Button Save1Btn;
    public Button Save2Btn;
    public Button Save3Btn;



    /// <summary>
    /// Per-room icon arrays for the slot previews. SetValuesOnSaveUI indexes them with the room
    /// number stored in the slot metadata for that area, so each array must cover every room value
    /// a save can hold.
    /// </summary>
    public Sprite[] RaumGrafiken_Nekrosi;
    public Sprite[] RaumGrafiken_NPCIsland;
    public Sprite[] RaumGrafiken_Plantania;
    public Sprite[] RaumGrafiken_Vulkan;
    public Sprite[] RaumGrafiken_OctosPalast;
    public Sprite WasserweltIcon;
    public Sprite PiratebschiffIcon;


    /// <summary>
    /// Main input gate checked by Update. Transitions clear it, and a delayed CanInteractAgain,
    /// CanCutsceneNext or toggle callback sets it again.
    /// </summary>
    public bool canDoSomething = true;
    /// <summary>
    /// One-step navigation latch. A move clears it, and Update sets it again only when both the
    /// Vertical and Horizontal axes read exactly 0, so holding the stick advances one entry per
    /// push instead of one per frame.
    /// </summary>
    public bool controllerStickBackToMiddle = true;
    public bool rightControllerStickBackToMiddle = true;


    [Header("Warning UI")]
    public GameObject WarningPanel;
    public Button AcceptGameDataDeletionBtn;
    public Button KeepGameDataBtn;
    public TextMeshProUGUI WarningText;
    public TextMeshProUGUI WarningMessage;
    [TextArea(3, 10)]
    public string WarnungMessage_German;
    [TextArea(3, 10)]
    public string WarnungMessage_Englisch;

    [Header("Cutscene UI")]
    public AudioSource VoiceSFX;
    public Image CutsceneImg;
    public TextMeshProUGUI CutsceneUntertitel;
    /// <summary>
    /// Sprites, subtitles and voice clips are parallel arrays indexed by cutsceneIndex. Each needs
    /// an entry for every page shown.
    /// </summary>
    public Sprite[] CutsceneSprites;
    public string[] CutsceneTexts_Ger;
    public string[] CutsceneTexts_Eng;
    public AudioClip[] German_Voice;
    public AudioClip[] Englisch_Voice;
    /// <summary>
    /// Current cutscene page. Paging can reach index 10, so each cutscene array needs at least 11
    /// entries.
    /// </summary>
    public int cutsceneIndex;
    /// <summary>
    /// Blocks paging for one second after each page change. CanCutsceneNext clears the block.
    /// </summary>
    public bool canNextCutscene = true;
    /// <summary>
    /// Skip gauge with a fill from 0 to 1. Holding skip fills it, and a full gauge loads the game.
    /// </summary>
    public Image CircleSkip;


    [Header("Loading Screen")]
    public GameObject LoadingScren;
    public TextMeshProUGUI LoadingScreenLoadingText;
    public GameObject EmptySaveFileBtn;
    public GameObject UsedSaveFileBtn;
    /// <summary>
    /// SaveManager found in Start. Its currentSaveFileIndex (1 to 3) decides which slot the
    /// metadata reads, the cutscene check and the deletions below act on.
    /// </summary>
    public SaveManager saver;

    [Header("Save File Selector")]
    public GameObject SaveFileSelectionUI;
    public Button StartWithSaveFileBtn;
    public Button DeleteSaveFileBtn;
    public TextMeshProUGUI SaveFileName;
    /// <summary>
    /// The Start and Delete choices for a chosen slot. Either vertical direction toggles between
    /// index 0 and 1.
    /// </summary>
    public Button[] StartWithSaveFileUI;
    public int currentSaveSelectedUIIndex;

    [Header("Audio Sources")]
    public GameObject MenuNavAudio;
    [Header("Audio Sources")]
    public GameObject AbbrechenAudio;
    [Header("Audio Sources")]
    public GameObject BestätigenAudio;
    [Header("Audio Sources")]
    public GameObject ErrorAudio;
    [Header("Audio Sources")]
    public GameObject BlätternAudio;



    /// <summary>
    /// Labels rewritten by RefreshLanguageOnUI whenever the language changes.
    /// </summary>
    [Header("Texts to translate")]
    public TextMeshProUGUI PressAnyBtnText;
    public TextMeshProUGUI ClickAnyButtonToStartText;
    public TextMeshProUGUI EinstellungSektionÜberschriftText;
    public TextMeshProUGUI MusikVolumeText;
    public TextMeshProUGUI SoundeffektVolumeText;
    public TextMeshProUGUI SpracheInSettingsÜberschriftText;
    public TextMeshProUGUI musikVolumeProzentText;
    public TextMeshProUGUI sfxVolumeProzentText;
    public TextMeshProUGUI AutoSaveInfoInLoadingScreenText;

    public TextMeshProUGUI DeleteAllGameDataBeschreibungText;



    public AudioSource BGMusic;
    /// <summary>
    /// Opens the delete-everything prompt. Update enables it only in states 0 and 1.
    /// </summary>
    public Button DeleteWholeSaveDataBtn;
    public GameObject ConfirmSaveDeletionUI;
    public TextMeshProUGUI ReallyWantToDeleteSaveText;
    public Button YesInConfirmSaveDeletionUIBtn;
    public Button NoInConfirmSaveDeletionUIBtn;

    // Use this for initialization
    void Start()
    {
        // Switches to a borderless full-screen window on entering the menu.
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;

        Screen.fullScreen = true;
        // Slider drags route to the same setters that controller input uses, and those setters
        // also persist the value.
        MusicSlider.onValueChanged.AddListener(SetMusicVolume);
        sfxSlider.onValueChanged.AddListener(SetSFXVolume);

        // The same handlers are reachable by controller, because Update invokes
        // currentSelectedBtn.onClick on a jump press.
        StartBtn.onClick.AddListener(openSaveSelection);
        SettingsBtn.onClick.AddListener(openSettings);
        QuitBtn.onClick.AddListener(Quit);
        SwitchLanguageBtn.onClick.AddListener(NextLanguage);

        // Each link button opens one fixed external page in the system browser and leaves the menu
        // state untouched.
        DiscordBtn.onClick.AddListener(openDiscord);
        TwitterBtn.onClick.AddListener(openTwitter);
        SteamBtn.onClick.AddListener(openSteamPage);
        InstaBtn.onClick.AddListener(openInsta);
        YTBtn.onClick.AddListener(openYoutube);
        WebsiteBtn.onClick.AddListener(openWebsite);
        TiktokBtn.onClick.AddListener(openTiktok);

        // Accepting the data-deletion warning runs the SaveManager deletion first and
        // DeleteAllSaveData afterwards, in registration order.
        AcceptGameDataDeletionBtn.onClick.AddListener(TriggerSaveFileDeletionOnSaver);
        KeepGameDataBtn.onClick.AddListener(KeepGameData);
        closeSettingsBtn.onClick.AddListener(closeSettings);
        AcceptGameDataDeletionBtn.onClick.AddListener(DeleteAllSaveData);
        KeepGameDataBtn.onClick.AddListener(KeepGameData);
        ExtrasBtn.onClick.AddListener(openExtrasMenu);
        VideoPlayerBtn.onClick.AddListener(openVideoSection);
        CreditsBtn.onClick.AddListener(openCredits);
        PatchnotesBtn.onClick.AddListener(openPatchnotes);

        closeVideoBtn.onClick.AddListener(closeVideoSection);
        closePatchNotesBtn.onClick.AddListener(closePatchNotes);

        openAboutMeBtn.onClick.AddListener(openAboutMe);
        closeAboutMeBtn.onClick.AddListener(closeAboutMe);

        WillkommensVideoBtn.onClick.AddListener(openWillkommen);
        SaveFileTutorialBtn.onClick.AddListener(openSaveTutorial);

        YesInConfirmSaveDeletionUIBtn.onClick.AddListener(DeleteEntireGameData);
        // Must be found before LoadMetaFileUI and every slot method, all of which dereference
        // saver. Setting playedOnMobile to false keeps left clicks from paging cutscenes in
        // Update.
        saver = FindObjectOfType<SaveManager>();
        saver.playedOnMobile = false;
        MenuPoint = 0;
        // First launch only: grants an achievement and stores language 1 (German texts) when the
        // system language is German, otherwise 0 (English). FirstTime is then set to 1, so this
        // block runs once per PlayerPrefs store.
        if (PlayerPrefs.GetInt("FirstTime", 0) == 0)
        {
            FindObjectOfType<AchievementManager>().ACH_BiggestMistake();
            if (Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetInt("Sprache", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Sprache", 0);
            }

            PlayerPrefs.SetInt("FirstTime", 1);
        }

        // The toggles are set from prefs before their listeners are added below. This keeps the
        // initial isOn assignment from firing toggleScreenShake or togglePixelization and flipping
        // the stored pref.
        if (PlayerPrefs.GetInt("ScreenShake", 0) == 0)
        {
            ScreenshakeToggle.isOn = true;
        }
        else
        {
            ScreenshakeToggle.isOn = false;
        }

        if (PlayerPrefs.GetInt("Pixelize3D", 0) == 0)
        {
            PixelizationToggle.isOn = true;
        }
        else
        {
            PixelizationToggle.isOn = false;
        }
        // The Toggle is passed where a bool is expected, which compiles through
        // UnityEngine.Object's implicit bool conversion. The handlers flip the stored pref
        // whatever value arrives.
        PixelizationToggle.onValueChanged.AddListener(delegate { togglePixelization(PixelizationToggle); });
        ScreenshakeToggle.onValueChanged.AddListener(delegate { toggleScreenShake(ScreenshakeToggle); });



        // Fills the three slot buttons from the loaded metadata and attaches their click handlers.
        LoadMetaFileUI();
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        // Applies the saved volumes to the sliders and mixers. With nothing saved, 0.5 gives -13
        // dB on both.
        SetMusicVolume(PlayerPrefs.GetFloat("Music", 0.5f));
        SetSFXVolume(PlayerPrefs.GetFloat("SFX", 0.5f));

        DeleteWholeSaveDataBtn.onClick.AddListener(openSaveDeletionWarning);
        YesInConfirmSaveDeletionUIBtn.onClick.AddListener(DeleteEntireGameData);
        NoInConfirmSaveDeletionUIBtn.onClick.AddListener(DontDeleteEntireGameData);
        // Runs last so the labels use the language that may have been set on first launch above.
        RefreshLanguageOnUI();
    }

    private void Update()
    {
        // The prompt state 25 is handled outside the canDoSomething gate. The Yes button's
        // interactable flag acts as the one-second lockout set by openSaveDeletionWarning: attack
        // keeps the data, and jump deletes everything and quits.
        if (MenuPoint == 25 && YesInConfirmSaveDeletionUIBtn.interactable)
        {
            if (Input.GetButtonDown("ControllerAttack"))
            {
                DontDeleteEntireGameData();
            }

            if (Input.GetButtonDown("ControllerJump"))
            {
                DeleteEntireGameData();
            }
        }



        // Re-arms the navigation latch only when both axes are exactly 0, that is, when the stick
        // is back in its dead zone and no direction key is held.
        if (Input.GetAxisRaw("Vertical") == 0 && Input.GetAxisRaw("Horizontal") == 0)
        {
            controllerStickBackToMiddle = true;
        }
        if (Input.GetAxisRaw("ControllerRightStickX") == 0 && Input.GetAxisRaw("ControllerRightStickY") == 0)
        {
            rightControllerStickBackToMiddle = true;
        }








        // Ordinary menu input. State 25 is excluded so the open prompt cannot also drive the menu
        // underneath it.
        if (canDoSomething && MenuPoint != 25)
        {
            if (!WarningPanel.activeInHierarchy)
            {
                // Cutscene paging: Space, controller jump, or a left click when playedOnMobile is
                // set advances a page once canNextCutscene allows it.
                if (MenuPoint == 9 && canNextCutscene && canDoSomething)
                {
                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("ControllerJump") || (saver.playedOnMobile && Input.GetMouseButtonDown(0)))
                    {
                        NextCutsceneImg();
                    }
                }



                // Controller jump clicks the tracked button, except in state 9, where jump pages
                // the cutscene. A handler run here may change MenuPoint and clear canDoSomething,
                // and every state block below rechecks canDoSomething, so one press is not handled
                // a second time in the same frame.
                if (currentSelectedBtn != null && canDoSomething && MenuPoint != 9 && Input.GetButtonDown("ControllerJump"))
                {
                    currentSelectedBtn.onClick.Invoke();
                }

                // Title state 0: any key, click or jump opens the start scroll. The remembered
                // start button is then highlighted through the HighlightBtn component on the
                // SaveManager's object.
                if ((MenuPoint == 0 && Input.anyKeyDown) || (MenuPoint == 0 && Input.GetMouseButtonDown(0)) || (MenuPoint == 0 && Input.GetButtonDown("ControllerJump")))
                {
                    Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
                    MenuPoint = 1;
                    SchriftRolleUI.SetActive(true);
                    PressAnyBtnText.gameObject.SetActive(false);
                    currentSelectedBtn = StartUIButtons[StartUIButtonIndex];
                    saver.GetComponent<HighlightBtn>().highlightBtn(currentSelectedBtn.gameObject);
                }

                //      START BTNS
                if (MenuPoint == 1 && canDoSomething)
                {

                    // Up moves to the previous start button with wrap. With four buttons, index 0
                    // becomes 3.
                    if (Input.GetAxisRaw("Vertical") > 0.3 && controllerStickBackToMiddle)
                    {
                        controllerStickBackToMiddle = false;
                        if (StartUIButtonIndex > 0)
                        {
                            StartUIButtonIndex--;
                        }
                        else
                        {
                            StartUIButtonIndex = (StartUIButtons.Length - 1);
                        }
                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        currentSelectedBtn = StartUIButtons[StartUIButtonIndex];
                        currentSelectedBtn.Select();
                    }
                    else if (Input.GetAxisRaw("Vertical") < -0.3 && controllerStickBackToMiddle)
                    {
                        controllerStickBackToMiddle = false;
                        if (StartUIButtonIndex < (StartUIButtons.Length - 1))
                        {
                            StartUIButtonIndex++;
                        }
                        else
                        {
                            StartUIButtonIndex = 0;
                        }
                        currentSelectedBtn = StartUIButtons[StartUIButtonIndex];
                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);

                        saver.GetComponent<HighlightBtn>().highlightBtn(currentSelectedBtn.gameObject);
                        currentSelectedBtn.Select();
                    }


                }

                //      SETTINGS




                if (MenuPoint == 2 && canDoSomething)
                {

                    // Down walks the settings 0, 1, 2, 3, 5, 0. Index 4 also goes to 5, so entries
                    // 3 and 4 behave as one row. The step is skipped while the S key is held.
                    if (Input.GetAxisRaw("Vertical") < -0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.S))
                    {
                        controllerStickBackToMiddle = false;
                        if (SettingsObjIndex == 0)
                        {
                            SettingsObjIndex = 1;
                        }
                        else
                        if (SettingsObjIndex == 1)
                        {
                            SettingsObjIndex = 2;
                        }
                        else
                        if (SettingsObjIndex == 2)
                        {
                            SettingsObjIndex = 3;
                        }
                        else
                        if (SettingsObjIndex == 3)
                        {
                            SettingsObjIndex = 5;
                        }
                        else
                        if (SettingsObjIndex == 4)
                        {
                            SettingsObjIndex = 5;
                        }
                        else
                        if (SettingsObjIndex == 5)
                        {
                            SettingsObjIndex = 0;
                        }



                        // Only the close entry is clickable through currentSelectedBtn. The other
                        // entries answer jump in their own branches below.
                        if (SettingsObjIndex == 5)
                        {
                            currentSelectedBtn = closeSettingsBtn;
                        }
                        else
                        {
                            currentSelectedBtn = null;
                        }

                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        ChooseNewSettingsObj(SettingObjects[SettingsObjIndex]);
                    }

                    // Up walks 5, 3, 2, 1, 0 and then back to 5. Index 4 goes to 2, like its row
                    // partner 3. The step is skipped while W is held.
                    if (Input.GetAxisRaw("Vertical") > 0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.W))
                    {
                        controllerStickBackToMiddle = false;
                        if (SettingsObjIndex == 0)
                        {
                            SettingsObjIndex = 5;
                        }
                        else
                        if (SettingsObjIndex == 1)
                        {
                            SettingsObjIndex = 0;
                        }
                        else
                        if (SettingsObjIndex == 2)
                        {
                            SettingsObjIndex = 1;
                        }
                        else
                        if (SettingsObjIndex == 3)
                        {
                            SettingsObjIndex = 2;
                        }
                        else if (SettingsObjIndex == 4)
                        {
                            SettingsObjIndex = 2;
                        }
                        else
                        if (SettingsObjIndex == 5)
                        {
                            SettingsObjIndex = 3;
                        }
                        if (SettingsObjIndex == 5)
                        {
                            currentSelectedBtn = closeSettingsBtn;
                        }
                        else
                        {
                            currentSelectedBtn = null;
                        }
                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        ChooseNewSettingsObj(SettingObjects[SettingsObjIndex]);
                    }

                    // On the screen-shake and pixelization row, left or right swaps 3 and 4. Both
                    // directions do the same thing because the row has only two entries.
                    if (SettingsObjIndex == 3 || SettingsObjIndex == 4)
                    {
                        if (Input.GetAxisRaw("Horizontal") < -0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.A))
                        {
                            controllerStickBackToMiddle = false;
                            if (SettingsObjIndex == 3)
                            {
                                SettingsObjIndex = 4;
                            }
                            else
                        if (SettingsObjIndex == 4)
                            {
                                SettingsObjIndex = 3;
                            }

                            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                            ChooseNewSettingsObj(SettingObjects[SettingsObjIndex]);
                        }


                        if (Input.GetAxisRaw("Horizontal") > 0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.D))
                        {
                            controllerStickBackToMiddle = false;
                            if (SettingsObjIndex == 3)
                            {
                                SettingsObjIndex = 4;
                            }
                            else
                        if (SettingsObjIndex == 4)
                            {
                                SettingsObjIndex = 3;
                            }
                            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                            ChooseNewSettingsObj(SettingObjects[SettingsObjIndex]);
                        }
                    }


                    // Music entry: each stick push changes the volume by 0.05, for example from
                    // 0.50 to 0.45. SetMusicVolume clears the latch itself, which limits a held
                    // stick to one step.
                    if (SettingsObjIndex == 0)
                    {
                        if (Input.GetAxisRaw("Horizontal") < -0.3 && controllerStickBackToMiddle)
                        {
                            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                            SetMusicVolume(MusicSlider.value - 0.05f);
                        }

                        if (Input.GetAxisRaw("Horizontal") > 0.3 && controllerStickBackToMiddle)
                        {
                            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                            SetMusicVolume(MusicSlider.value + 0.05f);
                        }
                    }

                    // Sound-effect entry, stepped the same way as music through SetSFXVolume.
                    if (SettingsObjIndex == 1)
                    {
                        if (Input.GetAxisRaw("Horizontal") < -0.3 && controllerStickBackToMiddle)
                        {
                            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                            SetSFXVolume(sfxSlider.value - 0.05f);
                        }

                        if (Input.GetAxisRaw("Horizontal") > 0.3 && controllerStickBackToMiddle)
                        {
                            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                            SetSFXVolume(sfxSlider.value + 0.05f);
                        }
                    }

                    // Jump on entries 2, 3 and 4 changes the language or flips a toggle through
                    // its controller method.
                    if (SettingsObjIndex == 2 && Input.GetButtonDown("ControllerJump"))
                    {
                        NextLanguage();
                    }
                    if (SettingsObjIndex == 3 && Input.GetButtonDown("ControllerJump"))
                    {
                        toggleScreenShakeController();
                    }
                    if (SettingsObjIndex == 4 && Input.GetButtonDown("ControllerJump"))
                    {
                        togglePixelizationController();
                    }

                    // Escape or controller attack leaves settings from any entry.
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        closeSettings();
                    }
                    // Refreshed every frame while in settings. A slider value of 0.45 rounds to 45
                    // and shows as 45%.
                    musikVolumeProzentText.text = Mathf.RoundToInt(MusicSlider.value * 100) + "%";
                    sfxVolumeProzentText.text = Mathf.RoundToInt(sfxSlider.value * 100) + "%";
                }

                //      EXTRAS

                if (MenuPoint == 3 && canDoSomething)
                {

                    // The four extras buttons are cycled 0, 1, 2, 3, 0 going down. The step is
                    // skipped while S is held.
                    if (Input.GetAxisRaw("Vertical") < -0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.S))
                    {
                        controllerStickBackToMiddle = false;

                        if (currentExtrasUIIndex == 0)
                        {
                            currentExtrasUIIndex = 1;
                        }
                        else if (currentExtrasUIIndex == 1)
                        {
                            currentExtrasUIIndex = 2;
                        }
                        else if (currentExtrasUIIndex == 2)
                        {
                            currentExtrasUIIndex = 3;
                        }
                        else if (currentExtrasUIIndex == 3)
                        {
                            currentExtrasUIIndex = 0;
                        }






                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        ExtrasBtns[currentExtrasUIIndex].Select();
                        currentSelectedBtn = ExtrasBtns[currentExtrasUIIndex];
                    }
                    // Up cycles the extras in reverse, with 0 wrapping to 3.
                    if (Input.GetAxisRaw("Vertical") > 0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.W))
                    {
                        controllerStickBackToMiddle = false;

                        if (currentExtrasUIIndex == 0)
                        {
                            currentExtrasUIIndex = 3;
                        }
                        else if (currentExtrasUIIndex == 1)
                        {
                            currentExtrasUIIndex = 0;
                        }
                        else if (currentExtrasUIIndex == 2)
                        {
                            currentExtrasUIIndex = 1;
                        }
                        else if (currentExtrasUIIndex == 3)
                        {
                            currentExtrasUIIndex = 2;
                        }
                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        ExtrasBtns[currentExtrasUIIndex].Select();
                        currentSelectedBtn = ExtrasBtns[currentExtrasUIIndex];
                    }



                    // Back to the start scroll.
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        closeExtrasMenu();
                    }
                }


                //      VIDEO PLAYER

                if (MenuPoint == 4 && canDoSomething)
                {

                    // Down swaps rows (0 and 3, 1 and 4, 2 and 5). Up below performs the same
                    // swap, so either vertical direction toggles the row. The else chain allows
                    // only one direction to act per frame.
                    if (Input.GetAxisRaw("Vertical") < -0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.S))
                    {
                        controllerStickBackToMiddle = false;

                        if (currentVideoUIIndex == 0)
                        {
                            currentVideoUIIndex = 3;
                        }
                        else if (currentVideoUIIndex == 1)
                        {
                            currentVideoUIIndex = 4;
                        }
                        else if (currentVideoUIIndex == 2)
                        {
                            currentVideoUIIndex = 5;
                        }
                        else if (currentVideoUIIndex == 3)
                        {
                            currentVideoUIIndex = 0;
                        }
                        else if (currentVideoUIIndex == 4)
                        {
                            currentVideoUIIndex = 1;
                        }
                        else if (currentVideoUIIndex == 5)
                        {
                            currentVideoUIIndex = 2;
                        }



                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        VideoUIBtns[currentVideoUIIndex].Select();
                        currentSelectedBtn = VideoUIBtns[currentVideoUIIndex];
                    }

                    else
                    if (Input.GetAxisRaw("Vertical") > 0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.W))
                    {
                        controllerStickBackToMiddle = false;

                        if (currentVideoUIIndex == 0)
                        {
                            currentVideoUIIndex = 3;
                        }
                        else if (currentVideoUIIndex == 1)
                        {
                            currentVideoUIIndex = 4;
                        }
                        else if (currentVideoUIIndex == 2)
                        {
                            currentVideoUIIndex = 5;
                        }
                        else if (currentVideoUIIndex == 3)
                        {
                            currentVideoUIIndex = 0;
                        }
                        else if (currentVideoUIIndex == 4)
                        {
                            currentVideoUIIndex = 1;
                        }
                        else if (currentVideoUIIndex == 5)
                        {
                            currentVideoUIIndex = 2;
                        }


                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        VideoUIBtns[currentVideoUIIndex].Select();
                        currentSelectedBtn = VideoUIBtns[currentVideoUIIndex];
                    }



                    else
                    if (Input.GetAxisRaw("Horizontal") < -0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.A))
                    {
                        controllerStickBackToMiddle = false;

                        // Left steps back through 0 to 5, with 0 wrapping to 5, so leaving the
                        // start of the top row lands on the end of the bottom row.
                        if (currentVideoUIIndex == 0)
                        {
                            currentVideoUIIndex = 5;
                        }
                        else if (currentVideoUIIndex == 1)
                        {
                            currentVideoUIIndex = 0;
                        }
                        else if (currentVideoUIIndex == 2)
                        {
                            currentVideoUIIndex = 1;
                        }
                        else if (currentVideoUIIndex == 3)
                        {
                            currentVideoUIIndex = 2;
                        }
                        else if (currentVideoUIIndex == 4)
                        {
                            currentVideoUIIndex = 3;
                        }
                        else if (currentVideoUIIndex == 5)
                        {
                            currentVideoUIIndex = 4;
                        }


                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        VideoUIBtns[currentVideoUIIndex].Select();
                        currentSelectedBtn = VideoUIBtns[currentVideoUIIndex];
                    }


                    else
                    if (Input.GetAxisRaw("Horizontal") > 0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.D))
                    {
                        controllerStickBackToMiddle = false;

                        // Right steps forward through 0 to 5, with 5 wrapping to 0.
                        if (currentVideoUIIndex == 0)
                        {
                            currentVideoUIIndex = 1;
                        }
                        else if (currentVideoUIIndex == 1)
                        {
                            currentVideoUIIndex = 2;
                        }
                        else if (currentVideoUIIndex == 2)
                        {
                            currentVideoUIIndex = 3;
                        }
                        else if (currentVideoUIIndex == 3)
                        {
                            currentVideoUIIndex = 4;
                        }
                        else if (currentVideoUIIndex == 4)
                        {
                            currentVideoUIIndex = 5;
                        }
                        else if (currentVideoUIIndex == 5)
                        {
                            currentVideoUIIndex = 0;
                        }


                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        VideoUIBtns[currentVideoUIIndex].Select();
                        currentSelectedBtn = VideoUIBtns[currentVideoUIIndex];
                    }



                    // Leaves the video list for extras.
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        closeVideoSection();
                    }
                }

                // Patch-notes state 6: attack or Escape closes the notes. The smoothed Vertical
                // axis scrolls the text pivot by up to 6 units per frame, with no latch, so
                // holding the stick keeps scrolling.
                if (MenuPoint == 6 && canDoSomething)
                {
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        closePatchNotes();
                    }

                    PatchNotesPivotToMove.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, Input.GetAxis("Vertical") * 6f);
                }


                //      ABOUT ME


                if (MenuPoint == 10 && canDoSomething)
                {
                    if (Input.GetAxisRaw("Vertical") < -0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.S))
                    {
                        controllerStickBackToMiddle = false;

                        // Any vertical move from the row (0 to 6) jumps to button 7, and from 7 it
                        // returns to 3.
                        if (currentAboutMeBtn == 0)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 1)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 2)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 3)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 4)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 5)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 6)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 7)
                        {
                            currentAboutMeBtn = 3;
                        }



                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        AboutMeBtns[currentAboutMeBtn].Select();
                        currentSelectedBtn = AboutMeBtns[currentAboutMeBtn];
                    }

                    else
                    if (Input.GetAxisRaw("Vertical") > 0.5f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.W))
                    {
                        controllerStickBackToMiddle = false;

                        if (currentAboutMeBtn == 0)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 1)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 2)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 3)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 4)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 5)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 6)
                        {
                            currentAboutMeBtn = 7;
                        }
                        else if (currentAboutMeBtn == 7)
                        {
                            currentAboutMeBtn = 3;
                        }

                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        AboutMeBtns[currentAboutMeBtn].Select();
                        currentSelectedBtn = AboutMeBtns[currentAboutMeBtn];
                    }

                    else
                    if (Input.GetAxisRaw("Horizontal") < -0.3 && controllerStickBackToMiddle)
                    {
                        // Left cycles the row backwards, with 0 wrapping to 6. At index 7 no
                        // branch matches, so the index stays put, yet the sound still plays and
                        // button 7 is reselected.
                        controllerStickBackToMiddle = false;

                        if (currentAboutMeBtn == 0)
                        {
                            currentAboutMeBtn = 6;
                        }
                        else if (currentAboutMeBtn == 1)
                        {
                            currentAboutMeBtn = 0;
                        }
                        else if (currentAboutMeBtn == 2)
                        {
                            currentAboutMeBtn = 1;
                        }
                        else if (currentAboutMeBtn == 3)
                        {
                            currentAboutMeBtn = 2;
                        }
                        else if (currentAboutMeBtn == 4)
                        {
                            currentAboutMeBtn = 3;
                        }
                        else if (currentAboutMeBtn == 5)
                        {
                            currentAboutMeBtn = 4;
                        }
                        else if (currentAboutMeBtn == 6)
                        {
                            currentAboutMeBtn = 5;
                        }


                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        AboutMeBtns[currentAboutMeBtn].Select();
                        currentSelectedBtn = AboutMeBtns[currentAboutMeBtn];
                    }

                    else
                    if (Input.GetAxisRaw("Horizontal") > 0.3 && controllerStickBackToMiddle)
                    {
                        controllerStickBackToMiddle = false;

                        // Right cycles the row forwards, with 6 wrapping to 0. At index 7 nothing
                        // changes, as with left.
                        if (currentAboutMeBtn == 0)
                        {
                            currentAboutMeBtn = 1;
                        }
                        else if (currentAboutMeBtn == 1)
                        {
                            currentAboutMeBtn = 2;
                        }
                        else if (currentAboutMeBtn == 2)
                        {
                            currentAboutMeBtn = 3;
                        }
                        else if (currentAboutMeBtn == 3)
                        {
                            currentAboutMeBtn = 4;
                        }
                        else if (currentAboutMeBtn == 4)
                        {
                            currentAboutMeBtn = 5;
                        }
                        else if (currentAboutMeBtn == 5)
                        {
                            currentAboutMeBtn = 6;
                        }
                        else if (currentAboutMeBtn == 6)
                        {
                            currentAboutMeBtn = 0;
                        }


                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        AboutMeBtns[currentAboutMeBtn].Select();
                        currentSelectedBtn = AboutMeBtns[currentAboutMeBtn];
                    }




                    // Leaves about-me for extras.
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        closeAboutMe();
                    }
                }

                //      SAVE SELECTOR

                if (MenuPoint == 7 && canDoSomething)
                {

                    if (Input.GetAxisRaw("Horizontal") < -0.3f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.A))
                    {
                        controllerStickBackToMiddle = false;

                        // Left cycles the three slots backwards, with 0 wrapping to 2.
                        if (SaveSlotIndex == 0)
                        {
                            SaveSlotIndex = 2;
                        }
                        else if (SaveSlotIndex == 1)
                        {
                            SaveSlotIndex = 0;
                        }
                        else if (SaveSlotIndex == 2)
                        {
                            SaveSlotIndex = 1;
                        }

                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        SaveSlotsButtons[SaveSlotIndex].Select();
                        currentSelectedBtn = SaveSlotsButtons[SaveSlotIndex];
                    }

                    else
                    if (Input.GetAxisRaw("Horizontal") > 0.3f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.D))
                    {
                        controllerStickBackToMiddle = false;

                        // Right cycles the slots forwards, with 2 wrapping to 0.
                        if (SaveSlotIndex == 0)
                        {
                            SaveSlotIndex = 1;
                        }
                        else if (SaveSlotIndex == 1)
                        {
                            SaveSlotIndex = 2;
                        }
                        else if (SaveSlotIndex == 2)
                        {
                            SaveSlotIndex = 0;
                        }

                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        SaveSlotsButtons[SaveSlotIndex].Select();
                        currentSelectedBtn = SaveSlotsButtons[SaveSlotIndex];
                    }






                    // Closes the slot list and returns to the start scroll.
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        CloseSaveSelection();
                    }
                }

                if (MenuPoint == 8 && canDoSomething)
                {

                    // Either vertical direction toggles between Start (0) and Delete (1). The step
                    // is skipped while W or S is held.
                    if (Input.GetAxisRaw("Vertical") < -0.3f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S))
                    {
                        controllerStickBackToMiddle = false;

                        if (currentSaveSelectedUIIndex == 0)
                        {
                            currentSaveSelectedUIIndex = 1;
                        }
                        else if (currentSaveSelectedUIIndex == 1)
                        {
                            currentSaveSelectedUIIndex = 0;
                        }

                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        StartWithSaveFileUI[currentSaveSelectedUIIndex].Select();
                        currentSelectedBtn = StartWithSaveFileUI[currentSaveSelectedUIIndex];
                    }

                    else
                    if (Input.GetAxisRaw("Vertical") > 0.3f && controllerStickBackToMiddle && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S))
                    {
                        controllerStickBackToMiddle = false;

                        if (currentSaveSelectedUIIndex == 0)
                        {
                            currentSaveSelectedUIIndex = 1;
                        }
                        else if (currentSaveSelectedUIIndex == 1)
                        {
                            currentSaveSelectedUIIndex = 0;
                        }

                        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
                        StartWithSaveFileUI[currentSaveSelectedUIIndex].Select();
                        currentSelectedBtn = StartWithSaveFileUI[currentSaveSelectedUIIndex];
                    }
                    // Cancels the slot panel and returns to the slot list.
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        VorgangAbbrechenInStartWithSaveFileUI();
                    }
                }

                // Playback state 12: attack or Escape closes the clip, and Space or jump toggles
                // pause.
                if (MenuPoint == 12 && canDoSomething)
                {
                    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
                    {
                        closeVideo();
                    }

                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("ControllerJump"))
                    {
                        pauseVideo();
                    }
                }








            }
            else
            {

                // While the warning panel is open, its answers respond only once its first child
                // sits at local y 0 and the delayed enableWarningUiButtons has made the buttons
                // interactable.
                if (WarningPanel.activeInHierarchy && WarningPanel.transform.GetChild(0).transform.localPosition.y == 0)
                {
                    if (Input.GetButtonDown("ControllerJump") && AcceptGameDataDeletionBtn.interactable)
                    {
                        DeleteAllSaveData();
                    }
                    if (Input.GetButtonDown("ControllerAttack") && KeepGameDataBtn.interactable)
                    {
                        KeepGameData();
                    }
                }
            }



        }

        // Holding attack or Tab while a cutscene image is visible fills the skip circle at 1 per
        // second. Image.fillAmount is clamped to 1, so about one second of holding reaches exactly
        // 1.
        if (CutsceneImg.gameObject.activeInHierarchy && Input.GetButton("ControllerAttack") || (CutsceneImg.gameObject.activeInHierarchy && Input.GetKey(KeyCode.Tab)))
        {
            CircleSkip.transform.parent.gameObject.SetActive(true);
            CircleSkip.fillAmount += Time.deltaTime;
        }

        else
        {
            if (CircleSkip.fillAmount > 0)
            {
                // Once released, the gauge drains at a third of the fill speed, taking three
                // seconds from full to empty.
                CircleSkip.fillAmount -= Time.deltaTime / 3;
            }


        }

        // A full gauge starts the game load once. The now-active loading screen prevents the
        // following frames from triggering it again.
        if (CircleSkip.fillAmount == 1 && !LoadingScren.activeInHierarchy)
        {
            LoadingScren.SetActive(true);
            Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
            Invoke("LoadGameScene", 1);
        }


        // The delete-all button and the controller menu button work only on the title state 0 and
        // the start scroll state 1.
        if (MenuPoint <= 1)
        {
            DeleteWholeSaveDataBtn.interactable = true;
            if (Input.GetButtonDown("Controller Menu Button"))
            {
                openSaveDeletionWarning();
            }
        }
        else
        {
            DeleteWholeSaveDataBtn.interactable = false;
        }
    }

    /// <summary>
    /// Invoke target that lifts the input gate after a transition.
    /// </summary>
    public void CanInteractAgain()
    {
        canDoSomething = true;
    }

    /// <summary>
    /// Back from extras to the start scroll. MenuPoint changes at once, while the 0.5 s gate covers
    /// the scroll's switch animation.
    /// </summary>
    public void closeExtrasMenu()
    {
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        currentSelectedBtn = null;
        MenuPoint = 1;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("SwitchToStartUI");
        currentSelectedBtn = StartUIButtons[StartUIButtonIndex];
        currentSelectedBtn.Select();
    }

    /// <summary>
    /// Opens the extras page of the scroll, reselects the remembered extras button and blocks input
    /// for 0.5 s.
    /// </summary>
    public void openExtrasMenu()
    {
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        currentSelectedBtn = null;
        MenuPoint = 3;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("SwitchToExtras");
        currentSelectedBtn = ExtrasBtns[currentExtrasUIIndex];
        currentSelectedBtn.Select();
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
    }
    /// <summary>
    /// Hides the scroll after its Out animation and shows credits as state 5. No Update branch
    /// handles state 5.
    /// </summary>
    public void openCredits()
    {
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        currentSelectedBtn = null;
        MenuPoint = 5;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactSchriftrolle", .5f);
        CreditsUI.SetActive(true);
        canDoSomething = false;
    }

    /// <summary>
    /// Replaces the scroll with the patch notes (state 6) and blocks input for 0.5 s.
    /// </summary>
    public void openPatchnotes()
    {
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        currentSelectedBtn = null;
        MenuPoint = 6;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactSchriftrolle", .5f);
        PatchnotesUI.SetActive(true);
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
    }

    /// <summary>
    /// Plays the out animation and finishes the switch 0.4 s later in deactivatePatchNotesUI. The
    /// 0.5 s gate outlasts that delay, so no input lands on the half-closed panel.
    /// </summary>
    public void closePatchNotes()
    {
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        PatchnotesUI.GetComponent<Animator>().SetTrigger("Out");
        currentSelectedBtn = StartUIButtons[StartUIButtonIndex];
        currentSelectedBtn.Select();
        Invoke("deactivatePatchNotesUI", .4f);
    }

    /// <summary>
    /// Returns to extras (state 3) and fades the scroll back in on its extras page.
    /// </summary>
    public void deactivatePatchNotesUI()
    {
        MenuPoint = 3;
        PatchnotesUI.SetActive(false);
        SchriftRolleUI.SetActive(true);
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("FadeIn_Extras");
    }















    /// <summary>
    /// This method and the link methods below each open one fixed external page through
    /// Application.OpenURL.
    /// </summary>
    public void openTwitter()
    {
        Application.OpenURL("https://twitter.com/example_dev");
    }

    public void openDiscord()
    {
        Application.OpenURL("https://discord.gg/EXAMPLE_INVITE");
    }

    public void openSteamPage()
    {
        Application.OpenURL("https://store.steampowered.com/app/YOUR_STEAM_APP_ID/");
    }

    public void openTiktok()
    {
        Application.OpenURL("https://www.tiktok.com/@example_game?lang=de-DE");
    }

    public void openWebsite()
    {
        Application.OpenURL("https://www.game.example");
    }

    public void openInsta()
    {
        Application.OpenURL("https://www.instagram.com/example_dev/");
    }
    public void openYoutube()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    /// <summary>
    /// Switches to state 10, hides the scroll after 0.5 s and restores the remembered about-me
    /// button. canDoSomething is left as it is.
    /// </summary>
    public void openAboutMe()
    {
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        MenuPoint = 10;
        currentSelectedBtn = null;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactSchriftrolle", .5f);
        AboutMeUI.SetActive(true);
        currentSelectedBtn = AboutMeBtns[currentAboutMeBtn];
    }


    /// <summary>
    /// Plays the out animation. deactivateAboutMeUI switches the state back to extras 0.4 s later.
    /// </summary>
    public void closeAboutMe()
    {
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        currentSelectedBtn = null;
        AboutMeUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateAboutMeUI", .4f);
    }

    /// <summary>
    /// Returns to extras (state 3) with the scroll faded in on its extras page.
    /// </summary>
    public void deactivateAboutMeUI()
    {
        MenuPoint = 3;
        AboutMeUI.SetActive(false);
        SchriftRolleUI.SetActive(true);
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("FadeIn_Extras");
    }


    /// <summary>
    /// Entry into the intro cutscene: lowers the music to 0.05, enters state 9 and locks paging for
    /// one second. Page 0 appears at once. A later page plays the Switch animation and swaps
    /// graphics after 0.3 s. Past page 9 the game loads instead.
    /// </summary>
    public void PlayCutscene()
    {
        BGMusic.volume = 0.05f;
        MenuPoint = 9;
        canNextCutscene = false;
        Invoke("CanCutsceneNext", 1f);

        if (cutsceneIndex <= 9)
        {
            if (cutsceneIndex > 0)
            {
                CutsceneImg.GetComponent<Animator>().SetTrigger("Switch");
                Invoke("switchCutsceneGraphics", .3f);
            }

            else
            {
                CutsceneImg.gameObject.SetActive(true);
                switchCutsceneGraphics();
            }
        }
        else
        {
            LoadingScren.SetActive(true);
            Invoke("LoadGameScene", 1f);
        }
    }

    /// <summary>
    /// Each page turn locks paging for a second. While the index is at most 9 it is incremented, so
    /// index 9 becomes 10 and page 10 is shown. The next press, with the index at 10, shows the
    /// loading screen and loads after one second.
    /// </summary>
    public void NextCutsceneImg()
    {
        canNextCutscene = false;
        Invoke("CanCutsceneNext", 1f);
        Instantiate(BlätternAudio, Vector2.zero, Quaternion.identity);
        if (cutsceneIndex <= 9)
        {
            cutsceneIndex++;
            CutsceneImg.GetComponent<Animator>().SetTrigger("Switch");
            Invoke("switchCutsceneGraphics", .3f);
        }

        else
        {
            LoadingScren.SetActive(true);
            Invoke("LoadGameScene", 1f);
        }
    }

    /// <summary>
    /// Invoke target one second after a page turn. It reopens both the paging lock and the main
    /// gate, which StartWithSaveFile cleared when the cutscene began.
    /// </summary>
    public void CanCutsceneNext()
    {
        canDoSomething = true;
        canNextCutscene = true;
    }

    /// <summary>
    /// Loads the scene stored in the current slot's metadata. A stored scene of 0 is replaced by
    /// build index 1.
    /// </summary>
    public void LoadGameScene()
    {


        if (saver.currentMetaData().currentScene == 0)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(saver.currentMetaData().currentScene);
        }


    }

    /// <summary>
    /// Shows the sprite, voice and subtitle for cutsceneIndex. Language 0 picks the English clip
    /// and text, 1 the German ones, and any other value keeps the previous clip but still plays it.
    /// </summary>
    public void switchCutsceneGraphics()
    {
        CutsceneImg.sprite = CutsceneSprites[cutsceneIndex];

        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            VoiceSFX.clip = Englisch_Voice[cutsceneIndex];
            CutsceneUntertitel.text = CutsceneTexts_Eng[cutsceneIndex];
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            VoiceSFX.clip = German_Voice[cutsceneIndex];
            CutsceneUntertitel.text = CutsceneTexts_Ger[cutsceneIndex];
        }

        VoiceSFX.Play();
    }

    /// <summary>
    /// Clears the slot buttons so LoadMetaFileUI can attach exactly one handler each.
    /// </summary>
    public void RemoveAllSaveFileBtnListeners()
    {
        Save1Btn.onClick.RemoveAllListeners();
        Save2Btn.onClick.RemoveAllListeners();
        Save3Btn.onClick.RemoveAllListeners();
    }





    /////////////////////////     SAVE SELECTION

    public void SetValuesOnSaveUI(int Index)
    {
        // Index 1 to 3 selects the slot button, and any other value changes nothing. Both
        // sub-panels are hidden first so that only one ends up visible: an empty slot shows its
        // panel and returns early, and a used slot shows tooth colours, the area icon, playtime
        // and percentage.
        if (Index == 1)
        {
            Save1Btn.GetComponent<SchriftRolle_UI>().EmtpySaveUI.SetActive(false);
            Save1Btn.GetComponent<SchriftRolle_UI>().UsedSaveUI.SetActive(false);
            if (saver.meta.Save1.empty)
            {
                Save1Btn.GetComponent<SchriftRolle_UI>().EmtpySaveUI.SetActive(true);
                return;
            }
            else
            {
                Save1Btn.GetComponent<SchriftRolle_UI>().UsedSaveUI.SetActive(true);


                // Collected teeth are drawn white, missing ones black.
                if (saver.meta.Save1.riffhaiZahn)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().RiffhaiZahn.color = Color.white;

                }
                else
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().RiffhaiZahn.color = Color.black;

                }

                if (saver.meta.Save1.hammerHaiZahn)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().HammerhaiZahn.color = Color.white;

                }
                else
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().HammerhaiZahn.color = Color.black;

                }

                if (saver.meta.Save1.makoHaiZahn)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().MakoHaiZahn.color = Color.white;

                }
                else
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().MakoHaiZahn.color = Color.black;

                }


                // Icon by stored scene. Scenes 1, 3, 4, 5 and 8 index a per-room sprite array with
                // that area's room field, 2 and 6 use a fixed icon, and any other scene value
                // leaves the sprite from before.
                if (saver.meta.Save1.currentScene == 1)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Nekrosi[saver.meta.Save1.currentRaum];
                }

                if (saver.meta.Save1.currentScene == 2)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = WasserweltIcon;
                }

                if (saver.meta.Save1.currentScene == 3)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_NPCIsland[saver.meta.Save1.currentRaum_NPCIsland];
                }
                if (saver.meta.Save1.currentScene == 4)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Plantania[saver.meta.Save1.currentRaum_Plantania];
                }
                if (saver.meta.Save1.currentScene == 5)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Vulkan[saver.meta.Save1.currentRaum_VulkanInsel];
                }
                if (saver.meta.Save1.currentScene == 6)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = PiratebschiffIcon;
                }
                if (saver.meta.Save1.currentScene == 8)
                {
                    Save1Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_OctosPalast[saver.meta.Save1.currentRaum_OctosPalast];
                }
                // Playtime is formatted by GetPlayTimeFromFloat. Progress shows the stored value
                // followed by a percent sign, for example 42 as "42%".
                Save1Btn.GetComponent<SchriftRolle_UI>().PlaytimeText.text = GetPlayTimeFromFloat(saver.meta.Save1.playTime);
                Save1Btn.GetComponent<SchriftRolle_UI>().ProzentText.text = saver.meta.Save1.ProgressInProzent.ToString() + "%";
            }
        }

        else
        if (Index == 2)
        {
            Save2Btn.GetComponent<SchriftRolle_UI>().EmtpySaveUI.SetActive(false);
            Save2Btn.GetComponent<SchriftRolle_UI>().UsedSaveUI.SetActive(false);
            // Same layout as slot 1, reading Save2.
            if (saver.meta.Save2.empty)
            {
                Save2Btn.GetComponent<SchriftRolle_UI>().EmtpySaveUI.SetActive(true);
                return;
            }
            else
            {
                Save2Btn.GetComponent<SchriftRolle_UI>().UsedSaveUI.SetActive(true);


                if (saver.meta.Save2.riffhaiZahn)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().RiffhaiZahn.color = Color.white;

                }
                else
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().RiffhaiZahn.color = Color.black;

                }

                if (saver.meta.Save2.hammerHaiZahn)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().HammerhaiZahn.color = Color.white;

                }
                else
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().HammerhaiZahn.color = Color.black;

                }

                if (saver.meta.Save2.makoHaiZahn)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().MakoHaiZahn.color = Color.white;

                }
                else
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().MakoHaiZahn.color = Color.black;

                }


                if (saver.meta.Save2.currentScene == 1)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Nekrosi[saver.meta.Save2.currentRaum];
                }
                if (saver.meta.Save2.currentScene == 2)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = WasserweltIcon;
                }
                if (saver.meta.Save2.currentScene == 3)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_NPCIsland[saver.meta.Save2.currentRaum_NPCIsland];
                }
                if (saver.meta.Save2.currentScene == 4)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Plantania[saver.meta.Save2.currentRaum_Plantania];
                }
                if (saver.meta.Save2.currentScene == 5)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Vulkan[saver.meta.Save2.currentRaum_VulkanInsel];
                }
                if (saver.meta.Save2.currentScene == 6)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = PiratebschiffIcon;
                }
                if (saver.meta.Save2.currentScene == 8)
                {
                    Save2Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_OctosPalast[saver.meta.Save2.currentRaum_OctosPalast];
                }
                Save2Btn.GetComponent<SchriftRolle_UI>().PlaytimeText.text = GetPlayTimeFromFloat(saver.meta.Save2.playTime);
                Save2Btn.GetComponent<SchriftRolle_UI>().ProzentText.text = saver.meta.Save2.ProgressInProzent.ToString() + "%";
            }
        }

        else
        if (Index == 3)
        {
            Save3Btn.GetComponent<SchriftRolle_UI>().EmtpySaveUI.SetActive(false);
            Save3Btn.GetComponent<SchriftRolle_UI>().UsedSaveUI.SetActive(false);
            // Same layout as slot 1, reading Save3.
            if (saver.meta.Save3.empty)
            {
                Save3Btn.GetComponent<SchriftRolle_UI>().EmtpySaveUI.SetActive(true);
                return;
            }
            else
            {
                Save3Btn.GetComponent<SchriftRolle_UI>().UsedSaveUI.SetActive(true);


                if (saver.meta.Save3.riffhaiZahn)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().RiffhaiZahn.color = Color.white;

                }
                else
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().RiffhaiZahn.color = Color.black;

                }

                if (saver.meta.Save3.hammerHaiZahn)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().HammerhaiZahn.color = Color.white;

                }
                else
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().HammerhaiZahn.color = Color.black;

                }

                if (saver.meta.Save3.makoHaiZahn)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().MakoHaiZahn.color = Color.white;

                }
                else
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().MakoHaiZahn.color = Color.black;

                }


                if (saver.meta.Save3.currentScene == 1)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Nekrosi[saver.meta.Save3.currentRaum];
                }
                if (saver.meta.Save3.currentScene == 2)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = WasserweltIcon;
                }
                if (saver.meta.Save3.currentScene == 3)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_NPCIsland[saver.meta.Save3.currentRaum_NPCIsland];
                }
                if (saver.meta.Save3.currentScene == 4)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Plantania[saver.meta.Save3.currentRaum_Plantania];
                }
                if (saver.meta.Save3.currentScene == 5)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_Vulkan[saver.meta.Save3.currentRaum_VulkanInsel];
                }
                if (saver.meta.Save3.currentScene == 6)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = PiratebschiffIcon;
                }
                if (saver.meta.Save3.currentScene == 8)
                {
                    Save3Btn.GetComponent<SchriftRolle_UI>().SaveFileIcon.sprite = RaumGrafiken_OctosPalast[saver.meta.Save3.currentRaum_OctosPalast];
                }
                Save3Btn.GetComponent<SchriftRolle_UI>().PlaytimeText.text = GetPlayTimeFromFloat(saver.meta.Save3.playTime);
                Save3Btn.GetComponent<SchriftRolle_UI>().ProzentText.text = saver.meta.Save3.ProgressInProzent.ToString() + "%";
            }
        }
    }

    public string GetPlayTimeFromFloat(float timeInSeconds)
    {
        // Built from TimeSpan components, so 3725 seconds gives "1h 2min 5sec". Hours is the 0 to
        // 23 component, so whole days are not added: 90000 seconds shows as "1h 0min 0sec".
        // Fractions of a second are dropped.
        int hours = TimeSpan.FromSeconds(timeInSeconds).Hours;
        int minutes = TimeSpan.FromSeconds(timeInSeconds).Minutes;
        int seconds = TimeSpan.FromSeconds(timeInSeconds).Seconds;

        string output = hours.ToString() + "h " + minutes.ToString() + "min " + seconds.ToString() + "sec";

        return output;
    }

    public void LoadMetaFileUI()
    {
        // Old listeners are removed first, so repeated calls such as the one from ResetSaveFile
        // leave one handler per button. Each lambda passes its fixed slot number 1 to 3 to
        // chooseSaveButton.
        RemoveAllSaveFileBtnListeners();
        SetValuesOnSaveUI(1);
        SetValuesOnSaveUI(2);
        SetValuesOnSaveUI(3);
        Save1Btn.onClick.AddListener(() => chooseSaveButton(1));
        Save2Btn.onClick.AddListener(() => chooseSaveButton(2));
        Save3Btn.onClick.AddListener(() => chooseSaveButton(3));
    }


    public void ResetSaveFile(int Index)
    {
        // Deletes the slot stored in saver.currentSaveFileIndex by chooseSaveButton and returns to
        // the slot list (state 7), closing the start/delete panel after 0.5 s.
        MenuPoint = 7;
        SaveFileSelectionUI.GetComponent<Animator>().SetTrigger("Back");
        Invoke("DeactivateStartWithSaveFileUI", 0.5f);
        SaveSelection.SetActive(true);
        string path = saver.currentMetaData().saveFilePath;
        Instantiate(ErrorAudio, Vector2.zero, Quaternion.identity);
        deleteMetaData(saver.currentMetaData());
        // The metadata file is saved after the slot is blanked, so the cleared entry is what
        // persists. The slot UI is then rebuilt from it.
        saver.SaveMetaFile();
        LoadMetaFileUI();
        SaveSlotsButtons[SaveSlotIndex].Select();
        currentSelectedBtn = SaveSlotsButtons[SaveSlotIndex];

    }

    public void chooseSaveButton(int indexInButtonArray)
    {
        // The slot number (1 to 3) is stored on the SaveManager before the currentMetaData reads
        // below, which take the name and path of that slot.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        saver.currentSaveFileIndex = indexInButtonArray;
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);

        saver.currentSaveFileName = saver.currentMetaData().fileName;
        saver.currentSaveFilePath = saver.currentMetaData().saveFilePath;
        // Opens the start/delete panel as state 8 with Start preselected.
        MenuPoint = 8;
        currentSelectedBtn = StartWithSaveFileUI[0];
        currentSelectedBtn.Select();
        SaveFileSelectionUI.SetActive(true);
        // Old listeners are removed so the Start and Delete buttons act only on this slot. The
        // lambdas capture its number.
        StartWithSaveFileBtn.onClick.RemoveAllListeners();
        DeleteSaveFileBtn.onClick.RemoveAllListeners();
        SaveFileName.text = saver.currentMetaData().fileName;

        StartWithSaveFileBtn.onClick.AddListener(() => StartWithSaveFile(indexInButtonArray));
        DeleteSaveFileBtn.onClick.AddListener(() => ResetSaveFile(indexInButtonArray));
        // Closes the slot list behind the panel without bringing the scroll back.
        CloseSaveFilesWhenChosenOne();
    }

    /// <summary>
    /// Animates the slot list out and disables it 0.5 s later.
    /// </summary>
    public void CloseSaveFilesWhenChosenOne()
    {
        SaveSelection.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactivateSaveSelectionUI", 0.5f);
    }

    /// <summary>
    /// Invoke target that hides the start/delete panel after its Back animation.
    /// </summary>
    public void DeactivateStartWithSaveFileUI()
    {
        SaveFileSelectionUI.SetActive(false);
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Opens the delete-everything prompt only while its button is interactable (states 0 and 1,
    /// see Update) and the prompt is not already open. Both answers stay disabled for one second.
    /// </summary>
    public void openSaveDeletionWarning()
    {

        if (DeleteWholeSaveDataBtn.interactable && MenuPoint != 25)
        {
            MenuPoint = 25;
            ConfirmSaveDeletionUI.SetActive(true);
            YesInConfirmSaveDeletionUIBtn.interactable = false;
            NoInConfirmSaveDeletionUIBtn.interactable = false;
            Invoke("ActivateSaveDeletionBtns", 1f);

        }
    }

    /// <summary>
    /// Ends the one-second lockout on the prompt answers.
    /// </summary>
    public void ActivateSaveDeletionBtns()
    {
        YesInConfirmSaveDeletionUIBtn.interactable = true;
        NoInConfirmSaveDeletionUIBtn.interactable = true;
    }

    /// <summary>
    /// Acts only after the lockout. It closes the prompt and returns to state 1 if the start scroll
    /// is visible, otherwise to the title state 0.
    /// </summary>
    public void DontDeleteEntireGameData()
    {
        if (NoInConfirmSaveDeletionUIBtn.interactable)
        {
            ConfirmSaveDeletionUI.SetActive(false);
            if (SchriftRolleUI.activeInHierarchy)
            {
                MenuPoint = 1;
            }
            else
            {
                MenuPoint = 0;
            }
        }
    }

    public void DeleteEntireGameData()
    {
        // Guarded by the Yes button's interactable flag, so the lockout also covers the controller
        // path. It wipes PlayerPrefs, hands file deletion to the SaveManager and quits.
        // Application.Quit has no effect in the editor.
        if (YesInConfirmSaveDeletionUIBtn.interactable)
        {
            PlayerPrefs.DeleteAll();
            saver.DeleteGameDataAndCloseGame();
            Application.Quit();
        }
    }

    public void deleteMetaData(Metadata meta)
    {
        // The slot cleared comes from saver.currentSaveFileIndex. For slot 2 it deletes
        // persistentDataPath + "/SaveFilesFolder/Save 2" and installs a new entry named "Save 2"
        // with that relative path. An index outside 1 to 3 deletes the file but replaces no
        // metadata.
        System.IO.File.Delete(Application.persistentDataPath + "/SaveFilesFolder/Save " + saver.currentSaveFileIndex.ToString());
        if (saver.currentSaveFileIndex == 1)
        {
            saver.meta.Save1 = new Metadata("Save " + saver.currentSaveFileIndex.ToString(), "/SaveFilesFolder/Save 1");
        }

        if (saver.currentSaveFileIndex == 2)
        {
            saver.meta.Save2 = new Metadata("Save " + saver.currentSaveFileIndex.ToString(), "/SaveFilesFolder/Save 2");
        }

        if (saver.currentSaveFileIndex == 3)
        {
            saver.meta.Save3 = new Metadata("Save " + saver.currentSaveFileIndex.ToString(), "/SaveFilesFolder/Save 3");
        }
    }


    ////////////////////////  VIDEO PLAYER

    public void openVideoSection()
    {
        // Replaces the scroll with the video list (state 4), reselects the remembered video button
        // and blocks input for 0.5 s.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        MenuPoint = 4;
        currentSelectedBtn = null;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactSchriftrolle", .5f);
        VideoUI.SetActive(true);
        currentSelectedBtn = VideoUIBtns[currentVideoUIIndex];
    }

    public void pauseVideo()
    {
        // Keeps video and menu music mutually exclusive: a playing video is paused and the music
        // resumes, and a paused video resumes with the music paused.
        if (videoPlayer.isPlaying)
        {
            BGMusic.Play();
            videoPlayer.Pause();
        }
        else
        {
            BGMusic.Pause();
            videoPlayer.Play();
        }


    }

    public void closeVideoSection()
    {
        // Plays the out animation and returns to extras 0.4 s later. The 0.5 s gate covers that
        // gap.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        currentSelectedBtn = null;
        VideoUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateVideoUI", .4f);
    }

    /// <summary>
    /// Returns to extras (state 3) with the scroll faded in on its extras page.
    /// </summary>
    public void deactivateVideoUI()
    {
        MenuPoint = 3;
        VideoUI.SetActive(false);
        SchriftRolleUI.SetActive(true);
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("FadeIn_Extras");
    }

    public void openWillkommen()
    {
        // Enters playback state 12, pauses the music and shows the video surface. Language 0 picks
        // the English welcome clip, and any other value the German one.
        BGMusic.Pause();
        MenuPoint = 12;
        currentSelectedBtn = null;
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        rawImageVideo.enabled = true;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            videoPlayer.clip = Willkommen_Eng;
        }
        else
        {
            videoPlayer.clip = Willkommen_Ger;
        }
        videoPlayer.Play();
    }

    public void openSaveTutorial()
    {
        // Same playback setup as openWillkommen, using the save-file tutorial clips.
        BGMusic.Pause();
        MenuPoint = 12;
        currentSelectedBtn = null;
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        rawImageVideo.enabled = true;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            videoPlayer.clip = SaveTut_Eng;
        }
        else
        {
            videoPlayer.clip = SaveTut_Ger;
        }
        videoPlayer.Play();
    }

    public void closeVideo()
    {
        // Stops the clip, hides the video surface, resumes the music and returns to the video list
        // (state 4) on the remembered button.
        BGMusic.Play();
        MenuPoint = 4;
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        videoPlayer.Stop();
        rawImageVideo.enabled = false;
        currentSelectedBtn = VideoUIBtns[currentVideoUIIndex];
    }








    /////////////////////// Save File Warning UI

    public void TriggerSaveFileDeletionOnSaver()
    {
        // Delegates the whole-data deletion and shutdown to the SaveManager.
        saver.DeleteGameDataAndCloseGame();
    }
    public void KeepGameData()
    {
        // Plays the out animation and hides the warning panel 0.5 s later. MenuPoint is not
        // changed here.
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        WarningPanel.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactivateWarningPanel", .5f);
    }

    public void DeactivateWarningPanel()
    {
        WarningPanel.SetActive(false);
    }

    public void OpenWarningWhenSaveFileisOutdated()
    {
        // Shows the outdated-save warning with both answers disabled for five seconds, in language
        // 0 or 1. MenuPoint becomes -2, which no state block handles, so only the panel's own
        // branch in Update takes input.
        AcceptGameDataDeletionBtn.interactable = false;
        KeepGameDataBtn.interactable = false;
        WarningPanel.SetActive(true);
        Instantiate(ErrorAudio, Vector2.zero, Quaternion.identity);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            WarningText.text = "Warning!";
            AcceptGameDataDeletionBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Delete Data!";
            KeepGameDataBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Keep Data!";
            WarningMessage.text = "Your last save was created with an older game version and may not be compatible with this version! If you want to continue playing with the existing game data, errors and problems may occur. To prevent this, the existing game data can be deleted! After deleting the data, the game will close. Then just start it again! Decide for yourself how you want to continue playing! In the full version, of course, this will not happen!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            WarningText.text = "Warnung!";
            AcceptGameDataDeletionBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Daten löschen!";
            KeepGameDataBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Daten behalten!";
            WarningMessage.text = "Sollten sie diese Nachricht bekommen, sind ihre gespeicherten Spieldaten leider veraltet. Wenn sie mit ihren vorhandenen Spieldaten weiterspielst, könnten Probleme und Fehler auftreten! Um dies zu umgehen, sollten die vorhandenen Spieldaten am besten gelöscht werden! Nachdem die Daten gelöscht wurden, wird sich das Spiel schließen! Starten sie es dann einfach noch einmal. Entscheiden sie selber, wie sie weiterspielen möchten! In der Vollversion, wird dies selbstverständlich nicht vorkommen!";
        }
        Invoke("enableWarningUiButtons", 5f);
        MenuPoint = -2;
    }

    public void WarningBeforeDataDeletion()
    {
        // Same panel for a deliberate wipe, with a three-second lockout. MenuPoint is left
        // unchanged.
        AcceptGameDataDeletionBtn.interactable = false;
        KeepGameDataBtn.interactable = false;
        WarningPanel.SetActive(true);
        Instantiate(ErrorAudio, Vector2.zero, Quaternion.identity);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            AcceptGameDataDeletionBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Delete Data!";
            KeepGameDataBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Keep Data!";
            WarningText.text = "WARNING!";
            WarningMessage.text = "All your Data will be PERMANENTLY DELETED! You will lose your progress and start the game from the beginning! To clean up all data, the game will close! You must start the game again manually!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            AcceptGameDataDeletionBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Daten löschen!";
            KeepGameDataBtn.GetComponentInChildren<TextMeshProUGUI>().text = "Daten behalten!";
            WarningText.text = "WARNUNG!";
            WarningMessage.text = "All deine Speicherdaten werden EDNGÜLTIG GELÖSCHT! Du verlierst all deinen Fortschritt und musst neu anfangen! Um die Daten ordentlich zu entfernen, muss sich das Spiel schließen! Du musst es danach manuellwieder starten!";
        }
        Invoke("enableWarningUiButtons", 3f);
    }

    /// <summary>
    /// Ends the warning lockout. Update also requires the buttons to be interactable before
    /// accepting controller answers.
    /// </summary>
    public void enableWarningUiButtons()
    {
        AcceptGameDataDeletionBtn.interactable = true;
        KeepGameDataBtn.interactable = true;
    }

    public void DeleteAllSaveData()
    {
        // Wipes PlayerPrefs, hands file deletion to the SaveManager and quits.
        PlayerPrefs.DeleteAll();
        saver.DeleteGameDataAndCloseGame();
        Application.Quit();
    }


    /////////////////////////////     Starte ein Spiel mit einer Gamedatei
    public void StartWithSaveFile(int Index)
    {
        // An empty slot plays the intro cutscene, and a used slot loads its scene after one second
        // behind the loading screen. canDoSomething is cleared last; on the cutscene path
        // CanCutsceneNext restores it after one second.
        SaveFileSelectionUI.GetComponent<Animator>().SetTrigger("Accept");
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        saver.currentSaveFileIndex = Index;
        if (saver.currentMetaData().empty)
        {
            PlayCutscene();
        }
        else
        {
            LoadingScren.SetActive(true);
            Invoke("LoadGameScene", 1);
        }
        canDoSomething = false;
    }

    public void VorgangAbbrechenInStartWithSaveFileUI()
    {
        // Cancels the start/delete panel, returns to the slot list (state 7) on the remembered
        // slot and removes the slot-bound listeners.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        MenuPoint = 7;
        SaveFileSelectionUI.GetComponent<Animator>().SetTrigger("Back");
        Invoke("DeactivateStartWithSaveFileUI", 0.5f);

        StartWithSaveFileBtn.onClick.RemoveAllListeners();
        DeleteSaveFileBtn.onClick.RemoveAllListeners();
        SaveSelection.SetActive(true);
        currentSelectedBtn = SaveSlotsButtons[SaveSlotIndex];
        currentSelectedBtn.Select();
    }

    public void CloseSaveSelection()
    {
        // Back to the start scroll (state 1). deactivateSaveSelection hides the slot list and
        // re-enables the scroll after the 0.5 s out animation.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        MenuPoint = 1;
        currentSelectedBtn = StartUIButtons[StartUIButtonIndex];
        currentSelectedBtn.Select();
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        SaveSelection.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateSaveSelection", 0.5f);
    }

    /// <summary>
    /// Hides the slot list without bringing the scroll back. It is used when a slot has been
    /// chosen.
    /// </summary>
    public void DeactivateSaveSelectionUI()
    {
        SaveSelection.SetActive(false);
    }

    /// <summary>
    /// Hides the slot list and shows the scroll again, used when going back.
    /// </summary>
    public void deactivateSaveSelection()
    {
        SaveSelection.SetActive(false);
        SchriftRolleUI.SetActive(true);
    }

    public void openSaveSelection()
    {
        // Replaces the scroll with the slot list (state 7), hides settings in case it was open and
        // selects the remembered slot.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        MenuPoint = 7;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactSchriftrolle", .5f);
        SettingsUI.SetActive(false);
        SaveSelection.SetActive(true);
        currentSelectedBtn = SaveSlotsButtons[SaveSlotIndex];
        currentSelectedBtn.Select();
    }


    /////////////////////////////     ScreenShake und Pixelisierung
    public void toggleScreenShake(bool screenShakeOnOrOff)
    {
        // Click path: flips the ScreenShake pref (0 on, 1 off) from its stored value and locks
        // both the toggle and menu input for 0.5 s.
        if (canDoSomething)
        {
            ScreenshakeToggle.interactable = false;
            canDoSomething = false;
            Invoke("ScreenshakeToggleInteractable", .5f);
            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
            if (PlayerPrefs.GetInt("ScreenShake", 0) == 0)
            {
                PlayerPrefs.SetInt("ScreenShake", 1);
            }
            else
            {
                PlayerPrefs.SetInt("ScreenShake", 0);
            }
        }

    }

    /// <summary>
    /// Invoke target that ends the toggle lock and the input gate together.
    /// </summary>
    public void ScreenshakeToggleInteractable()
    {
        canDoSomething = true;
        ScreenshakeToggle.interactable = true;
    }

    public void toggleScreenShakeController()
    {
        // Controller path: flips the pref and sets isOn to match. Setting isOn fires
        // onValueChanged, but canDoSomething is already false, so toggleScreenShake does nothing
        // and the pref flips only once.
        if (canDoSomething)
        {
            ScreenshakeToggle.interactable = false;
            canDoSomething = false;
            Invoke("ScreenshakeToggleInteractable", .5f);
            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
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
        }
    }

    public void togglePixelization(bool PixelizationOnOrOff)
    {
        // Click path for Pixelize3D (0 on, 1 off), with the same 0.5 s lock as screen shake.
        if (canDoSomething)
        {
            PixelizationToggle.interactable = false;
            canDoSomething = false;
            Invoke("PixelizationToggleInteractable", .5f);
            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
            if (PlayerPrefs.GetInt("Pixelize3D", 0) == 0)
            {
                PlayerPrefs.SetInt("Pixelize3D", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Pixelize3D", 0);
            }
        }

    }

    /// <summary>
    /// Invoke target that ends the pixelization toggle lock and the input gate.
    /// </summary>
    public void PixelizationToggleInteractable()
    {
        canDoSomething = true;
        PixelizationToggle.interactable = true;
    }

    public void togglePixelizationController()
    {
        // Controller path: the isOn change fires togglePixelization while canDoSomething is false,
        // so the pref flips only once.
        if (canDoSomething)
        {
            PixelizationToggle.interactable = false;
            canDoSomething = false;
            Invoke("PixelizationToggleInteractable", .5f);
            Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
            if (PlayerPrefs.GetInt("Pixelize3D", 0) == 0)
            {
                PlayerPrefs.SetInt("Pixelize3D", 1);
                PixelizationToggle.isOn = false;
            }
            else
            {
                PlayerPrefs.SetInt("Pixelize3D", 0);
                PixelizationToggle.isOn = true;
            }
        }
    }

    // SETTINGS MENU 

    public void ChooseNewSettingsObj(GameObject obj)
    {
        // The highlight follows SettingObjects[SettingsObjIndex]. The previous entry is
        // un-highlighted first: a Button loses its EventSystem selection, and any other entry
        // hides the Image on its child 0.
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


        currentEinstellungElements = SettingObjects[SettingsObjIndex];


        // Buttons are highlighted through UI selection, other entries by enabling their child 0
        // Image.
        if (SettingObjects[SettingsObjIndex].GetComponent<Button>())
        {

            SettingObjects[SettingsObjIndex].GetComponent<Button>().Select();
        }
        else
        {
            SettingObjects[SettingsObjIndex].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }
    }
    public void NextLanguage()
    {
        // Swaps the language between 0 and 1 and relabels the UI. A stored value other than 0 or 1
        // stays as it is, and only the sound plays.
        Instantiate(MenuNavAudio, Vector2.zero, Quaternion.identity);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            PlayerPrefs.SetInt("Sprache", 1);
            RefreshLanguageOnUI();
        }
        else
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            PlayerPrefs.SetInt("Sprache", 0);
            RefreshLanguageOnUI();
        }

    }

    public void RefreshLanguageOnUI()
    {
        //Englisch
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            // English labels for language 0. Each button label is read from the button's child 1,
            // except closeSettingsBtn, whose label is child 0, so the hierarchy must keep those
            // positions.
            LanguageSettingsImg.sprite = EnglischSprite;
            ClickAnyButtonToStartText.text = "Press any Button to Start!";
            LoadingScreenLoadingText.text = "Loading...";
            StartBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Start";
            SettingsBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Settings";
            CreditsBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Credits";
            QuitBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Leave";
            StartWithSaveFileBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Start";
            DeleteSaveFileBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Delete";

            closeSettingsBtn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Close";

            EinstellungSektionÜberschriftText.text = "Settings:";
            MusikVolumeText.text = "Music:";
            SoundeffektVolumeText.text = "Soundeffects:";
            SpracheInSettingsÜberschriftText.text = "Language";

            AutoSaveInfoInLoadingScreenText.text = "Auto Save after entering a room!";
            AboutMeParagraph.text = AboutMe_Englisch;
            AboutMeTitle.text = "About me";
            WillkommensVideoBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Welcome";
            SaveFileTutorialBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Save File Tutorial";
            closeVideoBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Close";
            PatchnotesText.text = Patchnotes_Englisch;
            WarningText.text = "WARNUNG!!!";
            WarningMessage.text = WarnungMessage_Englisch;

        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            // German labels for language 1. Any other stored value leaves the labels unchanged.
            LanguageSettingsImg.sprite = DeutschSprite;
            ClickAnyButtonToStartText.text = "Drücken sie eine beliebige Taste...";
            LoadingScreenLoadingText.text = "Lädt...";
            StartBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Start";
            SettingsBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Einstellungen";
            CreditsBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Abspann";
            QuitBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Beenden";
            StartWithSaveFileBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Start";
            DeleteSaveFileBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Löschen";

            closeSettingsBtn.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Zurück";

            EinstellungSektionÜberschriftText.text = "Einstellungen:";
            MusikVolumeText.text = "Musik:";
            SoundeffektVolumeText.text = "Soundeffekte:";
            SpracheInSettingsÜberschriftText.text = "Sprache:";

            AutoSaveInfoInLoadingScreenText.text = "Spiel speichert nach jedem Raumwechsel!";
            AboutMeParagraph.text = AboutMe_German;
            AboutMeTitle.text = "Über mich";
            WillkommensVideoBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Willkommen";
            SaveFileTutorialBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Speicherdaten Tutorial";
            closeVideoBtn.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Zurück";
            PatchnotesText.text = Patchnotes_German;
            WarningText.text = "WARNUNG!!!";
            WarningMessage.text = WarnungMessage_German;
        }
    }


    public void SetSFXVolume(float volume)
    {
        // Clears the navigation latch so one stick push gives one step. Assigning the slider fires
        // onValueChanged when the value changes, which calls this method again with the same
        // value. That inner call finds the slider unchanged and triggers no further event.
        controllerStickBackToMiddle = false;
        sfxSlider.value = volume;
        float volumeDB;
        // Values below 0.0001 send -80 dB. Otherwise the linear map applies, for example 0.25
        // gives 0.25 * 38 - 32 = -22.5 dB, written to the mixer's exposed "volume" parameter.
        if (volume < 0.0001)
        {
            volumeDB = -80f;
        }
        else
        {
            volumeDB = volume * (VOLUME_DB_MAX - VOLUME_DB_MIN) + VOLUME_DB_MIN;
        }
        sfxAudioMixer.SetFloat("volume", volumeDB);
        // Stored on every call, so Start restores it next time.
        PlayerPrefs.SetFloat("SFX", volume);
    }

    public void SetMusicVolume(float volume)
    {
        // Same mapping as SetSFXVolume applied to the music mixer. For example, 0.75 gives 0.75 *
        // 38 - 32 = -3.5 dB.
        controllerStickBackToMiddle = false;
        MusicSlider.value = volume;
        float volumeDB;

        if (volume < 0.0001)
        {
            volumeDB = -80f;
        }
        else
        {
            volumeDB = volume * (VOLUME_DB_MAX - VOLUME_DB_MIN) + VOLUME_DB_MIN;
        }
        musicAudioMixer.SetFloat("volume", volumeDB);
        PlayerPrefs.SetFloat("Music", volume);
    }

    /// <summary>
    /// Stores the music slider value without touching the mixer.
    /// </summary>
    public void changeMusic()
    {
        PlayerPrefs.SetFloat("Music", MusicSlider.value);
    }






    public void openSettings()
    {
        // Enters settings (state 2), highlights the remembered entry before the panel appears and
        // hides the slot list.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        Instantiate(BestätigenAudio, Vector2.zero, Quaternion.identity);
        currentSelectedBtn = null;
        MenuPoint = 2;
        SchriftRolleUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactSchriftrolle", .5f);
        ChooseNewSettingsObj(SettingObjects[SettingsObjIndex]);
        SettingsUI.SetActive(true);
        SaveSelection.SetActive(false);
    }


    /// <summary>
    /// Invoke target that disables the scroll after its 0.5 s Out animation.
    /// </summary>
    public void DeactSchriftrolle()
    {
        SchriftRolleUI.SetActive(false);
    }

    public void closeSettings()
    {
        // The remembered start button is reselected at once, but MenuPoint returns to 1 only in
        // deactivateSettingUI 0.4 s later. The 0.5 s gate keeps the settings branch from reading
        // input in between.
        canDoSomething = false;
        Invoke("CanInteractAgain", .5f);
        currentSelectedBtn = StartUIButtons[StartUIButtonIndex];
        currentSelectedBtn.Select();
        Instantiate(AbbrechenAudio, Vector2.zero, Quaternion.identity);
        SettingsUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateSettingUI", .4f);
    }

    /// <summary>
    /// Returns to the start scroll (state 1), hiding settings and showing the scroll.
    /// </summary>
    public void deactivateSettingUI()
    {
        MenuPoint = 1;
        SettingsUI.SetActive(false);
        SchriftRolleUI.SetActive(true);
    }








}
