/*
 * Drives an NPC whose behaviour follows p.save.WakeUpBenediktQuest: below 2 it speaks the
 * Strang_Schlafen lines, at 2 it runs a potion cutscene, and above 2 it speaks the Strang_Wach
 * lines. The cutscene starts in TrankAktivieren, which shows the cinematic UI and, after 1 s,
 * reveals the potion and sets rotateTrank. Update then turns the potion to 120 degrees and starts
 * Aufwachen, which goes through the white screen, seats the NPC, moves gilbert to its BarPosition
 * and opens the Strang_Aufgewacht dialogue. Its end raises the quest from 2 to 3 and saves.
 * Dialogue uses a queue: StartDialogue fills it, and DisplayNextSentence shows one line per tap
 * until it is empty.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NPC_Benedikt : MonoBehaviour
{
    [TextArea(3, 10)]
    public string[] Strang_Schlafen;
    [TextArea(3, 10)]
    public string[] Strang_Schlafen_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_Aufgewacht;
    [TextArea(3, 10)]
    public string[] Strang_Aufgewacht_Englisch;

    [TextArea(3, 10)]
    public string[] Strang_Wach;
    [TextArea(3, 10)]
    public string[] Strang_Wach_Englisch;

    public GameObject AufweckTrank;
    public GameObject SpawnParticles;
    public bool rotateTrank;
    public Animator CinematicUI;
    public Animator DialogueUI;
    public Animator WhiteScreen;

    public Player p;

    public bool inRange;
    public bool TapToContinue;

    public bool playing;
    public Queue<string> sentences;

    public Sprite DialogueIcon;
    public TextMeshProUGUI nameText;
    public Image DialoguePortrait;
    public TextMeshProUGUI text;

    public NPC_Gilbert gilbert;

    public GameObject TypeIndicator;

    public Animator InteractionPrompt;

    private void Start()
    {
        sentences = new Queue<string>();
    }

    private void OnEnable()
    {
        // Checked each time the object is enabled: steps 0 to 2 play the AudioSource, which
        // Aufwachen later stops. Later steps trigger Sit, so an NPC that is already awake appears
        // seated.
        if (p.save.WakeUpBenediktQuest == 0 || p.save.WakeUpBenediktQuest == 1 || p.save.WakeUpBenediktQuest == 2)
        {
            GetComponent<AudioSource>().Play();
        }
        if (p.save.WakeUpBenediktQuest > 2)
        {
            GetComponent<Animator>().SetTrigger("Sit");
        }

        playing = false;
    }

    float pitchVoice = 1;

    void Update()
    {

        // At 118 degrees or more the rotation snaps to exactly 120, and rotateTrank becomes false,
        // so Aufwachen starts once and both blocks stop. At 150 degrees per second, a 118-degree
        // sweep takes about 0.79 s.
        if (rotateTrank)
        {
            if (AufweckTrank.transform.rotation.eulerAngles.z >= 118)
            {
                rotateTrank = false;
                AufweckTrank.transform.rotation = Quaternion.Euler(0, 0, 120);
                StartCoroutine(Aufwachen());
            }
        }
        
        if (rotateTrank)
        {
            if (AufweckTrank.transform.rotation.eulerAngles.z < 120)
            {
                AufweckTrank.transform.Rotate(0, 0, 150 * Time.deltaTime);
            }

        }


        // StartDialogue and TrankAktivieren both clear inRange, which stops this from firing again
        // during a conversation or the cutscene.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && p.canMove)
        {
            ChooseAndStartDialogue();
        }

        if (TapToContinue && Input.GetKeyDown(KeyCode.Space) || TapToContinue && Input.GetButtonDown("ControllerJump") || Input.GetMouseButtonDown(0) && TapToContinue)
        {
            DisplayNextSentence();
        }
    }




    public void ChooseAndStartDialogue()
    {
        playing = true;
        // For example, step 1 gives the Schlafen lines, step 2 the cutscene and step 3 the Wach
        // lines.
        if (p.save.WakeUpBenediktQuest < 2)
        {
            StartDialogue("Schlafen");
        }
        else if (p.save.WakeUpBenediktQuest == 2)
        {
            StartCoroutine(TrankAktivieren());
        }
        else if (p.save.WakeUpBenediktQuest > 2)
        {
            StartDialogue("Wach");
        }
    }

    public IEnumerator TrankAktivieren()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        // The potion is used up here, but the quest stays at 2 until DeactivateDialogueUI runs
        // after the Aufgewacht dialogue.
        p.save.Items.Remove("WakeupPotion");
        inRange = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        p.canMove = false;


        if (!CinematicUI.gameObject.activeInHierarchy)
        {
            CinematicUI.gameObject.SetActive(true);
        }

        p.DeactivateUIBeforeCutscene();
        // The cinematic UI is shown first; one second later particles spawn and the potion
        // appears, and rotation begins.
        yield return new WaitForSeconds(1);
        Instantiate(SpawnParticles, AufweckTrank.transform.position, Quaternion.identity);
        AufweckTrank.SetActive(true);

        rotateTrank = true;
    }

    public void StartDialogue(string Phase)
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;
        Cursor.visible = true;
        //StopPlayer
        p.GetComponent<Movement>().TestAnim.SetBool("Running", false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.canMove = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;


        inRange = false;
        sentences.Clear();

        if (!DialogueUI.gameObject.activeInHierarchy)
        {
            DialogueUI.gameObject.SetActive(true);
            nameText.text = "Benedikt";
            DialoguePortrait.sprite = DialogueIcon;
        }

        // The phase names are exact strings; an unknown phase queues nothing, so
        // DisplayNextSentence ends the dialogue at once. "Sprache" selects the language as 1 or 0.
        if (Phase == "Schlafen")
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {

                foreach (var item in Strang_Schlafen)
                {
                    sentences.Enqueue(item);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (var item in Strang_Schlafen_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
        }

        else if (Phase == "Aufgewacht")
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {

                foreach (var item in Strang_Aufgewacht)
                {
                    sentences.Enqueue(item);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (var item in Strang_Aufgewacht_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
        }

        else if (Phase == "Wach")
        {
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                foreach (var item in Strang_Wach)
                {
                    sentences.Enqueue(item);
                }
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                foreach (var item in Strang_Wach_Englisch)
                {
                    sentences.Enqueue(item);
                }
            }
        }

        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        TypeIndicator.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        TapToContinue = false;
        // An empty queue closes the dialogue instead of dequeuing.
        if (sentences.Count == 0 || sentences == null)
        {
            EndDialogue();
            return;
        }


        var sentence = sentences.Dequeue();
        text.text = sentence;
        TypeIndicator.SetActive(true);
        TapToContinue = true;
    }

    public void EndDialogue()
    {
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Cursor.visible = false;
        DialogueUI.SetTrigger("Out");
        // The 0.3 s delay lets the Out animation finish before the panel is switched off.
        Invoke("DeactivateDialogueUI", 0.3f);

    }

    public void DeactivateDialogueUI()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);

        p.canMove = true;
        playing = false;
        DialogueUI.gameObject.SetActive(false);
        // Only the dialogue after the cutscene reaches this point with step 2, since the Schlafen
        // and Wach branches need step below or above 2, so this marks the NPC as woken.
        if (p.save.WakeUpBenediktQuest == 2)
        {
            p.save.WakeUpBenediktQuest = 3;
        }

        p.Save();

        // The player is still inside the trigger, so range and the highlight material are restored
        // without waiting for OnTriggerEnter2D.
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    /// <summary>
    /// Waits 2 s, 0.5 s, 0.3 s, 1 s and 0.5 s, 4.3 s in total, before the dialogue opens. Disabling
    /// and then enabling the white screen restarts its animation, and the seating, gilbert's move
    /// and the sound stop all happen while it covers the scene.
    /// </summary>
    public IEnumerator Aufwachen()
    {
        AufweckTrank.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        Instantiate(SpawnParticles, AufweckTrank.transform.position, Quaternion.identity);
        AufweckTrank.SetActive(false);
        
        yield return new WaitForSeconds(0.5f);
        WhiteScreen.gameObject.SetActive(false);
        WhiteScreen.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        GetComponent<Animator>().SetTrigger("Sit");
        gilbert.transform.position = gilbert.BarPosition.position;
        GetComponent<AudioSource>().Stop();

        yield return new WaitForSeconds(1);
        WhiteScreen.gameObject.SetActive(false);
        CinematicUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(0.5f);
        DeactivateCutsceneUI();
        p.ActivateUIAfterCutscene();
        StartDialogue("Aufgewacht");
    }

    public void DeactivateCutsceneUI()
    {
        CinematicUI.gameObject.SetActive(false);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Also requires the cinematic UI to be hidden, so the prompt does not reappear during the
        // cutscene.
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy && !CinematicUI.gameObject.activeInHierarchy)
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
        if (collision.gameObject.CompareTag("Player") && !DialogueUI.gameObject.activeInHierarchy)
        {
            // closePrompt hides the prompt 0.1 s later, after its Close animation, unless a new
            // trigger entry cancels it.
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
}
