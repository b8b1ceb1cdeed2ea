/*
 * Drives a readable info panel placed in front of a room. When the player enters its trigger, it
 * highlights and shows the interaction prompt. Interact calls ShowMessage, which pauses the game,
 * freezes the player and fills the Schild UI with a title and text chosen by location and the
 * Sprache setting. Space, ControllerJump or a left click calls EndReading, which unpauses and
 * plays the Out animation; 0.2 s later closeSchild hides the UI and frees the player. For
 * VorKüche, OnEnable also switches two object groups by the player's BringFoodDeliveryToAngrus
 * value.
 */
using UnityEngine;
using TMPro;

public class InfoSchild : MonoBehaviour
{
    public enum Raum
    {
        VorKüche,
        Aufenthaltsraum,
        VorBücherrei,
        VorBoss
    }
    [Header("Nur für Küche wichtig:")]
    public GameObject[] AktiveObjekteWennKücheNichtBetretbar, AktiveObjekteWennKücheBetretbar;
    public Player p;
        
    private bool inRange;
    public TextMeshProUGUI SchildInfoText;
    public TextMeshProUGUI SchildTitleText;
    public Animator SchildUI;
    public Animator InteractionPrompt;
    public Raum location;

    private void OnEnable()
    {
        inRange = false;
        // Runs on every enable, so the groups follow the current save value; a negative value
        // matches neither branch and leaves both groups unchanged.
        if(location == Raum.VorKüche)
        {
            if(p.save.BringFoodDeliveryToAngrus == 0)
            {
                    foreach (GameObject g in AktiveObjekteWennKücheBetretbar)
                    {
                        g.SetActive(false);
                    }
                    foreach (GameObject g in AktiveObjekteWennKücheNichtBetretbar)
                    {
                        g.SetActive(true);
                    }
            }
            if(p.save.BringFoodDeliveryToAngrus >= 1)
            {
                foreach (GameObject g in AktiveObjekteWennKücheBetretbar)
                {
                    g.SetActive(true);
                }
                foreach (GameObject g in AktiveObjekteWennKücheNichtBetretbar)
                {
                    g.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// closePrompt runs at once with no Close animation, and a timeScale of 0 pauses the game while
    /// the text is read.
    /// </summary>
    public void ShowMessage()
    {
        closePrompt();
        Time.timeScale = 0;
        p.canMove = false;
        SchildUI.gameObject.SetActive(true);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Texts depend on location and Sprache (0 English, 1 German); any other Sprache value
        // keeps whatever text the UI already held.
        if (location == Raum.Aufenthaltsraum)
        {
            if(PlayerPrefs.GetInt("Sprache") == 0)
            {
                SchildTitleText.text = "-The Lounge-";
                SchildInfoText.text = "A place to relax! Drink something in Gilberts cozy bar or play some dart!";
            }   
            if(PlayerPrefs.GetInt("Sprache") == 1)
            {
                SchildTitleText.text = "-Der Aufenthaltsraum-";
                SchildInfoText.text = "Ein Ort der Entspannung! Trinke etwas in Gilberts Kneipe oder spiele ein Ründchen Dart!";
            }
        }
        if (location == Raum.VorBoss)
        {
            if(PlayerPrefs.GetInt("Sprache") == 0)
            {
                SchildTitleText.text = "-The sea view-";
                SchildInfoText.text = "Many islands full of stories and treasures. Freedom is near and yet so far away";
            }   
            if(PlayerPrefs.GetInt("Sprache") == 1)
            {
                SchildTitleText.text = "-Der Seeblick-";
                SchildInfoText.text = "Das weite Meer, viele Inseln voller Geschichten und Schätze, so weit und doch so fern...";
            }
        }
        // The text here also depends on progress: a value of 0 shows the do-not-disturb note, and
        // any other value shows the normal description.
        if (location == Raum.VorKüche)
        {
            if (p.save.BringFoodDeliveryToAngrus == 0)
            {
                if (PlayerPrefs.GetInt("Sprache") == 0)
                {
                    SchildTitleText.text = "-The kitchen-";
                    SchildInfoText.text = "I am currently working on new creations! DO NOT DISTURB ME! -Angrus the chef-";
                }
                if (PlayerPrefs.GetInt("Sprache") == 1)
                {
                    SchildTitleText.text = "-Die Küche-";
                    SchildInfoText.text = "Momentan arbeite ich an neuen Kreationen! STÖR MICH NICHT! -Angrus der Küchenchef-";
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("Sprache") == 0)
                {
                    SchildTitleText.text = "-The kitchen-";
                    SchildInfoText.text = "A place of culinary specialties and delicious food!";
                }
                if (PlayerPrefs.GetInt("Sprache") == 1)
                {
                    SchildTitleText.text = "-Die Küche-";
                    SchildInfoText.text = "Ein Ort kulinarischer Spezialitäten und leckerer Speisen!";
                }
            }
        }
        if (location == Raum.VorBücherrei)
        {
            if(PlayerPrefs.GetInt("Sprache") == 0)
            {
                SchildTitleText.text = "-The library-";
                SchildInfoText.text = "The source of many beautiful stories and a place of education!";
            }   
            if(PlayerPrefs.GetInt("Sprache") == 1)
            {
                SchildTitleText.text = "-Die Bücherrei-";
                SchildInfoText.text = "Der Quell vieler schöner Geschichten und ein Ort der Bildung!";
            }
        }
    }

    public void EndReading()
    {
        // timeScale must return to 1 before the Invoke, because Invoke counts scaled time and
        // would not fire while the game is paused.
        Time.timeScale = 1;
        SchildUI.SetTrigger("Out");
        Invoke("closeSchild", 0.2f);
    }

    /// <summary>
    /// Runs 0.2 s after EndReading so the Out animation can play; it shows the prompt again because
    /// the player is still at the sign, but the material stays normal until the trigger is entered
    /// again.
    /// </summary>
    public void closeSchild()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        SchildUI.gameObject.SetActive(false);
        p.canMove = true; 
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    private void Update()
    {
        // Closing is checked first; the UI stays active until closeSchild runs, so the open check
        // below cannot reopen it in the same frame.
        if (SchildUI.gameObject.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) || (Input.GetButtonDown("ControllerJump") && SchildUI.gameObject.activeInHierarchy || (Input.GetMouseButtonDown(0) && SchildUI.gameObject.activeInHierarchy))) { EndReading(); }
        // Uses the key stored in the player's save and also requires p.canMove, so it cannot open
        // while something else has frozen the player.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) && !SchildUI.gameObject.activeInHierarchy && p.canMove || inRange && Input.GetButtonDown("ControllerInteract") && !SchildUI.gameObject.activeInHierarchy && p.canMove) { ShowMessage(); }
    }

    /// <summary>
    /// Skipped while the UI is open, so the prompt does not appear over it; closeSchild restores
    /// the prompt instead.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !SchildUI.gameObject.activeInHierarchy)
        {
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            inRange = true; 
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }
    /// <summary>
    /// Also skipped while the UI is open; inRange then keeps its value until a later exit.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !SchildUI.gameObject.activeInHierarchy)
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    /// <summary>
    /// Called directly, or through Invoke 0.1 s after the Close trigger.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
