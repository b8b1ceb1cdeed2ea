/*
 * Drives a multi-speaker NPC conversation whose progress is the saved Phase. Phase 1 plays the
 * FirstMeet lines, 2 the SecondMeet lines, 3 the KeyFound lines and 4 RandomGelabber.
 * StartDialogue freezes the player and fills a queue from the phase and the Sprache preference,
 * with parallel arrays of speaker icons and names. Each continue press in Update shows one line
 * through DisplayNextSentence until EndDialogue fades the panel. DeactivateDialogueUI then decides
 * what follows. In phase 1 before the cutscene, it runs a camera flight that ends in
 * AfterKameraFahrt, which replays the talk with the after-cutscene lines; otherwise it frees the
 * player, advances the phase and saves.
 */
using TMPro;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persisted state for this NPC. Phase starts at 1, so a fresh save begins with the FirstMeet
/// lines.
/// </summary>
[System.Serializable]
public class NPC_SkeletBoysSaveData
{
    public int Phase = 1;
}

/// <summary>
/// Reads and writes its progress through save, the NPC_SkeletBoysSaveData instance supplied by the
/// SaveableMonoBehaviour base.
/// </summary>
public class NPC_SkeletBoys : SaveableMonoBehaviour<NPC_SkeletBoysSaveData>
{
    public Sprite DickerJunge;
    public Sprite DÜnnerJunge;

    public string DickerJungeName;
    public string DünnerJungeName;

    public Animator CinematicAnim;

    public GameObject playerUI;

    [Header("Dialogue")]
    public Animator DialogueUI;
    public Image DialogueIcon;
    public TextMeshProUGUI DialogueName;
    public TextMeshProUGUI DialogueText;
    public GameObject TypeIndicator;
    private float pitchVoiceDickerJunge = 0.5f;
    private float pitchVoiceDünnerJunge = 1f;

    public bool kameraFahrt;
    public GameObject cam;

    public GameObject Player;

    public GameObject Schlüssel;


    [Header("First Meet Vor Cutscene")]
    [TextArea(3, 10)]
    public string[] sentencesWhenFirstMeetVorCutscene;
    [TextArea(3, 10)]
    public string[] sentencesWhenFirstMeetVorCutscene_Englisch;
    public string[] Name1VorCutscene;
    public Sprite[] IconsFirstMeetVorCutscene;

    [Header("First Meet Nach Cutscene")]
    [TextArea(3, 10)]
    public string[] sentencesWhenFirstMeetNachCutscene;
    [TextArea(3, 10)]
    public string[] sentencesWhenFirstMeetNachCutscene_Englisch;
    public string[] Name1NachCutscene;
    public Sprite[] IconsFirstMeetNachCutscene;

    [Header("Second Meet")]
    [TextArea(3, 10)]
    public string[] sentencesWhenSecondMeet;
    [TextArea(3, 10)]
    public string[] sentencesWhenSecondMeet_Englisch;
    public string[] Name2;
    public Sprite[] IconsSecondMeet;

    [Header("Key Found")]
    [TextArea(3, 10)]
    public string[] sentencesWhenKeyFound;
    [TextArea(3, 10)]
    public string[] sentencesWhenKeyFound_Englisch;
    public string[] NameWhenKeyFound;
    public Sprite[] IconsWhenKeyFound;

    [Header("Random Gelabber")]
    [TextArea(3, 10)]
    public string[] RandomGelabber;
    [TextArea(3, 10)]
    public string[] RandomGelabber_Englisch;
    public string[] NameRandomGelabber;
    public Sprite[] IconsRandomGelabber;



    public SpriteRenderer Sprites;


    public bool inRange;


    Queue<string> sentences;
    /// <summary>
    /// Index into currentIcons and currentNames for the line about to be shown. It moves in step
    /// with the sentence queue but stops at the last icon.
    /// </summary>
    public int sentenceIndex;
    bool TapToContinue;
    Sprite[] currentIcons;
    string[] currentNames;
    /// <summary>
    /// Set when the camera flight finishes; in phase 1 it selects between the VorCutscene and
    /// NachCutscene lines. It is a plain field, not part of NPC_SkeletBoysSaveData.
    /// </summary>
    public bool cutsceneDone = false;

    public Vector3 playerPosForLerp;
    public Vector3 keyPosForLerp;
    float timeLerped;

    public float DurationOfLerps = 4f;
    public Transform KameraFahrtTarget;


    public bool playing;

