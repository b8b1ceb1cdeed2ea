/*
 * Runs a shopkeeper NPC. When the player is in its trigger and presses interact, it queues one of
 * three dialogue strands in the language set by the "Sprache" PlayerPrefs value (1 for the German
 * arrays, 0 for the English arrays) and shows them one line per tap. At the greeting line it
 * offers two answer buttons. Picking the shop opens a panel where BuyItem spends saved coins, and
 * closing that panel restarts dialogue with the after-purchase strand. While WakeUpBenediktQuest
 * is 1, the second answer plays the quest strand, and when that dialogue ends the quest moves to 2
 * and a "WakeupPotion" is granted. Many hand-offs use Invoke delays timed to animator triggers, so
 * method-name strings and delays must stay in step with the animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class ShopLogic : MonoBehaviour
{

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

	public TextMeshProUGUI Name;

	public TextMeshProUGUI NachrichtTxt;

	public Button OpenShopButton;

	public Button NoThanksButton;

	public Animator ShopUIAnim;

	/// <summary>
	/// Set only while the player is inside the trigger and no dialogue is open. Update reads it to
	/// allow starting a conversation.
	/// </summary>
	private bool inRange;
	/// <summary>
	/// True only while a plain line is waiting for a tap. Update advances the dialogue only when
	/// this is set.
	/// </summary>
	public bool TapToContinue;

	public Player p;

	public Image DialogueIcon;
	public Sprite Icon;

	[Header("Shop UI")]

	public TextMeshProUGUI coinText;
	public Image itemIcon;
	public TextMeshProUGUI itemNameText;
	public TextMeshProUGUI itemDescriptionText;
	public TextMeshProUGUI itemNoumberAlreadyOwnedText;

	/// <summary>
	/// FIFO of lines for the current conversation. StartDialogue appends to it and
	/// DisplayNextSentence drains it one line at a time.
	/// </summary>
	public Queue<string> sentences;

	public UIManager ui;

	/// <summary>
	/// The button for each entry is taken from its first child.
	/// </summary>
	public GameObject[] shopButtonParents;
	/// <summary>
	/// Filled in Start by appending, so its indexes match shopButtonParents only if the serialized
	/// list starts empty. OpenShopUI indexes it with the controller manager's ShopBtnIndex.
	/// </summary>
	public List<Button> ShopBtns;

	/// <summary>
	/// Set by IchBraucheDeineHilfe and cleared on trigger entry and after each
	/// DeactivateDialogueUI. The potion reward only fires when this is true and the quest value is
	/// 1.
	/// </summary>
	public bool ShowAufweckTrankSprite;

	private float pitchVoice = 1f;
	private ControllerAntwortManager controllerManager;
    public GameObject TypeIndicator;
    public Button closeShopBtn;
    public Animator InteractionPrompt;

    private void Start()
    {
        controllerManager = FindObjectOfType<ControllerAntwortManager>();


        sentences = new Queue<string>();

        // Registered once here because Start runs once per object.
        closeShopBtn.onClick.AddListener(CloseShop);

        foreach (GameObject c in shopButtonParents)
		{
			ShopBtns.Add(c.transform.GetChild(0).GetComponent<Button>());
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Ignored while dialogue is open, so entering the trigger during a conversation leaves its
		// state alone.
		if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
		{
            // Cancels a pending hide from a recent exit. Disabling and re-enabling the prompt then
            // makes it show again from its starting state.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            ShowAufweckTrankSprite = false;
			inRange = true;
			GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
		{
            InteractionPrompt.SetTrigger("Close");
            // The 0.1 s delay lets the Close trigger start before the prompt object is hidden.
            Invoke("closePrompt", 0.1f);
            inRange = false;
			GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
		}
	}

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }


    /// <summary>
    /// Phase must be exactly one of the three strings below. Any other phase, or a Sprache value
    /// other than 0 or 1, enqueues nothing, and the call then goes straight to DisplayNextSentence.
    /// </summary>
    public void StartDialogue(string Phase)
	{InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        // The camera's NPC reference is cleared again in EndDialogue and closeDialogue.
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;
        inRange = false;
		Name.text = "Cornelius";
		DialogueIcon.sprite = Icon;

		GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

		Cursor.visible = true;

		TapToContinue = false;
		// Movement stays locked until DeactivateDialogueUI's else branch, closeUI or closeDialogue
		// sets canMove back.
		p.canMove = false;
		DialogueUI.gameObject.SetActive(true);

		if (Phase == "Ohne Quest")
		{
			if (PlayerPrefs.GetInt("Sprache") == 1)
			{
				foreach (string a in Strang_OhneQuest)
				{
					sentences.Enqueue(a);
				}
			}
			if (PlayerPrefs.GetInt("Sprache") == 0)
			{
				foreach (string b in Strang_OhneQuest_Englisch)
				{
					sentences.Enqueue(b);
				}
			}
		}
		else if (Phase == "Mit Quest")
		{
			if (PlayerPrefs.GetInt("Sprache") == 1)
			{
				foreach (string c in Strang_MitQuest)
				{
					sentences.Enqueue(c);
				}
			}
			if (PlayerPrefs.GetInt("Sprache") == 0)
			{
				foreach (string d in Strang_MitQuest_Englisch)
				{
					sentences.Enqueue(d);
				}
			}
		}
		else if (Phase == "Nach Einkauf")
		{
			if (PlayerPrefs.GetInt("Sprache") == 1)
			{
				foreach (string e in Strang_NachEinkauf)
				{
					sentences.Enqueue(e);
				}
			}
			if (PlayerPrefs.GetInt("Sprache") == 0)
			{
				foreach (string f in Strang_NachEinkauf_Englisch)
				{
					sentences.Enqueue(f);
				}
			}
		}
		DisplayNextSentence();
	}

	public void DisplayNextSentence()
	{
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);

        TypeIndicator.SetActive(false);
		NachrichtTxt.text = "";
		TapToContinue = false;
		// Stops any leftover player velocity so the player does not slide during dialogue.
		p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		TapToContinue = false;
		if (sentences.Count == 0 || sentences == null)
		{
			EndDialogue();
			return;
		}
		string text = sentences.Dequeue();
		NachrichtTxt.text = text;



		// The greeting is recognised by exact text. A strand entry must match one of these strings
		// character for character for the answers to appear. TapToContinue stays false here, so a
		// tap cannot skip past the choice.
		if (text == "Wie kann ich dir weiterhelfen?" || text == "How can I help you?")
		{
			// Any quest value other than 1 gets the goodbye option.
			if (p.save.WakeUpBenediktQuest != 1)
			{
				if (PlayerPrefs.GetInt("Sprache") == 1)
				{
					StartCoroutine(AnswersFadeIn("Ich möchte einkaufen!", "Auf Wiedersehen!", 0.5f));
				}
				if (PlayerPrefs.GetInt("Sprache") == 0)
				{
					StartCoroutine(AnswersFadeIn("I want to buy something!", "Have a great day!", 0.5f));
				}
			}
			else if (p.save.WakeUpBenediktQuest == 1)
			{
				if (PlayerPrefs.GetInt("Sprache") == 1)
				{
					StartCoroutine(AnswersFadeIn("Ich möchte einkaufen!", "Ich brauche deine Hilfe!", 0.5f));
				}
				if (PlayerPrefs.GetInt("Sprache") == 0)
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

	/// <summary>
	/// After the 0.3 s out animation, DeactivateDialogueUI decides between granting the potion and
	/// simply freeing the player.
	/// </summary>
	public void EndDialogue()
	{
		Camera.main.GetComponent<CamerFollow>().NPC = null;
		DialogueUI.SetTrigger("Out");
		Invoke("DeactivateDialogueUI", 0.3f);
	}

	/// <summary>
	/// The reward branch leaves the player locked until closeFoundItemUI and closeUI run. Both
	/// branches save afterwards.
	/// </summary>
	public void DeactivateDialogueUI()
	{
		DialogueUI.gameObject.SetActive(false);

		if (p.save.WakeUpBenediktQuest == 1 && ShowAufweckTrankSprite)
		{
			ShowAufweckTrankSprite = false;
			p.save.WakeUpBenediktQuest = 2;
			//here go some codes for showing the 'found item' ui

			ui.ShowAufweckTrankItemPopUp();
			ui.OKButton.onClick.RemoveAllListeners();
			ui.OKButton.onClick.AddListener(closeFoundItemUI);
			// Added after the quest moves to 2, so the p.Save below persists both changes
			// together.
			p.save.Items.Add("WakeupPotion");

		}
		else
		{
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            p.canMove = true;
			inRange = true;
			GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
		}
		p.Save();
		ShowAufweckTrankSprite = false;
	}

	/// <summary>
	/// Resets the time scale to 1 and hides the found-item panel after its 0.5 s close animation.
	/// </summary>
	public void closeFoundItemUI()
	{
		Time.timeScale = 1;
		ui.FoundItemPanelAnim.SetTrigger("Close");
		Invoke("closeUI", 0.5f);



	}
	public void closeUI()
	{
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        ui.amountText.gameObject.SetActive(false);
		ui.FoundItemPanel.SetActive(false);


		p.gameObject.GetComponent<Player>().canMove = true;

		Cursor.visible = false;
	}

	/// <summary>
	/// Unlike EndDialogue, this frees the player at once. Its delayed step only hides the UI, with
	/// no reward check or save.
	/// </summary>
	public void closeDialogue()
	{
		Camera.main.GetComponent<CamerFollow>().NPC = null;
		DialogueUI.SetTrigger("Out");
		Invoke("DeactivateDialogueUI2", 0.4f);
		p.canMove = true;
	}

	public void DeactivateDialogueUI2()
	{
		DialogueUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// Waits delay seconds, then relabels and rewires both answer buttons. Old listeners are
	/// removed first so repeated greetings do not stack handlers.
	/// </summary>
	public IEnumerator AnswersFadeIn(string Answer1, string Answer2, float delay)
	{
		yield return new WaitForSeconds(delay);

		TypeIndicator.SetActive(false);
		DialogueUI.SetTrigger("AnswersIn");

		OpenShopButton.onClick.RemoveAllListeners();
		NoThanksButton.onClick.RemoveAllListeners();

		// Each button's label is its second child.
		OpenShopButton.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = Answer1;
		NoThanksButton.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = Answer2;

		// The second button's handler is chosen by its label. The strings passed from
		// DisplayNextSentence must match these literals exactly.
		if (Answer2 == "Auf Wiedersehen!" || Answer2 == "Have a great day!")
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
	/// The dialogue UI is hidden at 0.4 s and the shop opens at 0.7 s, after the out animation.
	/// </summary>
	public void OpenShop()
	{
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
		OpenShopButton.onClick.RemoveAllListeners();
		NoThanksButton.onClick.RemoveAllListeners();
		DialogueUI.SetTrigger("Out");
		Invoke("deactivateDialogueWhenShopUIActivates", 0.4f);
		Invoke("OpenShopUI", 0.7f);
	}

	public void deactivateDialogueWhenShopUIActivates()
	{
		DialogueUI.gameObject.SetActive(false);
	}



	/// <summary>
	/// Shows the farewell text directly instead of from the queue. The next tap calls
	/// DisplayNextSentence, which ends the dialogue if the queue is empty.
	/// </summary>
	public void NoThanks()
	{
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
		OpenShopButton.onClick.RemoveAllListeners();
		NoThanksButton.onClick.RemoveAllListeners();

		TypeIndicator.SetActive(true);

		TapToContinue = false;
		if (PlayerPrefs.GetInt("Sprache") == 1)
		{
			NachrichtTxt.text = "OK! Schönen Tag noch und wenn du etwas brauchst, frag mich einfach. Ich habe überall Kontakte!";
		}
		if (PlayerPrefs.GetInt("Sprache") == 0)
		{
			NachrichtTxt.text = "OK! Have a nice day and if you need anything just ask me. I have contacts everywhere!";
		}
		AnswersFadeOut();
		TapToContinue = true;
	}

	public void IchBraucheDeineHilfe()
	{
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
		OpenShopButton.onClick.RemoveAllListeners();
		NoThanksButton.onClick.RemoveAllListeners();
		AnswersFadeOut();
		// The flag is set after StartDialogue returns. This works because it is only read when
		// that dialogue later ends.
		StartDialogue("Mit Quest");
		ShowAufweckTrankSprite = true;
	}

	public void OpenShopUI()
	{
		ShopUIAnim.gameObject.SetActive(true);

		// If the selected button has no ShopItem, ShowItemInfoUI shows placeholders instead.
		ShowItemInfoUI(ShopBtns[controllerManager.ShopBtnIndex].GetComponent<ShopItem>());


	}

	/// <summary>
	/// Movement stays locked because DeactivateShop reopens dialogue 0.5 s later.
	/// </summary>
	public void CloseShop()
	{
		ShopUIAnim.SetTrigger("Out");
		Invoke("DeactivateShop", 0.5f);
		p.canMove = false;
	}

	public void DeactivateShop()
	{
		ShopUIAnim.gameObject.SetActive(false);
		StartDialogue("Nach Einkauf");
	}

	/// <summary>
	/// With x held equal, the distance is just |y + 806|. For example, y = -805 gives 1, which
	/// returns true, while y = -700 returns false. Taps only advance the dialogue when the answer
	/// button rests at y = -806 (within 2 units).
	/// </summary>
	public bool NoQuestion()
	{
		if (Vector2.Distance(OpenShopButton.transform.localPosition, new Vector2(OpenShopButton.transform.localPosition.x, -806)) <= 2)
		{
			return true;
		}

		return false;
	}

    private void Update()
    {
		// Refreshed every frame, so purchases show up immediately.
		coinText.text = p.save.coinsSaved.ToString();

		// Keyboard or controller interact both require range, no open dialogue or shop, and a free
		// player.
		if ((inRange && Input.GetKeyDown(p.save.InteractKey) && !DialogueUI.gameObject.activeInHierarchy && !ShopUIAnim.gameObject.activeInHierarchy && p.canMove) 
			|| (inRange && Input.GetButtonDown("ControllerInteract") && !DialogueUI.gameObject.activeInHierarchy && !ShopUIAnim.gameObject.activeInHierarchy && p.canMove))
        {
			StartDialogue("Ohne Quest");
		}

		// Escape or the controller attack button close the shop, but only when dialogue is not
		// also showing.
		if ((Input.GetKeyDown(KeyCode.Escape) && ShopUIAnim.gameObject.activeInHierarchy && !DialogueUI.gameObject.activeInHierarchy)
			|| (Input.GetButtonDown("ControllerAttack") && ShopUIAnim.gameObject.activeInHierarchy && !DialogueUI.gameObject.activeInHierarchy ))
        {
			CloseShop();
        }


		if ((TapToContinue && Input.GetKeyDown(KeyCode.Space) && NoQuestion())
			|| (TapToContinue && Input.GetMouseButtonDown(0) && NoQuestion())
			|| (TapToContinue && Input.GetButtonDown("ControllerJump") && NoQuestion()))
        {
			DisplayNextSentence();
		}



    }

    public void BuyItem(ShopItem item)
    {
		// Equal coins are enough to buy. With 10 coins and a price of 10, the purchase goes
		// through and leaves 0.
		if(p.save.coinsSaved < item.price)
        {
			GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Error();
			return;
        }

		FindObjectOfType<AchievementManager>().ACH_ShoppingQueen();
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Shop_Buy();
		p.save.coinsSaved -= item.price;
		// Stored under the enum name, the same string CheckHowManyItemsOfSameKindPlayerHas counts.
		p.save.Items.Add(item.item.ToString());
		p.Save();

		itemNoumberAlreadyOwnedText.text = CheckHowManyItemsOfSameKindPlayerHas(item.item.ToString()).ToString();

	}

    /// <summary>
    /// A null item shows placeholders and hides the icon.
    /// </summary>
    public void ShowItemInfoUI(ShopItem item)
    {
		if(item == null)
        {
            if (PlayerPrefs.GetInt("Sprache") == 0)
            {
                itemNameText.text = "---";
                itemDescriptionText.text = "---";
            }
            if (PlayerPrefs.GetInt("Sprache") == 1)
            {
                itemNameText.text = "---";
                itemDescriptionText.text = "---";
            }
            itemIcon.enabled = false;
            itemNoumberAlreadyOwnedText.text = "---"; 
            return; 
        }

        // Selecting the button gives it UI focus for keyboard and controller navigation.
        item.gameObject.GetComponent<Button>().Select();

        if (PlayerPrefs.GetInt("Sprache") == 0)
		{
			itemNameText.text = item.ItemName_Englisch;
			itemDescriptionText.text = item.ItemDescription_Englisch;
		}
		if (PlayerPrefs.GetInt("Sprache") == 1)
		{
			itemNameText.text = item.ItemName;
			itemDescriptionText.text = item.ItemDescription;
		}
		itemIcon.enabled = true;
        itemIcon.sprite = item.ItemSprite;
		itemNoumberAlreadyOwnedText.text = CheckHowManyItemsOfSameKindPlayerHas(item.item.ToString()).ToString();

	}

	/// <summary>
	/// Linear scan counting exact string matches in the saved items. Returns 0 when there are none.
	/// </summary>
	public int CheckHowManyItemsOfSameKindPlayerHas(string item)
	{
		int counter = 0;
        foreach (string c in p.save.Items)
        {
            if (c == item)
            {
				counter = counter + 1;
			}
        }
		return counter;
	}


}
