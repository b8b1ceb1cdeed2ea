/*
 * Runs the billiard minigame. OpenBillardTisch resets the table, cue ball and shot count, then
 * starts a countdown coroutine that raises the rack through DreieckHoch about five seconds later
 * and lets the cue shoot. The shared gameRunning flag gates the abort dialogue, which either
 * resumes play via weiterFliegen or ends the game. SchwarzeKugelVersenkt decides win or loss from
 * whether any ball in Bälle is still active and hands the shot count to the tutorial manager's end
 * screen, whose callback is EndMinigame. EndMinigame restores the player and audio, stops pending
 * coroutines and deactivates this object, so it has to be reactivated before the next
 * OpenBillardTisch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BilliardMinigame : MonoBehaviour
{
    public GameObject Kö;
    public GameObject WhiteBall;
    public Transform startPosWhiteBall;
    public GameObject Dreieck;
    /// <summary>
    /// Balls that can be potted; SchwarzeKugelVersenkt counts the game as won only when every one
    /// of them is inactive.
    /// </summary>
    public GameObject[] Bälle;
    /// <summary>
    /// Rest positions matching Bälle by index, filled from the scene on the first open while
    /// element 0 is still zero.
    /// </summary>
    public Vector2[] BallPositions;
    /// <summary>
    /// Shot counter shown in ShotsText each frame and passed to the end screen as the score; reset
    /// to 0 on every open.
    /// </summary>
    public int shots;
    [Header("UI")]
    public TextMeshProUGUI ShotsText;
    public TextMeshProUGUI ShotsÜberschrift;
    public GameObject Kneipe;
    public Camera KneipeCam, MinigameCam;
    public Player p;
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText, dialogueName;
    public Image dialogueIcon;
    public Sprite FischSprite;
    public Button ÖffnenButton, VerlassenButton;
    public GameObject TypeIndicator;
    /// <summary>
    /// True only while the player may play; it gates the abort key and is cleared during the
    /// countdown, during the abort dialogue and after a win.
    /// </summary>
    public bool gameRunning;
    

    public void OpenBillardTisch(){
        // The first open captures the scene layout: with BallPositions[0] still (0,0), every
        // ball's current position is stored, and later opens reuse those values to re-rack, so the
        // array needs at least as many entries as Bälle.
        if(BallPositions[0] == Vector2.zero){
            for(int i = 0; i < Bälle.Length; i++){
            BallPositions[i] = Bälle[i].transform.position;
        }}
        // Sprache 0 selects English text and 1 German; any other value leaves the previous heading
        // in place.
        if(PlayerPrefs.GetInt("Sprache", 0) == 0){
        ShotsÜberschrift.text = "Shots:"; 
        }
        if(PlayerPrefs.GetInt("Sprache", 0) == 1){
        ShotsÜberschrift.text = "Stöße"; 
        }
        shots = 0;
        Kö.GetComponent<KöController>().canShootBall = false;
        Kö.GetComponent<KöController>().lr.enabled = false;
        // Turning the cue off and on again re-runs its OnDisable/OnEnable callbacks; StartBillard
        // hides it once more right after.
        Kö.SetActive(false);
        Kö.SetActive(true);
        WhiteBall.transform.position = startPosWhiteBall.position;
        WhiteBall.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Re-enabling matters because the win check treats inactive balls as potted; velocities
        // are zeroed so no motion carries over from the last game.
        for(int i = 0; i < Bälle.Length; i++){
            Bälle[i].SetActive(true);
            Bälle[i].transform.position = BallPositions[i];
            Bälle[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        // Needs this object to be active; StartBilliard activates it before calling here.
        StartCoroutine(StartBillard());

    }

   /// <summary>
   /// The countdown waits 1 s, shows "3", "2", "1" and GO/LOS one second apart, then waits a final
   /// second before hiding the text and raising the rack, about 5 s in all. The text object is
   /// looked up by name at each step, so it must be active under the name CountDownText.
   /// </summary>
   public IEnumerator StartBillard(){
        gameRunning = false;
        Kö.GetComponent<KöController>().lr.enabled = false;
        Kö.SetActive(false);
        FindObjectOfType<InventoryManager>().OpenMinigame();
        yield return new WaitForSeconds(1f);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = true;
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "3";
        yield return new WaitForSeconds(1f);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "2";
        yield return new WaitForSeconds(1f);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "1";
        yield return new WaitForSeconds(1f);
        FindObjectOfType<SoundManager>().CountDownGoo();
        if(PlayerPrefs.GetInt("Sprache", 0) == 0){
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "GO!";
         }
         if(PlayerPrefs.GetInt("Sprache", 0) == 1){
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "LOS!";
         }
        yield return new WaitForSeconds(1f);
        // Minigame music starts only after the countdown; EndMinigame swaps back to the default
        // audio.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToMinigameAudio();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        DreieckHoch();        
    }

    /// <summary>
    /// Triggers the rack's Start animation and only then enables the cue, its line and gameRunning.
    /// </summary>
    public void DreieckHoch(){
        Dreieck.GetComponent<Animator>().SetTrigger("Start");
        Kö.SetActive(true);
        Kö.GetComponent<KöController>().canShootBall = true;
        Kö.GetComponent<KöController>().lr.enabled = true;
        gameRunning = true;
    }

    /// <summary>
    /// Puts the cue ball back at its start position and stops it, without touching the shot count.
    /// </summary>
    public void ResetWhiteBall(){
        WhiteBall.transform.position = startPosWhiteBall.position;
        WhiteBall.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// Any ball in Bälle that is still active makes the end screen open with false. Only when all
    /// of them are inactive does it open with true and clear gameRunning. Either way EndMinigame is
    /// the callback and shots is the reported score.
    /// </summary>
    public void SchwarzeKugelVersenkt(){
        foreach(GameObject ball in Bälle){
                if(ball.activeInHierarchy){
                    FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Billard", shots, EndMinigame, false);
                
                 return;
                }    
            }
        FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Billard", shots, EndMinigame, true);
        gameRunning = false;
        return;
    
    }

    void Update()
    {
        // Refreshed every frame, so other code only needs to change shots.
        ShotsText.text = shots.ToString();

        // Tab or the controller menu button opens the abort dialogue only while playing and with
        // no dialogue shown. The coroutine clears gameRunning at once, so it cannot be started
        // twice.
        if((Input.GetKeyDown(KeyCode.Tab) && !DialogueUI.activeInHierarchy && gameRunning) || (Input.GetButtonDown("Controller Menu Button") && !DialogueUI.activeInHierarchy && gameRunning)){
            StartCoroutine(StartAbbrechenDialogue());
        }
    }

    public IEnumerator StartAbbrechenDialogue(){
        gameRunning = false;
        DialogueUI.SetActive(true);
        dialogueName.text = "Krabu";
        dialogueIcon.sprite = FischSprite;
        if(PlayerPrefs.GetInt("Sprache", 0) == 1 ){
        dialogueText.text = "Möchtest du die Partie wirklich schon beenden? Du hast noch nicht alle Kugeln versenkt...!";
        }
        
        if(PlayerPrefs.GetInt("Sprache", 0) == 0 ){
        dialogueText.text = "Do you really want to give up here? You have not potted all balls yet...";
        }
        // The answer buttons animate in half a second after the question text appears.
        yield return new WaitForSeconds(0.5f);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
        Cursor.visible = true;
        // Clearing the listeners first keeps answers from a previous dialogue from firing too; Yes
        // ends the game, No resumes it.
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        ÖffnenButton.onClick.AddListener(EndMinigame);
        VerlassenButton.onClick.AddListener(weiterFliegen);
        if(PlayerPrefs.GetInt("Sprache", 0) == 1 ){
        ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Ja, bitte!";
        VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nein!";
        
        }
         if(PlayerPrefs.GetInt("Sprache", 0) == 0 ){
        ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Yes, please!";
        VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nope!";
        }
    }

    /// <summary>
    /// Closes the dialogue and sets gameRunning again 0.1 s later through InputBackToPlayer, which
    /// is called by name, so renaming that method breaks resuming.
    /// </summary>
    public void weiterFliegen(){
        Cursor.visible = false;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        DialogueUI.SetActive(false);
        Invoke("InputBackToPlayer", 0.1f);
    }
    public void InputBackToPlayer(){
       gameRunning = true; 
    }
    /// <summary>
    /// Shared exit for the abort answer and the end screen. It hides the dialogue, the end screen
    /// and the countdown, and stops this object's coroutines, including a running countdown. It
    /// then hands control and physics back to the player, notifies the InventoryManager and finally
    /// deactivates this object.
    /// </summary>
    public void EndMinigame(){
        Cursor.visible = false;
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        DialogueUI.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        StopAllCoroutines();
        GameObject.FindWithTag("Player").GetComponent<Player>().ui.DeactiveUIInCutscene.SetActive(true);
        // Undoes the kinematic body and movement lock set in BilliardTrigger.StartBilliard.
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        p.canMove = true;
        FindObjectOfType<InventoryManager>().EndMinigame();
        transform.gameObject.SetActive(false);
    }

    
}
