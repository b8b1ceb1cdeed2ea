/*
 * Runs a quest NPC whose reaction depends on the saved stage PiratenFluchQuest (0, 1 or 2) and on
 * how many "Perlenkette" entries the player's item list holds. The trigger callbacks set inRange
 * and swap the highlight material. Update then calls Ansprechen on the interact input and advances
 * one line per Space, mouse or controller-jump press. Ansprechen or FluchHeilAnimation fills the
 * shared sentences queue, and DisplayNextSentence dequeues lines until the queue is empty and
 * EndDialogue runs. With enough chains, a timed cinematic plays, the chains are removed and stage
 * 2 is stored; after the last cure line, GetShip saves the ship state and loads scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NPC_Pirat : MonoBehaviour
{
    /// <summary>
    /// Number of "Perlenkette" items needed to start the cure; removeCristalsFromPlayer removes
    /// exactly this many.
    /// </summary>
    public int PerlenKettenBenötigt;
    public string charName;
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite RotschalBanditSprite;

    [TextArea(3, 10)]
    public string[] dialogErstesTreffen;
    [TextArea(3, 10)]
    public string[] dialogErstesTreffen_Englisch;
    [TextArea(3, 10)]
    public string[] dialogOhneKristalle;
    [TextArea(3, 10)]
    public string[] dialogOhneKristalle_Englisch;
    [TextArea(3, 10)]
    public string[] dialogMitKristallen;
    [TextArea(3, 10)]
    public string[] dialogMitKristallen_Englisch;

    public GameObject TypeIndicator;
    public Player p;
    public bool inRange = false;
    public bool TapToContinue;
    /// <summary>
    /// Shared by Ansprechen, FluchHeilAnimation and DisplayNextSentence; each caller clears it
    /// before filling it, so lines left from an earlier conversation are never replayed.
    /// </summary>
    public Queue<string> sentences;

    public UIManager ui;

    public Animator InteractionPrompt;

    public GameObject KettenAnimator;
    public Animator CinematicAnim;

    public GameObject playerUI;
    public GameObject WhiteScreen;
    public ParticleSystem fluchVFX;

    private float pitchVoice = 1f;

    public void Start()
    {
        // Generate Sentencing list
        sentences = new Queue<string>();

        // Wenn PiratenQuest schon erledigt, dann deaktiviere den NPC
        if (p.save.PiratenFluchQuest >= 2)
        {
            // At stage 2 or higher the curse is already lifted, so the NPC is hidden for this
            // scene.
            this.gameObject.SetActive(false);
        }
    }

    public void Ansprechen()
    {

        InteractionPrompt.SetTrigger("Close");
        // The 0.1 s delay lets the Close animation play before the prompt object is switched off;
        // OnTriggerEnter2D cancels this pending call if the player comes back in time.
        Invoke(nameof(closePrompt), 0.1f);

        Cursor.visible = true;


        // Clearing inRange keeps Update from starting the conversation again while it runs;
        // deactivateDialogueUI sets it back.
        inRange = false;

        p.canMove = false;

        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;

        // Zähle die Perlenketten
        int ZaehleKetten = 0;
        var WerteSpieler = p.save.Items;
        // Counts duplicates one by one, e.g. Items ["Perlenkette", "Apfel", "Perlenkette"] gives
        // ZaehleKetten = 2.
        foreach (string i in WerteSpieler)
        {
            if (i == "Perlenkette")
            {
                ZaehleKetten++;
            }
        }


        // Wenn der Spieler nur den Fluch aktiviert hat
        if (p.save.PiratenFluchQuest == 0)
        {
            Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;

            // Setting up UI
            dialogueIcon.sprite = RotschalBanditSprite;

            // Setting up Name and Texts
            dialogueName.text = charName;

            sentences.Clear();

            TapToContinue = false;

            // Start the Dialogue
            DialogueUI.SetActive(true);

            // A value of 1 selects the unsuffixed German arrays and 0 selects the _Englisch
            // arrays; any other value enqueues nothing, so DisplayNextSentence ends the dialogue
            // at once.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                foreach (string dialogue in dialogErstesTreffen)
                {
                    sentences.Enqueue(dialogue);
                }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                foreach (string dialogue in dialogErstesTreffen_Englisch)
                {
                    sentences.Enqueue(dialogue);
                }

            DisplayNextSentence();

        }

        // Falls der Spieler noch nicht genug Perlenketten hat
        else if (p.save.PiratenFluchQuest == 1 && ZaehleKetten < PerlenKettenBenötigt)
        {

            Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;

            // Setting up UI
            dialogueIcon.sprite = RotschalBanditSprite;

            // Setting up Name and Texts
            dialogueName.text = charName;

            sentences.Clear();

            TapToContinue = false;

            // Start the Dialogue
            DialogueUI.SetActive(true);

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                foreach (string dialogue in dialogOhneKristalle)
                {
                    sentences.Enqueue(dialogue);
                }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                foreach (string dialogue in dialogOhneKristalle_Englisch)
                {
                    sentences.Enqueue(dialogue);
                }

            DisplayNextSentence();
        }
        else if (p.save.PiratenFluchQuest == 1 && ZaehleKetten >= PerlenKettenBenötigt)
        {
            // The coroutine runs only up to its first wait, then removeCristalsFromPlayer runs in
            // the same frame, so the chains are gone before the cure dialogue appears.
            StartCoroutine(FluchHeilAnimation());
            removeCristalsFromPlayer();
        }

    }

    /// <summary>
    /// Waits 1 + 4 + 0.5 + 0.5 = 6 seconds before opening the dialogue. The stage-2 value it writes
    /// is saved to disk only later, through p.Save in DisplayNextSentence or deactivateDialogueUI.
    /// </summary>
    public IEnumerator FluchHeilAnimation()
    {
        CinematicAnim.gameObject.SetActive(true);
        playerUI.SetActive(false);

        yield return new WaitForSeconds(1f);

        KettenAnimator.SetActive(true);

        yield return new WaitForSeconds(4f);

        CinematicAnim.SetTrigger("EndEvent");

        WhiteScreen.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        fluchVFX.Stop();

        yield return new WaitForSeconds(0.5f);

        CinematicAnim.gameObject.SetActive(false);

        WhiteScreen.SetActive(false);

        Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;

        // Setting up UI
        dialogueIcon.sprite = RotschalBanditSprite;

        // Setting up Name and Texts
        dialogueName.text = charName;

        sentences.Clear();

        TapToContinue = false;

        // Start the Dialogue
        DialogueUI.SetActive(true);

        // hebe das Fluch auf
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            foreach (string dialogue in dialogMitKristallen)
            {
                sentences.Enqueue(dialogue);
            }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            foreach (string dialogue in dialogMitKristallen_Englisch)
            {
                sentences.Enqueue(dialogue);
            }

        // Sage dem Spieler das der fluch weg ist und er als Belohnung den Schatz finden soll
        p.save.PiratenFluchQuest = 2;

        DisplayNextSentence();
    }

    public void removeCristalsFromPlayer()
    {
        // Counts down the removals so that only PerlenKettenBenötigt entries go, e.g. with 2
        // required and three chains held, one chain stays.
        int ZaehleEntfernungen = PerlenKettenBenötigt;

        // Entferne die Perlenketten
        var GleicheWerte = new List<string>(p.save.Items);
        // Iterates over a copy because removing from the list being enumerated would throw; Remove
        // drops the first equal string, and equal strings cannot be told apart anyway.
        foreach (string i in GleicheWerte)
        {
            if (i == "Perlenkette" && ZaehleEntfernungen > 0)
            {
                ZaehleEntfernungen--;
                p.save.Items.Remove(i);
            }
        }
    }

    public void DisplayNextSentence()
    {
        // play tipping sound
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);

        TapToContinue = false;
        TypeIndicator.SetActive(false);

        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }

        string newSentence = sentences.Dequeue();
        // Reaching the second cure line in either language opens the quest-complete UI and saves
        // the ship ownership; both cure arrays need at least two entries or this index throws.
        if (newSentence == dialogMitKristallen_Englisch[1] || newSentence == dialogMitKristallen[1])
        {
            // Zeige UI an
            ui.StartCoroutine(ui.openPiratenQuestErledigtUI());

            p.save.PiratenFluchQuest = 2;
            p.save.MakiBesitzteSchiff = true;

            // Saving here commits stage 2 even if the player leaves the scene before the dialogue
            // ends.
            p.Save();
        }

        // Start typing sentence
        dialogueText.text = newSentence;

        // The indicator and TapToContinue appear only once a line is shown, so input is ignored
        // while no line is on screen.
        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }

    private void Update()
    {
        // Ansprechen
        if (inRange == true && Input.GetKeyDown(p.save.InteractKey) && DialogueUI.activeInHierarchy == false && p.canMove == true
         || inRange == true && Input.GetButtonDown("ControllerInteract") && DialogueUI.activeInHierarchy == false && p.canMove == true)
        {
            Ansprechen();
        }

        if ((TapToContinue == true && Input.GetKeyDown(KeyCode.Space) && DialogueUI.activeInHierarchy == true)
       || (TapToContinue == true && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy == true)
       || (TapToContinue == true && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy == true))
        {
            // Cleared before advancing so one press moves on by exactly one line.
            TapToContinue = false;
            DisplayNextSentence();
        }
    }

    public void EndDialogue()
    {
        // dialogueText still holds the last dequeued line. If it equals the final first-meeting
        // line in either language, stage 0 becomes 1 and the quest UI opens; both arrays must be
        // non-empty for these indexes.
        if (dialogueText.text == dialogErstesTreffen[dialogErstesTreffen.Length - 1] || dialogueText.text == dialogErstesTreffen_Englisch[dialogErstesTreffen_Englisch.Length - 1])
        {
            ui.StartCoroutine(ui.openPiratenQuestUI());
            p.save.PiratenFluchQuest = 1;
        }

        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;

        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        // The 0.3 s delay lets the "Out" animation finish before the panel is deactivated.
        Invoke(nameof(deactivateDialogueUI), 0.3f);
    }

    public void deactivateDialogueUI()
    {
        DialogueUI.SetActive(false);
        // Ending on the final cure line leads to GetShip instead of restoring control, so the
        // player stays frozen through the scene change.
        if (dialogueText.text == dialogMitKristallen_Englisch[dialogMitKristallen_Englisch.Length - 1] || dialogueText.text == dialogMitKristallen[dialogMitKristallen.Length - 1])
        {
            StartCoroutine(GetShip());
        }
        else
        {
            CancelInvoke(nameof(closePrompt));
            // Toggling the prompt off and on restarts its animator from the entry state.
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;

            inRange = true;

            // Saves before control returns, which persists the stage change EndDialogue may have
            // made.
            p.Save();
            p.canMove = true;

        }
    }

    public IEnumerator GetShip()
    {

        p.save.MakiBesitzteSchiff = true;
        // The flags and the three coordinates are written before p.Save so they are stored before
        // the scene load below.
        p.save.MakiFährtImSchiff = true;

        // Setze ganz am Anfang Maki Spawnlocation auf den Steg also setze die aufs schiff
        p.save.SavedPos_VomPiratenschiff[0] = -351.8f;
        p.save.SavedPos_VomPiratenschiff[1] = 2.15f;
        p.save.SavedPos_VomPiratenschiff[2] = -371.8f;
        p.Save();

        // The fade starts first and the 2-second wait lets it play before build index 2 replaces
        // this scene.
        FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");

        yield return new WaitForSeconds(2);

        SceneManager.LoadScene(2);
    }

    public void closeFoundItemUI()
    {

        // UnPause Timescale
        Time.timeScale = 1f;

        // timeScale is restored first because Invoke counts scaled time, so at zero the delayed
        // closeUI would never run.
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
    }

    public void closeUI()
    {
        // remove all listeners on the ok button
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();

        GameObject.Find("UI Manager").GetComponent<UIManager>().amountText.gameObject.SetActive(false);

        // Close item found panel
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanel.SetActive(false);

        // Give player back the movement
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        Cursor.visible = false;

        p.canMove = true;

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The prompt is offered only while the quest is unfinished (stage below 2).
        if (collision.gameObject.CompareTag("Player") && p.save.PiratenFluchQuest < 2)
        {
            CancelInvoke(nameof(closePrompt));
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);

            inRange = true;

            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            // Uses the same Close-then-hide sequence as Ansprechen, and it can be cancelled the
            // same way on re-entry.
            Invoke(nameof(closePrompt), 0.1f);

            inRange = false;

            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
