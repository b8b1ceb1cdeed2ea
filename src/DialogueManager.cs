/*
 * Drives the dialogue box. StartDialogue freezes the player, shows the UI, fills a queue with the
 * sentences for the chosen language and shows the first one. Each later sentence appears when the
 * player presses jump, Space or the left mouse button while tapToContinue is set, and an empty
 * queue ends the dialogue. Ending plays the UI's Out animation; half a second later it returns
 * control to the player and re-enables the DialogueTrigger on the object that started the
 * conversation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


/// <summary>
/// Holds all information about the Dialogue UI of the game, handles opening and closing of the UI, along with prompting the Dialogue inside the UI.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    private Queue<string> sentences;
    public Image SpeakerIcon;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public GameObject dialogueUI;
    GameObject raumManager;
    private Player player;
    public float pitch = 1f;
    public bool typeText = true;
    public bool playing;
    public bool tapToContinue;
    public Dialogue currentDialogue;
    public GameObject TypeIndicator;
    public GameObject currentDialogueObject;
    void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<Player>();
        raumManager = GameObject.FindWithTag("Raumwechsler");
        sentences = new Queue<string>();
        
    }
    private void Update()
    {
       // Input advances only while the box is open, a dialogue is playing and a sentence is
       // showing.
       if(Input.GetButtonDown("ControllerJump")&& dialogueUI.activeInHierarchy && playing && tapToContinue|| Input.GetKeyDown(KeyCode.Space) && dialogueUI.activeInHierarchy && playing && tapToContinue || Input.GetMouseButtonDown(0) && dialogueUI.activeInHierarchy && playing && tapToContinue)
        {
            DisplayNextSentence();
        }
    }
    public void StartDialogue( Dialogue dialogue,GameObject dialogueObj)
    {
        currentDialogueObject = dialogueObj;
        currentDialogue = dialogue;
        dialogueText.text = "";
        playing = true;
        player.canMove = false;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        dialogueUI.SetActive(true);
        sentences.Clear();
        pitch = dialogue.pitchVoice;
        SpeakerIcon.sprite = dialogue.charPortrait;
        nameText.text = dialogue.charName;

        // Sprache 0 queues English and 1 queues German; any other value queues nothing, so the
        // first DisplayNextSentence ends the dialogue at once.
        if (PlayerPrefs.GetInt("Sprache", 0)==0)
        {
            foreach (string satz in dialogue.sentencesEnglisch)
            {
                sentences.Enqueue(satz);
            }
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 1 )
        {
            foreach (string satz in dialogue.sentencesDeutsch)
            {
                sentences.Enqueue(satz);
            }
        }
        

            DisplayNextSentence();


        
    }
    public void DisplayNextSentence()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        TypeIndicator.SetActive(false);
        tapToContinue = false;
        // An empty queue ends the dialogue instead of showing text, leaving tapToContinue false so
        // further presses are ignored.
        if (sentences.Count == 0)
        {
           
            
            
            endDialogue();

            return;
        }
        string satz = sentences.Dequeue();
        dialogueText.text = satz;
        TypeIndicator.SetActive(true);
        tapToContinue = true;
    }
   
    public void endDialogue()
    {
        // Clears the camera's NPC target before the box animates out.
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        dialogueUI.GetComponent<Animator>().SetTrigger("Out");
        Invoke("DeactivateUI", 0.5f);
        
    }
    public void DeactivateUI()
    {
        player.canMove = true;
        // The object passed to StartDialogue must carry a DialogueTrigger, which is re-enabled
        // here only after the box has closed.
        currentDialogueObject.GetComponent<DialogueTrigger>().canInteract();
        playing = false;
        dialogueUI.SetActive(false);

    }
}
