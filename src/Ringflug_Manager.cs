/*
 * Runs a timed ring-flying minigame whose rings are this object's children. StartMinigame hides
 * the player UI and plays a 3-2-1-GO countdown with beeps. It then swaps the music and lets
 * pelipePlayer move, and from that point Update counts the timer down. RingDurchflogen adds to the
 * score and wins once Ringe is empty; running out of time loses. Both endings stop movement, which
 * also stops the timer, and open the shared end screen with pelipeController.EndMinigame as its
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Ringflug_Manager : MonoBehaviour
{
    public List<GameObject> Ringe;
    int RingeGesamt;
    public int score;
    public float timer;
    public GameObject DialogueUI;
    public GameObject MinigameUI;
    public TextMeshProUGUI ZeitÜbrigText;
    public TextMeshProUGUI RingeDurchflogenText;
    public Player pelipePlayer;

    [Header("Dialog Stuff")]
    public float pitchVoice = 1.0f;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite FischSprite;
    public Button ÖffnenButton;
    public Button VerlassenButton;
    public GameObject TypeIndicator;
    public GameObject playerUI;
    public Pelipe_Controller pelipeController;
    public ParticleSystem FedernVFX;

    // Start is called before the first frame update
    void Start()
    {
        // Children are appended to whatever Ringe already holds, and RingeGesamt keeps the total
        // count as it is at this moment.
        foreach(Transform child in transform)
        {
            Ringe.Add(child.gameObject);
        }
        RingeGesamt = Ringe.Count;
    }



    public IEnumerator StartMinigame()
    {
        // CountDownText must be active when this starts, because GameObject.Find skips inactive
        // objects. The coroutine deactivates it at the end.
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = true;
        playerUI.SetActive(false);
        MinigameUI.SetActive(true);
        FindObjectOfType<InventoryManager>().OpenMinigame();
        yield return new WaitForSeconds(1f);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "3";
        FindObjectOfType<SoundManager>().CountDownBeep();
        yield return new WaitForSeconds(1f);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "2";
        FindObjectOfType<SoundManager>().CountDownBeep();
        yield return new WaitForSeconds(1f);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "1";
        FindObjectOfType<SoundManager>().CountDownBeep();
        yield return new WaitForSeconds(1f);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "GO!";
        FindObjectOfType<SoundManager>().CountDownGoo();
        yield return new WaitForSeconds(0.5f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToMinigameAudio();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().gameObject.SetActive(false);
        pelipePlayer.canMove = true;
        FedernVFX.Play();
    }

    public void RingDurchflogen()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_CoinCollect(transform.position);
        score++;
        // The win fires only when the Ringe list is empty; Pelipe_Controller removes each ring
        // flown through from it.
        if (Ringe.Count == 0)
        {
            MinigameGewonnen();
        }
    }

    public void MinigameGewonnen()
    {
        FedernVFX.Stop();
        pelipePlayer.canMove = false;
        FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Ringflug", timer, new UnityEngine.Events.UnityAction(pelipeController.EndMinigame), true);
        
    }

    public void MinigameVerloren()
    {
        FedernVFX.Stop();
        pelipePlayer.canMove = false;
        FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Ringflug", timer, new UnityEngine.Events.UnityAction(pelipeController.EndMinigame), false);
        
    }

    // Update is called once per frame
    void Update()
    {
        // The counter shows rings scored against the starting total, for example 3/10.
        RingeDurchflogenText.text = score.ToString() + "/" + RingeGesamt.ToString();
        // Time runs only while pelipePlayer can move, so the timer is frozen during the countdown
        // and after either ending.
        if (pelipePlayer.canMove)
        {
            if(timer > 0)
            {
                timer -= Time.deltaTime;
                // Example: a timer of 75.4 gives minutes 1 and seconds 15, shown as 01:15.
                int minutes = Mathf.FloorToInt(timer / 60F);
                int seconds = Mathf.FloorToInt(timer - minutes * 60);
                ZeitÜbrigText.text = string.Format("{00:00}:{01:00}", minutes, seconds);
            }
            else
            {
                // MinigameVerloren sets canMove to false, so this branch runs only once per game.
                ZeitÜbrigText.text = "00:00";
                MinigameVerloren();
            }
        }
    }
}
