/*
 * Runs a scratch card screen. On enable, Result decides win or loss and fills in the prize text
 * before the card is shown fully covered. Each click, Space or ControllerJump steps the cover
 * through its damage sprites, and the step after the last sprite hides the cover and calls
 * Freigerubbelt. Freigerubbelt pays out and saves on a win, then shows the continue prompt a
 * second later. Space or ControllerJump on that prompt plays the Out animation and deactivates the
 * screen, which gives the player control again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class Rubellos : MonoBehaviour
{
    public GameObject RubellosVisual;
    public Sprite fullFläche;
    public Sprite bisschenZerstörtFläche;
    public Sprite sehrZerstörtFläche;

    public Sprite WinSprite;
    public Sprite LoseSprite;
    public Image WinOrLoseSprite;
    public TextMeshProUGUI GewinnName;
    public TextMeshProUGUI GewinnBeschreibung;
    public GameObject PressToContinue;
    public GameObject DialogUI;

    public GameObject ScratchObj;


    private void OnEnable()
    {
        Result();
        RubellosVisual.GetComponent<Image>().sprite = fullFläche;
        RubellosVisual.SetActive(true);
        PressToContinue.SetActive(false);
    }

    private void Update()
    {
        // Scratching requires ScratchObj to be inactive, which allows at most one step per 0.5 s,
        // the delay before deactivateScratchObj hides it again.
        if((Input.GetMouseButtonDown(0) && !ScratchObj.activeInHierarchy && RubellosVisual.activeInHierarchy) || ((Input.GetKeyDown(KeyCode.Space) && !ScratchObj.activeInHierarchy && RubellosVisual.activeInHierarchy)) || (Input.GetButtonDown("ControllerJump") && !ScratchObj.activeInHierarchy && RubellosVisual.activeInHierarchy))
        {
            Scratch();
        }
        if ((PressToContinue.activeInHierarchy && Input.GetKeyDown(KeyCode.Space)) || (Input.GetButtonDown("ControllerJump") && PressToContinue.activeInHierarchy))
        {
            PressToContinue.SetActive(false);
            GetComponent<Animator>().SetTrigger("Out");
            Invoke("deactivateUI", 0.4f);
        }
    }

    public void deactivateUI()
    {
        DialogUI.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        transform.gameObject.SetActive(false);
    }

    public void Result()
    {
        // Integer Random.Range excludes its maximum, so randomNumber runs from 0 to 10. The values
        // 0 to 3 win, which is 4 of 11 outcomes, about 36 percent.
        int randomNumber = Random.Range(0, 11);

        if(randomNumber <= 3)
        {
            WinOrLoseSprite.sprite = WinSprite;
            // The language comes from the Sprache key in PlayerPrefs: 1 gives German, and 0 or a
            // missing key gives English. Any other value leaves both texts unchanged.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                GewinnName.text = "300 Goldmünzen"; 
                GewinnBeschreibung.text = "Wow, das sind ja viele Münzen! Jetzt kannst du dir viel Zeug kaufen, oder nochmal spielen...";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                GewinnName.text = "300 Gold coins";
                GewinnBeschreibung.text = "Wow, that's a lot of coins! Now you can buy a lot of stuff, or play again...";
            }
        }
        else
        {
            WinOrLoseSprite.sprite = LoseSprite;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                GewinnName.text = "Niete";
                GewinnBeschreibung.text = "Das war wohl nichts... Du kannst es ja morgen erneut probieren...";
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                GewinnName.text = "You lost";
                GewinnBeschreibung.text = "That was nothing... You can try again tomorrow...";
            }
        }
    }

    public void Freigerubbelt()
    {
        // A win is read back from the sprite that Result assigned, so Result must have run for
        // this card, which OnEnable ensures.
        if (WinOrLoseSprite.sprite == WinSprite)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Richtige_Antwort();
            // The 300 coins go into the player's save and are written to disk at once with
            // Player.Save.
            GameObject.FindWithTag("Player").GetComponent<Player>().save.coinsSaved += 300;
            GameObject.FindWithTag("Player").GetComponent<Player>().Save();
        }
        else
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Falsche_Antwort();
        }
        Invoke("activateText", 1f);
    }

    public void activateText()
    {
        PressToContinue.SetActive(true);
    }

    public void Scratch()
    {
        ScratchObj.SetActive(true);
        Invoke("deactivateScratchObj", 0.5f);
        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
        // The sprite currently shown is the scratch state: full, slightly damaged, heavily
        // damaged, then revealed. Any other sprite matches no branch, so nothing changes.
        if (RubellosVisual.GetComponent<Image>().sprite == fullFläche)
        {
            RubellosVisual.GetComponent<Image>().sprite = bisschenZerstörtFläche;
        }
        else if(RubellosVisual.GetComponent<Image>().sprite == bisschenZerstörtFläche)
        {
            RubellosVisual.GetComponent<Image>().sprite = sehrZerstörtFläche;
        }
        else if (RubellosVisual.GetComponent<Image>().sprite == sehrZerstörtFläche)
        {
            RubellosVisual.SetActive(false);
            Freigerubbelt();
            if(WinOrLoseSprite.sprite == WinSprite)
            {
                FindObjectOfType<AchievementManager>().ACH_LuckyOne();
            }
        }
    }

    public void deactivateScratchObj()
    {
        ScratchObj.SetActive(false);
    }
}
