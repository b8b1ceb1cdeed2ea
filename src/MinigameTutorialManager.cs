/*
 * Shows the minigame tutorial panel and the game-over panel, and ranks scores into medal sprites.
 * A minigame calls OpenAnleitung before play and OpenGameEndUI afterwards, each with a game name
 * string, a score and a callback for the panel's OK button. Both methods use Einstufung to pick
 * the medal. Both first lock the OK button and clear tutorialSkippable, then schedule
 * MakeTutorialSkippable one second later. Update lets Space or the "ControllerJump" button press
 * the OK button once it is unlocked. OpenGameEndUI also writes best scores and gold flags into the
 * Player's save, and the language of every text follows PlayerPrefs key "Sprache".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using UnityEngine.Video;

public class MinigameTutorialManager : MonoBehaviour
{
    [Header("Tutorial Minigames:")]
    public GameObject TutorialUI;
    public TextMeshProUGUI gameNameText;
    public TextMeshProUGUI howToText;
    public TextMeshProUGUI gameBeschreibungText;
    /// <summary>
    /// Shows the medal that Einstufung picks for the score passed to OpenAnleitung.
    /// </summary>
    public Image MedailleImg;
    /// <summary>
    /// These four sprites are the only values Einstufung returns. OpenGameEndUI tells a gold result
    /// apart by comparing with Gold as an object, so if another slot holds the same sprite asset,
    /// that rank also counts as gold.
    /// </summary>
    public Sprite Gold, Silber, Bronze, Unranked;
    public TextMeshProUGUI highscoreText;
    /// <summary>
    /// OpenAnleitung replaces this button's runtime listeners on each call. The button is disabled
    /// until MakeTutorialSkippable runs.
    /// </summary>
    public Button OKButton;

    [Header("GameOver Minigames:")]
    public GameObject MiniGameEndUI;
    public TextMeshProUGUI GameOverText;
    public Image MedailleImgGameOver;
    public TextMeshProUGUI ScoreErzieltText;
    public TextMeshProUGUI EingestuftAlsText;
    /// <summary>
    /// Gets the restart callback from OpenGameEndUI and stays disabled until MakeTutorialSkippable
    /// runs.
    /// </summary>
    public Button OKButtonGameEnd;

    [Header("Minigame Texts")]
    // Dart
    public string Dart_Name;
    [Header("Minigame Texts")]
    public string Dart_Name_Englisch;
    /// <summary>
    /// Set as the clip of the object named "Tutorial Video Player" when OpenAnleitung is called
    /// with "Dart". Each game below has its own clip in the same way.
    /// </summary>
    public VideoClip Dart_GamePlay;
    
    [TextArea(3,10)]
    public string Dart_Anleitung;
    [TextArea(3,10)]
    public string Dart_Anleitung_Englisch;
    
    // Billard
    public string Billard_Name;
    public string Billard_Name_Englisch;
    public VideoClip Billard_GamePlay;
    [TextArea(3,10)]
    public string Billard_Anleitung;
    [TextArea(3,10)]
    public string Billard_Anleitung_Englisch;
    // Getränke Mixer
    public string GetränkMixer_Name;
    public string GetränkMixer_Name_Englisch;
    public VideoClip GetränkMixer_GamePlay;
    [TextArea(3,10)]
    public string GetränkMixer_Anleitung;
    [TextArea(3,10)]
    public string GetränkMixer_Anleitung_Englisch;
    // Ringflug
    public string Ringflug_Name;
    public string Ringflug_Name_Englisch;
    public VideoClip Ringflug_GamePlay;
    [TextArea(3,10)]
    public string Ringflug_Anleitung;
    [TextArea(3,10)]
    public string Ringflug_Anleitung_Englisch;
    // Beerenjagd
    public string Beerenjagd_Name;
    public string Beerenjagd_Name_Englisch;
    public VideoClip Beerenjagd_GamePlay;
    [TextArea(3,10)]
    public string Beerenjagd_Anleitung;
    [TextArea(3,10)]
    public string Beerenjagd_Anleitung_Englisch;
    // Kanonenspiel
    public string KanonenSchuss_Name;
    public string KanonenSchuss_Name_Englisch;
    public VideoClip KanonenSchuss_GamePlay;
    [TextArea(3,10)]
    public string KanonenSchuss_Anleitung;
    [TextArea(3,10)]
    public string KanonenSchuss_Anleitung_Englisch;
    // Wasserball
    public string Wasserball_Name;
    public string Wasserball_Name_Englisch;
    public VideoClip Wasserball_GamePlay;
    [TextArea(3,10)]
    public string Wasserball_Anleitung;
    [TextArea(3,10)]
    public string Wasserball_Anleitung_Englisch;
    // Wettrennen
    public string Wettrennen_Name;
    public string Wettrennen_Name_Englisch;
    public VideoClip Wettrennen_GamePlay;
    [TextArea(3,10)]
    public string Wettrennen_Anleitung;
    [TextArea(3,10)]
    public string Wettrennen_Anleitung_Englisch;
    

    /// <summary>
    /// Shared gate between the two Open methods, MakeTutorialSkippable and Update. The key shortcut
    /// works only while it is true.
    /// </summary>
    public bool tutorialSkippable = false;


    /// <summary>
    /// Maps a game name and a score to a medal sprite. Names are matched exactly, case included.
    /// Dart and Billard rank lower scores higher, and every other game ranks higher scores higher.
    /// Ranges are open at the bottom and closed at the top, so a score on a boundary falls into the
    /// better-sounding tier only when the code says so.
    /// </summary>
    public Sprite Einstufung (string Game, float score)
    {
        // For Dart a score of 0 or below is Unranked, so an unplayed 0 never earns gold. For
        // example, 3 gives Gold, 4 gives Silber, 10 gives Bronze and 11 gives Unranked.
        if(Game == "Dart")
        {
            if(score <= 3 && score > 0)
            {
                return Gold;
            }
            else if(score > 3 && score <= 5)
            {
                return Silber;
            }
            else if (score > 5 && score <= 10)
            {
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }

        else if(Game == "Billard")
        {
            // Billard works like Dart with wider bands: 10 gives Gold, 18 gives Silber, 25 gives
            // Bronze and 26 gives Unranked.
            if(score <= 10 && score > 0)
            {
                return Gold;
            }
            else if(score > 10 && score <= 18)
            {
                return Silber;
            }
            else if (score > 18 && score <= 25)
            {
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }

        else if(Game == "GetränkMixer")
        {
            // From here on, higher scores are better. For example, 8 gives Gold, 7 gives Silber, 4
            // gives Bronze, and 3 or less gives Unranked.
            if(score > 7)
            {
                return Gold;
            }
            else if(score > 5 && score <= 7)
            {
                return Silber;
            }
            else if (score > 3 && score <= 5)
            {
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }

        else if(Game == "Ringflug")
        {
            // For Ringflug, 46 gives Gold, 45 gives Silber, 11 gives Bronze, and 10 or less gives
            // Unranked.
            if(score > 45)
            {
                return Gold;
            }
            else if(score > 30 && score <= 45)
            {
                return Silber;
            }
            else if (score > 10 && score <= 30)
            {
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }

        else if(Game == "Beerenjagd")
        {
            if(score > 50)
            {
                return Gold;
            }
            else if(score > 40 && score <= 50)
            {
                return Silber;
            }
            else if (score >= 25 && score <= 40)
            {
                // Beerenjagd is the only band closed at the bottom, so exactly 25 gives Bronze
                // while 24 gives Unranked.
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }

        else if(Game == "KanonenSchuss")
        {
            // For KanonenSchuss, 41 gives Gold, 31 gives Silber, 21 gives Bronze, and 20 or less
            // gives Unranked.
            if(score > 40)
            {
                return Gold;
            }
            else if(score > 30 && score <= 40)
            {
                return Silber;
            }
            else if (score > 20 && score <= 30)
            {
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }
        
        else if(Game == "Wasserball")
        {
            // Wasserball and Wettrennen use the same bands: above 30 is Gold, above 20 is Silber,
            // above 10 is Bronze.
            if(score > 30)
            {
                return Gold;
            }
            else if(score > 20 && score <= 30)
            {
                return Silber;
            }
            else if (score > 10 && score <= 20)
            {
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }

        else if(Game == "Wettrennen")
        {
            if(score > 30)
            {
                return Gold;
            }
            else if(score > 20 && score <= 30)
            {
                return Silber;
            }
            else if (score > 10 && score <= 20)
            {
                return Bronze;
            }
            else
            {
                return Unranked;
            }
        }

        else
        {
            // Any name not matched above, including an empty string, gets Unranked.
            return Unranked;
        }

    }



    /// <summary>
    /// Fills the tutorial panel for one game. score is shown as the best result and ranked for the
    /// medal, and func becomes the only runtime listener of OKButton. The panel is activated here,
    /// while closing it is left to func. Any name not matched below still gets the panel, the medal
    /// and a one-second unlock, but the video clip and texts keep what an earlier call set.
    /// </summary>
    public void OpenAnleitung(string Game, float score, UnityAction func)
    {
        Cursor.visible = true;

        // Locks the panel before it is shown, so a key press held over from the minigame cannot
        // skip it straight away. The lock is lifted by the Invoke at the end.
        tutorialSkippable = false;
        OKButton.interactable = false;
       
 
        TutorialUI.SetActive(true);
        // RemoveAllListeners removes only listeners added from code, not ones set in the
        // Inspector. This keeps the callback of an earlier call from running together with func.
        OKButton.onClick.RemoveAllListeners();
        OKButton.onClick.AddListener(func);

        // With score 0 every game ranks Unranked, which fits the "----" placeholder below.
        MedailleImg.sprite = Einstufung(Game, score);

        if(Game == "Dart")
        {
            // GameObject.Find returns only active objects and looks the player up by name on every
            // call. It runs after TutorialUI is activated, so a player placed under that panel can
            // be found.
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = Dart_GamePlay;

            // "Sprache" defaults to 0, which selects the English texts.
            if(PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                // A score of exactly 0 means no result yet and shows "----" instead of the number.
                if(score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Würfe: " + score.ToString();
                }
                gameNameText.text = Dart_Name;
                gameBeschreibungText.text = Dart_Anleitung;
            }
            // This is a separate check, not an else. A "Sprache" value other than 0 or 1 sets none
            // of the three texts, so they keep what an earlier call set.
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Throws: " + score.ToString();
                }
                gameNameText.text = Dart_Name_Englisch;
                gameBeschreibungText.text = Dart_Anleitung_Englisch;
            }
        }
        else if(Game == "Billard")
        {
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = Billard_GamePlay;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Stöße: " + score.ToString();
                }
                gameNameText.text = Billard_Name;
                gameBeschreibungText.text = Billard_Anleitung;
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                     highscoreText.text = "----";
                }
                else
                {
                     highscoreText.text = "Bumps: " + score.ToString();
                }
                gameNameText.text = Billard_Name_Englisch;
                gameBeschreibungText.text = Billard_Anleitung_Englisch;
            }
        }
        else if(Game == "GetränkMixer")
        {
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = GetränkMixer_GamePlay;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Getränke gezapft: " + score.ToString();
                }
                gameNameText.text = GetränkMixer_Name;
                gameBeschreibungText.text = GetränkMixer_Anleitung;
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                     highscoreText.text = "----";
                }
                else
                {
                     highscoreText.text = "Drinks mixed: " + score.ToString();
                }
                gameNameText.text = GetränkMixer_Name_Englisch;
                gameBeschreibungText.text = GetränkMixer_Anleitung_Englisch;
            }
        }
        else if(Game == "Ringflug")
        {
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = Ringflug_GamePlay;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    // Ringflug and Wettrennen scores are seconds, shown as minutes and seconds
                    // through convertTimeFloatIntoTimeFormat. Every other game shows the raw
                    // number.
                    highscoreText.text = "Zeit übrig: " + convertTimeFloatIntoTimeFormat(score);
                }
                gameNameText.text = Ringflug_Name;
                gameBeschreibungText.text = Ringflug_Anleitung;
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                     highscoreText.text = "----";
                }
                else
                {
                     highscoreText.text = "Time left: " + convertTimeFloatIntoTimeFormat(score);
                }
                gameNameText.text = Ringflug_Name_Englisch;
                gameBeschreibungText.text = Ringflug_Anleitung_Englisch;
            }
        }
        else if(Game == "Beerenjagd")
        {
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = Beerenjagd_GamePlay;

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Beeren gesammelt: " + score.ToString();
                }
                gameNameText.text = Beerenjagd_Name;
                gameBeschreibungText.text = Beerenjagd_Anleitung;
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                     highscoreText.text = "----";
                }
                else
                {
                     highscoreText.text = "Berries collected: " + score.ToString();
                }
                gameNameText.text = Beerenjagd_Name_Englisch;
                gameBeschreibungText.text = Beerenjagd_Anleitung_Englisch;
            }
        }
        else if(Game == "KanonenSchuss")
        {
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = KanonenSchuss_GamePlay;

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Felsen zerstört: " + score.ToString();
                }
                gameNameText.text = KanonenSchuss_Name;
                gameBeschreibungText.text = KanonenSchuss_Anleitung;
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                     highscoreText.text = "----";
                }
                else
                {
                     highscoreText.text = "Rocks destroyed: " + score.ToString();
                }
                gameNameText.text = KanonenSchuss_Name_Englisch;
                gameBeschreibungText.text = KanonenSchuss_Anleitung_Englisch;
            }
        }
        else if(Game == "Wasserball")
        {
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = Wasserball_GamePlay;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Punkte: " + score.ToString();
                }
                gameNameText.text = Wasserball_Name;
                gameBeschreibungText.text = Wasserball_Anleitung;
            }

            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                     highscoreText.text = "----";
                }
                else
                {
                     highscoreText.text = "Points: " + score.ToString();
                }
                gameNameText.text = Wasserball_Name_Englisch;
                gameBeschreibungText.text = Wasserball_Anleitung_Englisch;
            }
        }
        else if(Game == "Wettrennen")
        {
            GameObject.Find("Tutorial Video Player").GetComponent<VideoPlayer>().clip = Wettrennen_GamePlay;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (score == 0)
                {
                    highscoreText.text = "----";
                }
                else
                {
                    highscoreText.text = "Bestzeit: " + convertTimeFloatIntoTimeFormat(score);
                }
                gameNameText.text = Wettrennen_Name;
                gameBeschreibungText.text = Wettrennen_Anleitung;
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                if(score == 0)
                {
                     highscoreText.text = "----";
                }
                else
                {
                     highscoreText.text = "Best Time: " + convertTimeFloatIntoTimeFormat(score);
                }
                gameNameText.text = Wettrennen_Name_Englisch;
                gameBeschreibungText.text = Wettrennen_Anleitung_Englisch;
            }
        }

        Cursor.visible = true;
        // Frees the cursor so the OK button can be clicked with the mouse.
        Cursor.lockState = CursorLockMode.None;

        // Invoke runs on scaled game time, so with Time.timeScale at 0 the button stays locked.
        // Invoke is not cancelled by a later call, so a pending call from an earlier Open also
        // unlocks both buttons.
        Invoke("MakeTutorialSkippable", 1);

    }

    /// <summary>
    /// Shows the result screen, sets up restart, and updates the best score in the player's save.
    /// gewonnen false always shows Unranked, and only a won game updates the best score. A gold
    /// medal sets the game's gold flag in the save and checks the trophy hunter achievement.
    /// </summary>
    public void OpenGameEndUI(string Game, float score, UnityAction func_RestartBtn, bool gewonnen)
    {
        // Needs a Player in the scene, and its save is changed in place. When no Player is found,
        // the first access to player.save throws, so only a won game that ranks gold or a game
        // name handled below reaches it.
        Player player = FindObjectOfType<Player>(); 

        tutorialSkippable = false;
        OKButtonGameEnd.interactable = false;

        MiniGameEndUI.SetActive(true);
        OKButtonGameEnd.onClick.RemoveAllListeners();
        OKButtonGameEnd.onClick.AddListener(func_RestartBtn);

        if(gewonnen)
        {
            MedailleImgGameOver.sprite = Einstufung(Game, score);
            // This works because Einstufung returns the same Gold field. For example, Dart with
            // score 2 and gewonnen true sets dart_Gold.
            if(MedailleImgGameOver.sprite == Gold)
            {
                if(Game == "Dart") player.save.dart_Gold = true;
                if(Game == "Wasserball") player.save.volleyball_Gold = true;
                if(Game == "GetränkMixer") player.save.Zapferei_Gold = true;
                if(Game == "Ringflug") player.save.Ringflug_Gold = true;
                if(Game == "Beerenjagd") player.save.Beerenfang_Gold = true;
                if(Game == "KanonenSchuss") player.save.Kanone_Gold = true;
                if(Game == "Wettrennen") player.save.Wettrennen_Gold = true;
                // Only the seven names listed set a flag. The achievement check runs for any gold
                // result and needs an AchievementManager in the scene.
                FindObjectOfType<AchievementManager>().ACH_TrophyHunter();
            }
        }

        else
        {
            MedailleImgGameOver.sprite = Unranked;
        }

        // Two separate checks again, so a "Sprache" value other than 0 or 1 leaves the label
        // unchanged.
        if(PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            EingestuftAlsText.text = "Rank:";
        }
        if(PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            EingestuftAlsText.text = "Rang:";
        }

        if(gewonnen)
        {
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                GameOverText.text = "Game End";
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                GameOverText.text = "Spiel vorbei!";
            }
        }
        else
        {
            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                GameOverText.text = "GAME OVER!";
            }
            if(PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                GameOverText.text = "VERLOREN!";
            }
        }

        if(Game == "Dart")
        {
            // For Dart fewer throws is better. The check does not look at gewonnen, and a stored
            // value is replaced only by a positive lower score. For example, stored 7 and score 5
            // gives 5, while stored 0 stays 0 because no positive score is below it.
            if(score > 0 && score < player.save.DartHighScore)
            {
                player.save.DartHighScore = score;
            }

            if(PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Würfe: " + score.ToString();
            }

            if(PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Throws: " + score.ToString();
            }
        }

        else if(Game == "Billard")
        {
            // A stored 0 means no best yet, so the first won result is taken as it is. The
            // lower-is-better check then runs in the same call. For example, stored 0 and score 12
            // gives 12.
            if(gewonnen && player.save.BillardScore == 0)
            {
                player.save.BillardScore = score;
            }
            if(gewonnen && score > 0 && score < player.save.BillardScore)
            {
                player.save.BillardScore = score;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Stöße: " + score.ToString();
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Push: " + score.ToString();
            }
        }

        else if(Game == "GetränkMixer")
        {
            // Higher is better, and gewonnen is not checked. For example, stored 4 and score 6
            // gives 6.
            if (score > 0 && score > player.save.GetränkeMixerScore)
            {
                player.save.GetränkeMixerScore = score;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Getränke: " + score.ToString();

            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Drinks: " + score.ToString();
            }
        }

        else if(Game == "Ringflug")
        {
            // The first won result is taken when nothing is stored yet. After that, more time left
            // is better.
            if(gewonnen && player.save.RingFlugScore == 0)
            {
                // The else-if means a result stored here on the first win is not compared again in
                // the same call.
                player.save.RingFlugScore = score;
            }

            else if(gewonnen && score > 0 && score > player.save.RingFlugScore)
            {
                player.save.RingFlugScore = score;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Zeit übrig: " + convertTimeFloatIntoTimeFormat(score);
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Time left: " + convertTimeFloatIntoTimeFormat(score);
            }
        }

        else if(Game == "Beerenjagd")
        {
            // Unlike the other higher-is-better games, Beerenjagd updates only on a win. For
            // example, stored 30 and a won score of 42 gives 42, while a lost 42 leaves 30.
            if (gewonnen && score > 0 && score > player.save.BeerenJagdScore)
            {
                player.save.BeerenJagdScore = score;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Beeren: " + score.ToString();
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Berries: " + score.ToString();
            }
        }

        else if(Game == "KanonenSchuss")
        {
            // Higher is better and gewonnen is not checked, as with GetränkMixer.
            if (score > 0 && score > player.save.KanonenSpielScore)
            {
                player.save.KanonenSpielScore = score;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Felsen: " + score.ToString();
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Rocks: " + score.ToString();
            }
        }

        else if(Game == "Wasserball")
        {
            // Higher is better and gewonnen is not checked. This writes VolleyballScore, the same
            // save area as the volleyball_Gold flag set above.
            if (score > 0 && score > player.save.VolleyballScore)
            {
                player.save.VolleyballScore = score;
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Punkte: " + score.ToString();
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Points: " + score.ToString();
            }

        }

        else if(Game == "Wettrennen")
        {
            // The first won result is taken when nothing is stored yet. After that, a lower time
            // is better. For example, stored 95 and score 80 gives 80.
            if(gewonnen && player.save.WettrennenScore == 0)
            {
                player.save.WettrennenScore = score;
            }

            else if (gewonnen && score > 0 && score < player.save.WettrennenScore)
            {
                player.save.WettrennenScore = score;
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                ScoreErzieltText.text = "Zeit: " + convertTimeFloatIntoTimeFormat(score);
            }

            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                ScoreErzieltText.text = "Time: " + convertTimeFloatIntoTimeFormat(score);
            }

        }

        Cursor.visible = true;
        // The lock and unlock follow the same steps as in OpenAnleitung.
        Cursor.lockState = CursorLockMode.None;

        // Uses the same delay as the tutorial. This method clears tutorialSkippable and disables
        // the button first, so the delay always starts from locked.
        Invoke("MakeTutorialSkippable", 1);

    }
    /// <summary>
    /// Splits seconds into whole minutes and whole seconds, dropping the fraction. For example,
    /// 125.7 gives minutes 2 and seconds FloorToInt(5.7) = 5, so the text is "02:05".
    /// </summary>
    public string convertTimeFloatIntoTimeFormat(float time)
    {
        int minutes = Mathf.FloorToInt(time / 60);
        int seconds = Mathf.FloorToInt(time - minutes * 60);

        // "{00:00}" is argument 0 padded to two digits, and "{01:00}" is argument 1 in the same
        // way. Values of 100 minutes or more simply print more digits.
        string text = string.Format("{00:00}:{01:00}", minutes, seconds);

        return text;
    }

    /// <summary>
    /// Called only through Invoke from the two Open methods. It unlocks both OK buttons and the key
    /// shortcut together, whichever panel started the timer.
    /// </summary>
    public void MakeTutorialSkippable()
    {
        OKButtonGameEnd.interactable = true;
        OKButton.interactable = true;
        tutorialSkippable = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Grouped out, this is: the tutorial panel is active, tutorialSkippable is true, and
        // either ControllerJump or Space went down this frame. "ControllerJump" must exist in the
        // Input Manager, or GetButtonDown throws.
        if(TutorialUI.activeInHierarchy && (Input.GetButtonDown("ControllerJump") && tutorialSkippable) || (TutorialUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) && tutorialSkippable))
        {
            OKButton.onClick.Invoke();
            // Removing the listeners right after invoking them makes a second press do nothing
            // until the next OpenAnleitung adds a new callback. tutorialSkippable itself stays
            // true.
            OKButton.onClick.RemoveAllListeners();
        }

        // This is the same test for the game-over panel. When both panels are active, one press
        // fires both buttons in this order.
        if(MiniGameEndUI.activeInHierarchy && (Input.GetButtonDown("ControllerJump") && tutorialSkippable || (MiniGameEndUI.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) && tutorialSkippable)))
        {
            OKButtonGameEnd.onClick.Invoke();
            OKButtonGameEnd.onClick.RemoveAllListeners();
        }
    }
}
