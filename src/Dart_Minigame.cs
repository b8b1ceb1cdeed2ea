/*
 * Runs a darts minigame in which the player aims in two passes and must bring a starting score
 * down to exactly zero in as few throws as possible. Enabling the component resets the state and
 * starts a timed countdown coroutine. After that, Update drives a phase stored in direction: the
 * hand and target marker swing horizontally and then vertically, each swing stopped by a click,
 * and stopping the vertical swing launches the throw. The flying arrow is moved toward the marker
 * each frame, and when it arrives GetScore turns its distance and angle from the board centre into
 * points. The quit dialogue and EndGame share the button listeners and the full reset, and EndGame
 * disables the object so the next enable starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Executes the dart minigame, is also used for throwing the darts.
/// </summary>
public class Dart_Minigame : MonoBehaviour
{
    /// <summary>
    /// Marker for where the dart will land; its final position is the hit point passed to GetScore.
    /// </summary>
    public GameObject IndicatorPoint;
    /// <summary>
    /// The four indicator limits give the x and y extremes the marker swings between; the hand
    /// limits do the same for MakiHand.
    /// </summary>
    public GameObject IndicatorLimitUp;
    public GameObject IndicatorLimitDown;
    public GameObject IndicatorLimitLeft;
    public GameObject IndicatorLimitRight;
    public GameObject HandLimitUp;
    public GameObject HandLimitDown;
    public GameObject HandLimitLeft;
    public GameObject HandLimitRight;
    public GameObject MakiHand;
    public Sprite HandMitPfeil;
    public Sprite HandOhnePfeil;
    public float speed;
    public GameObject MidPoint;
    public GameObject RandPoint;
    public GameObject RoterPunktMitteAußenRand;
    public GameObject GrünerKreisMitteAußenRand;
    public GameObject x3KreisBeginn;
    public GameObject x3KreisEnde;
    public GameObject x2KreisBeginn;
    public TextMeshProUGUI PointsText;
    public TextMeshProUGUI WürfeText;
    public GameObject eingeschlagenerPfeil;
    public List<GameObject> PfeileAufScheibe;
    public Transform Scheibe;
    public GameObject ThrowArrow;
    public Vector3 maxScaleThrowingArrow;
    public Vector3 minScaleThrowingArrow;
    public Animator HandAnim;
    public Transform DartArrowParentWhenFlying;
    public Image MakiHandVisual;
    public GameObject ScorePopUpUI;
    /// <summary>
    /// Throws made this round; on a finish it is compared with the stored high score, where fewer
    /// is better.
    /// </summary>
    public int Würfe;
    private Player p;
    /// <summary>
    /// Start positions cached in Start and restored by ActivateHand and resetPosAndRot before each
    /// throw.
    /// </summary>
    public Vector2 HandPos;
    public Vector2 PunktPos;
    public Vector2 ThrowArrowStartPos;
    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite FischSprite;
    public Button ÖffnenButton;
    public Button VerlassenButton;
    public GameObject TypeIndicator;
    /// <summary>
    /// Gates all aiming, throwing and quit input in Update; it is false during the countdown and
    /// while the quit dialogue is open.
    /// </summary>
    public bool gameRunning;
   
    private void Start()
    {
        // Cached for EndGame, which hands movement back to this player.
        p = FindObjectOfType<Player>();
        HandPos = this.MakiHand.transform.position;
        PunktPos = this.IndicatorPoint.transform.position;
        ThrowArrowStartPos= this.ThrowArrow.transform.position;
        
    }

    /// <summary>
    /// When the Dart minigame is opened, this script will be activated, which then will setup all necessary settings for starting the game.
    /// </summary>
    private void OnEnable()
    {
        
        // A phase of -1 keeps Update from moving the marker until StartDart sets phase 0 after the
        // countdown.
        direction = -1;
        points = 151;
        Würfe = 0;
        DeactivateHand();
        // The hand is hidden first and brought back after one second by ActivateHand, which also
        // restores the cached positions and the arrow-holding sprite.
        Invoke("ActivateHand", 1f);
        StartCoroutine(StartDart());
    }
    
    public IEnumerator StartDart()
    {
        
        // Time scale is forced to 1 because WaitForSeconds uses scaled time and would never finish
        // at a scale of zero.
        Time.timeScale = 1f;
        gameRunning = false;
        // The label stays hidden for one second, then shows 3, 2, 1 and the start word one second
        // apart, so play begins about five seconds after enabling.
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        FindObjectOfType<InventoryManager>().OpenMinigame();
        yield return new WaitForSeconds(1f);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = true;
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "3";
        yield return new WaitForSeconds(1f);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "2";

        yield return new WaitForSeconds(1f);
        FindObjectOfType<SoundManager>().CountDownBeep();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "1";

        yield return new WaitForSeconds(1f);
        FindObjectOfType<SoundManager>().CountDownGoo();
        // A Sprache value of 0 shows English and 1 shows German; any other value leaves "1" on
        // screen.
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "GO!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "LOS!";
        }
        yield return new WaitForSeconds(1f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToMinigameAudio();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        // Swinging and input start only here, after the label is hidden; Update also ignores
        // clicks while that label is enabled.
        gameRunning = true;
        direction = 0;
    }
    /// <summary>
    /// Puts hand, marker and flying arrow back at their cached start positions, zeroes the hand
    /// rotation and gives it the loaded sprite; the flying arrow stays hidden until ThrowDartArrow
    /// shows it.
    /// </summary>
    public void ActivateHand()
    {
        this.MakiHand.transform.position = HandPos;
        this.IndicatorPoint.transform.position = PunktPos;
        this.MakiHandVisual.sprite = HandMitPfeil;
        this.HandAnim.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        ThrowArrow.transform.position = ThrowArrowStartPos;
        this.ThrowArrow.SetActive(false);
        this.IndicatorPoint.SetActive(true);
        this.MakiHand.SetActive(true);
        

    }
    /// <summary>
    /// Hides only the marker and the hand; the flying arrow is left as it is.
    /// </summary>
    public void DeactivateHand() { this.IndicatorPoint.SetActive(false);
        this.MakiHand.SetActive(false);
    }

    /// <summary>
    /// Restores the three cached positions without touching visibility, sprite or rotation.
    /// </summary>
    public void resetPosAndRot() {
        this.MakiHand.transform.position = HandPos;
        this.IndicatorPoint.transform.position = PunktPos;
        this.ThrowArrow.transform.position = ThrowArrowStartPos;

    }
    /// <summary>
    /// Phase of the round: -1 before the countdown ends, 0 horizontal swing, 1 vertical swing, 2
    /// dart thrown, 3 finished. Clicks advance 0 to 1 to 2, ReloadArrow returns to 0, and an exact
    /// finish sets 3.
    /// </summary>
    public int direction=-1;
    /// <summary>
    /// Remaining score; each landed dart subtracts its GetScore value, and the round ends at
    /// exactly zero. OnEnable and EndGame set it to 151.
    /// </summary>
    public int points = 301;
    private void Update()
    {
        if (gameRunning)
        {
            if (direction == 0)
            {
                // Marker and hand share one sine factor mapped from -1..1 to 0..1, so they swing
                // in lockstep between their left and right limits while keeping their y. Because
                // the factor follows Time.time, the swing does not restart when the phase begins.
                this.IndicatorPoint.transform.position = Vector2.Lerp(new Vector2(IndicatorLimitLeft.transform.position.x, this.IndicatorPoint.transform.position.y), new Vector2(IndicatorLimitRight.transform.position.x, this.IndicatorPoint.transform.position.y), (Mathf.Sin(speed * Time.time) + 1) / 2);
                this.MakiHand.transform.position = Vector2.Lerp(new Vector2(HandLimitLeft.transform.position.x, this.MakiHand.transform.position.y), new Vector2(HandLimitRight.transform.position.x, this.MakiHand.transform.position.y), (Mathf.Sin(speed * Time.time) + 1) / 2);
            }
            else if (direction == 1)
            {
                // Same motion on the y axis, keeping the x fixed by the first click.
                this.IndicatorPoint.transform.position = Vector2.Lerp(new Vector2(this.IndicatorPoint.transform.position.x, IndicatorLimitDown.transform.position.y), new Vector2(this.IndicatorPoint.transform.position.x, IndicatorLimitUp.transform.position.y), (Mathf.Sin(speed * Time.time) + 1) / 2);
                this.MakiHand.transform.position = Vector2.Lerp(new Vector2(this.MakiHand.transform.position.x, HandLimitDown.transform.position.y), new Vector2(this.MakiHand.transform.position.x, HandLimitUp.transform.position.y), (Mathf.Sin(speed * Time.time) + 1) / 2);
            }

            // Space, the controller jump button or a left click each confirm one axis; the
            // direction < 2 check ignores them once a dart is in the air or the round is won.
            if (Input.GetKeyDown(KeyCode.Space) && direction < 2 || Input.GetButtonDown("ControllerJump") && direction < 2 || Input.GetMouseButtonDown(0) && direction < 2)
            {
                if (!GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled)
                {
                    if (direction == 0) {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_RichtungAkzeptieren1();
                    }
                    if (direction == 1)
                    {
                        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_RichtungAkzeptieren2();
                    }
                    // Example: a click in phase 0 plays the first sound and moves to 1; a click in
                    // phase 1 moves to 2 and starts the throw coroutine.
                    this.direction += 1;
                    if (direction == 2)
                    {
                        StartCoroutine(ThrowDartArrow());
                    }
                }
            }

            // The arrow moves only after ThrowDartArrow has activated it. Each frame it covers
            // speed times deltaTime of the remaining gap, so it slows near the marker, and it
            // counts as landed within 0.1 units.
            if (direction == 2 && Vector3.Distance(ThrowArrow.transform.position, IndicatorPoint.transform.position) > 0.1f && ThrowArrow.activeInHierarchy == true)
            {
                ThrowArrow.transform.position = Vector2.Lerp(ThrowArrow.transform.position, IndicatorPoint.transform.position, speed * Time.deltaTime);
            }
            else if (direction == 2 && Vector3.Distance(ThrowArrow.transform.position, IndicatorPoint.transform.position) <= 0.1f && ThrowArrow.activeInHierarchy == true)
            {

                // Hiding the flying arrow makes this landing branch run only once per throw.
                this.ThrowArrow.SetActive(false);
                // A stuck copy is parented to the board and recorded so ReloadArrow and EndGame
                // can destroy it.
                GameObject ArrowInPlanche = Instantiate(eingeschlagenerPfeil, Scheibe);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilTrifftScheibe();
                ArrowInPlanche.transform.position = IndicatorPoint.transform.position;
                this.PfeileAufScheibe.Add(ArrowInPlanche);
                // A throw that would push the score below zero is undone but still counted.
                // Example: with 10 left, a hit worth 20 gives -10, so points returns to 10 and
                // Würfe still goes up.
                int tmp = points;
                this.points -= GetScore(this.IndicatorPoint.transform.position);
                Würfe += 1;
                if (this.points < 0)
                {
                    this.points = tmp;
                    
                }
                if (this.points == 0)
                {
                    // Phase 3 blocks further clicks and makes any pending ReloadArrow do nothing.
                    direction = 3;
                    // A stored value of 0 means no high score yet; otherwise only a smaller throw
                    // count replaces it.
                    if (FindObjectOfType<Player>().save.DartHighScore == 0)
                    {
                        FindObjectOfType<Player>().save.DartHighScore = Würfe;
                    }
                    else if (Würfe < FindObjectOfType<Player>().save.DartHighScore)
                    {
                        FindObjectOfType<Player>().save.DartHighScore = Würfe;
                    }
                    FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Dart", Würfe,EndGame,true);
                }
                else if (this.points > 0 && direction < 3)
                {
                    // After a bust or a partial score, the next dart is prepared one second later.
                    Invoke("ReloadArrow", 1f);
                }
                this.ScorePopUpUI.gameObject.SetActive(true);
                ScorePopUpUI.transform.position = this.IndicatorPoint.transform.position;
                // The score is computed again from the same marker position, so the popup shows
                // the thrown value even when a bust discarded it.
                ScorePopUpUI.GetComponentInChildren<Text>().text = (GetScore(this.IndicatorPoint.transform.position)).ToString();
               
            }
            // Tab or the controller menu button opens the quit dialogue unless it is already open.
            if (Input.GetKeyDown(KeyCode.Tab) && !DialogueUI.activeInHierarchy && gameRunning || Input.GetButtonDown("Controller Menu Button") && !DialogueUI.activeInHierarchy && gameRunning)
            {
                StartCoroutine(StartAbbrechenDialogue());
            }
        }
        // Labels refresh every frame, also outside play, in the language chosen by the Sprache
        // preference.
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            PointsText.text = "Punkte: " + points.ToString();
            WürfeText.text = "Würfe: "+Würfe.ToString();
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            PointsText.text = "Points: " + points.ToString();
            WürfeText.text = "Throws: " + Würfe.ToString();
        }

    }
    /// <summary>
    /// Loads the scene at build index 3.
    /// </summary>
    public void EnterIsland()
    {
        SceneManager.LoadScene(3);
    }
    /// <summary>
    /// Prepares the next throw. The direction &lt; 3 guard matters because the one-second Invoke
    /// can fire after the round has been won. It destroys the listed stuck arrows, hides the score
    /// popup and returns to horizontal aiming.
    /// </summary>
    public void ReloadArrow()
    {
        if (direction < 3)
        {
            resetPosAndRot();
            foreach (GameObject Pfeil in this.PfeileAufScheibe)
            {

                Destroy(Pfeil.gameObject);

            }
            this.ScorePopUpUI.gameObject.SetActive(false);
            this.direction = 0;
            MakiHandVisual.sprite = HandMitPfeil;
        }

    }
    /// <summary>
    /// Starts the throw animation and waits 0.3 seconds before switching to the empty-hand sprite
    /// and showing the flying arrow, which Update then moves toward the marker.
    /// </summary>
    public IEnumerator ThrowDartArrow() { HandAnim.SetTrigger("ThrowArrow");
        yield return new WaitForSeconds(0.3f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen();
        MakiHandVisual.sprite = HandOhnePfeil;
        ThrowArrow.SetActive(true); }
    /// <summary>
    /// Scores a hit by its distance from MidPoint against ring radii measured from scene marker
    /// objects on every call. Up to the red point's radius gives 50, below the green circle gives
    /// 25, below the board edge gives a sector value, and anything farther gives 0. Example: a
    /// triple-ring hit in sector index 5 scores SpielfeldZahlen[5] * 3 = 30.
    /// </summary>
    public int GetScore(Vector2 hitPoint)
    {
        float HitDistanceFromMid = (hitPoint - (Vector2)MidPoint.transform.position).magnitude;
        float MidDistanceFromRand = ((Vector2)MidPoint.transform.position - (Vector2)RandPoint.transform.position).magnitude;
        float RoterPunktMitteAußenRandDistanceFromMid = ((Vector2)MidPoint.transform.position - (Vector2)RoterPunktMitteAußenRand.transform.position).magnitude;
        float GrünerKreisMitteAußenRandDistanceFromMid = ((Vector2)MidPoint.transform.position - (Vector2)GrünerKreisMitteAußenRand.transform.position).magnitude;
        float x3KreisBeginnDistanceFromMid = ((Vector2)MidPoint.transform.position - (Vector2)x3KreisBeginn.transform.position).magnitude;
        float x3KreisEndeDistanceFromMid = ((Vector2)MidPoint.transform.position - (Vector2)x3KreisEnde.transform.position).magnitude;
        float x2KreisBeginnDistanceFromMid = ((Vector2)MidPoint.transform.position - (Vector2)x2KreisBeginn.transform.position).magnitude;
        Debug.Log((HitDistanceFromMid).ToString()+ "Ist Distance from Mid");
        if (HitDistanceFromMid <= RoterPunktMitteAußenRandDistanceFromMid)
        {
            return 50;
        }
        else if (HitDistanceFromMid > RoterPunktMitteAußenRandDistanceFromMid && HitDistanceFromMid < GrünerKreisMitteAußenRandDistanceFromMid)
        {
            return 25;
        }
        else if (HitDistanceFromMid < MidDistanceFromRand && HitDistanceFromMid > RoterPunktMitteAußenRandDistanceFromMid)
        {
            Vector2 HitVector3DirectionFromMid = hitPoint - (Vector2)MidPoint.transform.position;

            // Negating the signed angle gives a clockwise angle from the RandPoint direction, and
            // negative values are shifted into 0..360. Example: 100 degrees gives (100 / 360) * 20
            // = 5.55, truncated to sector 5.
            float angle = -Vector2.SignedAngle((Vector2)RandPoint.transform.position-(Vector2)MidPoint.transform.position , HitVector3DirectionFromMid);
            if (angle < 0)
            {
                angle += 360;
            }
            int SpielfeldZahl = (int)((angle / 360) * 20);
            // An angle reaching 360 would give index 20, so it is clamped to the last sector, 19.
            if (SpielfeldZahl == 20)
            {
                SpielfeldZahl -= 1;
            }
            // Maps each of the 20 sectors of 18 degrees to its face value, counting from the
            // RandPoint direction.
            int[] SpielfeldZahlen = { 1, 18, 4, 13, 6, 10, 15, 2, 17, 3, 19, 7, 16, 8, 11, 14, 9, 12, 5, 20 };
            // The triple ring is tested before the double ring, so a hit inside both ranges scores
            // triple.
            if (HitDistanceFromMid >= x3KreisBeginnDistanceFromMid && HitDistanceFromMid < x3KreisEndeDistanceFromMid)
            {
                return SpielfeldZahlen[SpielfeldZahl] * 3;
            }
            // The double ring runs from its start marker out to the board edge.
            if (HitDistanceFromMid >= x2KreisBeginnDistanceFromMid && HitDistanceFromMid < MidDistanceFromRand)
            {
                return SpielfeldZahlen[SpielfeldZahl] * 2;
            }

            return SpielfeldZahlen[SpielfeldZahl];
        }
        else {
            return 0;
           
        }
    }

    /// <summary>
    /// Pauses play by clearing gameRunning and shows the quit dialogue with the cursor. After 0.5
    /// seconds the answer buttons animate in and are rewired: the first ends the game, the second
    /// resumes.
    /// </summary>
    public IEnumerator StartAbbrechenDialogue()
    {
        Cursor.visible = true;
        gameRunning = false;

        DialogueUI.SetActive(true);
        dialogueName.text = "Gilbert";
        dialogueIcon.sprite = FischSprite;
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            dialogueText.text = "Möchtest du wirklich schon aufhören? Komm schon, du schaffst das!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            dialogueText.text = "Do you really want to give up here? Come on, You will do it";
        }
        yield return new WaitForSeconds(0.5f);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
        // Old listeners are removed first so reopening the dialogue does not stack handlers.
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        ÖffnenButton.onClick.AddListener(EndGame);
        VerlassenButton.onClick.AddListener(weiterFliegen);
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Ja, bitte!";
            VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nein!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Yes, please!";
            VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nope!";
        }
    }
    /// <summary>
    /// Resumes after the player declines to quit, clearing both buttons' listeners so the dialogue
    /// can be reused.
    /// </summary>
    public void weiterFliegen()
    {
        Cursor.visible = false;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        DialogueUI.SetActive(false);
        // gameRunning returns 0.1 seconds later, so the click that pressed the button is not also
        // read by Update as an aim confirmation.
        Invoke("PlayerHasControlBack",0.1f);
    }
    public void PlayerHasControlBack()
    {
        gameRunning = true;
    }
    /// <summary>
    /// Lighter cleanup: it restores the calm audio, hides the countdown, stops coroutines, closes
    /// the dialogue and resets positions, but leaves score, stuck arrows and the enabled state
    /// unchanged.
    /// </summary>
    public void EndGameWhenAbgebrochen() {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToCosyAudio();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        StopAllCoroutines();
        DialogueUI.SetActive(false);
        resetPosAndRot();
    }

    /// <summary>
    /// Ends a round, whether won or quit. It restores audio, cursor and player control, destroys
    /// and forgets every stuck arrow, and resets phase, score and throws. Disabling the object lets
    /// the next enable run OnEnable's setup again.
    /// </summary>
    public void EndGame()
    {
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        DialogueUI.SetActive(false);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToCosyAudio();
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
        // Stopping coroutines cancels a countdown or a throw that is still in progress.
        StopAllCoroutines();
        resetPosAndRot();
        Cursor.visible = false;
        MakiHandVisual.sprite = HandMitPfeil;
        foreach (GameObject Pfeil in PfeileAufScheibe)
        {
            Destroy(Pfeil.gameObject);
        }
        PfeileAufScheibe.Clear();
        direction = 0;
        points = 151;
        Würfe = 0;
        DialogueUI.SetActive(false);
        DeactivateHand();
        FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
        this.gameObject.SetActive(false);
        p.canMove = true;
        FindObjectOfType<InventoryManager>().EndMinigame();
    }
}
