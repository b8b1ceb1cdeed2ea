/*
 * Drives the game's pop-up and HUD layer. It shows timed quest banners, item-found and map-unlock
 * panels, tutorial videos, the extra-life notice, heart and collectible-coin displays, the hurt
 * flash and buff indicators. Most item and map pop-ups stop the player's body, block movement and
 * set Time.timeScale to 0, so the game stays frozen until another script closes the panel. Banners
 * and coin displays are coroutines that wait in real time, so they keep running while the game is
 * paused. Update watches keyboard, controller and mouse input to close skippable panels, and
 * LateUpdate decides cursor visibility from the UIToCheck list every frame. Displayed text is
 * chosen per call from the "Sprache" PlayerPrefs value, with 0 giving the English fields and 1 the
 * German ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Video;
using UnityEngine.SceneManagement;


/// <summary>
/// Holds direct references to every UI element it drives and reads the player's save data through
/// the cached Player. Callers are expected to start the IEnumerator methods with StartCoroutine and
/// to call the void methods directly; nothing here starts a banner on its own.
/// </summary>
public class UIManager : MonoBehaviour
{

    /// <summary>
    /// FoundItemPanel and the fields after it form one pop-up that every Show*ItemPopUp method
    /// refills in place. A pop-up that finds no matching item therefore still shows the image and
    /// texts of the previous one.
    /// </summary>
    [Header("Found Item UI")]
    public GameObject FoundItemPanel;
    public Image FoundItemImage;
    public TextMeshProUGUI FoundItemNameText;
    public TextMeshProUGUI FoundItemBeschreibungText;
    public TextMeshProUGUI SchiffText;
    public Button OKButton;
    /// <summary>
    /// Counter label under the item image; only the coin pop-up turns it on and fills it in.
    /// </summary>
    public TextMeshProUGUI amountText;
    public Animator FoundItemPanelAnim;

    /// <summary>
    /// Animator of the quest banner. Its GameObject is switched on to show the banner and off after
    /// the "Out" trigger has had 0.5 s to play. Every quest coroutine shares it, so overlapping
    /// runs overwrite each other's text and one run's final SetActive(false) also hides the other.
    /// </summary>
    [Header("Get Quest UI")]
    public Animator GetQuestAnim;
    public TextMeshProUGUI QuestNameText;
    public TextMeshProUGUI QuestDescriptionText;
    /// <summary>
    /// Receives a copy of a quest's icon sprite each time a banner opens; it is never cleared
    /// between banners.
    /// </summary>
    public Image QuestIconImage;

    /// <summary>
    /// Map unlock panel. Each Show*MpaUpgrade method activates exactly one of the three map sprite
    /// objects, and closeMapUpgradeUI uses which one is active to decide whom to notify.
    /// </summary>
    [Header("Map Upgrade UI")]
    public Animator MapUpgradeUI;
    public TextMeshProUGUI MapUpgradeMapNameText;
    public TextMeshProUGUI MapUpgradeÜberschriftText;
    public Button OkMapUpgradedBtn;
    public GameObject PlantaniaMapSprite;
    public GameObject NekrosiMapSprite;
    public GameObject VulkanMapSprite;
    /// <summary>
    /// Set to false by the Nekrosi unlock and by closeMapUpgradeUI; the input check in Update does
    /// not read it and relies on OkMapUpgradedBtn.interactable instead.
    /// </summary>
    public bool MapUpgradeSkippable;
    /// <summary>
    /// Player found once in Awake. Nearly every pop-up reads or writes p.save and p.canMove through
    /// it, so a Player must already exist in the scene when this component wakes.
    /// </summary>
    private Player p;
    public GameObject MakiCoinUI;
    /// <summary>
    /// Four coin markers addressed by index 0 to 3 in MakiCoinsShowUp; the array needs at least
    /// four entries or the coroutine throws on the first saved coin that points past its end.
    /// </summary>
    public GameObject[] MakiCoins;
    /// <summary>
    /// Check-mark overlay on the quest banner. Each start banner turns it off and each completion
    /// banner turns it on, so it always matches the last banner opened.
    /// </summary>
    public GameObject QuestAbgeschloßenHaken;

    /// <summary>
    /// Sprite and both language variants of the name and description shown by ShowCoinsItemPopUp;
    /// coins have no inventory button to read these from.
    /// </summary>
    [Header("Coins finden")]
    public Sprite CoinsSprite;
    public string CoinsName;
    public string CoinsDescription;
    public string CoinsName_Englisch;
    public string CoinsDescription_Englisch;

    /// <summary>
    /// Each quest keeps its icon as an Image component rather than a Sprite. The banner copies that
    /// Image's current sprite, so changing the Image in the scene also changes the banner icon.
    /// </summary>
    [Header("Temus Quest")]
    public Image TemuIcon;
    public string TemusQuestName;
    public string TemusQuestBeschreibung;
    public string TemusQuestName_Englisch;
    public string TemusQuestBeschreibung_Englisch;

    [Header("Ragnus Quest")]
    public Image RagnusIcon;
    public string RagnusQuestName;
    public string RagnusQuestBeschreibung;
    public string RagnusQuestName_Englisch;
    public string RagnusQuestBeschreibung_Englisch;

    [Header("Gilberts Quest")]
    public Image GilbertsIcon;
    public string GilbertsQuestName;
    public string GilbertsQuestBeschreibung;
    public string GilbertsQuestName_Englisch;
    public string GilbertsQuestBeschreibung_Englisch;

    [Header("Quentins Quiz")]
    public Sprite QunetinsQuizSprite;
    public string QuentinsQuizName;
    public string QuentinsQuizBeschreibung;
    public string QuentinsQuizName_Englisch;
    public string QuentinsQuizBeschreibung_Englisch;

    [Header("Ludolfs Quest")]
    public Image LudolfIcon;
    public string LudolfQuestName;
    public string LudolfQuestBeschreibung;
    public string LudolfQuestName_Englisch;
    public string LudolfQuestBeschreibung_Englisch;

    [Header("RaupeBeeren Quest")]
    public Image RaupeBeerenIcon;
    public string RaupeBeerenQuestName;
    public string RaupeBeerenQuestBeschreibung;
    public string RaupeBeerenQuestName_Englisch;
    public string RaupeBeerenQuestBeschreibung_Englisch;

    [Header("Pelipe Fisch Quest")]
    public Image PelipeFischQuestIcon;
    public string PelipeFischQuestName;
    public string PelipeFischQuestBeschreibung;
    public string PelipeFischQuestName_Englisch;
    public string PelipeFischQuestBeschreibung_Englisch;

    [Header("Rotschalbandit Tagebuch Quest")]
    public Image RotschalbanditIcon;
    public string RotschalbanditTagebuchQuestName;
    public string RotschalbanditTagebuchQuestBeschreibung;
    public string RotschalbanditTagebuchQuestName_Englisch;
    public string RotschalbanditTagebuchQuestBeschreibung_Englisch;

    [Header("Sammle Kristalle Quest")]
    public Image KristalleSammelnIcon;
    public string KristalleSammelnQuestName;
    public string KristalleSammelnQuestBeschreibung;
    public string KristalleSammelnQuestName_Englisch;
    public string KristalleSammelnQuestBeschreibung_Englisch;

    [Header("Besiege den Drachen Quest")]
    public Image BesiegedenDrachenIcon;
    public string BesiegedenDrachenQuestName;
    public string BesiegedenDrachenQuestBeschreibung;
    public string BesiegedenDrachenQuestName_Englisch;
    public string BesiegedenDrachenQuestBeschreibung_Englisch;

    [Header("Fange alle Fische Quest")]
    public Image FischBuchIcon;
    public string FischBuchQuestName;
    public string FischBuchQuestBeschreibung;
    public string FischBuchQuestName_Englisch;
    public string FischBuchQuestBeschreibung_Englisch;

    [Header("Fluch des Piraten Quest")]
    public Image PiratenIcon;
    public string PiratenFluchQuestName;
    public string PiratenFluchQuestBeschreibung;
    public string PiratenFluchQuestName_Englisch;
    public string PiratenFluchQuestBeschreibung_Englisch;

    [Header("Alte Bekannte Quest")]
    public Image AlteBekannteIcon;
    public string AlteBekannteQuestName;
    public string AlteBekannteQuestBeschreibung;
    public string AlteBekannteQuestName_Englisch;
    public string AlteBekannteQuestBeschreibung_Englisch;

    public AudioSource QuestDoneSFX;

    public AudioSource ItemFoundSFX;

    /// <summary>
    /// Parents of the heart icons in the HUD and in the inventory view. RefreshMakisHeartUI clears
    /// and rebuilds both with the same count, so they always mirror each other.
    /// </summary>
    public Transform HeartContainer;
    public Transform HeartContainerInv;
    /// <summary>
    /// Prefabs instantiated once per heart; each needs an Animator with an "Idle" trigger because
    /// the last one created gets that trigger.
    /// </summary>
    public GameObject FullHeart;
    public GameObject HalfHeart;
    /// <summary>
    /// Damage overlay shown for one second of scaled game time by ActivateHurtUI.
    /// </summary>
    public GameObject HurtUI;

    public TextMeshProUGUI coinText;


    public GameObject SpeedIndicator;
    public GameObject ShieldIndicator;
    public GameObject StrengthIndicator;

    public GameObject SharkSwitchUI;
    public Button HammerhaiButton;
    public Button RiffhaiButton;
    public Button MakohaiButton;
    public GameObject[] UIThatBlocksMovement;
    public GameObject DeactiveUIInCutscene;

    [Header("Tutorial UI")]
    public TextMeshProUGUI tutorialName;
    [Header("Tutorial UI")]
    public TextMeshProUGUI tutorialBeschreibung;
    public Animator TutorialAnim;
    /// <summary>
    /// Gate for closing the tutorial. It is false while a tutorial opens and turns true only when
    /// the delayed skippable call fires two scaled seconds later, so an early press cannot dismiss
    /// the video at once.
    /// </summary>
    private bool canSkip;

    [Header("Werfen Tutorial")]
    public string WerfenTutorialName_Deutsch;
    [Header("Werfen Tutorial")]
    public string WerfenTutorialName_Englisch;
    [TextArea(3, 10)]
    public string WerfenTutorialBeschreibung_Deutsch;
    [TextArea(3, 10)]
    public string WerfenTutorialBeschreibung_Englisch;
    /// <summary>
    /// The clip assets do more than supply video. deactivateTutorialUI compares the video player's
    /// current clip against SenseTutorial and HammerhaiTutorial to decide which follow-up event to
    /// run, so each opener must assign its own distinct asset.
    /// </summary>
    public VideoClip aimUndWerfTutorial;

    [Header("Sense Tutorial")]
    public string SenseTutorialName_Deutsch;
    [Header("Sense Tutorial")]
    public string SenseTutorialName_Englisch;
    [TextArea(3, 10)]
    public string SenseTutorialBeschreibung_Deutsch;
    [TextArea(3, 10)]
    public string SenseTutorialBeschreibung_Englisch;
    /// <summary>
    /// Shown by openSenseTutorial; closing a tutorial while this clip is loaded triggers the
    /// LockDoorEvent instead of returning control to the player.
    /// </summary>
    public VideoClip SenseTutorial;

    [Header("RiffHai Tutorial")]
    public string HaiTutorialName_Deutsch;
    [Header("RiffHai Tutorial")]
    public string HaiTutorialName_Englisch;
    [TextArea(3, 10)]
    public string HaiTutorialBeschreibung_Deutsch;
    [TextArea(3, 10)]
    public string HaiTutorialBeschreibung_Englisch;
    public VideoClip HaiTutorial;

    [Header("Hammerhai Tutorial")]
    public string HammerhaiTutorialName_Deutsch;
    [Header("Hammerhai Tutorial")]
    public string HammerhaiTutorialName_Englisch;
    [TextArea(3, 10)]
    public string HammerhaiTutorialBeschreibung_Deutsch;
    [TextArea(3, 10)]
    public string HammerhaiTutorialBeschreibung_Englisch;
    /// <summary>
    /// Shown by openHammerHeadSharkTutorial; closing while it is loaded starts the
    /// WildschweinManager enter event instead of restoring movement.
    /// </summary>
    public VideoClip HammerhaiTutorial;

    [Header("Makohai Tutorial")]
    public string MakohaiTutorialName_Deutsch;
    [Header("Makohai Tutorial")]
    public string MakohaiTutorialName_Englisch;
    [TextArea(3, 10)]
    public string MakohaiTutorialBeschreibung_Deutsch;
    [TextArea(3, 10)]
    public string MakohaiTutorialBeschreibung_Englisch;
    public VideoClip MakohaiTutorial;

    [Header("Wasserwelt_Schild")]
    public GameObject Wasserwelt_Schild;
    public TextMeshProUGUI InselName;
    public Image[] MakiCoinsInselUI;
    public Button EnterIslandBtn;
    public TextMeshProUGUI InselProzent;

    [Header("Shark Switching")]
    public Button RiffhaiBtn;
    [Header("Shark Switching")]
    public Button HammerhaiBtn;
    [Header("Shark Switching")]
    public Button MakoHaiBtn;

    public Image RiffhaiIcon;
    public Image RiffhaiSchloss;
    public Image HammerhaiIcon;
    public Image HammerhaiSchloss;
    public Image MakohaiIcon;
    public Image MakohaiSchloss;
    public GameObject ScytheStrikeCooldownBar;
    public GameObject TimerSign;

    [Header("Shark Switching")]
    public GameObject LebenBekommenUI;
    public TextMeshProUGUI LebenBekommenTitel;
    public Button LebenBekommenOKBtn;
    /// <summary>
    /// True only from one scaled second after OpenLebenBekommenUI until the panel closes; Update
    /// uses it to accept Space or ControllerJump.
    /// </summary>
    public bool LebenBekommenSkippable;

    /// <summary>
    /// Panels whose visibility controls the cursor. UIVisible reads indices 0 to 17 without a
    /// length check, so the array must hold at least 18 entries; index 18 is looked at only when
    /// the array holds exactly 19.
    /// </summary>
    public GameObject[] UIToCheck;

    /// <summary>
    /// Runs before any Start, so p is ready for the first pop-up. The map button listener is added
    /// once here; adding it again elsewhere would call closeMapUpgradeUI twice per click.
    /// </summary>
    void Awake()
    {
        p = FindObjectOfType<Player>();
        // Clicking the map OK button goes through the same closeMapUpgradeUI path as the keyboard
        // shortcut checked in Update.
        OkMapUpgradedBtn.onClick.AddListener(closeMapUpgradeUI);

    }

    /// <summary>
    /// Quest-start banner. It sets icon and texts, plays the quest-received sound, shows the banner
    /// for 4 real seconds, triggers "Out" and hides it 0.5 s later, 4.5 s in total. Real-time waits
    /// keep it advancing even while another pop-up has set Time.timeScale to 0.
    /// </summary>
    public IEnumerator openTemusQuestUI()
    {

        // The icon is copied first so the banner never appears with the previous quest's icon.
        QuestIconImage.sprite = TemuIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        // Language is read on every call rather than cached, so a change in settings applies to
        // the next banner. The two checks are independent: a stored value other than 0 or 1 leaves
        // both texts as the previous banner left them.
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = TemusQuestName_Englisch;
            QuestDescriptionText.text = TemusQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = TemusQuestName;
            QuestDescriptionText.text = TemusQuestBeschreibung;
        }
        // Activating the GameObject starts the banner's animator. The object is switched back off
        // after the "Out" trigger rather than left active, which keeps it out of the hierarchy
        // between banners.
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the same quest. It unlocks the friendship achievement, shows the check
    /// mark and the quest-done sound, and stays 2 real seconds before the 0.5 s exit, 2.5 s in
    /// total.
    /// </summary>
    public IEnumerator openTemusQuestErledigtUI()
    {
        // Each completion banner in this class calls this same achievement method, whichever quest
        // is finished; repeating the unlock is left to AchievementManager.
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = TemuIcon.sprite;
        // Turned on here and turned off again by the next start banner.
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = TemusQuestName_Englisch;
            QuestDescriptionText.text = TemusQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = TemusQuestName;
            QuestDescriptionText.text = TemusQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        // Completion banners use half the display time of start banners, 2 s against 4 s.
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner built from RagnusIcon and the Ragnus quest texts, with the same 4 s plus 0.5 s
    /// timing.
    /// </summary>
    public IEnumerator openAngrusQuestUI()
    {


        QuestIconImage.sprite = RagnusIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = RagnusQuestName_Englisch;
            QuestDescriptionText.text = RagnusQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = RagnusQuestName;
            QuestDescriptionText.text = RagnusQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the Ragnus texts; it also unlocks the shared achievement before
    /// showing the check mark.
    /// </summary>
    public IEnumerator openAngrusQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = RagnusIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = RagnusQuestName_Englisch;
            QuestDescriptionText.text = RagnusQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = RagnusQuestName;
            QuestDescriptionText.text = RagnusQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using GilbertsIcon and the Gilbert quest strings.
    /// </summary>
    public IEnumerator openGilbertQuestUI()
    {


        QuestIconImage.sprite = GilbertsIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = GilbertsQuestName_Englisch;
            QuestDescriptionText.text = GilbertsQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = GilbertsQuestName;
            QuestDescriptionText.text = GilbertsQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the Gilbert quest, 2 s visible plus the 0.5 s exit.
    /// </summary>
    public IEnumerator openGilbertQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = GilbertsIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = GilbertsQuestName_Englisch;
            QuestDescriptionText.text = GilbertsQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = GilbertsQuestName;
            QuestDescriptionText.text = GilbertsQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Quiz start banner. It has no completion counterpart and no achievement call, and it stays
    /// only 2 s before the exit, like the completion banners. The icon is assigned after the texts,
    /// but everything happens in the same frame, so the order is not visible.
    /// </summary>
    public IEnumerator openQuentinQuizUI()
    {
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = QuentinsQuizName_Englisch;
            QuestDescriptionText.text = QuentinsQuizBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = QuentinsQuizName;
            QuestDescriptionText.text = QuentinsQuizBeschreibung;
        }
        // Assigned from a Sprite field directly, unlike the other banners, which copy from an
        // Image.
        QuestIconImage.sprite = QunetinsQuizSprite;
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using LudolfIcon and the Ludolf quest strings.
    /// </summary>
    public IEnumerator openLudolfQuestUI()
    {


        QuestIconImage.sprite = LudolfIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = LudolfQuestName_Englisch;
            QuestDescriptionText.text = LudolfQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = LudolfQuestName;
            QuestDescriptionText.text = LudolfQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the Ludolf quest.
    /// </summary>
    public IEnumerator openLudolfQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = LudolfIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = LudolfQuestName_Englisch;
            QuestDescriptionText.text = LudolfQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = LudolfQuestName;
            QuestDescriptionText.text = LudolfQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using RaupeBeerenIcon and the RaupeBeeren quest strings.
    /// </summary>
    public IEnumerator openBeerenhungerQuestUI()
    {


        QuestIconImage.sprite = RaupeBeerenIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = RaupeBeerenQuestName_Englisch;
            QuestDescriptionText.text = RaupeBeerenQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = RaupeBeerenQuestName;
            QuestDescriptionText.text = RaupeBeerenQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }


    /// <summary>
    /// Completion banner for the RaupeBeeren quest.
    /// </summary>
    public IEnumerator openBeerenhungerQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = RaupeBeerenIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = RaupeBeerenQuestName_Englisch;
            QuestDescriptionText.text = RaupeBeerenQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = RaupeBeerenQuestName;
            QuestDescriptionText.text = RaupeBeerenQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }


    /// <summary>
    /// Start banner using RotschalbanditIcon and the Rotschalbandit Tagebuch strings.
    /// </summary>
    public IEnumerator openTagebuchQuestUI()
    {


        QuestIconImage.sprite = RotschalbanditIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = RotschalbanditTagebuchQuestName_Englisch;
            QuestDescriptionText.text = RotschalbanditTagebuchQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = RotschalbanditTagebuchQuestName;
            QuestDescriptionText.text = RotschalbanditTagebuchQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the Rotschalbandit Tagebuch quest.
    /// </summary>
    public IEnumerator openTagebuchQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = RotschalbanditIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = RotschalbanditTagebuchQuestName_Englisch;
            QuestDescriptionText.text = RotschalbanditTagebuchQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = RotschalbanditTagebuchQuestName;
            QuestDescriptionText.text = RotschalbanditTagebuchQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using PelipeFischQuestIcon and the PelipeFisch strings.
    /// </summary>
    public IEnumerator openPelipeFischQuestUI()
    {


        QuestIconImage.sprite = PelipeFischQuestIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = PelipeFischQuestName_Englisch;
            QuestDescriptionText.text = PelipeFischQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = PelipeFischQuestName;
            QuestDescriptionText.text = PelipeFischQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the PelipeFisch quest.
    /// </summary>
    public IEnumerator openPelipeFischQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = PelipeFischQuestIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = PelipeFischQuestName_Englisch;
            QuestDescriptionText.text = PelipeFischQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = PelipeFischQuestName;
            QuestDescriptionText.text = PelipeFischQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using KristalleSammelnIcon and the KristalleSammeln strings.
    /// </summary>
    public IEnumerator openKristallSucheQuestUI()
    {


        QuestIconImage.sprite = KristalleSammelnIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = KristalleSammelnQuestName_Englisch;
            QuestDescriptionText.text = KristalleSammelnQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = KristalleSammelnQuestName;
            QuestDescriptionText.text = KristalleSammelnQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the KristalleSammeln quest.
    /// </summary>
    public IEnumerator openKristallSucheQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = KristalleSammelnIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = KristalleSammelnQuestName_Englisch;
            QuestDescriptionText.text = KristalleSammelnQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = KristalleSammelnQuestName;
            QuestDescriptionText.text = KristalleSammelnQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using BesiegedenDrachenIcon and the BesiegedenDrachen strings.
    /// </summary>
    public IEnumerator openBesiegeDenDrachenQuestUI()
    {


        QuestIconImage.sprite = BesiegedenDrachenIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = BesiegedenDrachenQuestName_Englisch;
            QuestDescriptionText.text = BesiegedenDrachenQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = BesiegedenDrachenQuestName;
            QuestDescriptionText.text = BesiegedenDrachenQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the BesiegedenDrachen quest.
    /// </summary>
    public IEnumerator openBesiegeDenDrachenQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = BesiegedenDrachenIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = BesiegedenDrachenQuestName_Englisch;
            QuestDescriptionText.text = BesiegedenDrachenQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = BesiegedenDrachenQuestName;
            QuestDescriptionText.text = BesiegedenDrachenQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using FischBuchIcon and the FischBuch strings.
    /// </summary>
    public IEnumerator openFischBuchQuestUI()
    {


        QuestIconImage.sprite = FischBuchIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = FischBuchQuestName_Englisch;
            QuestDescriptionText.text = FischBuchQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = FischBuchQuestName;
            QuestDescriptionText.text = FischBuchQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the FischBuch quest.
    /// </summary>
    public IEnumerator openFischBuchQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = FischBuchIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = FischBuchQuestName_Englisch;
            QuestDescriptionText.text = FischBuchQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = FischBuchQuestName;
            QuestDescriptionText.text = FischBuchQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using PiratenIcon and the PiratenFluch strings.
    /// </summary>
    public IEnumerator openPiratenQuestUI()
    {


        QuestIconImage.sprite = PiratenIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = PiratenFluchQuestName_Englisch;
            QuestDescriptionText.text = PiratenFluchQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = PiratenFluchQuestName;
            QuestDescriptionText.text = PiratenFluchQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the PiratenFluch quest.
    /// </summary>
    public IEnumerator openPiratenQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = PiratenIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = PiratenFluchQuestName_Englisch;
            QuestDescriptionText.text = PiratenFluchQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = PiratenFluchQuestName;
            QuestDescriptionText.text = PiratenFluchQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Start banner using AlteBekannteIcon and the AlteBekannte strings.
    /// </summary>
    public IEnumerator openAlteBekannteQuestUI()
    {


        QuestIconImage.sprite = AlteBekannteIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Get();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = AlteBekannteQuestName_Englisch;
            QuestDescriptionText.text = AlteBekannteQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = AlteBekannteQuestName;
            QuestDescriptionText.text = AlteBekannteQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(4f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Completion banner for the AlteBekannte quest.
    /// </summary>
    public IEnumerator openAlteBekannteQuestErledigtUI()
    {
        FindObjectOfType<AchievementManager>().ACH_Power_Of_Friendship();
        QuestIconImage.sprite = AlteBekannteIcon.sprite;
        QuestAbgeschloßenHaken.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Quest_Done();
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            QuestNameText.text = AlteBekannteQuestName_Englisch;
            QuestDescriptionText.text = AlteBekannteQuestBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            QuestNameText.text = AlteBekannteQuestName;
            QuestDescriptionText.text = AlteBekannteQuestBeschreibung;
        }
        this.GetQuestAnim.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(2f);
        GetQuestAnim.SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        this.GetQuestAnim.gameObject.SetActive(false);
    }

    //COIN POP UP
    public void ShowCoinsItemPopUp(int amount)
    {
        // Coin pop-up. It credits the coins to the save, shows the count and the coin texts from
        // this component's own fields, then halts the player and freezes the game. It does not
        // call p.Save, so the new total lives only in memory until something else saves.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        // The amount is added without a range check, so a negative amount lowers the saved total.
        p.save.coinsSaved = p.save.coinsSaved + amount;
        FoundItemPanel.SetActive(true);
        amountText.gameObject.SetActive(true);
        // With amount 25 the label reads "x25". The label is only activated here; other pop-ups
        // leave it in whatever state it was in.
        amountText.text = "x" + amount.ToString();




        FoundItemImage.sprite = CoinsSprite;
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            FoundItemNameText.text = CoinsName_Englisch;
            FoundItemBeschreibungText.text = CoinsDescription_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            FoundItemNameText.text = CoinsName;
            FoundItemBeschreibungText.text = CoinsDescription;
        }
        // Order matters only loosely. canMove stops input-driven motion and the zeroed velocity
        // stops the drift left from the last frame; Time.timeScale 0 then freezes physics and
        // scaled timers until whoever closes the panel resets it.
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Time.timeScale = 0f;

    }

    //AUFWECKTRANK POP UP
    public void ShowAufweckTrankItemPopUp()
    {

        // Potion pop-up. It looks up the "WakeupPotion" button in the inventory for its icon and
        // texts but adds nothing to p.save.Items. It is the only pop-up that checks for a
        // Rigidbody2D before zeroing velocity, so it also works when the player has none.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        if (p.GetComponent<Rigidbody2D>())
        {
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        FoundItemPanel.SetActive(true);



        // The inventory's item buttons are matched by GameObject name. If none is named
        // "WakeupPotion" the panel keeps the previous pop-up's content, and if several are, the
        // last one in ItemBtns wins.
        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            

                    if (g.name == "WakeupPotion")
                    {
                        FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                        // Name and description use separate language checks with the same outcome:
                        // 1 picks the German fields of ItemBtn and 0 the English ones.
                        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                        {
                            FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                        }

                        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                        {
                            FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                        }
                        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                        {
                            FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                        }

                        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                        {
                            FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                        }
                    }
                
            
        }
        
       
        // Pauses only after the panel is filled, all within the same frame.
        Time.timeScale = 0f;
    }

    //WASSERZAHN POP UP
    public void ShowSharkTeethItemPopUp(int noumber)
    {
        // Shark teeth raise the saved maximum life by 2 before HealFull runs, so any use HealFull
        // makes of maxLife already sees the new value. This happens for every call, including an
        // unknown number that adds no item.
        p.save.maxLife = p.save.maxLife + 2;
        p.HealFull();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FoundItemPanel.SetActive(true);

        // 1 selects the reef shark teeth, 2 the hammerhead and 3 the mako. Each branch adds the
        // item name to the save and fills the panel from the inventory button of the same name;
        // any other number shows the previous content.
        if (noumber == 1)
        {
            p.save.Items.Add("ReefSharkTeeth");
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "ReefSharkTeeth")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }

                }
            }
        }

        // Hammerhead branch; it uses the same name for the save entry and the button lookup.
        if (noumber == 2)
        {
            p.save.Items.Add("HammerheadSharkTeeth");
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "HammerheadSharkTeeth")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
        }
        // Mako branch.
        if (noumber == 3)
        {
            p.save.Items.Add("MakoSharkTeeth");
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "MakoSharkTeeth")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
        }
        // Freezes the game whichever number was passed.
        Time.timeScale = 0f;
    }

    //KARTE POP UP
    public void ShowMapItemPopUp()
    {

        // Map item pop-up. It adds "Karte" to the save items and fills the panel from the "Karte"
        // inventory button. Unlike the other item pop-ups it leaves Time.timeScale as it is, so
        // only canMove and the zeroed velocity hold the player.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);


        FoundItemPanel.SetActive(true);
        // Added before the lookup, so the entry is recorded even if no button named "Karte"
        // exists.
        p.save.Items.Add("Karte");
        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "Karte")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }


    }

    //ANGEL POP UP
    public void ShowAngelItemPopUp()
    {
        // Fishing rod pop-up. The rod is recorded in the save first, then the panel is filled and
        // the game paused.
        p.save.Items.Add("FishingRod");

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);



        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "FishingRod")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //LUDOLF KEY POP UP
    public void ShowLudolfSchlüsselItemPopUp()
    {

        // Ludolf key pop-up. It fills the panel from the "LudolfKey" button and pauses, but
        // records nothing in the save; any bookkeeping is up to the caller.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "LudolfKey")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //SENSE POP UP
    public void ShowSenseItemPopUp()
    {
        // Scythe pop-up. It adds "Scythe" to the save, then shows its inventory entry and pauses.
        p.save.Items.Add("Scythe");

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;


        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "Scythe")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;

    }

    //TRANK POP UP
    public void ShowTrankItemPopUp(string trankType)
    {

        // Potion pop-up keyed by a German potion type string. Each recognised type fills the panel
        // from the matching English-named inventory button, adds that name to the save and
        // persists it with p.Save, which none of the other item pop-ups do.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);



        // The accepted values are "Heiltrank", "Speedtrank", "Stärketrank" and "Schildtrank". Any
        // other string adds and saves nothing, yet still shows the panel with old content and
        // pauses the game.
        if (trankType == "Heiltrank")
        {

            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "HealPotion")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
            // Saving right after adding writes the potion to disk while the game is frozen.
            p.save.Items.Add("HealPotion");
            p.Save();



        }
        if (trankType == "Speedtrank")
        {
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "SpeedPotion")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }

            p.save.Items.Add("SpeedPotion");
            p.Save();
        }
        if (trankType == "Stärketrank")
        {
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "StrengthPotion")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
            p.save.Items.Add("StrengthPotion");
            p.Save();
        }
        if (trankType == "Schildtrank")
        {
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "ShieldPotion")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
            p.save.Items.Add("ShieldPotion");
            p.Save();
        }
        // Reached after every branch, so the pause does not depend on the type matching.
        Time.timeScale = 0f;
    }

    //ZELLEN + RATTE SCHLÜSSEL POP UP
    public void ShowZellenSchlüsselItemPopUp()
    {
        // Cell key pop-up. The save entry "CellKey" is added before the sound, display and pause.
        p.save.Items.Add("CellKey");

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);


        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "CellKey")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //AUFZUG SCHLÜSSEL POP UP
    public void ShowAufzugSchlüsselItemPopUp(int Noumber)
    {

        // Elevator key pop-up. The number picks which key is added and shown.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        // Numbers 1 to 4 map to "ElevatorKey1" to "ElevatorKey4" both in the save and in the
        // button lookup. Any other number adds nothing but still pauses with the previous content.
        if (Noumber == 1)
        {
            p.save.Items.Add("ElevatorKey1");
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "ElevatorKey1")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
        }

        if (Noumber == 2)
        {
            p.save.Items.Add("ElevatorKey2");
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "ElevatorKey2")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
        }

        if (Noumber == 3)
        {
            p.save.Items.Add("ElevatorKey3");
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "ElevatorKey3")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
        }


        if (Noumber == 4)
        {
            p.save.Items.Add("ElevatorKey4");
            foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
            {
                if (g.name == "ElevatorKey4")
                {
                    FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                    }

                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                    }
                }
            }
        }

        Time.timeScale = 0f;
    }


    //AL FISCH POP UP
    public void ShowFischItemPopUp(string fischArt)
    {


        // Fish pop-up. fischArt must equal the GameObject name of an inventory button; the fish is
        // only displayed here, and the caller records it in the save if needed.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            // Exact, case-sensitive string comparison; an unmatched name leaves the previous
            // pop-up's image and texts in place.
            if (g.name == fischArt)
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;

                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //GENERAL POP UP
    public void ShowGeneralItemPopUp(string itemName)
    {

        // Generic pop-up that works like the fish pop-up, matching itemName against inventory
        // button names and writing nothing to the save.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == itemName)
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }


    //BEEREN KORB POP UP
    public void ShowBeerenKorbItemPopUp()
    {

        // Berry basket pop-up; it displays the "FullBerryBasket" entry and pauses without touching
        // the save.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();
        Cursor.visible = true;

        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "FullBerryBasket")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //TAGEBUCH POP UP
    public void ShowTagebuchItemPopUp()
    {

        // Diary pop-up; it displays the "Tagebuch" entry and pauses without touching the save.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "Tagebuch")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //MAGNET POP UP
    public void ShowMagnetItemPopUp()
    {

        // Magnet pop-up; it displays the "Magnet" entry and pauses without touching the save.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "Magnet")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //BOOTS POP UP
    public void ShowBootsItemPopUp()
    {

        // Boots pop-up; it displays the "Boots" entry and pauses without touching the save.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "Boots")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }

        Time.timeScale = 0f;
    }

    public void ShowFischBuchItemPopUp()
    {

        // Fish book pop-up; it displays the "FishBook" entry and pauses without touching the save.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "FishBook")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }

    //PERLENKETTE POP UP
    public void ShowPerlenKetteItemPopUp()
    {
        // Necklace pop-up. It is one of the few that also adds its item, "Perlenkette", to the
        // save before showing it.
        p.save.Items.Add("Perlenkette");

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "Perlenkette")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }


    //KALAMARIUS POP UP
    public void ShowKalamariusBriefPopUp()
    {

        // Letter pop-up; it displays the "Brief" inventory entry and pauses without touching the
        // save.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        FoundItemPanel.SetActive(true);

        foreach (GameObject g in GameObject.Find("Inventory Manager").GetComponent<InventoryManager>().ItemBtns)
        {
            if (g.name == "Brief")
            {
                FoundItemImage.sprite = g.GetComponent<ItemBtn>().Icon;
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemNameText.text = g.GetComponent<ItemBtn>().Name_Englisch;
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description;
                }

                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    FoundItemBeschreibungText.text = g.GetComponent<ItemBtn>().Description_Englisch;
                }
            }
        }
        Time.timeScale = 0f;
    }


    //NEKROSI POP UP
    public void ShowNekrosiMpaUpgrade()
    {
        // Nekrosi map unlock. It freezes the player and the game and shows the Nekrosi map. It is
        // the only unlock that also makes the body kinematic, which closeMapUpgradeUI undoes for
        // every map.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();
        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // A kinematic body ignores forces, so nothing can push the player while the panel is open.
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        MapUpgradeUI.gameObject.SetActive(true);
        // Map names are fixed strings here rather than per-language fields; only the heading is
        // translated.
        MapUpgradeMapNameText.text = "Nekrosi";
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            MapUpgradeÜberschriftText.text = "Map unlocked!";
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            MapUpgradeÜberschriftText.text = "Karte erweitert!";
        }

        // Exactly one map sprite is left active. closeMapUpgradeUI depends on this to pick the
        // right object to notify.
        PlantaniaMapSprite.SetActive(false);
        NekrosiMapSprite.SetActive(true);
        VulkanMapSprite.SetActive(false);
        MapUpgradeSkippable = false;
        Time.timeScale = 0f;
    }

    //PLANTANIA POP UP
    public void ShowPlantaniaMpaUpgrade()
    {

        // Plantania map unlock. It follows the same steps as the Nekrosi one but leaves the body
        // non-kinematic and MapUpgradeSkippable unchanged.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        MapUpgradeUI.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            MapUpgradeÜberschriftText.text = "Map unlocked!";
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            MapUpgradeÜberschriftText.text = "Karte erweitert!";
        }
        MapUpgradeMapNameText.text = "Plantania";
        PlantaniaMapSprite.SetActive(true);
        NekrosiMapSprite.SetActive(false);
        VulkanMapSprite.SetActive(false);
        Time.timeScale = 0f;
    }

    //VULKANIOS POP UP
    public void ShowVulkanMpaUpgrade()
    {

        // Vulcanios map unlock with the same layout. It enables only VulkanMapSprite so the close
        // handler routes to the race NPC.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();

        Cursor.visible = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        MapUpgradeUI.gameObject.SetActive(true);
        MapUpgradeMapNameText.text = "Vulcanios";
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            MapUpgradeÜberschriftText.text = "Map unlocked!";
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            MapUpgradeÜberschriftText.text = "Karte erweitert!";
        }

        PlantaniaMapSprite.SetActive(false);
        NekrosiMapSprite.SetActive(false);
        VulkanMapSprite.SetActive(true);
        Time.timeScale = 0f;
    }






    //MAP UPGRADE UI SCHLIEßEN

    public void closeMapUpgradeUI()
    {
        // Shared close path for the OK button and the Space or ControllerJump shortcut. It
        // restores physics on the player and then notifies one scene object, chosen by the active
        // map sprite. Hiding the panel and resetting Time.timeScale are not done in this method.
        MapUpgradeSkippable = false;
        // Unconditional, so it also clears a kinematic state that a non-Nekrosi unlock never set.
        p.GetComponent<Rigidbody2D>().isKinematic = false;

        // The Time.timeScale == 0 test means nothing is notified once the game is running again. A
        // second close after the game has resumed, such as a click following a key press,
        // therefore does nothing. Nekrosi is tested first, then Plantania, then Vulcanios, and at
        // most one branch runs.
        if (NekrosiMapSprite.activeInHierarchy && Time.timeScale == 0f)
        {

            FindObjectOfType<NPC_Quentin>().closeMapUpgradeUI();
        }

        else if (PlantaniaMapSprite.activeInHierarchy && Time.timeScale == 0f)
        {
            FindObjectOfType<SteintafelRätselManager>().closeMapUpgradeUI();
        }

        else if (VulkanMapSprite.activeInHierarchy && Time.timeScale == 0f)
        {
            FindObjectOfType<NPC_NarWaalWettrennen>().closeMapUpgradeUI();
        }
    }




    //WENN SPIELER LEBEN TRINKT
    public void RefreshMakisHeartUI()
    {
        // Rebuilds both heart rows from p.save.lifeSaved, in half-heart units. For lifeSaved 5 it
        // creates two full hearts and one half heart in each row, and only that last half heart
        // gets the "Idle" trigger. For 0 nothing is created and both references stay null.
        GameObject createdHeart = null;
        GameObject createdHeartWall = null;
        // Destroy is deferred to the end of the frame, so the old icons remain children until
        // then. New ones are added alongside them in the meantime.
        foreach (Transform child in HeartContainer)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in HeartContainerInv)
        {
            Destroy(child.gameObject);
        }

        // Integer division drops the odd half: 5 / 2 gives 2 full hearts.
        for (int i = 0; i < ((p.save.lifeSaved) / 2); i++)
        {
            createdHeart = Instantiate(FullHeart, HeartContainer);
            createdHeartWall = Instantiate(FullHeart, HeartContainerInv);



        }

        // In C# a negative odd value gives -1 here, so no half heart is drawn for negative life.
        if (p.save.lifeSaved % 2 == 1)
        {
            createdHeart = Instantiate(HalfHeart, HeartContainer);
            createdHeartWall = Instantiate(HalfHeart, HeartContainerInv);

        }

        // Only the final icon of each row receives "Idle". With two full hearts and no half, the
        // second full heart gets it.
        if (createdHeart != null)
        {
            createdHeart.GetComponent<Animator>().SetTrigger("Idle");
        }


        if (createdHeartWall != null)
        {
            createdHeartWall.GetComponent<Animator>().SetTrigger("Idle");
        }


    }


    //MAKI TRIFFT AUF GEGNER


    public void ActivateHurtUI()
    {

        // Each hit shows the overlay and schedules its own hide call one scaled second later. Two
        // hits 0.5 s apart therefore hide it 1 s after the first, and a pause (timeScale 0) delays
        // the hide until time resumes.
        HurtUI.SetActive(true);
        // Invoke finds the method by its name string, so renaming DeactivateHurtUI silently stops
        // the overlay from hiding.
        Invoke("DeactivateHurtUI", 1f);
    }
    public void DeactivateHurtUI()
    {

        // Also safe to call directly to cut the overlay short.
        HurtUI.SetActive(false);
    }

    //WERFEN TUTORIAL
    public void openItemPickUpTutorial()
    {
        // Throw tutorial. Each tutorial opener loads its clip into the object named "Tutorial
        // Video Player", fills the texts, stops the player and schedules skippable after 2 scaled
        // seconds. The game keeps running for those 2 seconds and freezes only when skippable
        // fires.
        GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = aimUndWerfTutorial;
        // Reset before scheduling so a tutorial opened right after another cannot be skipped by
        // the previous one's state.
        canSkip = false;
        Invoke("skippable", 2f);
        TutorialAnim.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            tutorialName.text = WerfenTutorialName_Englisch;
            tutorialBeschreibung.text = WerfenTutorialBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            tutorialName.text = WerfenTutorialName_Deutsch;
            tutorialBeschreibung.text = WerfenTutorialBeschreibung_Deutsch;
        }

        Cursor.visible = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TutorialAnim.gameObject.SetActive(true);

    }

    //SENSE TUTORIAL
    public void openSenseTutorial()
    {
        // Scythe tutorial; loading SenseTutorial here is what later sends the close path to the
        // door event.
        GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = SenseTutorial;
        canSkip = false;
        Invoke("skippable", 2f);
        TutorialAnim.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            tutorialName.text = SenseTutorialName_Englisch;
            tutorialBeschreibung.text = SenseTutorialBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            tutorialName.text = SenseTutorialName_Deutsch;
            tutorialBeschreibung.text = SenseTutorialBeschreibung_Deutsch;
        }

        Cursor.visible = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TutorialAnim.gameObject.SetActive(true);

    }


    //RIFFHAI TUTORIAL
    public void openReefsharkTutorial()
    {
        // Reef shark tutorial; its clip matches neither special case, so closing it simply gives
        // control back.
        GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = HaiTutorial;
        canSkip = false;
        Invoke("skippable", 2f);
        TutorialAnim.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            tutorialName.text = HaiTutorialName_Englisch;
            tutorialBeschreibung.text = HaiTutorialBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            tutorialName.text = HaiTutorialName_Deutsch;
            tutorialBeschreibung.text = HaiTutorialBeschreibung_Deutsch;
        }

        Cursor.visible = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TutorialAnim.gameObject.SetActive(true);

    }


    //HAMMERHAI TUTORIAL
    public void openHammerHeadSharkTutorial()
    {
        // Hammerhead tutorial; loading HammerhaiTutorial makes closing it start the boar enter
        // event.
        GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = HammerhaiTutorial;
        canSkip = false;
        Invoke("skippable", 2f);
        TutorialAnim.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            tutorialName.text = HammerhaiTutorialName_Englisch;
            tutorialBeschreibung.text = HammerhaiTutorialBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            tutorialName.text = HammerhaiTutorialName_Deutsch;
            tutorialBeschreibung.text = HammerhaiTutorialBeschreibung_Deutsch;
        }

        Cursor.visible = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TutorialAnim.gameObject.SetActive(true);

    }


    //MAKOHAI TUTORIAL
    public void openMakoSharkTutorial()
    {
        // Mako shark tutorial; it takes the default close path and restores movement.
        GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = MakohaiTutorial;
        canSkip = false;
        Invoke("skippable", 2f);
        TutorialAnim.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            tutorialName.text = MakohaiTutorialName_Englisch;
            tutorialBeschreibung.text = MakohaiTutorialBeschreibung_Englisch;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            tutorialName.text = MakohaiTutorialName_Deutsch;
            tutorialBeschreibung.text = MakohaiTutorialBeschreibung_Deutsch;
        }

        Cursor.visible = true;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        TutorialAnim.gameObject.SetActive(true);

    }



    //TUTORIAL UI SKIPPEN
    public void skippable()
    {
        // Fires through Invoke two scaled seconds after a tutorial opens. It allows skipping and
        // freezes the game, so the tutorial plays briefly in motion and then waits paused for
        // input that Update still reads.
        canSkip = true;
        Time.timeScale = 0f;
    }

    //TUTORIAL UI SCHLIEßEN
    public void closeTutorialUI()
    {
        // Unfreezes first so that the scaled-time Invoke below can elapse; with Time.timeScale
        // still 0 the deactivation would never run.
        canSkip = false;
        Time.timeScale = 1f;
        Cursor.visible = false;
        TutorialAnim.SetTrigger("Out");
        // Half a second lets the "Out" animation play before the object is switched off.
        Invoke("deactivateTutorialUI", 0.5f);
    }

    //SENSE NACH TUTORIAL SCHLIESSUNG
    public void deactivateTutorialUI()
    {
        // Hides the tutorial, then picks a follow-up from the clip that is still loaded. After the
        // scythe or hammerhead tutorial, control goes to a scene event and movement is not
        // restored here; every other clip gives movement back at once.
        TutorialAnim.gameObject.SetActive(false);
        // Compares asset references, not names, so the check matches only if the opener assigned
        // that exact VideoClip.
        if (GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip == SenseTutorial)
        {
            FindObjectOfType<LockDoorEvent>().triggerEvent();

        }
        else if (GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip == HammerhaiTutorial)
        {
            FindObjectOfType<WildschweinManager>().StartWildSchweinEnterEvent();
        }
        else
        {
            // Looks the player up by tag instead of using the cached p; both are expected to be
            // the same object.
            GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
            Cursor.visible = false;
        }


    }



    //LEBEN ERHÖHT UI
    public void OpenLebenBekommenUI()
    {
        // Extra-life notice. It shows the localized title, raises maxLife by 2 and heals, saves,
        // and holds the player kinematic until CloseLebenBekommenUI. It does not touch
        // Time.timeScale.
        LebenBekommenSkippable = false;
        LebenBekommenUI.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            LebenBekommenTitel.text = "Leben erhöht!";
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            LebenBekommenTitel.text = "Lifes increased!";
        }

        // AddListener runs on every open, and listeners accumulate on the button;
        // CloseLebenBekommenUI only sets fixed states, so repeated calls end in the same result.
        LebenBekommenOKBtn.onClick.AddListener(CloseLebenBekommenUI);
        // Raised before HealFull and Save so both see the new maximum.
        p.save.maxLife = p.save.maxLife + 2;
        p.HealFull();
        FindObjectOfType<Player>().Save();
        FindObjectOfType<Player>().canMove = false;
        // Kinematic plus zero velocity keeps the body in place while the notice is up.
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Scaled-time delay; it elapses here because this method does not pause the game.
        Invoke("canSkipLebenBekommen", 1f);
    }
    public void canSkipLebenBekommen()
    {
        // From now on Update accepts Space or ControllerJump to close the notice.
        LebenBekommenSkippable = true;
    }
    public void CloseLebenBekommenUI()
    {
        // Clears the flag first so a key held over the next frames cannot act on a panel that is
        // already gone.
        LebenBekommenSkippable = false;
        LebenBekommenUI.SetActive(false);
        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = false;
    }


    private void Update()
    {

        // Each alternative repeats the active-panel and canSkip conditions because && binds
        // tighter than ||. The tutorial closes on Space, ControllerJump or the left mouse button
        // once canSkip is true. Update keeps running while Time.timeScale is 0, so this works
        // while the game is frozen.
        if (TutorialAnim.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) && canSkip
            ||
            TutorialAnim.gameObject.activeInHierarchy && Input.GetButtonDown("ControllerJump") && canSkip
            ||
            TutorialAnim.gameObject.activeInHierarchy && Input.GetMouseButtonDown(0) && canSkip
            )
        {
            closeTutorialUI();
        }

        // The map shortcut applies only while the OK button is interactable, so disabling the
        // button also blocks keyboard and controller closing.
        if (OkMapUpgradedBtn.interactable && MapUpgradeUI.gameObject.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("ControllerJump"))
            {
                closeMapUpgradeUI();
            }
        }

        // Unlike the tutorial, this notice ignores the mouse; clicks reach it only through its OK
        // button listener.
        if (LebenBekommenUI.activeInHierarchy && LebenBekommenSkippable && Input.GetKeyDown(KeyCode.Space)
            ||
            LebenBekommenUI.activeInHierarchy && LebenBekommenSkippable && Input.GetButtonDown("ControllerJump"))
        {
            CloseLebenBekommenUI();
        }
    }

    //MAUS NUR ANZEIGEN, WENN UI OFFEN IST
    private void LateUpdate()
    {
        // Runs after every Update, so the cursor state it sets replaces any Cursor.visible
        // assignment made earlier in the same frame, including those in the pop-up methods. The
        // cursor is unlocked and shown while any checked panel is active, and hidden and locked to
        // the centre otherwise.
        if (UIVisible() == true)
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
        else
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    public bool UIVisible()
    {
        // Entries are checked in order and the first active one returns true; a null entry throws
        // instead of counting as inactive.
        if (this.UIToCheck[0].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[1].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[2].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[3].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[4].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[5].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[6].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[7].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[8].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[9].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[10].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[11].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[12].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[13].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[14].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[15].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[16].activeInHierarchy == true)
        {
            return true;
        }
        if (this.UIToCheck[17].activeInHierarchy == true)
        {
            return true;
        }
        // The length test makes the 19th entry optional. With 18 entries the check stops before
        // it, and with 20 or more this entry and any later ones are not examined.
        if (this.UIToCheck.Length == 19 && this.UIToCheck[18].activeInHierarchy == true)
        {
            return true;
        }


        // False only when every checked panel is inactive.
        return false;
    }
    public void RefreshMakiCoinsUI()
    {
        // The coroutine runs on this component, so disabling this GameObject stops it partway and
        // can leave the coin panel showing.
        StartCoroutine(MakiCoinsShowUp());
    }

    public IEnumerator MakiCoinsShowUp()
    {
        // Shows collected coins for the current island for 2 real seconds, then plays "Out" and
        // hides the panel after 0.5 s more. Which save flags apply is chosen by the active scene's
        // build index: 1, 3, 4 or 5. Markers are only ever switched on here, so coins shown in an
        // earlier scene stay active.
        MakiCoinUI.SetActive(true);

        // Index 1 uses the unsuffixed MakiCoin1 to MakiCoin4 flags. Any index other than 1, 3, 4
        // or 5 still shows the panel but changes no markers.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (p.save.MakiCoin1 == true)
            {
                MakiCoins[0].SetActive(true);
            }

            if (p.save.MakiCoin2 == true)
            {
                MakiCoins[1].SetActive(true);
            }

            if (p.save.MakiCoin3 == true)
            {
                MakiCoins[2].SetActive(true);
            }

            if (p.save.MakiCoin4 == true)
            {
                MakiCoins[3].SetActive(true);
            }
        }

        // Each island index reads its own four flags into the same four markers: 3 uses the
        // _Harbonia set, 4 _Plantania and 5 _Vulkan.
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            if (p.save.MakiCoin1_Harbonia == true)
            {
                MakiCoins[0].SetActive(true);
            }

            if (p.save.MakiCoin2_Harbonia == true)
            {
                MakiCoins[1].SetActive(true);
            }

            if (p.save.MakiCoin3_Harbonia == true)
            {
                MakiCoins[2].SetActive(true);
            }

            if (p.save.MakiCoin4_Harbonia == true)
            {
                MakiCoins[3].SetActive(true);
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            if (p.save.MakiCoin1_Plantania == true)
            {
                MakiCoins[0].SetActive(true);
            }

            if (p.save.MakiCoin2_Plantania == true)
            {
                MakiCoins[1].SetActive(true);
            }

            if (p.save.MakiCoin3_Plantania == true)
            {
                MakiCoins[2].SetActive(true);
            }

            if (p.save.MakiCoin4_Plantania == true)
            {
                MakiCoins[3].SetActive(true);
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            if (p.save.MakiCoin1_Vulkan == true)
            {
                MakiCoins[0].SetActive(true);
            }

            if (p.save.MakiCoin2_Vulkan == true)
            {
                MakiCoins[1].SetActive(true);
            }

            if (p.save.MakiCoin3_Vulkan == true)
            {
                MakiCoins[2].SetActive(true);
            }

            if (p.save.MakiCoin4_Vulkan == true)
            {
                MakiCoins[3].SetActive(true);
            }
        }
        // Real-time waits keep the timing right even if a pop-up has frozen the game.
        yield return new WaitForSecondsRealtime(2f);
        MakiCoinUI.GetComponent<Animator>().SetTrigger("Out");
        yield return new WaitForSecondsRealtime(0.5f);
        MakiCoinUI.SetActive(false);

    }

    //Buff UI aktivieren
    public void activateSpeedBoost()
    {
        // Buff indicators are plain toggles; the buff timing is kept by whichever script calls
        // these activate and deactivate pairs.
        SpeedIndicator.SetActive(true);
    }
    public void activateStrengthBoost()
    {
        StrengthIndicator.SetActive(true);
    }
    public void activateShieldBoost()
    {
        ShieldIndicator.SetActive(true);
    }

    //Buff UI deaktivieren
    public void deactivateSpeedBoost()
    {
        // Each deactivate mirrors its activate; calling it when the indicator is already hidden
        // has no effect.
        SpeedIndicator.SetActive(false);
    }
    public void deactivateStrengthBoost()
    {
        StrengthIndicator.SetActive(false);
    }
    public void deactivateShieldBoost()
    {
        ShieldIndicator.SetActive(false);
    }

}
