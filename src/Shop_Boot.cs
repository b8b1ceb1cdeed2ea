/*
 * Runs a shop keeper that moves on a path. When the player enters its trigger, it pauses the path
 * follower and ripple particles and shows the island sign. The interact input then starts a queued
 * dialogue built from per-phase, per-language sentence arrays. One exact question sentence fades
 * in two answer buttons, and their listeners are rewired every time: one opens the shop UI, and
 * the other either says goodbye or, while WakeUpBenediktQuest is 1, replays the quest lines and
 * arms a potion reward. That reward is granted when the dialogue UI deactivates. Update polls
 * keyboard, mouse and controller input, and many steps run later through Invoke by method name, so
 * renaming those methods silently breaks them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class Shop_Boot : MonoBehaviour
{
    /// <summary>
    /// Disabled while the player is in range so the keeper stops on its path, and re-enabled on
    /// exit.
    /// </summary>
    public PathCreation.Examples.PathFollower followLogic;
    [TextArea(3, 10)]
    public string[] Strang_OhneQuest;
    [TextArea(3, 10)]
    public string[] Strang_OhneQuest_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_MitQuest;
    [TextArea(3, 10)]
    public string[] Strang_MitQuest_Englisch;
    [TextArea(3, 10)]
    public string[] Strang_NachEinkauf;
    [TextArea(3, 10)]
    public string[] Strang_NachEinkauf_Englisch;

    public Animator DialogueUI;
    public TextMeshProUGUI Name, NachrichtTxt;

    public Button OpenShopButton, NoThanksButton;
    public Animator ShopUIAnim;

    public bool inRange;
    /// <summary>
    /// Set true only after a plain sentence is shown; Update advances the dialogue on Space, left
    /// click or ControllerJump only while it is true.
    /// </summary>
    public bool TapToContinue;

    public Player p;

    public Image DialogueIcon;
    public Sprite Icon;

    [Header("Shop UI")]
    public TextMeshProUGUI coinText;
    public Image itemIcon;
    public TextMeshProUGUI itemNameText, itemDescriptionText,itemNoumberAlreadyOwnedText;

    /// <summary>
    /// Filled by StartDialogue and drained by DisplayNextSentence; StartDialogue appends without
    /// clearing, so lines still queued when a new phase starts are shown first.
    /// </summary>
    public Queue<string> sentences;

    public UIManager ui;

    public GameObject[] shopButtonParents;
    /// <summary>
    /// Built in Start from the first child of each parent, in array order, so its indices line up
    /// with controllerManager.ShopBtnIndex used in OpenShopUI.
    /// </summary>
    public List<Button> ShopBtns;

    /// <summary>
    /// Armed by IchBraucheDeineHilfe and consumed by DeactivateDialogueUI, which clears it on every
    /// call.
    /// </summary>
    public bool ShowAufweckTrankSprite;

    private ControllerAntwortManager controllerManager;

    public GameObject TypeIndicator;

    private void Start()
    {
        controllerManager = FindObjectOfType<ControllerAntwortManager>();

        sentences = new Queue<string>();

        // The close button is wired once here, while the two answer buttons are rewired each time
        // the question appears.
        closeShopBtn.onClick.AddListener(CloseShop);

        foreach(GameObject o in shopButtonParents)
        {
            ShopBtns.Add(o.transform.GetChild(0).GetComponent<Button>());
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RippleWaves.Stop();

            inRange = true;
            followLogic.enabled = false;

            // Cancels a pending closeSchildUI from a recent exit, which would otherwise hide the
            // sign that is re-shown just below.
            CancelInvoke("closeSchildUI");
            FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(true);
            foreach (Image i in FindObjectOfType<UIManager>().MakiCoinsInselUI)
            {
                i.color = Color.black;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                FindObjectOfType<UIManager>().InselName.text = "Cornelius Laden";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                FindObjectOfType<UIManager>().InselName.text = "Cornelius Shop";
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RippleWaves.Play();

            inRange = false;
            followLogic.enabled = true;
            FindObjectOfType<UIManager>().Wasserwelt_Schild.GetComponent<Animator>().SetTrigger("FadeOut");
            // The 0.15 s delay lets the FadeOut trigger play before the sign object is
            // deactivated.
            Invoke("closeSchildUI", .15f);
        }
    }

    public void closeSchildUI()
    {
        FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(false);
    }

    /// <summary>
    /// Phase must exactly match one of the three strings; any other value, or a "Sprache" value
    /// other than 0 or 1, enqueues nothing, and the DisplayNextSentence call at the end then ends
    /// the dialogue at once.
    /// </summary>
    public void StartDialogue (string Phase)
    {
        FindObjectOfType<UIManager>().Wasserwelt_Schild.GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("closeSchildUI", .15f);

        // Clearing inRange stops Update from restarting the dialogue mid-conversation; only the
        // non-reward branch of DeactivateDialogueUI sets it back.
        inRange = false;
        Name.text = "Cornelius";

        DialogueIcon.sprite = Icon;
        Cursor.visible = true;
        TapToContinue = false;
        p.canMove = false;

        DialogueUI.gameObject.SetActive(true);

        if (Phase == "Ohne Quest")
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string s in Strang_OhneQuest)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string s in Strang_OhneQuest_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
        }

        else if (Phase == "Mit Quest")
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string s in Strang_MitQuest)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string s in Strang_MitQuest_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
        }

        else if(Phase == "Nach Einkauf")
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (string s in Strang_NachEinkauf)
                {
                    sentences.Enqueue(s);
                }
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (string s in Strang_NachEinkauf_Englisch)
                {
                    sentences.Enqueue(s);
                }
            }
        }

        DisplayNextSentence();
    }

    private float pitchVoice = 1;

    public void DisplayNextSentence()
    {
        // The typing sound plays before the empty check, so even the call that ends the dialogue
        // plays it.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);

        TapToContinue = false;

        // An empty queue closes the dialogue instead of dequeuing.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string nextSentence = sentences.Dequeue();
        NachrichtTxt.text = nextSentence;

        // Exact string match, punctuation included, against the array entries; TapToContinue stays
        // false here, so the player must pick an answer button instead of tapping on.
        if(nextSentence== "Wie kann ich dir weiterhelfen?" || nextSentence== "How can I help you?")
        {
            // Quest value 1 offers the help answer; any other value offers the goodbye answer.
            if(p.save.WakeUpBenediktQuest != 1)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    // The second answer string is matched again in AnswersFadeIn to choose the
                    // listener, so both places must use identical text.
                    StartCoroutine(AnswersFadeIn("Ich möchte einkaufen!", "Auf Wiedersehen!", 0.5f));
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    StartCoroutine(AnswersFadeIn("I want to buy something!", "Have a great day!", 0.5f));
                }
            }

            else if(p.save.WakeUpBenediktQuest== 1)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    StartCoroutine(AnswersFadeIn("Ich möchte einkaufen!", "Ich brauche deine Hilfe!", 0.5f));
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    StartCoroutine(AnswersFadeIn("I want to buy something!", "I need your help!", 0.5f));
                }
            }
        }

        else
        {
            TypeIndicator.SetActive(true);
            TapToContinue = true;
        }
    }
    public void EndDialogue()
    {
        DialogueUI.SetTrigger("Out");
        // Deactivation waits 0.3 s so the "Out" animation can play.
        Invoke("DeactivateDialogueUI", 0.3f);
    }

    public void DeactivateDialogueUI()
    {
        DialogueUI.gameObject.SetActive(false);

        // The reward is given once: the quest moves from 1 to 2, the popup's OK button is rewired
        // to closeFoundItemUI, and "WakeupPotion" is added to the items. The player stays frozen
        // until closeUI restores movement.
        if(p.save.WakeUpBenediktQuest == 1 && ShowAufweckTrankSprite)
        {
            ShowAufweckTrankSprite = false;
            p.save.WakeUpBenediktQuest = 2;
            ui.ShowAufweckTrankItemPopUp();

            ui.OKButton.onClick.RemoveAllListeners();
            ui.OKButton.onClick.AddListener(closeFoundItemUI);

            p.save.Items.Add("WakeupPotion");
        }
        else
        {
            // Without the reward, the sign and island name are restored and movement and inRange
            // come back, so the player can talk again.
            CancelInvoke("closeSchildUI");
            FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(true);
            foreach (Image i in FindObjectOfType<UIManager>().MakiCoinsInselUI)
            {
                i.color = Color.black;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                FindObjectOfType<UIManager>().InselName.text = "Cornelius Laden";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                FindObjectOfType<UIManager>().InselName.text = "Cornelius Shop";
            }
            p.canMove = true;
            inRange = true;
        }
        // Saves on both branches, so the quest step and the new item are persisted together.
        p.Save();
        ShowAufweckTrankSprite = false;
    }

    public void closeFoundItemUI()
    {
        // Resets the time scale before the popup's close animation and the delayed closeUI.
        Time.timeScale = 1;
        ui.FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", .5f);
    }

    public bool NoQuestion()
    {
        // The x of the target is copied from the button, so only the local y is compared: for
        // example y = -805 gives a distance of 1 and returns true, while y = -700 gives 106 and
        // returns false. Update uses this to block tap-to-continue.
        if(Vector2.Distance(OpenShopButton.transform.localPosition, new Vector2(OpenShopButton.transform.localPosition.x,-806))<=2)
        {
            return true;
        }
        return false;
    }

    public void closeUI()
    {
        ui.amountText.gameObject.SetActive(false);
        ui.FoundItemPanel.SetActive(false);
        p.GetComponent<Player>().canMove = true;
        Cursor.visible = false;
        CancelInvoke("closeSchildUI");
        FindObjectOfType<UIManager>().Wasserwelt_Schild.SetActive(true);
        foreach (Image i in FindObjectOfType<UIManager>().MakiCoinsInselUI)
        {
            i.color = Color.black;
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            FindObjectOfType<UIManager>().InselName.text = "Cornelius Laden";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            FindObjectOfType<UIManager>().InselName.text = "Cornelius Shop";
        }
    }

    /// <summary>
    /// Unlike EndDialogue, movement comes back immediately, and the delayed deactivation runs no
    /// reward check and does not restore the sign.
    /// </summary>
    public void closeDialogue()
    {
        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI2", 0.4f);
        p.canMove = true;
    }

    public void DeactivateDialogueUI2()
    {
        DialogueUI.gameObject.SetActive(false);
    }
    public IEnumerator AnswersFadeIn(string Answer1, string Answer2, float delay)
    {
        yield return new WaitForSeconds(delay);

        TypeIndicator.SetActive(false);

        DialogueUI.SetTrigger("AnswersIn");

        // Clearing listeners before adding keeps repeated questions from stacking duplicate
        // handlers on the same button.
        OpenShopButton.onClick.RemoveAllListeners();
        NoThanksButton.onClick.RemoveAllListeners();

        OpenShopButton.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = Answer1;
        NoThanksButton.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = Answer2;

        // The first button always opens the shop; if Answer2 matches neither pair, both buttons
        // are left with no listeners.
        if (Answer2== "Auf Wiedersehen!" || Answer2 == "Have a great day!")
        {
            OpenShopButton.onClick.AddListener(OpenShop);
            NoThanksButton.onClick.AddListener(NoThanks);
        }

        else if (Answer2 == "Ich brauche deine Hilfe!" || Answer2 == "I need your help!")
        {
            OpenShopButton.onClick.AddListener(OpenShop);
            NoThanksButton.onClick.AddListener(IchBraucheDeineHilfe);
        }

    }

    public void AnswersFadeOut()
    {
        DialogueUI.SetTrigger("AnswersOut");
    }


    /// <summary>
    /// The dialogue is hidden at 0.4 s and the shop UI appears at 0.7 s, so the two panels never
    /// show together.
    /// </summary>
    public void OpenShop()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

        OpenShopButton.onClick.RemoveAllListeners();
        NoThanksButton.onClick.RemoveAllListeners();
        DialogueUI.SetTrigger("Out");
        Invoke("deactivateDialogueWhenShopUIActivates", 0.4f);
        Invoke("OpenShopUI",0.7f);
    }

    public void deactivateDialogueWhenShopUIActivates()
    {
        DialogueUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows a farewell line in place of the question; the next tap calls DisplayNextSentence,
    /// which shows any remaining queued lines or ends the dialogue.
    /// </summary>
    public void NoThanks()
    {
        TypeIndicator.SetActive(true);
        TapToContinue = false;

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

        OpenShopButton.onClick.RemoveAllListeners();
        NoThanksButton.onClick.RemoveAllListeners();

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            NachrichtTxt.text = "OK! Schönen Tag noch und wenn du etwas brauchst, frag mich einfach. Ich habe überall Kontakte!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            NachrichtTxt.text = "OK! Have a nice day and if you need anything just ask me. I have contacts everywhere!";
        }

        AnswersFadeOut();

        TypeIndicator.SetActive(true);
        TapToContinue = true;

    }

    /// <summary>
    /// Appends the quest lines and arms the reward flag; the flag is set after StartDialogue but
    /// before the dialogue can end, because ending needs further taps.
    /// </summary>
    public void IchBraucheDeineHilfe()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();

        OpenShopButton.onClick.RemoveAllListeners();
        NoThanksButton.onClick.RemoveAllListeners();

        AnswersFadeOut();
        StartDialogue("Mit Quest");
        ShowAufweckTrankSprite = true;
    }

    public void OpenShopUI()
    {
        ShopUIAnim.gameObject.SetActive(true);
        // The controller's current index must be inside ShopBtns; a button without a ShopItem
        // yields null, which ShowItemInfoUI shows as placeholders.
        ShowItemInfoUI(ShopBtns[controllerManager.ShopBtnIndex].GetComponent<ShopItem>());
    }

    /// <summary>
    /// Freezing movement keeps Update's interact check from opening a dialogue during the 0.5 s
    /// fade; DeactivateShop then starts the "Nach Einkauf" lines.
    /// </summary>
    public void CloseShop()
    {
        ShopUIAnim.SetTrigger("Out");
        Invoke("DeactivateShop",0.5f);
        p.canMove = false;
    }

    public void DeactivateShop ()
    {
        ShopUIAnim.gameObject.SetActive(false);
        StartDialogue("Nach Einkauf");
    }

    public Button closeShopBtn;

    public ParticleSystem RippleWaves;
    private void Update()
    {
        // Refreshed every frame so purchases show at once.
        coinText.text = p.save.coinsSaved.ToString();

        // Either the interact key or the controller button starts the dialogue, but only when in
        // range, when neither the dialogue nor the shop is open, and when the player can move.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && !DialogueUI.gameObject.activeInHierarchy && !ShopUIAnim.gameObject.activeInHierarchy && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && !DialogueUI.gameObject.activeInHierarchy && !ShopUIAnim.gameObject.activeInHierarchy && p.canMove)
        {
            StartDialogue("Ohne Quest");
        }


        // Escape or ControllerAttack closes the shop only while no dialogue is showing over it.
        if (Input.GetKeyDown(KeyCode.Escape) && ShopUIAnim.gameObject.activeInHierarchy && !DialogueUI.gameObject.activeInHierarchy || Input.GetButtonDown("ControllerAttack") && ShopUIAnim.gameObject.activeInHierarchy && !DialogueUI.gameObject.activeInHierarchy)
        {
            CloseShop();
        }

        // Any of the three inputs advances the dialogue, but only after a plain sentence and with
        // the answer buttons at rest.
        if(TapToContinue && Input.GetKeyDown(KeyCode.Space) && NoQuestion()|| TapToContinue && Input.GetMouseButtonDown(0) && NoQuestion() || TapToContinue && Input.GetButtonDown("ControllerJump") && NoQuestion())
        {
            DisplayNextSentence();
        }
    }


    public void BuyItem (ShopItem item)
    {
        // The strict less-than lets an exact balance buy: with 10 coins and a price of 10 the
        // purchase goes through and leaves 0.
        if (p.save.coinsSaved < item.price)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
            return;
        }

        // The achievement call runs on every successful purchase.
        FindObjectOfType<AchievementManager>().ACH_ShoppingQueen();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
        p.save.coinsSaved -= item.price;
        // Items are stored by the ToString of item.item, the same key
        // CheckHowManyItemsOfSameKindPlayerHas counts.
        p.save.Items.Add(item.item.ToString());
        p.Save();

        itemNoumberAlreadyOwnedText.text = CheckHowManyItemsOfSameKindPlayerHas(item.item.ToString()).ToString();
    }

    public void ShowItemInfoUI (ShopItem item)
    {
        // Both language branches show the same placeholders, and the icon is hidden.
        if (item == null)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                itemNameText.text = "---";
                itemDescriptionText.text = "---";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                itemNameText.text = "---";
                itemDescriptionText.text = "---";
            }
            itemIcon.enabled = false;
            itemNoumberAlreadyOwnedText.text = "---";
        }

        else 
        {
            // Selecting the button keeps controller navigation focus on the item being described.
            item.gameObject.GetComponent<Button>().Select();

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                itemNameText.text = item.ItemName_Englisch;
                itemDescriptionText.text = item.ItemDescription_Englisch;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                itemNameText.text = item.ItemName;
                itemDescriptionText.text = item.ItemDescription;
            }
            itemIcon.enabled = true;
            itemIcon.sprite = item.ItemSprite;
            itemNoumberAlreadyOwnedText.text = CheckHowManyItemsOfSameKindPlayerHas(item.item.ToString()).ToString();
        }
    }

    /// <summary>
    /// Counts exact string matches in the save's list: for example, ["WakeupPotion", "X",
    /// "WakeupPotion"] with "WakeupPotion" returns 2, and an empty list returns 0.
    /// </summary>
    public int CheckHowManyItemsOfSameKindPlayerHas(string item)
    {
        int amount=0;

        foreach(string t in p.save.Items)
        {
            if(t==item)
            {
                amount += 1;
            }
        }
        return amount;
    }
}