    public Animator InteractionPrompt;
    /// <summary>
    /// Creates the sentence queue that StartDialogue clears and fills, so this must run before any
    /// talk starts.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        playing = false;
        sentences = new Queue<string>();
    }
  
    public void StartDialogue()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;
        playing = true;
        sentences.Clear();
        Cursor.visible = true;
        Sprites.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        inRange = false;
        DialogueUI.gameObject.SetActive(true);
        this.Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        this.Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // When Dungeon1Keys equals exactly 4, phase 1 or 2 jumps straight to 3, so the KeyFound
        // lines play even if the earlier talks never happened.
        if (Player.GetComponent<Player>().save.Dungeon1Keys == 4 && save.Phase <3)
        {
            save.Phase = 3;
        }

        switch (save.Phase)
        {
            // First Time Talking
            case 1:
                // The icons and names are chosen together with the lines. Sprache 1 selects the
                // unsuffixed arrays and Sprache 0 the _Englisch ones; any other value queues
                // nothing, and the talk ends on the first DisplayNextSentence call.
                if (!cutsceneDone)
                {
                    currentIcons = IconsFirstMeetVorCutscene;
                    currentNames = Name1VorCutscene;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        foreach (string sentence in sentencesWhenFirstMeetVorCutscene)
                        {
                            sentences.Enqueue(sentence);
                        }
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        foreach (string sentence in sentencesWhenFirstMeetVorCutscene_Englisch)
                        {
                            sentences.Enqueue(sentence);
                        }
                    }
                }


                if (cutsceneDone)
                {
                    currentIcons = IconsFirstMeetNachCutscene;
                    currentNames = Name1NachCutscene;
                    if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                    {
                        foreach (string sentence in sentencesWhenFirstMeetNachCutscene)
                        {
                            sentences.Enqueue(sentence);
                        }
                    }
                    if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                    {
                        foreach (string sentence in sentencesWhenFirstMeetNachCutscene_Englisch)
                        {
                            sentences.Enqueue(sentence);
                        }
                    }
                }
                // Each phase needs at least one icon and one name, because index 0 is read before
                // any line is shown.
                DialogueIcon.sprite = currentIcons[0];
                DialogueName.text = currentNames[0];
                sentenceIndex = 0;
                DisplayNextSentence();
                break;

            // If Minecart Cutscene is done and Player talks to him again
            case 2:
                currentIcons = IconsSecondMeet;
                currentNames = Name2;
                DialogueIcon.sprite = currentIcons[0];
                DialogueName.text = currentNames[0];
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    foreach (string sentence in sentencesWhenSecondMeet)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    foreach (string sentence in sentencesWhenSecondMeet_Englisch)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                sentenceIndex = 0;
                DisplayNextSentence();
                break;

            // If Player Found the Keys
            case 3:
                currentIcons = IconsWhenKeyFound;
                currentNames = NameWhenKeyFound;
                DialogueIcon.sprite = currentIcons[0];
                DialogueName.text = currentNames[0];
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    foreach (string sentence in sentencesWhenKeyFound)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    foreach (string sentence in sentencesWhenKeyFound_Englisch)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                sentenceIndex = 0;
                DisplayNextSentence();
                break;

            // Sonst
            case 4:
                currentIcons = IconsRandomGelabber;
                currentNames = NameRandomGelabber;
                DialogueIcon.sprite = currentIcons[0];
                DialogueName.text = currentNames[0];
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    foreach (string sentence in RandomGelabber)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    foreach (string sentence in RandomGelabber_Englisch)
                    {
                        sentences.Enqueue(sentence);
                    }
                }
                sentenceIndex = 0;
                DisplayNextSentence();
                break;
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            Sprites.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            inRange = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            Sprites.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            inRange = false;
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the speaker for the current index before checking the queue, so even the call that ends
    /// the dialogue updates the icon and name. The index stops at the last icon: with three icons
    /// and five lines, lines three to five all use icon 2. currentNames must be at least as long as
    /// currentIcons.
    /// </summary>
    public void DisplayNextSentence()
    {
        TypeIndicator.SetActive(false);
        TapToContinue = false;
        DialogueIcon.sprite = currentIcons[sentenceIndex];
        DialogueName.text = currentNames[sentenceIndex];
        if (sentenceIndex < currentIcons.Length - 1)
        {
            sentenceIndex++;
        }
        // The typing sound pitch follows the speaker icon: 1 for DÜnnerJunge, 0.8 for DickerJunge,
        // and no sound for any other icon.
        if (DialogueIcon.sprite == DÜnnerJunge)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        }
        else if (DialogueIcon.sprite == DickerJunge)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(0.8f);
        }
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        string sentence = sentences.Dequeue();
        DialogueText.text = sentence;
        TypeIndicator.SetActive(true);
        TapToContinue = true;

    }

    /// <summary>
    /// Starts the camera flight. It shows the cinematic overlay, hides the player UI, waits one
    /// second, then stops the camera following the player and enables the flight target, whose
    /// position Update copies onto the camera every frame.
    /// </summary>
    public IEnumerator StartMinecartCutscene()
    {
        if (!CinematicAnim.gameObject.activeInHierarchy)
        {
            CinematicAnim.gameObject.SetActive(true);
        }
        playerUI.SetActive(false);
        yield return new WaitForSeconds(1f);
        // The CamerFollow component sits on the first child of cam. Following is switched off here
        // and switched back on in AfterKameraFahrt and DeactivateDialogueUI.
        cam.transform.GetChild(0).transform.gameObject.GetComponent<CamerFollow>().followPlayer = false;
        KameraFahrtTarget.gameObject.SetActive(true);
        kameraFahrt = true;
    }

    private void Update()
    {
        // Interact opens a talk only when the player is in range, the panel is hidden and the
        // player can move. Continue by click, Space or controller jump needs a line to be waiting.
        if (inRange && Input.GetKeyDown(this.Player.GetComponent<Player>().save.InteractKey) && !DialogueUI.gameObject.activeInHierarchy && this.Player.GetComponent<Player>().canMove || inRange && Input.GetButtonDown("ControllerInteract") && !DialogueUI.gameObject.activeInHierarchy && this.Player.GetComponent<Player>().canMove)
        {
            Sprites.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            inRange = false;
            StartDialogue();
        }
        // While the flight runs, the camera is pinned to the animated target instead of following
        // the player.
        if (kameraFahrt)
        {
            cam.transform.position = KameraFahrtTarget.position;
        }
        if ((Input.GetMouseButtonDown(0) && DialogueUI.gameObject.activeInHierarchy && TapToContinue) || (DialogueUI.gameObject.activeInHierarchy && TapToContinue && Input.GetKeyDown(KeyCode.Space)) || (TapToContinue && Input.GetButtonDown("ControllerJump") && DialogueUI.gameObject.activeInHierarchy))
        {
            DisplayNextSentence();
        }

    }


    /// <summary>
    /// Plays the item-found sound, and one second later sends the flight target its Back trigger.
    /// </summary>
    public void KameraBeiKeyAngekommen()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Item_Found();
        Invoke("KameraKommtZurückZuPlayer", 1f);
    }
    public void KameraKommtZurückZuPlayer()
    {
        KameraFahrtTarget.GetComponent<Animator>().SetTrigger("Back");
    }

    /// <summary>
    /// Ends the flight. It closes the cinematic overlay after 0.5 seconds and hands the camera back
    /// to the player. Because cutsceneDone is now true, the talk restarted 0.5 seconds later in
    /// phase 1 shows the NachCutscene lines.
    /// </summary>
    public void AfterKameraFahrt()
    {
        CinematicAnim.SetTrigger("EndEvent");
        playerUI.SetActive(true);
        Invoke("DeactivateCutsceneUI", 0.5f);
        cutsceneDone = true;
        cam.transform.GetChild(0).transform.GetComponent<CamerFollow>().followPlayer = true;
        Invoke("StartDialogue", 0.5f);
        kameraFahrt = false;
    }
    /// <summary>
    /// Releases the camera from this NPC and fades the panel out. DeactivateDialogueUI runs 0.4
    /// seconds later to decide what happens next.
    /// </summary>
    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        Invoke("DeactivateDialogueUI", 0.4f);
    }
    public void DeactivateCutsceneUI()
    {
        CinematicAnim.gameObject.SetActive(false);
    }
    /// <summary>
    /// Branches on the phase just played. Phase 1 before the cutscene keeps the player frozen and
    /// starts the camera flight. Phase 1 after the cutscene, phase 2 and phase 3 free the player
    /// and make the NPC interactable again; phase 1 then becomes 2 and phase 3 becomes 4, each
    /// followed by a save. The phase 4 block also frees the player, so it runs again straight after
    /// a change from 3 to 4 within the same call.
    /// </summary>
    public void DeactivateDialogueUI()
    {
        playing = false;
        DialogueUI.gameObject.SetActive(false);

        if (save.Phase == 1 && cutsceneDone == false)
        {
            StartCoroutine(StartMinecartCutscene());
        }

       
        else if (save.Phase == 1 && cutsceneDone == true || save.Phase == 2 || save.Phase == 3)
        {
            // Cancelling closePrompt stops a pending hide, and turning the prompt off and on
            // restarts its Animator so it shows again.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            cam.transform.GetChild(0).transform.GetComponent<CamerFollow>().followPlayer = true;
            this.Player.GetComponent<Player>().canMove = true;
            Sprites.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            inRange = true;
        }
        if (save.Phase == 1 && cutsceneDone == true)
        {
            save.Phase = 2;
            this.Player.GetComponent<Player>().Save();
        }

        if(save.Phase == 3)
        {
            save.Phase = 4;
            this.Player.GetComponent<Player>().Save();
        }
        if (save.Phase == 4)
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            cam.transform.GetChild(0).transform.GetComponent<CamerFollow>().followPlayer = true;
            this.Player.GetComponent<Player>().canMove = true;
            Sprites.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            inRange = true;
        }
    }
}
