/*
 * Runs a race between the player and a racer body that follows the waypoints taken from
 * VisualisiereStrecke. StartRätsel counts down and then sets raceStart. While raceStart is true,
 * Update advances the timer and waypoints and FixedUpdate steers the body. The racer reaching the
 * last waypoint runs NarwalWins, and the player crossing NarwaalZiellinie runs MakiWins. Both open
 * the end screen with EndMiniGame handed over, which moves the player and picks the ai dialogue
 * from gewonnen. Tab or the controller menu button pauses the race into a prompt whose buttons
 * lead to MiniGameAbbrechen or weiterFliegen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class NarwaalWettrennen : MonoBehaviour
{
    public Transform [] strecke;
    public Transform nextWayPoint;
    public int wayPointIndex;
    public Rigidbody2D rb;
    public float speed;
    public bool raceStart;
    public bool TapToContinue;
    public Camera cam;
    public Transform positionAfterRace;
    public NPC_NarWaalWettrennen ai;

    public ParticleSystem konfettiPartikel, konfetti2;

    public bool gewonnen;

    public float timer;

    public GameObject CameraAtGoal;
    public GameObject TimerUI;

    public GameObject DialogueUI;

    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite FischSprite;

    public Button ÖffnenButton;
    public Button VerlassenButton;

    public GameObject TypeIndicator;


    /// <summary>
    /// This runs every time the object is enabled, so each race resets here. The racer aims at
    /// index 2 first, places itself at a fixed world position and takes that waypoint's rotation.
    /// Strecke therefore needs at least three entries.
    /// </summary>
    private void OnEnable()
    {
        wayPointIndex = 2;
        raceStart = false;
        strecke = FindObjectOfType<VisualisiereStrecke>().Strecke;
        nextWayPoint = strecke[2].transform;
        transform.position = new Vector3(333.11f, 18.57f, 0);
        transform.rotation = strecke[2].transform.rotation;

    }

    /// <summary>
    /// The timer is reset first, and the player is only released after four one-second waits, when
    /// raceStart turns on.
    /// </summary>
    public IEnumerator StartRätsel()
    {
        timer = 0;
        FindObjectOfType<InventoryManager>().OpenMinigame();
        FindObjectOfType<UIManager>().TimerSign.SetActive(true);

        yield return new WaitForSeconds(1);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = true;
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = ("3");

        yield return new WaitForSeconds(1);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = ("2");

        yield return new WaitForSeconds(1);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = ("1");

        yield return new WaitForSeconds(1);
        FindObjectOfType<SoundManager>().CountDownGoo();
        // Sprache 0 shows "GO!" and 1 shows "LOS!". Any other value leaves "1" on screen for the
        // last second.
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = ("GO!");
        }
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = ("LOS!");
        }

        yield return new WaitForSeconds(1);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToMinigameAudio();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;

        FindObjectOfType<Player>().canMove = true;
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().isKinematic = false;

        raceStart = true;
    }

    /// <summary>
    /// Clearing raceStart freezes the timer at the moment the racer arrives.
    /// </summary>
    public IEnumerator NarwalWins()
    {
        FindObjectOfType<SoundManager>().CountDownGoo();

        raceStart = false;
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(1);


        CameraAtGoal.SetActive(true);

        // EndMiniGame reads this flag to choose the losing dialogue.
        gewonnen = false;


        yield return new WaitForSeconds(2);

        FindObjectOfType<UIManager>().TimerSign.SetActive(false);

        // The last argument tells OpenGameEndUI who won: false here, true in MakiWins.
        FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Wettrennen", timer, EndMiniGame, false);
    }

    public IEnumerator MakiWins()
    {
        FindObjectOfType<SoundManager>().CountDownGoo();
        raceStart = false;
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(1);

        konfettiPartikel.Play();
        konfetti2.Play();

        gewonnen = true;

        yield return new WaitForSeconds(2);

        FindObjectOfType<UIManager>().TimerSign.SetActive(false);

        FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Wettrennen", timer, EndMiniGame, true);
    }
    private void Update()
    {
        if (raceStart == true)
        {
            // && binds tighter than ||, so each input is paired with its own checks. Checking that
            // DialogueUI is inactive stops the prompt from opening again while it is already
            // showing.
            if (Input.GetKeyDown(KeyCode.Tab) && raceStart == true && DialogueUI.activeInHierarchy == false || Input.GetButtonDown("Controller Menu Button") && raceStart == true && DialogueUI.activeInHierarchy == false)
            {
                StartCoroutine(StartAbbrechenDialogue());
            }

            // For example, a timer of 125.7 gives minutes = 2 and seconds = 125.7 − 120 → 5. The
            // format pads both to two digits, giving "02:05".
            timer += Time.deltaTime;
            int minutes = Mathf.FloorToInt(timer / 60F);
            int seconds = Mathf.FloorToInt(timer - minutes * 60);

            string TIMERSTRING = string.Format("{00:00}:{01:00}", minutes, seconds);
            FindObjectOfType<UIManager>().TimerSign.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = TIMERSTRING;
        }

        // A waypoint counts as reached within 0.3 units. The raceStart check keeps waypoints from
        // advancing while paused or after the race ends.
        if (Vector2.Distance(transform.position, nextWayPoint.position) <= 0.3f && raceStart == true)
        {
            // The end is detected by comparing against the last Transform in strecke, not by the
            // index.
            if (nextWayPoint == strecke[strecke.Length-1])
            {
                // StartCoroutine runs NarwalWins up to its first wait, which clears raceStart
                // right away. That keeps the next frame from starting it again.
                StartCoroutine(NarwalWins());
                return;
            }
            else
            {
                wayPointIndex++;
                nextWayPoint = strecke[wayPointIndex];
            }
        }
    }

    private void FixedUpdate()
    {
        if (raceStart == true)
        {
            Vector2 direction = (nextWayPoint.position - transform.position);
            direction.Normalize();
            rb.velocity = (direction * speed);
            // Lerp with 0.125 closes 12.5% of the remaining rotation each physics step. A 80° gap
            // becomes 70° after one step.
            transform.rotation = Quaternion.Lerp(transform.rotation, nextWayPoint.rotation, 0.125f);
        }
        else
        {
            // Without this, the body would keep its last velocity while the race is paused or
            // over.
            rb.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Clearing raceStart pauses the timer and stops the racer through FixedUpdate. weiterFliegen
    /// later sets it back.
    /// </summary>
    public IEnumerator StartAbbrechenDialogue()
    {
        raceStart = false;
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;


        DialogueUI.SetActive(true);
        dialogueName.text = ("Naro");
        dialogueIcon.sprite = FischSprite;

        // Sprache 1 selects the first line and 0 the second; any other value keeps the previous
        // text.
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            dialogueText.text = ("Wie?! Du gibst schon auf?! Ach Mann, was bist du denn für ein Schwächling...");
        }
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            dialogueText.text = ("What?! Are you really giving up already?! Oh dude, you are such a loser...");
        }

        yield return new WaitForSeconds(0.5f);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");

        Cursor.visible = true;
        // Listeners are cleared before new ones are added, so opening the prompt again does not
        // attach MiniGameAbbrechen or weiterFliegen twice.
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        ÖffnenButton.onClick.AddListener(MiniGameAbbrechen);
        VerlassenButton.onClick.AddListener(weiterFliegen);

        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = ("Ja, bitte!");
            VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = ("Nein!");
        }
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = ("Yes, please!");
            VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = ("Nope!");
        }
    }

    public void weiterFliegen()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueUI.SetActive(false);
        raceStart = true;
        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = false;
    }

    /// <summary>
    /// This leaves canMove false because the ai dialogue starts right after. MiniGameAbbrechen sets
    /// canMove true and starts no dialogue.
    /// </summary>
    public void EndMiniGame()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
        FindObjectOfType<UIManager>().TimerSign.SetActive(false);
        CameraAtGoal.SetActive(false);
        GameObject.FindWithTag("Player").transform.position = positionAfterRace.position;
        GameObject.FindWithTag("Player").transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, 0);
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().isKinematic = false;

        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if (gewonnen == true)
        {
            ai.DialogRennenGewonnen();
        }
        else
        {
            ai.DialogRennenVerloren();
        }

        FindObjectOfType<InventoryManager>().EndMinigame();
        // Disabling the parent means the next enable runs OnEnable again and resets the racer.
        transform.parent.gameObject.SetActive(false);
    }
    public void MiniGameAbbrechen()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
        FindObjectOfType<UIManager>().TimerSign.SetActive(false);
        CameraAtGoal.SetActive(false);
        GameObject.FindWithTag("Player").transform.position = positionAfterRace.position;
        GameObject.FindWithTag("Player").transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, 0);
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().isKinematic = false;

        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<InventoryManager>().EndMinigame();
        transform.parent.gameObject.SetActive(false);
    }
}
