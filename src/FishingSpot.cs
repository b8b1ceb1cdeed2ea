/*
 * Runs a fishing minigame at a trigger zone for the Player p. Entering the trigger arms the
 * interact prompt. Interacting without a "FishingRod" item opens a one-line dialogue; interacting
 * with one calls StartFishing, which pins the player here and sets waitingForFisch. Update then
 * rolls checkForFisch on a timer until a fish bites. In LateUpdate, the next jump press starts the
 * fight and a later press reels in, and the indicator position then decides between GetFisch and
 * NichtImRotenBereich. The flags waitingForFisch, fischAnAngel, mitFischKämpfen and
 * angelEingezogen mark these stages, and StopFishing or deactivateDialogueUI return the player to
 * lastPosBeforeFishing.
 */
using UnityEngine;
using System.Linq;
using TMPro;

public class FishingSpot : MonoBehaviour
{
    public Player p;
    public GameObject FishingUI;
    /// <summary>
    /// Where the player stood before StartFishing snapped them onto this spot; StopFishing and
    /// deactivateDialogueUI move them back here.
    /// </summary>
    Vector2 lastPosBeforeFishing;
    bool isFishing = false;
    bool inRange = false;
    public GameObject IndicatorObject;
    public GameObject AngelRadRotation;
    public bool fischAnAngel = false;
    public bool waitingForFisch = false;
    public bool mitFischKämpfen = false;
    public bool angelEingezogen = false;
    public bool angelAbbrechbar = true;

    public Transform IndicatorBorderTop, IndicatorBorderBottom;

    /// <summary>
    /// Seconds accumulated while waiting for a bite; it only grows while waitingForFisch and is
    /// reset to 0 after each roll and by StopFishing.
    /// </summary>
    float timerBetweenFishChecks = 0;
    /// <summary>
    /// Interval between bite rolls, set to 2 in Start.
    /// </summary>
    float timeBetweenFishChecks;

    public GameObject[] possibleFishes;
    /// <summary>
    /// Frequency factor for the sinusoidal indicator motion in Update; chooseFish overwrites it
    /// with 5, 3 or 2 depending on the fish picked.
    /// </summary>
    public float speedOfIndicator = 2;
    public GameObject FischAnDerAngel;

    public GameObject DialogueUI;
    public UnityEngine.UI.Image dialogueIcon;
    public Sprite angelSprite;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public GameObject TypeIndicator;
    bool TapToContinue;
    string fischGeflohenText;
    string fischGeflohenText_Englisch;
    /// <summary>
    /// Set by TypeSentence when the escape sentence is shown; while it is true and the dialogue is
    /// open, a jump press calls fischEntflohenOK.
    /// </summary>
    bool fischNichtGefangenTextZuEnde = false;
    [Range(-3f, 3f)]
    public float pitchVoice = 1f;

