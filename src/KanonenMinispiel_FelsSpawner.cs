/*
 * Runs a cannon minigame in which rocks spawn on a timer and cost a life when they reach this
 * object's trigger collider. StartRätsel freezes the player and plays a countdown, then calls
 * StartMinigame, which resets the run and sets start. While start is true, Update spawns rocks
 * through SpawnFels. destroyedARock counts kills and raises the phase, and SpawnFels reads the
 * phase to choose rock speed. The Felsen list holds the live rocks, so the quit dialogue can pause
 * or resume all of them. A run ends in one of three ways: EndMinigame after confirming quit,
 * EndMiniGame as the game-over callback, or MiniGameAbbrechen, which returns control to the NPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class KanonenMinispiel_FelsSpawner : MonoBehaviour
{
    public GameObject Fels;
    public int life;
    public int rocksDestroyed;
    public GameObject ShotParticels;
    public bool start;
    public TextMeshProUGUI rocksCount;
    public TextMeshProUGUI LifeCount;
    /// <summary>
    /// NPC that MiniGameAbbrechen marks as in range and re-highlights when the player leaves.
    /// </summary>
    public NPC_AlterSteinDämon ai;
    /// <summary>
    /// Rocks currently alive: SpawnFels adds to it, OnTriggerEnter2D removes from it, the quit
    /// dialogue and weiterFliegen toggle every entry's canMove, and EndMinigame destroys them all.
    /// </summary>
    public List<KanonenMiniSpiel_Fels> Felsen; 
    /// <summary>
    /// Difficulty step from 1 to 5; destroyedARock raises it and SpawnFels reads it to set the
    /// speed of each new rock.
    /// </summary>
    public int phase = 1;
    public Animator kanoneAnim;

    /// <summary>
    /// Seconds since the last spawn, compared with delayBetweenSpawns in Update; StartMinigame does
    /// not reset it, so a value left over from an earlier run carries into the next one.
    /// </summary>
    private float timerBetweenSpawns;
    public float delayBetweenSpawns = 3f;

    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;
    public Sprite FischSprite;
    public Button ÖffnenButton;
    public Button VerlassenButton;
    public GameObject TypeIndicator;
    public Player p;

    /// <summary>
    /// Coroutine that freezes the player and opens the minigame view, then counts 3, 2, 1 with a
    /// beep each second and shows the go word. One second later it switches to minigame music and
    /// calls StartMinigame, about five seconds in all; start stays false throughout, so Update
    /// neither spawns nor listens for the quit key.
    /// </summary>
    public IEnumerator StartRätsel()
    {
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = true;

        start = false;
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
        // Sprache 0 shows the English word and 1 the German one; any other value leaves "1" on
        // screen for the last second.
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
        StartMinigame();
    }

    /// <summary>
    /// Resets every per-run value, so each run starts with 3 lives, phase 1 and a 3 s spawn delay;
    /// start is set last, which lets Update begin spawning.
    /// </summary>
    public void StartMinigame()
    {
        kanoneAnim.SetTrigger("StartShooting");
        life = 3;
        rocksDestroyed = 0;
        delayBetweenSpawns = 3f;
        phase = 1;
        start = true;
    }

    /// <summary>
    /// The checks use ==, and the count rises by one per call, so each threshold fires exactly
    /// once: kills 0–7 are phase 1 (3 s), 8–14 phase 2 (2.5 s), 15–29 phase 3 (2 s), 30–39 phase 4
    /// (1.5 s), and 40 onward phase 5 (1 s).
    /// </summary>
    public void destroyedARock()
    {
        rocksDestroyed++;
        Debug.Log("Destroyed a Rock!");
        if(rocksDestroyed == 8) 
        {
            phase = 2;
            delayBetweenSpawns = 2.5f;
        }

        if (rocksDestroyed == 15)
        {
            phase = 3;
            delayBetweenSpawns = 2f;
        }

        if (rocksDestroyed == 30)
        {
            phase = 4;
            delayBetweenSpawns = 1.5f;
        }

        if (rocksDestroyed == 40)
        {
            phase = 5;
            delayBetweenSpawns = 1f;
        }
    }

    /// <summary>
    /// Does nothing unless start is true. It spawns one rock at a random x between 150.24 and
    /// 161.78 at this object's height, with 4 to 9 life (integer Random.Range excludes 10) and a
    /// speed of 4 + phase; for example, phase 3 gives speed 7.
    /// </summary>
    public void SpawnFels()
    {
        if (start)
        {
            GameObject fels = Instantiate(Fels, new Vector2(Random.Range(150.24f, 161.78f), transform.position.y), Quaternion.identity);
            fels.GetComponent<KanonenMiniSpiel_Fels>().life = Random.Range(4, 10);
            Felsen.Add(fels.GetComponent<KanonenMiniSpiel_Fels>());
            if(phase == 1)
            {
                fels.GetComponent<KanonenMiniSpiel_Fels>().speed = 5f;
            }

            if (phase == 2)
            {
                fels.GetComponent<KanonenMiniSpiel_Fels>().speed = 6f;
            }

            if (phase == 3)
            {
                fels.GetComponent<KanonenMiniSpiel_Fels>().speed = 7f;
            }

            if (phase == 4)
            {
                fels.GetComponent<KanonenMiniSpiel_Fels>().speed = 8f;
            }

            if (phase == 5)
            {
                fels.GetComponent<KanonenMiniSpiel_Fels>().speed = 9f;
            }
        }
    }

    void Update()
    {
        // Labels refresh every frame, before and after a run as well as during it.
        LifeCount.text = life.ToString();
        rocksCount.text = rocksDestroyed.ToString();

        if (start)
        {
            // A spawn happens on the first frame the timer reaches the delay; resetting to 0 drops
            // any overshoot, so the real interval is the delay plus up to one frame.
            if(timerBetweenSpawns >= delayBetweenSpawns)
            {
                SpawnFels();
                timerBetweenSpawns = 0;
            }

            timerBetweenSpawns += Time.deltaTime;


            // Only polled while start is true; StartAbbrechenDialogue clears start, so repeated
            // presses cannot stack dialogues.
            if (Input.GetKeyDown(KeyCode.Tab) || Input.GetButtonDown("Controller Menu Button"))
            {
                StartCoroutine(StartAbbrechenDialogue());
            }

        }
    }
    /// <summary>
    /// During a run, a rock touching this trigger costs one life, and at 0 lives the run ends with
    /// EndMiniGame handed to the end screen as its callback. Outside a run, the rock is only
    /// removed, with particles.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<KanonenMiniSpiel_Fels>())
        {
            if(start)
            {
                // Removed from Felsen before Destroy, so the list holds no destroyed rocks when
                // the dialogue or EndMinigame walks it.
                Felsen.Remove(collision.gameObject.GetComponent<KanonenMiniSpiel_Fels>());
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
                Instantiate(ShotParticels, collision.transform.position, Quaternion.identity);
                life--;
                Destroy(collision.gameObject);

                // Using <= also catches any drop below zero. Once start is cleared, later rocks
                // take the else branch and no longer cost lives.
                if (life <= 0)
                {
                    CancelInvoke();
                    kanoneAnim.SetTrigger("StopShooting");
                    start = false;
                    FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("KanonenSchuss", rocksDestroyed, EndMiniGame, true);
                }
            }
            else
            {
                Instantiate(ShotParticels, collision.transform.position, Quaternion.identity);
                Felsen.Remove(collision.gameObject.GetComponent<KanonenMiniSpiel_Fels>());
                Destroy(collision.gameObject);
            }
        }
    }
    /// <summary>
    /// Pauses the run without touching Time.timeScale: clearing start stops spawning and the quit
    /// key, and every rock in Felsen is told to stop moving. The player is frozen and its velocity
    /// zeroed.
    /// </summary>
    public IEnumerator StartAbbrechenDialogue()
    {
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().isKinematic = true;
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        start = false;

        foreach (KanonenMiniSpiel_Fels fels in Felsen) { fels.canMove = false; }

        DialogueUI.SetActive(true);

        dialogueName.text = "Pelipe";
        dialogueIcon.sprite = FischSprite;
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            dialogueText.text = "Möchtest du wirklich aufhören? Der Spaß hat doch gerade erst angefangen...";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            dialogueText.text = "Do you really want to stop here? The fun is just about to start...";
        }


        // WaitForSecondsRealtime counts unscaled time, so this half-second delay before the
        // answers appear does not depend on Time.timeScale.
        yield return new WaitForSecondsRealtime(0.5f);

        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
        Cursor.visible = true;

        // Listeners are cleared first so handlers from an earlier use of these buttons do not fire
        // as well; the yes button then quits through EndMinigame and the no button resumes through
        // weiterFliegen.
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        ÖffnenButton.onClick.AddListener(EndMinigame);
        VerlassenButton.onClick.AddListener(weiterFliegen);

        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            ÖffnenButton.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "Ja, bitte!";
            VerlassenButton.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "Nein!";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            ÖffnenButton.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "Yes, please!";
            VerlassenButton.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "Nope!";
        }
    }
    /// <summary>
    /// Resume answer: unhooks the buttons, lets every rock move again, hides the dialogue and sets
    /// start, so spawning and the spawn timer continue where they stopped. The player stays frozen
    /// for the rest of the run.
    /// </summary>
    public void weiterFliegen()
    {
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        foreach (KanonenMiniSpiel_Fels fels in Felsen) { fels.canMove = true; }
        DialogueUI.SetActive(false);
        start = true;
    }
    /// <summary>
    /// Confirms quitting from the dialog: stops the cannon, removes the rocks still on screen, frees
    /// the player and hides the whole minigame object.
    /// </summary>
    public void EndMinigame()
    {
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        kanoneAnim.SetTrigger("StopShooting");
        // The rocks sit at the scene root, so hiding the minigame does not take them along.
        foreach (KanonenMiniSpiel_Fels fels in Felsen) { Destroy(fels.gameObject); }
        Felsen.Clear();
        DialogueUI.SetActive(false);
        p.ui.DeactiveUIInCutscene.SetActive(true);
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<InventoryManager>().EndMinigame();
        transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Leaves back to the NPC. Besides freeing the player, it marks ai as in range and gives its
    /// sprites the interact material, so the NPC shows as interactable again at once. Unlike
    /// EndMiniGame, it does not call InventoryManager.EndMinigame or reactivate the cutscene UI
    /// object.
    /// </summary>
    public void MiniGameAbbrechen()
    {
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
        Cursor.visible = false;
        ai.inRange = true;
        foreach (SpriteRenderer sprite in ai.spritesToHighlight)
        {
            sprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().isKinematic = false;
        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Callback given to the end screen when lives run out. Unlike EndMinigame (lowercase g), it
    /// hides the end UI and leaves any remaining rocks in place; unlike MiniGameAbbrechen, it
    /// closes the minigame view through InventoryManager.
    /// </summary>
    public void EndMiniGame()
    {
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        FindObjectOfType <MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
        p.ui.DeactiveUIInCutscene.SetActive(true);
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        p.canMove = true;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<InventoryManager>().EndMinigame();
        transform.parent.gameObject.SetActive(false);
    }
}
