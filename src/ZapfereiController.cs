/*
 * Runs a timed drink-mixing minigame. Each activation resets the round and starts a countdown
 * coroutine; when it ends, minigameRunning is set and the first order spawns with a random target
 * colour. During play the stick moves the glass between fixed points, and when the glass's liquid
 * is full its colour is compared with the order, a correct or wrong popup appears, the glass
 * empties and the next order slides in while the previous one slides out in FixedUpdate. When the
 * 90 s timer runs out, points are paid as coins and the end screen opens; the cancel input opens a
 * confirm dialogue that either resumes or ends the round.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZapfereiController : MonoBehaviour
{
    /// <summary>
    /// Positions the glass can snap to horizontally; currentGlasPosi indexes into this array.
    /// </summary>
    public Transform[] GlasPoints;
    public int currentGlasPosi;

    public GameObject Glas;

    public GameObject BestellungPrefab;

    public GameObject doneBestellung;
    public GameObject newBestellung;

    public Transform BestellungLeft;
    public Transform BestellungMid;
    public Transform BestellungRight;

    /// <summary>
    /// Colour of the current order, set by GetRandomColour32 and compared with the glass liquid
    /// when the glass fills.
    /// </summary>
    public Color32 currentC;

    public TextMeshProUGUI timerText;
    public TextMeshProUGUI pointsText;

    public int points;
    public float timer;

    public GameObject Correct;
    public GameObject False;

    public Transform PopUpLoc;

    /// <summary>
    /// Every order spawned since the last reset; ResetMinigame destroys and clears them.
    /// </summary>
    public List<GameObject> vorhandeneBestellungen;

    public TextMeshProUGUI timeLeftTitle;
    public TextMeshProUGUI pointsTitle;

    public Camera ZapfereiCam;
    public Camera KneipeCam;

    private float pitchVoice = 1;

    public Player p;

    public bool minigameRunning;

    /// <summary>
    /// Edge detector for the stick: a move is taken only when it was at rest, so holding it moves
    /// the glass one step.
    /// </summary>
    private bool controllerInMiddle = true;

    private void Start()
    {
        currentGlasPosi = 0;
    }
    /// <summary>
    /// Runs on every activation; EndMinigame deactivates this object, so the next activation starts
    /// a fresh round with a 90 s timer.
    /// </summary>
    private void OnEnable()
    {
        // Sprache values 1 and 0 select the two label languages; any other value leaves the labels
        // as they were.
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            timeLeftTitle.text = "Zeit:";
            pointsTitle.text = "Punkte:";
        }
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            timeLeftTitle.text = "Time:";
            pointsTitle.text = "Points:";
        }
        timer = 90;
        ResetMinigame();
    }
    
    private void Update()
    {
        // Only x follows the selected point; the glass keeps its own y.
        Glas.transform.position = new Vector2(GlasPoints[currentGlasPosi].position.x, Glas.transform.position.y);
        
        // controller input
        if (minigameRunning)
        {
            if ((controllerInMiddle && Input.GetAxisRaw("Horizontal") >= 0.4) || (controllerInMiddle && Input.GetAxisRaw("Horizontal") <= -0.4))
            {
                controllerInMiddle = false;
                // von links nach rechts:
                if (Input.GetAxisRaw("Horizontal") > 0.4)
                {
                    // Movement wraps: with 4 points, moving right from index 3 goes to 0, and
                    // moving left from 0 goes to 3.
                    if (currentGlasPosi >= GlasPoints.Length - 1)
                    {
                        currentGlasPosi = 0;
                    }
                    else
                    {
                        currentGlasPosi += 1;
                    }
                }
                // von rechts nach links:
                if (Input.GetAxisRaw("Horizontal") < -0.4)
                {
                    if (currentGlasPosi <= 0)
                    {
                        currentGlasPosi = GlasPoints.Length - 1;
                    }
                    else
                    {
                        currentGlasPosi -= 1;
                    }
                }
            }

        }
        
        // Rearmed only when the smoothed axis is back at exactly 0.
        if (!controllerInMiddle && Input.GetAxis("Horizontal") == 0)
        {
            controllerInMiddle = true;           
        }
        
        // minigame abbrechen
        if ((Input.GetKeyDown(KeyCode.Tab) && minigameRunning && !DialogueUI.activeInHierarchy))
        {
            StartCoroutine(StartAbbrechenDialogue());
            
        }

        if ((Input.GetButtonDown("Controller Menu Button") && minigameRunning && !DialogueUI.activeInHierarchy))
        {
            StartCoroutine(StartAbbrechenDialogue());
           
        }

        // The liquid child's y scale is the fill level; at 0.93 or more the glass counts as full
        // and is judged. This check runs even while the round is paused.
        if (Glas.transform.GetChild(0).transform.localScale.y >= 0.93f)
        {
            Glas.GetComponent<ZapfereiGlas>().LiquidInsgesamt = 0;
            Glas.transform.GetChild(0).transform.localScale = new Vector2(Glas.transform.GetChild(0).transform.localScale.x, 0);
            Debug.Log("Glas voll!");
            
            // Color32 converts to Color in the 0–1 range, and ColorEquals adds a point on a match.
            // Example: order (200,50,50) is about (0.78,0.20,0.20); liquid (0.5,0.5,0.1) differs
            // by 0.28, 0.30 and 0.10, all within 0.6, so it scores.
            if (ColorEquals(currentC, Glas.GetComponent<ZapfereiGlas>().LiquidSprite.GetComponent<SpriteRenderer>().color))
            {
                Instantiate(Correct, PopUpLoc.position, Quaternion.identity);
            }
            else
            {
                Instantiate(False, PopUpLoc.position, Quaternion.identity);
            }
            // Glass mix and liquid colour go back to empty and white before the next order
            // arrives.
            Glas.GetComponent<ZapfereiGlas>().r = 0;
            Glas.GetComponent<ZapfereiGlas>().g = 0;
            Glas.GetComponent<ZapfereiGlas>().b = 0;
            Glas.transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);           
            NewBestellung();
        }

        if (minigameRunning)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                // Example: timer 75.4 gives minute 1 and seconds 15, shown as 01:15.
                float minute = Mathf.FloorToInt(timer / 60);
                float seconds = Mathf.FloorToInt(timer - minute * 60);

                timerText.text = string.Format("{00:00}:{01:00}", minute, seconds);
            }
            else
            {
                timerText.text = "00:00";
            }
        }

        pointsText.text = points.ToString();

        // TimeOver clears minigameRunning, so it runs once per round.
        if (timer <= 0 && minigameRunning)
        {
            TimeOver();
        }
    }

    /// <summary>
    /// Moves orders like a conveyor: the new order slides left from BestellungRight to
    /// BestellungMid and the previous one on to BestellungLeft, each at 10 units/s and stopped
    /// within 0.3 units of its target.
    /// </summary>
    public void FixedUpdate()
    {
        // sobald es neue Bestellung gibt:        
        if (newBestellung != null)
        {
            // wenn noch nicht in der Mitte angekommen:
            if (Vector2.Distance(newBestellung.transform.position, BestellungMid.position) > 0.3f)
            {            
                newBestellung.GetComponent<Rigidbody2D>().velocity = Vector2.left * 10;
            }
            else
            {                
                newBestellung.GetComponent<Rigidbody2D>().velocity = Vector2.zero;               
            }
        }

        if (doneBestellung != null)
        {
            if (Vector2.Distance(doneBestellung.transform.position, BestellungLeft.position) > 0.3f)
            {
                doneBestellung.GetComponent<Rigidbody2D>().velocity = Vector2.left * 10;
            }
            else
            {
                doneBestellung.GetComponent<Rigidbody2D>().velocity = Vector2.zero;               
            }
        }
    }

    public void TimeOver()
    {
        // Stops input and the timer before paying out and opening the end screen, which gets
        // EndMinigame as its callback.
        minigameRunning = false;

        // Each point is worth 10 coins, so 7 points add 70; leaving through the cancel dialogue
        // pays nothing.
        int addMoney = points;
        addMoney *= 10;
        if(points > 0)
        {
            p.save.coinsSaved += addMoney;
        }
        
        // Minigame end UI öffnen:
        FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("GetränkMixer", points, EndMinigame, true);
    }
    
    /// <summary>
    /// Shows 3, 2, 1 and a start text one second apart, then starts the round and spawns the first
    /// order, about 4 s after the call.
    /// </summary>
    public IEnumerator StartZapferei()
    {
        FindObjectOfType<InventoryManager>().OpenMinigame();
        float minute = Mathf.FloorToInt(timer / 60);
        float seconds = Mathf.FloorToInt(timer - minute * 60);
        timerText.text = string.Format("{00:00}:{01:00}", minute, seconds);

        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = true;
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "3";
        yield return new WaitForSeconds(1);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "2";
        yield return new WaitForSeconds(1);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "1";
        yield return new WaitForSeconds(1);
        FindObjectOfType<SoundManager>().CountDownGoo();
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "GO!";
        }
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "LOS!";
        }
        yield return new WaitForSeconds(1);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToMinigameAudio();

        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        minigameRunning = true;

        NewBestellung();
    }

    private Color32 GetRandomColour32()
    {
        // Integer Random.Range excludes 255, so each channel is 0–254 with full alpha; storing the
        // colour in currentC keeps the order's colour and the judged target the same.
        currentC = new Color32((byte)Random.Range(0, 255), (byte)Random.Range(0, 255), (byte)Random.Range(0, 255), 255);
        return currentC;
    }

    
    /// <summary>
    /// Each channel of a must lie within tolerance of the matching channel of b; every true result
    /// also raises points by one.
    /// </summary>
    public bool ColorEquals(Color a, Color b, float tolerance = 0.6f)
    {       
        if (a.r > (b.r + tolerance)) return false;
        if (a.g > (b.g + tolerance)) return false;
        if (a.b > (b.b + tolerance)) return false;
        if (a.r < (b.r - tolerance)) return false;
        if (a.g < (b.g - tolerance)) return false;
        if (a.b < (b.b - tolerance)) return false;

        points += 1;
        return true;
    }

    public void ResetMinigame()
    {
        minigameRunning = false;
        // Destroyed orders compare equal to null in Unity afterwards, so FixedUpdate and
        // NewBestellung skip the stale newBestellung and doneBestellung references.
        if (vorhandeneBestellungen.Count > 0)
        {           
                foreach (GameObject g in vorhandeneBestellungen)
                {
                    Destroy(g.gameObject);
                }                   
        }
        vorhandeneBestellungen.Clear();
        points = 0;
        currentGlasPosi = 0;
        Glas.GetComponent<ZapfereiGlas>().r = 0;
        Glas.GetComponent<ZapfereiGlas>().g = 0;
        Glas.GetComponent<ZapfereiGlas>().b = 0;
        Glas.GetComponent<ZapfereiGlas>().LiquidInsgesamt = 0;
        // Empty glass: x scale 1 and fill 0.
        Glas.transform.GetChild(0).transform.localScale = new Vector2(1, 0);

        // Every reset restarts the countdown.
        StartCoroutine(StartZapferei());
    }

    public void NewBestellung()
    {
        // The current order becomes the finished one that FixedUpdate moves off to the left; the
        // first order of a round has none to promote.
        if (newBestellung != null)
        {
            doneBestellung = newBestellung;
        }
        newBestellung = Instantiate(BestellungPrefab, BestellungRight.position, Quaternion.identity);
        // farbe der Sauce ermitteln
        newBestellung.transform.GetChild(0).GetComponent<SpriteRenderer>().color = GetRandomColour32();

        // in die Liste schreiben
        vorhandeneBestellungen.Add(newBestellung);

    }
    /// <summary>
    /// Dialogue used to confirm quitting the round.
    /// </summary>
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;

    public Image dialogueIcon;

    public Sprite FischSprite;

    public Button ÖffnenButton;
    public Button VerlassenButton;

    public GameObject TypeIndicator;

    public IEnumerator StartAbbrechenDialogue()
    {
        Cursor.visible = true;
        // Pausing here stops stick input and the timer while the question is shown.
        minigameRunning = false;
        DialogueUI.SetActive(true);
        dialogueName.text = "Krabu";
        dialogueIcon.sprite = FischSprite;
        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            dialogueText.text = "Möchtest du wirklich schon aufhören? Deinen Lohn kannst du dann jedenfalls vergessen!";
        }
        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            dialogueText.text = "Do you really want to give up here? I will not pay you before you finished your work!";
        }
        // Answers appear after 0.5 s; listeners are cleared first so reopening the dialogue never
        // stacks handlers.
        yield return new WaitForSeconds(0.5f);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        // Yes ends the round without pay, No resumes it.
        ÖffnenButton.onClick.AddListener(EndMinigame);
        VerlassenButton.onClick.AddListener(weiterFliegen);

        if (PlayerPrefs.GetInt("Sprache") == 1)
        {
            ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Ja, bitte!";
            VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nein!";
        }

        if (PlayerPrefs.GetInt("Sprache") == 0)
        {
            ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Yes, please!";
            VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nope!";
        }
    }

    public void weiterFliegen()
    {
        Cursor.visible = false;
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueUI.SetActive(false);
        // Input and the timer stay paused for 0.1 s after the dialogue closes.
        Invoke("PlayerHasControlBack", 0.1f);
    }

    public void PlayerHasControlBack()
    {
        minigameRunning = true;
    }

    public void EndMinigame()
    {
        Cursor.visible = false;
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueUI.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
        minigameRunning = false;
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        // Stops the countdown and dialogue coroutines if they are still running.
        StopAllCoroutines();
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        GameObject.FindWithTag("Player").GetComponent<Player>().ui.DeactiveUIInCutscene.SetActive(true);
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        FindObjectOfType<InventoryManager>().EndMinigame();
        // Deactivating this object means the next activation goes through OnEnable and a full
        // reset.
        transform.gameObject.SetActive(false);
    }
}
