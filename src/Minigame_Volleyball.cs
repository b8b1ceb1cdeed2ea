/*
 * Runs a timed minigame in which this object patrols between two points while a cannon fires
 * balls. On Start it freezes the player and opens a tutorial; the tutorial's StartMinigame
 * callback hides it and starts a countdown coroutine. After the countdown, the coroutine swaps the
 * music, fires the first ball, frees the player and sets miniGameRunning. That flag gates both the
 * timer in Update and the patrol movement in FixedUpdate. When the timer runs out, the end screen
 * receives the score and a callback that saves, fades out and loads scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Minigame_VolleyBall : MonoBehaviour
{
    public bool miniGameRunning;

    public string charName;

    [Header("Dialog")]
    private float pitchVoice = 1;

    public float moveSpeed;

    public GameObject WasserBall;

    public Transform ShootPoint;

    public Animator Kanone_Anim;

    public Transform canon;

    public int points = 0;

    public float ballSpeed;

    public float timeBetweenShots;
    private float shotTimer;

    public float timer = 120f;

    public TextMeshProUGUI pointsTxt;
    public TextMeshProUGUI timerTxt;
    public TextMeshProUGUI mulitiplikatorText;

    /// <summary>
    /// currentPoint is the patrol end this object is heading toward; Update swaps it once the
    /// object comes within 0.6 units of it.
    /// </summary>
    public Transform pointL, pointR, currentPoint;

    public Transform canonTarget;

    public Player p;

    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText;
    public TextMeshProUGUI dialogueName;
    public Image dialogueIcon;

    public Sprite RobbeSprite;

    public Button ÖffnenButton;
    public Button VerlassenButton;

    public GameObject TypeIndicator;
    public bool TapToContinue;

    public Queue<string> sentences;

    private void Start()
    {
        openTutorial();
    }

    public IEnumerator StartRätsel()
    {
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = true;
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "3";
        yield return new WaitForSeconds(1f);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "2";
        yield return new WaitForSeconds(1f);
        GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "1";
        yield return new WaitForSeconds(1f);
        // A Sprache value of 0 shows "GO!" and 1 shows "LOS!"; any other value leaves "1" on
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
        Shoot();
        p.canMove = true;
        miniGameRunning = true;
    }

    public void openTutorial()
    {         
        p.canMove = false;
        // Zeroing the velocity stops the player from sliding on with leftover momentum while the
        // tutorial is open.
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // StartMinigame is passed in as the callback, together with the saved best score.
        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("Wasserball", p.save.VolleyballScore, StartMinigame);
    }

    public void StartMinigame()
    {
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);
        StartCoroutine(StartRätsel());
    }

    public void Weiterspielen()
    {
        Time.timeScale = 1;
        DialogueUI.GetComponent<Animator>().SetTrigger("Out");
        // The half-second delay lets the "Out" animation play before the dialogue UI is switched
        // off.
        Invoke("DeactivateUI", 0.5f);
    }

    public void DeactivateUI()
    {
        p.canMove = true;
        DialogueUI.SetActive(false);
    }

    public void NochmalSpielen()
    {
        Time.timeScale = 1;
        FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");
        // The two-second delay gives the fade-out time to play before the scene reloads.
        Invoke("SzenenNeustart", 2f);
    }

    public void SzenenNeustart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
    }

    void Update()
    {
        pointsTxt.text = "Points: " + points.ToString();
        if (Vector2.Distance(currentPoint.position, transform.position) <= 0.6f)
        {
            if (currentPoint == pointL)
            {
                currentPoint = pointR;
            }
            else
            {
                currentPoint = pointL;
            }
        }

        // Atan2 gives the angle from the +x axis, so a target straight above the cannon yields 90
        // degrees of rotation about Z.
        var dir = canonTarget.position - canon.transform.position;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        canon.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);


        if (miniGameRunning)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                // For example, a timer of 75.4 gives 1 minute and 15 seconds, which displays as
                // "01:15".
                int minutes = Mathf.FloorToInt(timer / 60);
                int seconds = Mathf.FloorToInt(timer - minutes * 60);
                string time = string.Format("{00:00}:{01:00}", minutes, seconds);
                timerTxt.text = time;
            }
            else
            {
                // Clearing the flag first means this end branch runs only once, because Update
                // skips the whole block afterwards.
                miniGameRunning = false;
                p.canMove = false;
                p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                // Making the body kinematic stops physics from moving the frozen player.
                p.GetComponent<Rigidbody2D>().isKinematic = true;
                FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Wasserball", points, MiniGameBeendenUndZurückZurWasserwelt, true);

                timerTxt.text = "00:00";
            }
        }
    }

    private void FixedUpdate()
    {
        if (miniGameRunning)
        {
            if (currentPoint == pointL)
            {
                // The velocity is horizontal only and is reapplied every physics step.
                GetComponent<Rigidbody2D>().velocity = Vector2.left * moveSpeed;
            }
            if (currentPoint == pointR)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.right * moveSpeed;
            }
        }
    }

    public void nextBall()
    {
        // Invoke runs on scaled time, so this delay pauses whenever timeScale is 0.
        Invoke("Shoot", 1f);
    }

    public void Shoot()
    {
        Kanone_Anim.SetTrigger("Shoot");

        GameObject ball = Instantiate(WasserBall, ShootPoint.position, Quaternion.identity);
        // The impulse follows ShootPoint's up axis, so the shot direction depends on how
        // ShootPoint is rotated.
        ball.GetComponent<Rigidbody2D>().AddForce(ShootPoint.transform.up * ballSpeed, ForceMode2D.Impulse);
        ball.GetComponent<Volleyball_Ball>().manager = this;
        ball.GetComponent<Volleyball_Ball>().punktetxt = mulitiplikatorText;

    }

    public void MiniGameBeendenUndZurückZurWasserwelt()
    {
        p.SaveWithOutPosition();
        FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");
        // timeScale is reset to 1 so that the scaled-time Invoke delay below can actually elapse.
        Time.timeScale = 1;
        Invoke("SceneWechseln", 2f);
    }

    public void SceneWechseln()
    {
        // Loads scene build index 2.
        SceneManager.LoadScene(2);
    }
}
