/*
 * Runs a scratch-card sale with an NPC shown under the speaker name "Spirovo". In range, the
 * interact input queues intro lines for the language in PlayerPrefs Sprache, and taps advance them
 * until the last one brings up buy and leave buttons. Buying compares the player's saved coins
 * with RubellosPreis and either deducts the price and shows the card line or shows the
 * not-enough-money line; leaving shows a farewell. Update picks what the next tap does by
 * comparing dialogueText with these outcome strings, closing the box and, after a purchase,
 * activating Los. deactivateDialogueUI saves the player and returns movement only while Los is
 * inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class NPC_LotterieSchlange : MonoBehaviour
{


    private float pitchVoice = 1f;
    /// <summary>
    /// Price in the units of p.save.coinsSaved; a purchase needs at least this many.
    /// </summary>
    public int RubellosPreis = 50;

    public GameObject Los;
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite SchlangeSprite;
    public Button RubellosKaufenButton;
    public Button VerlassenButton;
    public string[] dialogSätze;
    public string[] dialogSätze_Englisch;




    public string hierIstDeinRubbellos;
    public string hierIstDeinRubbellos_Englisch;
    public string duHastNichtGenugGeld;
    public string duHastNichtGenugGeld_Englisch;
    public string duKannstDirNochKeinNeuesLosKaufen;
    public string duKannstDirNochKeinNeuesLosKaufen_Englisch;
    public string dannBisZumNächstenMal;
    public string dannBisZumNächstenMal_Englisch;
    public GameObject TypeIndicator;
    public Player p;


    public bool inRange;
    public bool TapToContinue;
    /// <summary>
    /// Created in Start; Ansprechen refills it and DisplayNextSentence takes one entry per call.
    /// </summary>
    public Queue<string> sentences;
    public Animator InteractionPrompt;


    // Start is called before the first frame update
    public void Start()
    {
        sentences = new Queue<string>();
    }


    public void Ansprechen()
    {

        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", .1f);

        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;

        // Cleared for the conversation; deactivateDialogueUI sets it again at the end when Los is
        // not open.
        inRange = false;
        dialogueIcon.sprite = SchlangeSprite;
        dialogueName.text = "Spirovo";

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;


        sentences.Clear();
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        TapToContinue = false;
        DialogueUI.SetActive(true);


        // Sprache 1 picks dialogSätze and 0 picks dialogSätze_Englisch; other values queue
        // nothing.
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            foreach (string sentence in dialogSätze)
            {
                sentences.Enqueue(sentence);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            foreach (string sentence in dialogSätze_Englisch)
            {
                sentences.Enqueue(sentence);
            }
        }

        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        TapToContinue = false;

        TypeIndicator.SetActive(false);


        string sentence = sentences.Dequeue();

        dialogueText.text = sentence;




        // The last entry of either array swaps tap-to-continue for the two answer buttons;
        // TapToContinue stays false until one of them is clicked.
        if (sentence == dialogSätze[dialogSätze.Length - 1] || sentence == dialogSätze_Englisch[dialogSätze_Englisch.Length - 1])
        {
            TypeIndicator.SetActive(false);
            TapToContinue = false;
            DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                RubellosKaufenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Rubellos kaufen";
                VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nein Danke!";

                // Old listeners are removed first so each click calls its handler once.
                RubellosKaufenButton.onClick.RemoveAllListeners();
                VerlassenButton.onClick.RemoveAllListeners();

                RubellosKaufenButton.onClick.AddListener(buyRubellos);
                VerlassenButton.onClick.AddListener(noThanks);
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                RubellosKaufenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Buy scratchcard";
                VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "No thanks!";

                RubellosKaufenButton.onClick.RemoveAllListeners();
                VerlassenButton.onClick.RemoveAllListeners();

                RubellosKaufenButton.onClick.AddListener(buyRubellos);
                VerlassenButton.onClick.AddListener(noThanks);
            }

        }
        else
        {
            TypeIndicator.SetActive(true);
            TapToContinue = true;
        }
    }


    private void Update()
    {
        // The DialogueUI check stops a second interact press from restarting the conversation
        // while the box is open.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && !DialogueUI.activeInHierarchy && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && !DialogueUI.activeInHierarchy && p.canMove)
        {
            Ansprechen();

        }
        // Taps count only while TapToContinue is set, the box is open and RubellosKaufenButton
        // sits near y -806; TapToContinue is cleared at once so one press acts once.
        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) && NoQuestion() && DialogueUI.activeInHierarchy && NoQuestion() || TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueUI.activeInHierarchy && NoQuestion() || TapToContinue && Input.GetMouseButtonDown(0) && DialogueUI.activeInHierarchy && NoQuestion())
        {
            TapToContinue = false;
            // After a purchase the box slides out, is disabled at 0.3 s and Los opens at 0.5 s.
            if (dialogueText.text == hierIstDeinRubbellos || dialogueText.text == hierIstDeinRubbellos_Englisch)
            {
                Camera.main.GetComponent<CamerFollow>().NPC = null;
                DialogueUI.GetComponent<Animator>().SetTrigger("Out");

                Invoke("deactivateDialogueUI", .3f);
                Invoke("openRubellos", .5f);
            }
            else if (dialogueText.text == duHastNichtGenugGeld || dialogueText.text == duHastNichtGenugGeld_Englisch)
            {
                Camera.main.GetComponent<CamerFollow>().NPC = null;
                DialogueUI.GetComponent<Animator>().SetTrigger("Out");
                Invoke("deactivateDialogueUI", .3f);
            }
            else if (dialogueText.text == dannBisZumNächstenMal || dialogueText.text == dannBisZumNächstenMal_Englisch)
            {
                Camera.main.GetComponent<CamerFollow>().NPC = null;
                DialogueUI.GetComponent<Animator>().SetTrigger("Out");
                Invoke("deactivateDialogueUI", .3f);
            }
            else
            {
                // Any other line belongs to the intro, so the next queued one is shown.
                DisplayNextSentence();
            }

        }
    }



    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Unlike the interact check, this runs even while the dialogue is open, so inRange and the
        // highlight material follow the player's presence.
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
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
            Invoke("closePrompt", .1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }

    }

    public bool NoQuestion()
    {
        // Only the y gap counts, since x is copied from the button: y -807 gives 1 and true, y
        // -790 gives 16 and false.
        if (Vector2.Distance(RubellosKaufenButton.transform.localPosition, new Vector2(RubellosKaufenButton.transform.localPosition.x, -806)) <= 2)
        {
            // Antworten wurden gegeben
            return true;

        }

        return false;
    }

    public void deactivateDialogueUI()
    {
        DialogueUI.SetActive(false);
        // Called after buyRubellos has changed coinsSaved, so a purchase has been applied before
        // p.Save runs.
        p.Save();
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        // Los is still inactive at this 0.3 s call even after a purchase, since openRubellos runs
        // at 0.5 s; movement is restored here and taken away again by openRubellos 0.2 s later.
        if (Los.activeInHierarchy == false)
        {
            p.canMove = true;
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
    /// <summary>
    /// Leave handler: the farewell line it shows is matched in Update to close the box on the next
    /// tap.
    /// </summary>
    public void noThanks()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        TapToContinue = false;
        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");

        RubellosKaufenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            dialogueText.text = dannBisZumNächstenMal;
        }

        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            dialogueText.text = dannBisZumNächstenMal_Englisch;
        }

        TapToContinue = true;
        TypeIndicator.SetActive(true);


    }
    public void buyRubellos()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        TapToContinue = false;

        TypeIndicator.SetActive(false);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersOut");
        RubellosKaufenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        // Strictly less blocks the sale: with RubellosPreis at 50, 49 coins give the not-enough
        // line and 50 coins buy the card and leave 0.
        if (p.save.coinsSaved < RubellosPreis)
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                dialogueText.text = duHastNichtGenugGeld;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                dialogueText.text = duHastNichtGenugGeld_Englisch;
            }
        }
        else
        {
            // The deduction goes through the object tagged Player rather than through the p field.
            GameObject.FindWithTag("Player").GetComponent<Player>().save.coinsSaved -= RubellosPreis;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                dialogueText.text = hierIstDeinRubbellos;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                dialogueText.text = hierIstDeinRubbellos_Englisch;
            }
        }


        TapToContinue = true;
        TypeIndicator.SetActive(true);




    }
    /// <summary>
    /// Called through Invoke from Update; keeps the player frozen while Los is shown.
    /// </summary>
    public void openRubellos()
    {
        p.canMove = false;
        Los.SetActive(true);
    }

}
