/*
 * Flies a 3D character forward at a constant speed, steered by accumulated pitch, yaw and bank
 * angles, with a timed spin dash. Update reads input into xRot, yRot and zRot and starts dashes.
 * FixedUpdate turns that state into Rigidbody velocity and rotation. Input is handled only while
 * p.canMove and hasControl are set. Hitting a solid collider hides the character and respawns it
 * at spawnPoint after one second. Ring triggers are reported to Ringflug_Manager. Tab or the menu
 * button opens a dialogue that either resumes the flight or saves and loads scene 3.
 */
using System.Collections;
using System.Collections.Generic;
using PathCreation;
using PathCreation.Examples;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pelipe_Controller : MonoBehaviour
{
    /// <summary>
    /// Angles accumulated from input. xRot and yRot are later read by Quaternion.EulerAngles, which
    /// takes radians. zRot is the bank of Visual in degrees.
    /// </summary>
    public float xRot;
    public float yRot;
    public float zRot;
    /// <summary>
    /// Minimum value dashTimer must reach before another dash can start.
    /// </summary>
    public float timeBetweenDash = 2f;
    Animator animator;
    AnimatorClipInfo[] animatorinfo;
    public string current_animation;
    public GameObject Visual;
    public float dashSpeed;
    public bool dashing;
    public float VerticalTurnStrength;
    public float HorizontalTurnStrength;
    public float speed;

    public GameObject DialogueUI;
    public TextMeshProUGUI dialogueText, dialogueName;
    public Image dialogueIcon;
    public Sprite FischSprite;
    public Button ÖffnenButton, VerlassenButton;
    public bool hasControl = true;
    public GameObject TypeIndicator;
    public Transform spawnPoint;
    public GameObject federExplosionVFX, PelipeTrail;

    float dashTimer;
    public Player p;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The trail particles play only while the character is at or below y = 6. Only child 0 is
        // checked, but both children are started and stopped together.
        if(transform.position.y <= 6f && !PelipeTrail.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying)
        {
            PelipeTrail.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            PelipeTrail.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
        }
        if(transform.position.y > 6f && PelipeTrail.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying)
        {
            PelipeTrail.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
            PelipeTrail.transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
        }
        // The trail follows the character on x and z but keeps its own height.
        PelipeTrail.transform.position = new Vector3(transform.position.x, PelipeTrail.transform.position.y, transform.position.z);

        animatorinfo = animator.GetCurrentAnimatorClipInfo(0);
        current_animation = animatorinfo[0].clip.name;
        if (p.canMove && hasControl)
        {
            if (!dashing)
            {
                // Input changes the angle per frame. A full vertical input with a strength of 2
                // adds 1/220 × 2 ≈ 0.009 radians each frame.
                xRot += Input.GetAxis("Vertical") / 220f * VerticalTurnStrength;
                yRot += Input.GetAxis("Horizontal") / 160f * HorizontalTurnStrength;
            }
            // && binds tighter than ||, so each button is paired with the check that the dialogue
            // is not already open.
            if (Input.GetKeyDown(KeyCode.Tab) && !DialogueUI.activeInHierarchy || Input.GetButtonDown("Controller Menu Button") && !DialogueUI.activeInHierarchy)
            {
                StartCoroutine(StartAbbrechenDialogue());
            }

            // Starting a dash resets the cooldown, and deactivateDash ends the dash 0.5 s later
            // through Invoke by name.
            if (Input.GetKeyDown(KeyCode.Space) && dashTimer >= timeBetweenDash || Input.GetButtonDown("ControllerRoll") && dashTimer >= timeBetweenDash)
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen();
                dashTimer = 0f;
                dashing = true;
                GetComponent<Animator>().SetTrigger("Spin");
                Invoke("deactivateDash", 0.5f);
            }
            if (!dashing)
            {
                // The timer grows only while not dashing. With the default of 2, the next dash can
                // start about 2.5 s after the previous one began.
                dashTimer += Time.deltaTime;
            }
            if (current_animation != "SpinDash_Pelipe")
            {
                // Bank changes only with input and is clamped to ±25 degrees; nothing here pulls
                // it back toward 0.
                zRot += Input.GetAxis("Horizontal") / 10f;
            }
            zRot = Mathf.Clamp(zRot, -25f, 25f);
        }
    }

    public void deactivateDash()
    {
        dashing = false;
    }

    private void FixedUpdate()
    {
        if (p.canMove)
        {
            if (hasControl)
            {
                if (dashing)
                {
                    // A dash moves at three times the normal speed.
                    GetComponent<Rigidbody>().velocity = transform.forward * (speed * 3);
                }
                else
                {
                    GetComponent<Rigidbody>().velocity = transform.forward * speed;
                }
                // Rotation is frozen while dashing, so the dash keeps the heading it had when it
                // started.
                if (!dashing)
                {
                    Visual.transform.localRotation = Quaternion.Euler(0f, 0f, zRot);
                    transform.rotation = Quaternion.EulerAngles(xRot, yRot, 0f);
                }
            }

        }
        else
        {
            // Once p.canMove is cleared, the character is held in place even if hasControl is
            // still set.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Any non-trigger collider causes a crash. The crash runs only while p.canMove is set, so
        // a second contact during the respawn wait is ignored.
        if(collision.gameObject.GetComponent<Collider>().isTrigger == false && p.canMove)
        {
            p.canMove = false;
            Instantiate(federExplosionVFX, Visual.transform.position, Quaternion.identity);
            Visual.SetActive(false);
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            // Made kinematic with its collider disabled, so the hidden body stays put until
            // controlBack restores it.
            GetComponent<Rigidbody>().isKinematic = true;
            Invoke("controlBack", 1f);
        }
    }

    /// <summary>
    /// Flying through a ring (a trigger child of Ringflug_Manager) counts it once.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Ringflug_Manager ringflug = FindObjectOfType<Ringflug_Manager>();
        // Remove returns false for objects not in Ringe, so other triggers are ignored.
        if (ringflug.Ringe.Remove(other.gameObject))
        {
            ringflug.RingDurchflogen();
        }
    }

    /// <summary>
    /// Lower-case controlBack respawns the character after a crash. The upper-case ControlBack only
    /// restores the flags; Invoke strings must match the case exactly.
    /// </summary>
    public void controlBack()
    {
        p.canMove = true;
        transform.position = spawnPoint.position;
        Visual.SetActive(true);
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// Coroutine that pauses the flight and shows the quit question. Texts are chosen by the
    /// "Sprache" preference, 1 or 0; any other value leaves the previous texts in place.
    /// </summary>
    public IEnumerator StartAbbrechenDialogue()
    {
        p.canMove = false;
        DialogueUI.SetActive(true);
        dialogueName.text = "Pelipe";
        dialogueIcon.sprite = FischSprite;
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            dialogueText.text = "Möchtest du wirklich schon zurück? Wir sind noch nicht fertig...";
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            dialogueText.text = "Do you really want to fly back? We are not even finished yet...";
        }
        yield return new WaitForSeconds(0.5f);
        DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
        // Old listeners are removed before new ones are added, so opening the dialogue again does
        // not stack handlers.
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        ÖffnenButton.onClick.AddListener(EndMinigame);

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
        // Frees the cursor so the answer buttons can be clicked; both answers lock it again.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
    public void weiterFliegen()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        DialogueUI.SetActive(false);
        // Restores p.canMove and hasControl 0.1 s after the dialogue closes.
        Invoke("ControlBack", 0.1f);
    }
    public void ControlBack()
    {
        p.canMove = true;
        hasControl = true;
    }
    public void EndMinigame()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        ÖffnenButton.onClick.RemoveAllListeners();
        VerlassenButton.onClick.RemoveAllListeners();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        // p.canMove stays cleared, so the character stays still during the 2 s fade before scene 3
        // loads.
        p.canMove = false;
        p.SaveWithOutPosition();
        FindObjectOfType<SceneTrans>().GetComponent<Animator>().SetTrigger("FadeOut");
        Invoke("EnterIsland", 2f);
    }
    public void EnterIsland()
    {
        SceneManager.LoadScene(3);
    }
}