    public Animator InteractionPrompt;
    public void Start()
    {
        fischGeflohenText = "Das war wohl nichts... Der Fisch konnte fliehen!";
        fischGeflohenText_Englisch = "Gotta be quicker than that buddy... The fish escaped!";

        timeBetweenFishChecks = 2;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so x is 0 to 10. Values 0 and 1 (2 of 11)
    /// pick possibleFishes[0] with speed 5, 2 to 5 (4 of 11) pick index 1 with speed 3, and 6 to 10
    /// (5 of 11) pick index 2 with speed 2, so the array needs at least three entries.
    /// </summary>
    public GameObject chooseFish()
    {
        int x = Random.Range(0, 11);
        if (x == 0 || x == 1)
        {
            speedOfIndicator = 5;
            return possibleFishes[0];
        }
        if (x > 1 && x < 6)
        {
            speedOfIndicator = 3;
            return possibleFishes[1];
        }
        else
        {
            speedOfIndicator = 2;
            return possibleFishes[2];
        }
    }

    void Update()
    {

        // Both halves are the same test, once for keyboard and once for controller: the player
        // must be in the trigger, free to move, grounded and own the rod.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove && p.save.Items.Contains("FishingRod") && p.movement.isGrounded || inRange && Input.GetButtonDown("ControllerInteract") && p.canMove && p.save.Items.Contains("FishingRod") && p.movement.isGrounded)
        {

            StartFishing();

        }
        // Without the rod the spot only shows a short dialogue; the prompt closes, movement stops
        // and velocity is zeroed so the player does not slide while it is open.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove && !p.save.Items.Contains("FishingRod") || inRange && Input.GetButtonDown("ControllerInteract") && p.canMove && !p.save.Items.Contains("FishingRod"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            p.canMove = false;
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            DialogueUI.SetActive(true);
            dialogueIcon.sprite = angelSprite;
            // Sprache 1 selects the German strings and 0, the default, the English ones; any other
            // value leaves the name and text unchanged.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                nameText.text = "Angelstelle";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                nameText.text = "Fishing spot";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                TypeSentence("Ein ruhiger Platz... Hier kann man bestimmt gut angeln!");
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                TypeSentence("A quiet place... Perfect to go fishing!!");
            }


        }
        // Cancelling is only possible while waiting for a bite, not once a fish is hooked or
        // during the fight.
        if (waitingForFisch && Input.GetKeyDown(KeyCode.Escape) || waitingForFisch && Input.GetButtonDown("ControllerAttack"))
        {


            StopFishing();

        }
        if (FishingUI.activeInHierarchy && mitFischKämpfen && !angelEingezogen)
        {

            // (sin(speed·t)+1)/2 sweeps 0 to 1, so the indicator oscillates between the bottom and
            // top borders at its own x; at speed 5 one full cycle takes 2π/5, about 1.26 s,
            // against about 3.14 s at speed 2.
            IndicatorObject.transform.position = Vector2.Lerp(new Vector2(IndicatorObject.transform.position.x, IndicatorBorderBottom.transform.position.y), new Vector2(IndicatorObject.transform.position.x, IndicatorBorderTop.transform.position.y), (Mathf.Sin(speedOfIndicator * Time.time) + 1) / 2);

        }



        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0) || Input.GetButtonDown("ControllerJump"))
        {
            // Closes the no-rod dialogue only once its sentence is shown, recognised by comparing
            // the displayed text with both language versions.
            if (dialogueText.text == "Ein ruhiger Platz... Hier kann man bestimmt gut angeln!" && TypeIndicator.activeInHierarchy || dialogueText.text == "A quiet place... Perfect to go fishing!!" && TypeIndicator.activeInHierarchy)
            {
                EndDialogue();
            }

        }

        // The check comes before the increment, so the first roll happens once about 2 seconds of
        // waiting have accumulated, then every 2 seconds until a fish bites.
        if (waitingForFisch && timerBetweenFishChecks >= timeBetweenFishChecks)
        {
            checkForFisch();
            timerBetweenFishChecks = 0;
        }
        if (waitingForFisch)
        {
            timerBetweenFishChecks += Time.deltaTime;
        }

        // This runs in Update, before the LateUpdate that opens the escape dialogue, so the press
        // that fails the catch cannot also dismiss its message in the same frame.
        if (fischNichtGefangenTextZuEnde && DialogueUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) || fischNichtGefangenTextZuEnde && DialogueUI.activeInHierarchy && Input.GetButtonDown("ControllerJump"))
        {
            fischEntflohenOK();
        }
    }

    /// <summary>
    /// Fades the no-rod dialogue out and gives the animation 0.3 s before DeactivateDialogueUI
    /// runs.
    /// </summary>
    public void EndDialogue()
    {
        TypeIndicator.SetActive(false);
        Cursor.visible = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.3f);
    }

    /// <summary>
    /// Used after the no-rod dialogue: returns control, saves, and re-shows the prompt because the
    /// player is still inside the trigger; cancelling a pending closePrompt keeps it from hiding
    /// the prompt again.
    /// </summary>
    public void DeactivateDialogueUI()
    {
        p.canMove = true;
        DialogueUI.gameObject.SetActive(false);
        p.Save();
        inRange = true;
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
    }

    private void LateUpdate()
    {
        // The reel-in test comes before the bite test below, so the press that calls
        // beginneKampfMitFisch does not also reel in during the same frame.
        if (FishingUI.activeInHierarchy && mitFischKämpfen)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("ControllerJump"))
            {
                inRange = false;

                FishingUI.transform.GetChild(0).GetComponent<AudioSource>().Stop();
                mitFischKämpfen = false;
                angelEingezogen = true;
                FishingUI.GetComponent<Animator>().SetTrigger("InputPressed");
                AngelRadRotation.GetComponent<RotateObject>().enabled = false;
                p.movement.TestAnim.SetTrigger("PullRod");
                // The catch succeeds when the indicator's local y lies within 22.5 to 74.5, both
                // inclusive; for example 50 lands the fish 0.5 s later, while 10 or 80 leads to
                // the escape dialogue.
                if (IndicatorObject.transform.localPosition.y >= 22.5f && IndicatorObject.transform.localPosition.y <= 74.5f)
                {
                    Invoke("GetFisch", 0.5f);
                }
                else
                {
                    NichtImRotenBereich();
                }
            }
        }
        // A bite set by checkForFisch waits here for a jump press; this code sets no time limit
        // for it.
        if (fischAnAngel && Input.GetKeyDown(KeyCode.Space) || fischAnAngel && Input.GetButtonDown("ControllerJump"))
        {


            beginneKampfMitFisch();


        }
    }

    /// <summary>
    /// Adds the hooked fish's object name to Items, shows the pop-up, gives its OK button
    /// closeFoundItemUI as the only listener, saves, and pauses the game with timeScale 0 until
    /// that button is pressed.
    /// </summary>
    public void GetFisch()
    {
        p.save.Items.Add(FischAnDerAngel.name);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();
        Cursor.visible = true;
        fischAnAngel = false;
        GameObject.Find("UI Manager").GetComponent<UIManager>().ShowFischItemPopUp(FischAnDerAngel.name);
        // Each of these six names maps to one save flag; a fish with any other name is still added
        // to Items but sets no flag.
        if (FischAnDerAngel.name == "Blueperch" && !p.save.BlaubarschGefunden)
        {
            p.save.BlaubarschGefunden = true;
        }
        if (FischAnDerAngel.name == "Emeraldperch" && !p.save.SmaragdBarschGefunden)
        {
            p.save.SmaragdBarschGefunden = true;
        }
        if (FischAnDerAngel.name == "Kettenfisch" && !p.save.KettenFischGefunden)
        {
            p.save.KettenFischGefunden = true;
        }
        if (FischAnDerAngel.name == "Goldbarsch" && !p.save.GoldfischGefunden)
        {
            p.save.GoldfischGefunden = true;
        }
        if (FischAnDerAngel.name == "Laubfisch" && !p.save.LianenfischGefunden)
        {
            p.save.LianenfischGefunden = true;
        }
        if (FischAnDerAngel.name == "Flammenbarsch" && !p.save.FeuerfischGefunden)
        {
            p.save.FeuerfischGefunden = true;
        }
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.AddListener(closeFoundItemUI);
        FindObjectOfType<AchievementManager>().ACH_Fishing_Pro();
        p.Save();
        Time.timeScale = 0;

    }
    /// <summary>
    /// timeScale returns to 1 before Invoke, because Invoke runs on scaled time and would not fire
    /// while paused; StopFishing then restores the player and fades out the fishing UI.
    /// </summary>
    public void closeFoundItemUI()
    {
        GameObject.Find("UI Manager").GetComponent<UIManager>().OKButton.onClick.RemoveAllListeners();
        Time.timeScale = 1;
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanelAnim.SetTrigger("Close");
        Invoke("closeUI", 0.5f);
        StopFishing();
    }

    public void closeUI()
    {
        GameObject.Find("UI Manager").GetComponent<UIManager>().amountText.gameObject.SetActive(false);
        GameObject.Find("UI Manager").GetComponent<UIManager>().FoundItemPanel.SetActive(false);
        Cursor.visible = false;
    }


    /// <summary>
    /// Swimming players do not arm the spot.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !p.movement.swimming)
        {
            inRange = true;
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The prompt's close animation gets 0.1 s before closePrompt disables it; re-entering within
    /// that time cancels the pending call.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            inRange = false;
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Remembers the player's position, snaps them onto the spot, disables their collider and makes
    /// the body kinematic with X and Y frozen, then sets waitingForFisch so Update starts rolling
    /// for bites.
    /// </summary>
    public void StartFishing()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        fischNichtGefangenTextZuEnde = false;

        angelAbbrechbar = true;
        AngelRadRotation.GetComponent<RotateObject>().enabled = true;
        isFishing = true;
        inRange = false;
        lastPosBeforeFishing = p.transform.position;
        p.transform.position = transform.position;
        p.canMove = false;
        p.GetComponent<CapsuleCollider2D>().enabled = false;
        p.GetComponent<Rigidbody2D>().isKinematic = true;
        p.movement.TestAnim.SetTrigger("Fishing");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen();
        p.movement.AngelnSprechblase.SetActive(true);
        p.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
        p.movement.turnRight();
        waitingForFisch = true;

    }

    /// <summary>
    /// Each roll has a 1 in 3 chance, since x is 0, 1 or 2; on a hit it picks the fish and its
    /// indicator speed, stops the rolling and marks the bite for LateUpdate.
    /// </summary>
    public void checkForFisch()
    {
        int x = Random.Range(0, 3);
        if (x == 0)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().AchtungSound();
            FischAnDerAngel = chooseFish();
            waitingForFisch = false;
            fischAnAngel = true;
            p.movement.AngelnSprechblase.GetComponent<Animator>().SetTrigger("Fisch");
        }

    }
    /// <summary>
    /// Moves from bite to fight: the indicator starts oscillating in Update, and the reel-in check
    /// in LateUpdate takes effect from the next frame.
    /// </summary>
    public void beginneKampfMitFisch()
    {

        fischAnAngel = false;
        triggerMakiAngelZiehAnim();
        FishingUI.SetActive(true);
        FishingUI.transform.GetChild(0).GetComponent<AudioSource>().Play();
        mitFischKämpfen = true;

    }

    /// <summary>
    /// Failed catch: shows the escape sentence without icon or name and clears every stage flag;
    /// the player stays pinned until fischEntflohenOK leads to deactivateDialogueUI.
    /// </summary>
    public void NichtImRotenBereich()
    {
        inRange = false;
        dialogueIcon.enabled = false;
        nameText.enabled = false;
        DialogueUI.SetActive(true);
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            TypeSentence(fischGeflohenText);
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            TypeSentence(fischGeflohenText_Englisch);
        }
        p.movement.AngelnSprechblase.SetActive(false);
        fischAnAngel = false;
        mitFischKämpfen = false;
        angelEingezogen = false;
        waitingForFisch = false;

    }
    /// <summary>
    /// Shows the whole sentence at once and turns on the continue indicator, which the no-rod close
    /// check relies on; text matching either escape string arms fischNichtGefangenTextZuEnde.
    /// </summary>
    public void TypeSentence(string sentence)
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);

        TypeIndicator.SetActive(false);
        dialogueText.text = "";

        TapToContinue = false;

        dialogueText.text = sentence;

        if (dialogueText.text == fischGeflohenText || dialogueText.text == fischGeflohenText_Englisch)
        {
            fischNichtGefangenTextZuEnde = true;
        }

        TypeIndicator.SetActive(true);
        TapToContinue = true;

    }

    /// <summary>
    /// Fades both panels out, leaving 0.3 s for the dialogue and 0.8 s for the fishing UI before
    /// each is deactivated.
    /// </summary>
    public void fischEntflohenOK()
    {
        fischNichtGefangenTextZuEnde = false;
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.3f);
        FishingUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateFishingUI", 0.8f);
    }

    /// <summary>
    /// Used after the escape message: restores the icon and name hidden by NichtImRotenBereich,
    /// clears the camera's NPC, re-enables the collider and physics, and returns the player to
    /// lastPosBeforeFishing.
    /// </summary>
    public void deactivateDialogueUI()
    {
        DialogueUI.SetActive(false);
        dialogueIcon.enabled = true;
        nameText.enabled = true;
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        p.GetComponent<CapsuleCollider2D>().enabled = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        p.movement.TestAnim.SetTrigger("Idle");
        p.canMove = true;
        p.transform.position = lastPosBeforeFishing;



    }

    public void triggerMakiAngelZiehAnim()
    {
        p.movement.TestAnim.SetTrigger("FischAnAngel");
    }

    /// <summary>
    /// Common exit after a catch or a cancel: re-shows the prompt since the player is back in range
    /// and resets the bite timer; the second constraint assignment leaves only rotation frozen,
    /// freeing the position that StartFishing locked.
    /// </summary>
    public void StopFishing()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        timerBetweenFishChecks = 0;
        isFishing = false;
        p.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        p.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        inRange = true;
        p.transform.position = lastPosBeforeFishing;
        p.canMove = true;
        p.GetComponent<CapsuleCollider2D>().enabled = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        p.movement.TestAnim.SetTrigger("Idle");
        p.movement.AngelnSprechblase.SetActive(false);
        fischAnAngel = false;
        mitFischKämpfen = false;
        angelEingezogen = false;
        waitingForFisch = false;
        FishingUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("deactivateFishingUI", 0.8f);
    }

    public void deactivateFishingUI()
    {
        FishingUI.SetActive(false);
    }
}
