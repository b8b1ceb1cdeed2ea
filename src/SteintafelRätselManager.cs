/*
 * Runs a memory puzzle on a 3x3 grid of tile buttons: the player walks into a trigger, presses
 * interact, sits through a countdown, watches a random sequence of tiles flip white, then must
 * pick the same tiles in the same order. The flow is a chain of coroutines: startMinigame →
 * StartRätsel → startIntro → zeigeMuster, after which picks arrive through AddNewSteinTafel until
 * Gewonnen or Verloren plays and endMinigame resets everything. Update handles the interact key,
 * the quit dialogue, confirming the selected tile and stick navigation, with minigameRunning
 * deciding which inputs count. A win while the save lacks gotDungeon2Map adds the "Karte" item,
 * sets that flag and shows the map upgrade screen, whose OK button hands control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SteintafelRätselManager : MonoBehaviour
{

    /// <summary>
    /// Set by the trigger callbacks and cleared by startMinigame, so one interact press starts a
    /// single round rather than restarting it every frame.
    /// </summary>
    private bool inRange;
    /// <summary>
    /// Found by the "Player" tag in Start; its save supplies the interact key, the item list and
    /// the gotDungeon2Map flag.
    /// </summary>
    private Player p;


    public GameObject RätselUI;
    /// <summary>
    /// Treated as a row-major 3x3 grid (index = row * 3 + column) by the navigation in Update and
    /// the end animations. Child 1 of each tile is the selection highlight, and its child Animator
    /// takes the TurnWhite and TurnGrey triggers.
    /// </summary>
    public Button[] steinTafeln;
    private Button currentSteinTafel;
    /// <summary>
    /// Kept in step with currentSteinTafel by selectNewTafel; Start selects the tile at the default
    /// index 0.
    /// </summary>
    private int steinTafelIndex;

    /// <summary>
    /// Counts the player's picks; the round is judged when it reaches difficulty.
    /// </summary>
    public int aufgedecktePlatten;

    /// <summary>
    /// Both lists are compared position by position, so order matters. zeigeMuster only appends,
    /// which is why endMinigame and MiniGameAbbrechen clear them before the next round.
    /// </summary>
    public List<Button> zuLösendesMuster;
    public List<Button> lösungVomSpieler;

    /// <summary>
    /// Read only by endMinigame; Gewonnen sets it true only if the map has not been earned yet, so
    /// the reward is granted at most once.
    /// </summary>
    private bool hasWon;
    /// <summary>
    /// True only while the player may answer; it gates the interact key, the quit dialogue and
    /// stick navigation in Update.
    /// </summary>
    public bool minigameRunning;
    /// <summary>
    /// Both the pattern length and the number of picks before judging. It must not exceed the
    /// number of tiles, or zufälligerButton can never find an unused tile and loops forever.
    /// </summary>
    public int difficulty = 4;

    public Animator InteractionPrompt;

    public GameObject DialogueUI;
    public TMPro.TextMeshProUGUI dialogueText;
    public TMPro.TextMeshProUGUI dialogueName;
    public UnityEngine.UI.Image dialogueIcon;
    public Sprite FischSprite;
    public Button ÖffnenButton;
    public Button VerlassenButton;

    public GameObject TypeIndicator;

    /// <summary>
    /// Where endMinigame moves the player after a finished round; aborting through the dialogue
    /// leaves the player in place.
    /// </summary>
    public Transform playerPosAfter;

    // Start is called before the first frame update
    void Start()
    {
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
        selectNewTafel(steinTafeln[steinTafelIndex]);
    }

    /// <summary>
    /// Locks every tile and hides every highlight so nothing can be picked while the pattern plays,
    /// then starts zeigeMuster after half a second.
    /// </summary>
    public IEnumerator startIntro()
    {
        hasWon = false;
        foreach (Button b in steinTafeln)
        {
            b.interactable = false;
        }
        foreach (Button b in steinTafeln)
        {
            b.transform.GetChild(1).gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(0.5f);
        // Started from this component, so a StopAllCoroutines in endMinigame or MiniGameAbbrechen
        // also halts the pattern display.
        StartCoroutine(zeigeMuster());
    }

    /// <summary>
    /// Flips difficulty distinct random tiles white, one every 0.5 s, holds for 1 s, turns them all
    /// grey, and only then unlocks the tiles. With difficulty 4 the reveal takes 2 s and answering
    /// opens about 3.5 s after it began.
    /// </summary>
    public IEnumerator zeigeMuster()
    {
        int zähler = 0;
        while (zähler < difficulty)
        {
            Button zufKachel = zufälligerButton();
            zuLösendesMuster.Add(zufKachel);
            FindObjectOfType<SoundManager>().SteinTafelDrehen();
            zufKachel.GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
            zähler++;

            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(1f);

        FindObjectOfType<SoundManager>().SteinTafelDrehen();
        foreach (Button b in zuLösendesMuster)
        {
            b.GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        }
        yield return new WaitForSeconds(0.5f);

        foreach (Button b in steinTafeln)
        {
            b.interactable = true;
        }
        // Restores the highlight on the tile that was selected before the intro hid all
        // highlights; currentSteinTafel was never changed, so the two stay consistent.
        steinTafeln[steinTafelIndex].transform.GetChild(1).gameObject.SetActive(true);

        minigameRunning = true;

    }

    /// <summary>
    /// Rerolls until it draws a tile not already in the pattern, which keeps the pattern free of
    /// repeats.
    /// </summary>
    public Button zufälligerButton()
    {
        Button zufKachel = steinTafeln[Random.Range(0, steinTafeln.Length)];
        while (zuLösendesMuster.Contains(zufKachel))
        {
            zufKachel = steinTafeln[Random.Range(0, steinTafeln.Length)];
        }
        return zufKachel;
    }

    /// <summary>
    /// Edge gate for stick navigation: one tilt moves one tile, and both axes must return exactly
    /// to zero before the next move.
    /// </summary>
    private bool controllerStickBackToMiddle = true;

    // Update is called once per frame
    void Update()
    {

        // Keyboard and controller interact are handled the same way; startMinigame clears inRange,
        // so this fires once per approach.
        if ((inRange && Input.GetKeyDown(p.save.InteractKey) && !minigameRunning) || (inRange && Input.GetButtonDown("ControllerInteract") && !minigameRunning))
        {
            startMinigame();
        }

        // Opening the quit dialogue is blocked while it is already open, and also during the
        // countdown, the pattern display and the end animation, when minigameRunning is false.
        if ((RätselUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape) && minigameRunning && !DialogueUI.activeInHierarchy) || (RätselUI.activeInHierarchy && Input.GetButtonDown("Controller Menu Button") && minigameRunning && !DialogueUI.activeInHierarchy))
        {
            StartCoroutine(StartAbbrechenDialogue());
        }

        // Space or the controller jump button acts as a click on the highlighted tile, but only
        // while the tiles are unlocked.
        if ((RätselUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space)) || (RätselUI.activeInHierarchy && Input.GetButtonDown("ControllerJump")))
        {
            if (currentSteinTafel.interactable)
            {
                currentSteinTafel.onClick.Invoke();
            }
        }

        // Tile 0's interactable flag stands in for all tiles, since they are always locked and
        // unlocked together.
        if (steinTafeln[0].interactable && minigameRunning)
        {
            if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0 && !controllerStickBackToMiddle)
            {
                controllerStickBackToMiddle = true;
            }
            if (Input.GetAxisRaw("Horizontal") > 0.3f && controllerStickBackToMiddle)
            {

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                controllerStickBackToMiddle = false;

                // Right moves one column and wraps inside the row, e.g. 2 → 0, 5 → 3, 4 → 5.
                if (steinTafelIndex == 2)
                {
                    steinTafelIndex = 0;
                }
                else if (steinTafelIndex == 5)
                {
                    steinTafelIndex = 3;
                }
                else if (steinTafelIndex == 8)
                {
                    steinTafelIndex = 6;
                }
                else
                {
                    steinTafelIndex++;
                }

                selectNewTafel(steinTafeln[steinTafelIndex]);
            }
            if (Input.GetAxisRaw("Horizontal") < -0.3f && controllerStickBackToMiddle)
            {

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                controllerStickBackToMiddle = false;
                // Left wraps the other way inside the row, e.g. 0 → 2, 7 → 6.
                if (steinTafelIndex == 0)
                {
                    steinTafelIndex = 2;
                }
                else if (steinTafelIndex == 3)
                {
                    steinTafelIndex = 5;
                }
                else if (steinTafelIndex == 6)
                {
                    steinTafelIndex = 8;
                }
                else
                {
                    steinTafelIndex--;
                }

                selectNewTafel(steinTafeln[steinTafelIndex]);
            }

            if (Input.GetAxisRaw("Vertical") > 0.3f && controllerStickBackToMiddle)
            {

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                controllerStickBackToMiddle = false;
                // Up moves one row back (index − 3) and wraps from the top row to the bottom, e.g.
                // 1 → 7, 7 → 4.
                if (steinTafelIndex == 0)
                {
                    steinTafelIndex = 6;
                }
                else if (steinTafelIndex == 1)
                {
                    steinTafelIndex = 7;
                }
                else if (steinTafelIndex == 2)
                {
                    steinTafelIndex = 8;
                }
                else
                {
                    steinTafelIndex = steinTafelIndex - 3;
                }

                selectNewTafel(steinTafeln[steinTafelIndex]);
            }
            if (Input.GetAxisRaw("Vertical") < -0.3f && controllerStickBackToMiddle)
            {

                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
                controllerStickBackToMiddle = false;
                // Down moves one row forward (index + 3) and wraps from the bottom row to the top,
                // e.g. 8 → 2, 3 → 6.
                if (steinTafelIndex == 6)
                {
                    steinTafelIndex = 0;
                }
                else if (steinTafelIndex == 7)
                {
                    steinTafelIndex = 1;
                }
                else if (steinTafelIndex == 8)
                {
                    steinTafelIndex = 2;
                }
                else
                {
                    steinTafelIndex = steinTafelIndex + 3;
                }

                selectNewTafel(steinTafeln[steinTafelIndex]);
            }
        }
    }

    /// <summary>
    /// Records one pick; once the count reaches difficulty, the picks are compared in order against
    /// the pattern. For the pattern [3, 7, 1, 5] and the picks [3, 7, 5, 1], the check fails at
    /// position 2 and Verloren runs.
    /// </summary>
    public void AddNewSteinTafel(Button neuHinzufügen)
    {
        lösungVomSpieler.Add(neuHinzufügen);
        aufgedecktePlatten++;

        if (aufgedecktePlatten == difficulty)
        {
            // The round is over: the quit dialogue and stick navigation stay off through the end
            // animation.
            minigameRunning = false;

            for (int i = 0; i < difficulty; i++)
            {
                if (lösungVomSpieler[i] != zuLösendesMuster[i])
                {
                    StartCoroutine(Verloren());
                    return;
                }
            }
            StartCoroutine(Gewonnen());
            return;
        }
    }

    /// <summary>
    /// Takes back a pick. List.Remove drops the first matching entry, and the count goes down with
    /// it so the round is not judged early.
    /// </summary>
    public void RemoveSteinTafel(Button removen)
    {
        lösungVomSpieler.Remove(removen);
        aufgedecktePlatten--;
    }

    /// <summary>
    /// Locks the tiles, turns them all grey, then shows every tile except the centre (index 4) in
    /// green for 2 s as a ring, resets the colours and finishes the round.
    /// </summary>
    public IEnumerator Gewonnen()
    {

        foreach (Button b in steinTafeln)
        {
            b.interactable = false;
        }
        foreach (Button b in steinTafeln)
        {
            b.transform.GetChild(1).gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1f);

        FindObjectOfType<SoundManager>().SteinTafelDrehen();

        foreach (Button b in steinTafeln)
        {
            b.GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        }
        yield return new WaitForSeconds(0.5f);

        steinTafeln[0].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[1].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[2].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[3].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[5].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[6].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[7].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[8].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");

        steinTafeln[0].GetComponentInChildren<Image>().color = Color.green;
        steinTafeln[1].GetComponentInChildren<Image>().color = Color.green;
        steinTafeln[2].GetComponentInChildren<Image>().color = Color.green;
        steinTafeln[3].GetComponentInChildren<Image>().color = Color.green;
        steinTafeln[5].GetComponentInChildren<Image>().color = Color.green;
        steinTafeln[6].GetComponentInChildren<Image>().color = Color.green;
        steinTafeln[7].GetComponentInChildren<Image>().color = Color.green;
        steinTafeln[8].GetComponentInChildren<Image>().color = Color.green;

        yield return new WaitForSeconds(2f);

        steinTafeln[0].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[1].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[2].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[3].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[5].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[6].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[7].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[8].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");

        steinTafeln[0].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[1].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[2].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[3].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[5].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[6].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[7].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[8].GetComponentInChildren<Image>().color = Color.white;

        yield return new WaitForSeconds(1f);

        // A win after the map is already owned is handled like a loss in endMinigame, so the
        // reward and the map screen are not repeated.
        if (!p.save.gotDungeon2Map)
        {
            hasWon = true;
        }
        else
        {
            hasWon = false;
        }
        endMinigame();
    }

    /// <summary>
    /// Same lock-and-grey start as Gewonnen, then flashes the two diagonals (0, 4, 8 and 2, 6) red
    /// for 2 s as an X before resetting and ending the round as lost.
    /// </summary>
    public IEnumerator Verloren()
    {

        foreach (Button b in steinTafeln)
        {
            b.interactable = false;
        }
        foreach (Button b in steinTafeln)
        {
            b.transform.GetChild(1).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(1f);

        FindObjectOfType<SoundManager>().SteinTafelDrehen();

        foreach (Button b in steinTafeln)
        {
            b.GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        }
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<SoundManager>().SteinTafelDrehen();

        steinTafeln[0].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[4].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[8].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[2].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        steinTafeln[6].GetComponentInChildren<Animator>().SetTrigger("TurnWhite");

        steinTafeln[0].GetComponentInChildren<Image>().color = Color.red;
        steinTafeln[4].GetComponentInChildren<Image>().color = Color.red;
        steinTafeln[8].GetComponentInChildren<Image>().color = Color.red;
        steinTafeln[2].GetComponentInChildren<Image>().color = Color.red;
        steinTafeln[6].GetComponentInChildren<Image>().color = Color.red;

        yield return new WaitForSeconds(2f);
        FindObjectOfType<SoundManager>().SteinTafelDrehen();

        steinTafeln[0].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[4].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[8].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[2].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        steinTafeln[6].GetComponentInChildren<Animator>().SetTrigger("TurnGrey");

        steinTafeln[0].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[4].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[8].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[2].GetComponentInChildren<Image>().color = Color.white;
        steinTafeln[6].GetComponentInChildren<Image>().color = Color.white;

        yield return new WaitForSeconds(1f);
        hasWon = false;
        endMinigame();
    }



    /// <summary>
    /// Moves the highlight (child 1) from the previous tile to the new one. The index is looked up
    /// with Array.IndexOf so that stick navigation continues from whichever tile was selected last.
    /// </summary>
    public void selectNewTafel(Button newTafel)
    {
        if (currentSteinTafel != null)
        {
            currentSteinTafel.transform.GetChild(1).gameObject.SetActive(false);
        }

        currentSteinTafel = newTafel;
        steinTafelIndex = System.Array.IndexOf(steinTafeln, newTafel);

        newTafel.transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Freezes the player, zeroing the Rigidbody2D velocity so no motion carries over, and drops
    /// the interact material before opening the puzzle UI.
    /// </summary>
    public void startMinigame()
    {
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);

        hasWon = false;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        inRange = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        RätselUI.SetActive(true);
        StartCoroutine(StartRätsel());

    }

    /// <summary>
    /// Locks the tiles and keeps minigameRunning false for the whole countdown, so neither
    /// answering nor the quit dialogue is possible before the pattern is shown.
    /// </summary>
    public IEnumerator StartRätsel()
    {
        FindObjectOfType<InventoryManager>().OpenMinigame();
        minigameRunning = false;
        foreach (Button b in steinTafeln)
        {
            b.interactable = false;
        }
        foreach (Button b in steinTafeln)
        {
            b.transform.GetChild(1).gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1f);

        // GameObject.Find only returns active objects, so CountDownText must stay active; only its
        // text component is switched on and off.
        GameObject.Find("CountDownText").GetComponent<TMPro.TextMeshProUGUI>().enabled = true;
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TMPro.TextMeshProUGUI>().text = "3";

        yield return new WaitForSeconds(1f);

        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TMPro.TextMeshProUGUI>().text = "2";

        yield return new WaitForSeconds(1f);

        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TMPro.TextMeshProUGUI>().text = "1";

        yield return new WaitForSeconds(1f);

        FindObjectOfType<SoundManager>().CountDownGoo();
        // "Sprache" 0 shows English and 1 shows German; the dialogue below uses the same mapping.
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {

            GameObject.Find("CountDownText").GetComponent<TMPro.TextMeshProUGUI>().text = "GO!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {

            GameObject.Find("CountDownText").GetComponent<TMPro.TextMeshProUGUI>().text = "LOS!";
        }

        yield return new WaitForSeconds(1f);

        GameObject.Find("CountDownText").GetComponent<TMPro.TextMeshProUGUI>().enabled = false;

        StartCoroutine(startIntro());
    }

    /// <summary>
    /// Restores the time scale before scheduling the deactivation, because Invoke runs on scaled
    /// time; the 0.5 s delay lets the "Out" animation play.
    /// </summary>
    public void closeMapUpgradeUI()
    {
        Time.timeScale = 1;
        Cursor.visible = false;
        FindObjectOfType<UIManager>().MapUpgradeUI.SetTrigger("Out");
        Invoke("deactivateMapUpgradeUI", 0.5f);
    }

    /// <summary>
    /// Gives the player back movement after a won round. It also marks the player as in range again
    /// and shows the interact material.
    /// </summary>
    public void deactivateMapUpgradeUI()
    {
        FindObjectOfType<UIManager>().MapUpgradeUI.gameObject.SetActive(false);
        p.canMove = true;
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    /// <summary>
    /// Only offers interaction while the map is not yet earned. Cancelling the pending closePrompt
    /// stops an earlier exit from hiding the prompt that was just reopened, and toggling the prompt
    /// off and on restarts its Animator.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !p.save.gotDungeon2Map)
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    /// <summary>
    /// The prompt plays its close animation and is deactivated 0.1 s later by closePrompt.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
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
    /// Sets minigameRunning false first, so Update cannot open a second dialogue and stick
    /// navigation pauses while the question is shown. The answer buttons appear after 0.5 s.
    /// </summary>
    public IEnumerator StartAbbrechenDialogue()
    {
        minigameRunning = false;
        DialogueUI.SetActive(true);
        dialogueName.text = "Flora";
        dialogueIcon.sprite = FischSprite;
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {

            dialogueText.text = "Gibst du etwa schon auf?! Das Rätsel ist doch so einfach...";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {

            dialogueText.text = "Are you giving up already?! This riddle is so simple...";
        }


        yield return new WaitForSeconds(0.5f);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

        Cursor.visible = true;

        // The buttons are shared with other dialogues, so listeners added earlier at runtime are
        // removed before this dialogue's handlers are attached; RemoveAllListeners does not touch
        // listeners set in the Inspector.
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        // ÖffnenButton answers yes and aborts the puzzle; VerlassenButton answers no and carries
        // on.
        ÖffnenButton.onClick.AddListener(MiniGameAbbrechen);
        VerlassenButton.onClick.AddListener(weiterFliegen);
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {

            ÖffnenButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = "Ja, bitte!";
            VerlassenButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = "Nein!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {

            ÖffnenButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = "Yes, please!";
            VerlassenButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = "Nope!";
        }
    }

    /// <summary>
    /// Closes the dialogue and resumes the round. minigameRunning is restored 0.1 s later through
    /// PlayerHasControlBack, so until then Escape cannot reopen the dialogue.
    /// </summary>
    public void weiterFliegen()
    {

        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueUI.SetActive(false);
        Invoke("PlayerHasControlBack", 0.1f);
    }

    public void PlayerHasControlBack()
    {
        minigameRunning = true;
    }

    /// <summary>
    /// Ends the round without judging it: StopAllCoroutines halts any countdown or pattern
    /// coroutine, and the lists and counter are reset so the next zeigeMuster starts from an empty
    /// pattern. Unlike endMinigame, the player is not moved.
    /// </summary>
    public void MiniGameAbbrechen()
    {

        minigameRunning = false;
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueUI.SetActive(false);
        StopAllCoroutines();
        zuLösendesMuster.Clear();
        lösungVomSpieler.Clear();
        aufgedecktePlatten = 0;

        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        FindObjectOfType<InventoryManager>().EndMinigame();
        RätselUI.SetActive(false);
    }

    /// <summary>
    /// Shared ending for won and lost rounds. It is called from inside Gewonnen or Verloren, and
    /// StopAllCoroutines also ends that calling coroutine.
    /// </summary>
    public void endMinigame()
    {
        p.transform.position = playerPosAfter.position;

        minigameRunning = false;
        StopAllCoroutines();
        zuLösendesMuster.Clear();
        lösungVomSpieler.Clear();
        aufgedecktePlatten = 0;

        RätselUI.SetActive(false);
        FindObjectOfType<InventoryManager>().EndMinigame();
        // On the first win, the item is added only if it is not already there, the flag is set,
        // and movement stays off until the map screen's OK button runs closeMapUpgradeUI.
        if (hasWon && !p.save.gotDungeon2Map)
        {
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            if (!p.save.Items.Contains("Karte"))
            {
                p.save.Items.Add("Karte");
            }
            p.save.gotDungeon2Map = true;

            FindObjectOfType<UIManager>().ShowPlantaniaMpaUpgrade();
            FindObjectOfType<UIManager>().OkMapUpgradedBtn.onClick.RemoveAllListeners();
            FindObjectOfType<UIManager>().OkMapUpgradedBtn.onClick.AddListener(closeMapUpgradeUI);
        }
        else
        {
            p.canMove = true;
            InteractionPrompt.gameObject.SetActive(false);
            inRange = false;

            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }

    }

}
