/*
 * A diary pickup. Trigger enter and exit toggle playerInRange, the prompt and the interact
 * material, and the interact input in Update calls openBook. When the quest value is 1, openBook
 * grants the "Tagebuch" item and points the shared OK button at closeFoundItemUI, which leads to
 * closeUI setting bookTaken. Otherwise it opens the page UI in the language from the "Sprache"
 * preference, and paging continues through the buttons or the controller.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class TagebuchData
{
    public bool bookTaken;
}

public class Buch : SaveableMonoBehaviour<TagebuchData>
{
    public GameObject DiaryUI;
    public TextMeshProUGUI TextSeite;
    public TextMeshProUGUI Überschrift;
    /// <summary>
    /// Both arrays are read with the same TextIndex, which is bounded only by Texts.Length, so they
    /// need the same number of pages.
    /// </summary>
    [TextArea(3, 10)]
    public string[] Texts;
    [TextArea(3, 10)]
    public string[] Texts_Englisch;
    public int TextIndex;
    public Button NextPageBtn;
    public Button PrevPageBtn;
    public bool playerInRange;
    public Player Player;
    public UIManager ui;
    public Animator InteractionPrompt;

    /// <summary>
    /// Runs after the save loads. A book already taken is hidden, and the page buttons are wired to
    /// NextText and PrevText.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        if (save.bookTaken)
        {
            transform.gameObject.SetActive(false);
        }

        TextIndex = 0;
        NextPageBtn.onClick.AddListener(NextText);
        PrevPageBtn.onClick.AddListener(PrevText);
    }


    public void openBook()
    {
        InteractionPrompt.SetTrigger("Close");
        // The 0.1 s delay lets the prompt's Close animation start before closePrompt deactivates
        // it.
        Invoke("closePrompt", 0.1f);
        if (Player.GetComponent<Player>().save.RotschalbanditTagebuchQuest == 1)
        {
            Player.GetComponent<Player>().save.Items.Add("Tagebuch");
            ui.ShowTagebuchItemPopUp();
            // Clearing the listeners first makes the shared OK button run only closeFoundItemUI
            // and no handler added earlier.
            GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
            GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.AddListener(closeFoundItemUI);
            // Setting the quest to 2 makes the next interaction open the pages instead of granting
            // the item again.
            Player.GetComponent<Player>().save.RotschalbanditTagebuchQuest = 2;
        }
        else
        {
            // Only the values 1 (German text) and 0 (English text) are handled. Any other value
            // leaves the heading and the page unchanged.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                Überschrift.text = "Liebes Tagebuch,";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                Überschrift.text = "Dear Diary,";
            }
            TextIndex = 0;
            DiaryUI.SetActive(true);
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                TextSeite.text = Texts[TextIndex];
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                TextSeite.text = Texts_Englisch[TextIndex];
            }
            Cursor.visible = true;
            // Movement is frozen and the velocity zeroed while reading. DeactivateBook gives
            // movement back.
            Player.canMove = false;
            Player.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    /// <summary>
    /// Clearing playerInRange stops the book from reopening during the 0.5 s before closeUI hides
    /// it and records bookTaken.
    /// </summary>
    public void closeFoundItemUI()
    {
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        Time.timeScale = 1f;
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
        playerInRange = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    public void closeUI()
    {
        GameObject.Find("UI Manager").GetComponent<UIManager>().amountText.gameObject.SetActive(false);
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanel.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        Cursor.visible = false;
        save.bookTaken = true;
        transform.gameObject.SetActive(false);
    }

    public void closeBook()
    {
        TextIndex = 0;
        Cursor.visible = false;
        DiaryUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactivateBook", 0.5f);
    }

    /// <summary>
    /// Turning the prompt off and on again restarts it. CancelInvoke stops a pending closePrompt
    /// from hiding it again. playerInRange is set true here whatever the trigger state is.
    /// </summary>
    public void DeactivateBook()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        Player.canMove = true;
        DiaryUI.SetActive(false);
        playerInRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    public void NextText()
    {
        // The last page is found by comparing the shown text with the last entry of either array,
        // not by TextIndex. For example, with 3 pages the index goes 0 to 1 to 2, and the next
        // press on page 2 closes the book.
        if (TextSeite.text == Texts[Texts.Length - 1] || TextSeite.text == Texts_Englisch[Texts_Englisch.Length - 1])
        {
            closeBook();
        }
        else
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Tagebuch_Blättern();
            if (TextIndex < Texts.Length - 1)
            {
                TextIndex += 1;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                TextSeite.text = Texts[TextIndex];
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                TextSeite.text = Texts_Englisch[TextIndex];
            }
        }
    }

    public void PrevText()
    {
        // There is no lower bound here. Update calls this only when TextIndex > 0, and the button
        // is hidden at 0.
        TextIndex -= 1;
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            TextSeite.text = Texts[TextIndex];
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            TextSeite.text = Texts_Englisch[TextIndex];
        }
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Tagebuch_Blättern();
    }

    private void Update()
    {
        if (TextIndex > 0 && Input.GetButtonDown("ControllerAttack") && DiaryUI.activeInHierarchy)
        {
            PrevText();
        }
        if (TextIndex < Texts.Length && Input.GetButtonDown("ControllerJump") && DiaryUI.activeInHierarchy)
        {
            NextText();
        }
        // && binds tighter than ||, so either the keyboard key or the controller button opens the
        // book. Each also needs the player in range, the diary closed and canMove true.
        if (playerInRange && Input.GetKeyDown(Player.save.InteractKey) && !DiaryUI.activeInHierarchy && Player.canMove || playerInRange && Input.GetButtonDown("ControllerInteract") && !DiaryUI.activeInHierarchy && Player.canMove)
        {
            openBook();
        }

        if (TextIndex > 0)
        {
            PrevPageBtn.gameObject.SetActive(true);
        }
        else
        {
            PrevPageBtn.gameObject.SetActive(false);
        }

        // By precedence, Escape closes the book on any page, but the controller menu button closes
        // it only on the first page.
        if (DiaryUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Controller Menu Button") && DiaryUI.activeInHierarchy && TextIndex == 0)
        {
            closeBook();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            playerInRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            playerInRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
