/*
 * Shows a one-time tutorial panel with localized text and a video when any collider enters this
 * trigger, and freezes the player. After 2 s the panel becomes skippable and game time is paused.
 * Space, controller jump or left click then resumes time and plays the Out animation, and 0.5 s
 * later the panel is hidden and movement is restored.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Video;

public class TutorialTrigger : SaveableMonoBehaviour<TutorialTriggerSaveData>
{
    Animator TutorialUI;
    private Player p;
    public bool canSkip;
    public VideoClip video;
    TextMeshProUGUI FähigkeitNameText;
    TextMeshProUGUI FähigkeitBeschreibungText;
    public string FähigkeitName_Deutsch;
    [TextArea(3, 10)]
    public string FähigkeitBeschreibung_Deutsch;
    public string FähigkeitName_Englisch;
    [TextArea(3, 10)]
    public string FähigkeitBeschreibung_Englisch;



    protected override void StartPostSaveLoad()
    {
        TutorialUI = FindObjectOfType<UIManager>().TutorialAnim;
        FähigkeitNameText = FindObjectOfType<UIManager>().tutorialName;
        FähigkeitBeschreibungText = FindObjectOfType<UIManager>().tutorialBeschreibung;
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
    }
    private void Update()
    {
        if(TutorialUI.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) && canSkip == true
            || TutorialUI.gameObject.activeInHierarchy && Input.GetButtonDown("ControllerJump") && canSkip == true
            || TutorialUI.gameObject.activeInHierarchy && Input.GetMouseButtonDown(0) && canSkip == true)
        { 
            closeUI(); 
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The seen flag is set as soon as the panel opens, so entering the trigger again does not
        // reopen it.
        if(TutorialUI.gameObject.activeInHierarchy == false && save.tutorialSeen == false)
        {
            openTutorial();
        }
    }

    public void openTutorial()
    {
            canSkip = false;
            // Invoke uses scaled time, so this 2 s delay runs out before skippable applies the
            // pause.
            Invoke ("skippable", 2);
            TutorialUI.gameObject.SetActive(true);

            // A Sprache value of 0, the default, selects English and 1 selects German; any other
            // value leaves the previous text in place.
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                FähigkeitNameText.text = FähigkeitName_Englisch;
                FähigkeitBeschreibungText.text = FähigkeitBeschreibung_Englisch;
            }
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                FähigkeitNameText.text = FähigkeitName_Deutsch;
                FähigkeitBeschreibungText.text = FähigkeitBeschreibung_Deutsch;
            }
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = video;
            Cursor.visible = true;
            save.tutorialSeen = true;
            p.canMove = false;
           p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            TutorialUI.gameObject.SetActive(true);
    }

    public void skippable()
    {
        canSkip = true;
        Time.timeScale = 0;
    }
    public void closeUI()
    {
        canSkip = false;
        // Time is resumed before deactivateUI is scheduled, because an Invoke would not fire at
        // timeScale 0.
        Time.timeScale = 1;
        Cursor.visible = false;
        TutorialUI.SetTrigger("Out");
        Invoke("deactivateUI", 0.5f);
    }

    public void deactivateUI()
    {
        p.canMove = true;
        TutorialUI.gameObject.SetActive(false);

    }

}
