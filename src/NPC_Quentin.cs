/*
 * Runs the Quentin NPC's branching dialogue and quiz, driven by `save.Phase`, a string kept in the
 * inherited save data, and `SatzIndex`, the step within the current phase. `StartDialogue` or a
 * tap in `Update` calls `NextSentence`. That picks a line for the phase and step and hands it to
 * `TypeSentence`. `TypeSentence` either waits for a tap or wires the two answer buttons to
 * `ContinueWithDialogue`, `DisplayLastSentencAndEnd` or `AntwortEingeben`. Wrong answers and
 * refusals rewrite the phase, so the next visit starts a different branch. A won quiz ends in
 * `GetMap`, which grants the map item and saves the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NPC_Quentin : SaveableMonoBehaviour<QuentinSaveData>
{
    [Header("Dialog Stuff")]
    public int FragenIndex = 1;
    /// <summary>
    /// One-based step within the current phase. Taps in `Update` and right answers in
    /// `ContinueWithDialogue` increment it. `endDialogue`, `StartQuiz3` and a wrong quiz answer
    /// reset it to 1.
    /// </summary>
    public int SatzIndex = 1;
    public string Satz_Willkommen;
    public string Satz_Willkommen_Englisch;
    public string Satz_QuizAnfang;
    public string Satz_QuizAnfang_Englisch;
    [Header("Dialog Frage 1: Bücher sind Was Tolles?")]
    public string Frage_BücherSindWasTolles;
    [Header("Dialog Frage 1: Bücher sind Was Tolles?")]
    public string Frage_BücherSindWasTolles_Englisch;
    public string Antwort_AhaDuBistEinBildungsbanause;
    public string Antwort_AhaDuBistEinBildungsbanause_Englisch;
    public string Antwort_WirklichDuSiehstNichtGebildetAus;
    public string Antwort_WirklichDuSiehstNichtGebildetAus_Englisch;
    public string Satz_AberManSagtJaBekanntlich;
    public string Satz_AberManSagtJaBekanntlich_Englisch;
    public string Satz_NaSiehMalEinerAnDerBildungsbanause;
    public string Satz_NaSiehMalEinerAnDerBildungsbanause_Englisch;
    public string Frage_WasWillstDuVonMirWillstDuWiederDieBildungBeleidigen;
    public string Frage_WasWillstDuVonMirWillstDuWiederDieBildungBeleidigen_Englisch;
    public string Satz_WieHastDuMichGenanntBrillenschlangeVerschwinde; 
    public string Satz_WieHastDuMichGenanntBrillenschlangeVerschwinde_Englisch;
    public string Satz_DasStimmtLangsamWirstDuMirSymphatisch;
    public string Satz_DasStimmtLangsamWirstDuMirSymphatisch_Englisch;
    public string Satz_DaDuJetztMeinFreundBistHastDuNichtLustAufEinKleinesQuiz;
    public string Satz_DaDuJetztMeinFreundBistHastDuNichtLustAufEinKleinesQuiz_Englisch;
    public string Satz_OkSchadeVielleichtJaBeimNächstenMal;
    public string Satz_OkSchadeVielleichtJaBeimNächstenMal_Englisch;
    /// <summary>
    /// Passed to the typing sound by most sentence methods; `TypeSentence` passes a fixed 1f
    /// instead.
    /// </summary>
    private float pitchVoice = 1f;

    public Image DialogueIcon;
    public TextMeshProUGUI NameTxt;
    public Sprite QuentinIcon;
    public Animator dialogueUI;
    [Header("UI")]
    public TextMeshProUGUI FrageTxt;
    [Header("UI")]
    public TextMeshProUGUI Antwort1Txt;
    [Header("UI")]
    public TextMeshProUGUI Antwort2Txt;
    public Button Antwort1Btn;
    public Button Antwort2Btn;
    /// <summary>
    /// When true, the next accepted tap calls `endDialogue` instead of advancing `SatzIndex`.
    /// </summary>
    public bool dialogueEnd = false;
    /// <summary>
    /// `Update` only reacts to a tap while this is true. Each typing method clears it first and
    /// sets it again only when the shown line waits for a tap rather than a button answer.
    /// </summary>
    public bool TapToContinue = false;
    /// <summary>
    /// True while the player can start the dialogue with the interact input. It is cleared when the
    /// player leaves the trigger or a dialogue starts, and restored when the dialogue UI or the map
    /// UI closes.
    /// </summary>
    public bool inRange = false;
    public Player p;
    public Color correctAnswerColor;
    public Color wrongAnswerColor;
    public UIManager ui;

    public GameObject TypeIndicator;
    public GameObject ItemGetUI;
    public Animator InteractionPrompt;

    /// <summary>
    /// Shows the interaction prompt and the highlight material when the player walks into the
    /// trigger.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Enter and exit events are ignored while the dialogue UI is open, so leaving the
            // trigger mid-dialogue does not clear `inRange` or swap the material.
            if (!dialogueUI.gameObject.activeInHierarchy)
            {
                // A recent exit may have scheduled `closePrompt` 0.1 s ahead; cancelling it keeps
                // that pending call from hiding the prompt that is about to be shown.
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(false);
                // Turning the object off and on again restarts its Animator, so the prompt's
                // opening animation plays from the start even if it was mid-close.
                InteractionPrompt.gameObject.SetActive(true);
                inRange = true;
                // Looks up the shared material holder by name on every call; the highlight
                // material marks the NPC as interactable.
                GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!dialogueUI.gameObject.activeInHierarchy)
            {

                // The Close trigger starts the prompt's closing animation; the object is only
                // deactivated 0.1 s later by `closePrompt`, giving the animation time to run.
                InteractionPrompt.SetTrigger("Close");
                Invoke("closePrompt", 0.1f);
                inRange = false;
                GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            }
        }
    }

    /// <summary>
    /// Target of the delayed `Invoke` calls that follow each Close trigger on the prompt.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows Quentin's reaction after a quiz answer. A wrong answer also moves the phase and marks
    /// the dialogue as ending. A right answer only waits for a tap, and that tap's `SatzIndex++` in
    /// `Update` leads to the next question.
    /// </summary>
    public void TypeSentenceAfterQuizAnswer(bool wrongAnswer, string sentence)
    {
        TypeIndicator.SetActive(false);
        TapToContinue = false;
        if (wrongAnswer == true)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);
            FrageTxt.text = sentence;

            // Phase moves on a wrong answer: "Erstes Mal" becomes "Buch Frage falsch", "Quiz
            // Anfang" becomes "Quiz verloren", and "Buch Frage falsch" stays as it is. For
            // example, a wrong pick during the quiz sets "Quiz verloren", so the next visit opens
            // with the retry offer.
            if (save.Phase == "Erstes Mal")
            {
                save.Phase = "Buch Frage falsch";
            }
            else if (save.Phase == "Buch Frage falsch")
            {
                save.Phase = "Buch Frage falsch";
            }
            else if (save.Phase == "Quiz Anfang")
            {
                save.Phase = "Quiz verloren";
            }
            TypeIndicator.SetActive(true);
            TapToContinue = true;
            // With `dialogueEnd` set, the tap that follows closes the dialogue through
            // `endDialogue` instead of moving to the next sentence.
            dialogueEnd = true;
        }
        else
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);
            FrageTxt.text = sentence;
            // `dialogueEnd` is left false here, so the next tap increments `SatzIndex` and
            // `NextSentence` types the following quiz step.
            TapToContinue = true;
        }
    }

    /// <summary>
    /// First of three chained quiz-start steps. It types the opening line, then `Invoke` runs
    /// `StartQuiz2` after 0.5 s, and `StartQuiz2` runs `StartQuiz3` after another 2 s. The first
    /// question therefore appears about 2.5 s after this call.
    /// </summary>
    public void StartQuiz1()
    {
        p.canMove = false;
        Cursor.visible = true;
        // `TapToContinue` stays false through the whole chain, so taps during the 2.5 s delay
        // cannot advance `SatzIndex`.
        TapToContinue = false;
        // Clearing the text first means a `Sprache` value other than 0 or 1 leaves the box empty
        // instead of showing the previous line.
        FrageTxt.text = "";
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);
        // Across this class, `Sprache` 1 selects the German text and 0, also the default when the
        // key is absent, selects English.
        if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
            FrageTxt.text = ("Ok, dann fangen wir an! Möge das Quiz beginnen!");
        }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            FrageTxt.text = ("Ok, may the quiz begin!");
        }
        Invoke("StartQuiz2", 0.5f);
    }

    public void StartQuiz2()
    {
        // The quiz UI opening runs as a coroutine on the `UIManager`, so it does not stop if this
        // component's own coroutines are stopped.
        ui.StartCoroutine(ui.openQuentinQuizUI());
        Invoke("StartQuiz3", 2f);
    }

    /// <summary>
    /// Switches into the quiz phase and restarts numbering. It must set "Quiz Anfang" before
    /// `NextSentence`, otherwise step 1 would replay the old phase's first line.
    /// </summary>
    public void StartQuiz3()
    {
        TapToContinue = false;
        save.Phase = "Quiz Anfang";
        SatzIndex = 1;
        NextSentence();
    }

    /// <summary>
    /// Dispatches on `save.Phase` and then on `SatzIndex` to type the matching line in the chosen
    /// language. It also locks player movement and clears `TapToContinue` before anything is typed.
    /// A step number with no matching case types nothing and leaves `TapToContinue` false.
    /// </summary>
    public void NextSentence()
    {
        p.canMove = false;
        Cursor.visible = true;
        TapToContinue = false;
        // First visit: 1 welcome, 2 "books are great?" (the right answer continues; the wrong one
        // sets "Buch Frage falsch"), 3 and 4 plain lines, 5 the quiz offer (refusing sets "Quiz
        // abgelehnt"), 6 starts the quiz.
        if (save.Phase == "Erstes Mal")
        {
            if (SatzIndex == 1)
            {
                dialogueUI.gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Herzlich Willkommen Fremder! Mein Name ist Quentin! Ich bin der Besitzer dieser schönen alten Bücherrei!", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Welcome stranger! My name is Quentin! I am the owner of this beautiful old library!", false, "", false, "", "");
                }
            }
            else if (SatzIndex == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    // The arguments are the question, true for an answered question, the reply for
                    // the wrong answer, false for not a quiz question, then the right and the
                    // wrong answer text.
                    TypeSentence("Bücher sind doch was tolles, sie erzählen Geschichten und bilden uns weiter, stimmts?", true, "Aha! Du bist ein Bildungsbanause! Hinfort mit dir!", false, "Ja!", "Nein!");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Books are great, they tell stories and educate us, right?", true, "Ah! I was right?! You are an idiot! Leave me alone!", false, "Yes!", "No!");
                }
            }
            else if (SatzIndex == 3)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Wirklich?! Du siehst mir nicht sehr intelligent aus...", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Really?! You do not look very smart to me...", false, "", false, "", "");
                }
            }
            else if (SatzIndex == 4)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Aber man sagt ja bekanntlich: Beurteile ein Buch nicht nach seinem Cover...", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("But as they say: Do not judge a book by its cover...", false, "", false, "", "");
                }
            }
            else if (SatzIndex == 5)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Möchtest du dich nicht meinem Quiz stellen? Es gibt auch einen interessanten Preis!", true, "Wie du meinst... Vielleicht ja beim nächsten mal!", false, "Ja!", "Nein!");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Do you want to take my quiz? There is also a cool prize!", true, "Ok... Maybe next time!", false, "Yes!", "No!");
                }
            }
            else if (SatzIndex == 6)
            {
                // Reached only through `ContinueWithDialogue` after accepting the offer at step 5.
                StartQuiz1();
            }
        }
        else if (save.Phase == "Buch Frage falsch")
        {
            // Return after the wrong book answer: 1 greeting, 2 question (refusing leaves the
            // phase unchanged), 3 praise, 4 quiz offer (refusing sets "Quiz abgelehnt"), 5 starts
            // the quiz.
            if (SatzIndex == 1)
            {
                dialogueUI.gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Na sieh mal einer an... Der Bildungsbanause!", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Oh, no! The idiot again...", false, "", false, "", "");
                }
            }
            if (SatzIndex == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Was willst du von mir? Willst du wieder die Bildung beleidigen?", true, "Wie hast du mich genannt?! Brillenschlange?! VERSCHWINDE!! Kann ein Genie nie seine Ruhe haben...", false, "Bücher sind toll!", "Brillenschlange!");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("What do you want from me? Do you want to insult education again?", true, "How did you call me?! Dickhead?! This insult suits you! Now leave me alone!", false, "Books are cool!", "Dickhead!");
                }
            }
            if (SatzIndex == 3)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Das stimmt! Langsam wirst du mir symphatisch! Sehr schön!", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("That is right! You are slowly becoming sympathetic to me! Very nice!", false, "", false, "", "");
                }
            }
            if (SatzIndex == 4)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Da du jetzt mein Freund bist, hast du nicht Lust auf ein kleines Quiz?", true, "Ok schade... Vielleicht ja beim nächsten mal...", false, "Ja!", "Nein!");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Since you are my friend now, do you want to take my quiz?", true, "Ok, what a pity... Maybe next time...", false, "Yes!", "No!");
                }
            }
            if (SatzIndex == 5)
            {
                StartQuiz1();
            }
        }
        else if (save.Phase == "Quiz Anfang")
        {
            // Quiz steps 1 to 4 are the four questions. Steps 5 to 8 are the win lines, reached
            // only if every question was answered correctly, since a wrong answer resets
            // `SatzIndex` and ends the dialogue. Step 9 hands out the map.
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                if (SatzIndex == 1)
                {
                    // With `QuizFrage` true, the right and wrong answer buttons are wired to
                    // `AntwortEingeben` instead of continuing directly; the empty reply string is
                    // not used on this path.
                    TypeSentence("Frage 1: Wie heißt einer der Gefangenen?", true, "", true, "Temu", "Angrus");
                }
                if (SatzIndex == 2)
                {
                    TypeSentence("Frage 2: Wie viele Räume gibt es in der unteren Etage?", true, "", true, "8", "4");
                }
                if (SatzIndex == 3)
                {
                    TypeSentence("Frage 3: Wie viele Bücherregale gibt es in diesem Raum? Zähle sie einfach... Die Frage ist echt nicht so schwer!", true, "", true, "9", "5");
                }
                if (SatzIndex == 4)
                {
                    TypeSentence("Frage 4: Wie viele Seiten hat ein Würfel?", true, "", true, "6", "5");
                }
                if (SatzIndex == 5)
                {
                    // `Frage` is false on these lines, so the "Grün"/"Rot" answer arguments never
                    // reach the buttons.
                    TypeSentence("Wie?! Du hast doch tatsächlich alle Fragen richtig beantwortet... Wow!", false, "", false, "Grün", "Rot");
                }
                if (SatzIndex == 6)
                {
                    TypeSentence("Ist mein Quiz etwa zu leicht? Hm... aber da du gewonnen hast, sollst du auch deinen Preis bekommen!", false, "", false, "Grün", "Rot");
                }
                if (SatzIndex == 7)
                {
                    TypeSentence("Hier, das ist eine meiner Karten. Damit wirst du immer wissen wo du dich befindest! Ich habe sie ja schließlich selbst angefertigt...", false, "", false, "Grün", "Rot");
                }
                if (SatzIndex == 8)
                {
                    TypeSentence("Jetzt entschuldige mich bitte, aber ich habe noch ein Buch zu lesen!", false, "", false, "Grün", "Rot");
                }
                if (SatzIndex == 9)
                {
                    // `GetMap` sets the "Quiz Gewonnen" phase and ends the dialogue itself, so
                    // step 9 types no line.
                    StartCoroutine(GetMap());
                }
            }
        if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
            if (SatzIndex == 1)
            {
                TypeSentence("Question 1: What is the name of one of the prisoners?", true, "", true, "Temu", "Angrus");
            }
            if (SatzIndex == 2)
            {
                TypeSentence("Question 2: How many rooms are there on the first floor?", true, "", true, "8", "4");
            }
            if (SatzIndex == 3)
            {
                TypeSentence("Question 3: How many bookshelves are there in this room? Just count them... Not that difficult!", true, "", true, "9", "5");
            }
            if (SatzIndex == 4)
            {
                TypeSentence("Question 4: How many faces does a cube have?", true, "", true, "6", "5");
            }
            if (SatzIndex == 5)
            {
                TypeSentence("Heh?! You answered all of the questions correctly...", false, "", false, "Grün", "Rot");
            }
            if (SatzIndex == 6)
            {
                TypeSentence("Is my quiz too easy? Hm... but since you've won, you should get your prize too!", false, "", false, "Grün", "Rot");
            }
            if (SatzIndex == 7)
            {
                TypeSentence("Here, this is one of my maps. So you will always know where you are! I ended up making it myself...", false, "", false, "Grün", "Rot");
            }
            if (SatzIndex == 8)
            {
                TypeSentence("Now excuse me, but I have a book to read!", false, "", false, "Grün", "Rot");
            }
            if (SatzIndex == 9)
            {
                StartCoroutine(GetMap());
            }
        }
        }
        else if (save.Phase == "Quiz verloren")
        {
            // Visit after a lost quiz: 1 greeting, 2 retry offer, 3 starts the quiz. Refusing
            // keeps "Quiz verloren", so the same branch repeats on later visits.
            if (SatzIndex == 1)
            {
                dialogueUI.gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Oh, da bist du ja wieder! Ich hoffe du bist dieses mal besser vorbereitet auf das Quiz...", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Oh, there you are again! I hope you are better prepared for the quiz this time...", false, "", false, "", "");
                }
            }
            if (SatzIndex == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Möchtest du das Quiz nochmal versuchen?", true, "Was willst du dann von mir? Verschwende meine Zeit nicht...", false, "Ja!", "Nein!");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Would you like to try the quiz again?", true, "Then what do you want from me? Do not waste my time...", false, "Yes!", "No!");
                }
            }
            if (SatzIndex == 3)
            {
                StartQuiz1();
            }
        }
        else if (save.Phase == "Quiz abgelehnt")
        {
            // Visit after refusing the quiz. The dialogue UI is activated on every step here, not
            // only on step 1. Refusing again keeps "Quiz abgelehnt"; accepting reaches step 3 and
            // the quiz.
            dialogueUI.gameObject.SetActive(true);
            if (SatzIndex == 1)
            {
                dialogueUI.gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Willkommen zurück! Ich habe dich schon erwartet...", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Welcome back! I have been waiting for you...", false, "", false, "", "");
                }
            }
            if (SatzIndex == 2)
            {
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Wie siehts aus? Möchtest du nun doch am Quiz teilnehmen?", true, "Was willst du dann von mir? Verschwende meine Zeit nicht!", false, "Ja!", "Nein!");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("What do you say? Would you like to take the quiz now?", true, "Then what do you want from me? Do not waste my time!", false, "Yes!", "No!");
                }
            }
            if (SatzIndex == 3)
            {
                StartQuiz1();
            }
        }
        else if (save.Phase == "Quiz Gewonnen")
        {
            // Visit after winning. `TypeSentence` sets `dialogueEnd` whenever the phase is "Quiz
            // Gewonnen", so the tap after step 1 calls `endDialogue`.
            if (SatzIndex == 1)
            {
                dialogueUI.gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Willkommen zurück! Da ist ja mein Quiz Profi! Ich bin schon dabei mir ein schwereres Quiz auszudenken. Aber es wird wohl noch etwas dauern...", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Welcome back! There is my quiz pro! I am already working on a harder quiz. But it will probably take a while...", false, "", false, "", "");
                }
            }
            if (SatzIndex == 2)
            {
                dialogueUI.gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("Sprache", 0) == 1)
                {
                    TypeSentence("Ich bin leider momentan sehr in mein Buch vertieft und habe keine Zeit für dich...", false, "", false, "", "");
                }
                if (PlayerPrefs.GetInt("Sprache", 0) == 0)
                {
                    TypeSentence("Unfortunately, I am very engrossed in my book at the moment and do not have time for you...", false, "", false, "", "");
                }
            }
        }

    }

    /// <summary>
    /// Shows one line and sets up how it is left. A quiz question wires both buttons to
    /// `AntwortEingeben`. A plain question wires the right answer to `ContinueWithDialogue` and the
    /// wrong one to `DisplayLastSentencAndEnd` with the given reply. Any other line just waits for
    /// a tap.
    /// </summary>
    public void TypeSentence(string sentence, bool Frage, string AntwortBeiFalscherAussage, bool QuizFrage, string richtigeAntwort, string falscheAntwort)
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(1f);
        TypeIndicator.SetActive(false);
        p.canMove = false;
        // The cursor is hidden by default and shown again only in the two question branches, where
        // the buttons need clicking.
        Cursor.visible = false;
        TapToContinue = false;
        FrageTxt.text = sentence;

        // In the won phase every line is final, so the tap after it ends the dialogue.
        if (save.Phase == "Quiz Gewonnen")
        {
            TypeIndicator.SetActive(true);
            dialogueEnd = true;
        }

        if (Frage == true && QuizFrage == true)
        {
            dialogueUI.SetTrigger("AnswersIn");
            Cursor.visible = true;
            // Listeners from the previous question are removed first; otherwise one click would
            // fire both the old and the new handlers.
            Antwort1Btn.onClick.RemoveAllListeners();
            Antwort2Btn.onClick.RemoveAllListeners();

            // `Random.Range(0, 2)` with integers returns 0 or 1, so the right answer lands on
            // either button with equal chance.
            if (Random.Range(0, 2) == 0)
            {
                Antwort1Btn.GetComponentInChildren<TextMeshProUGUI>().text = falscheAntwort;
                // Both listeners in a branch get the same two buttons, first the one showing the
                // wrong answer, then the one showing the right answer. `Antwort` therefore colours
                // the same pair the same way whichever button is clicked.
                Antwort1Btn.onClick.AddListener(() => AntwortEingeben(true, Antwort1Btn, Antwort2Btn));
                Antwort2Btn.GetComponentInChildren<TextMeshProUGUI>().text = richtigeAntwort;
                Antwort2Btn.onClick.AddListener(() => AntwortEingeben(false, Antwort1Btn, Antwort2Btn));
            }
            else
            {
                Antwort2Btn.GetComponentInChildren<TextMeshProUGUI>().text = falscheAntwort;
                Antwort2Btn.onClick.AddListener(() => AntwortEingeben(true, Antwort2Btn, Antwort1Btn));
                Antwort1Btn.GetComponentInChildren<TextMeshProUGUI>().text = richtigeAntwort;
                Antwort1Btn.onClick.AddListener(() => AntwortEingeben(false, Antwort2Btn, Antwort1Btn));
            }
        }
        else if (Frage == true && QuizFrage == false)
        {
            // A plain question has no right/wrong colouring; picking the right answer simply
            // continues, and the other answer ends the dialogue with `AntwortBeiFalscherAussage`.
            dialogueUI.SetTrigger("AnswersIn");
            Cursor.visible = true;
            Antwort1Btn.onClick.RemoveAllListeners();
            Antwort2Btn.onClick.RemoveAllListeners();

            if (Random.Range(0, 2) == 0)
            {
                Antwort1Btn.GetComponentInChildren<TextMeshProUGUI>().text = richtigeAntwort;
                Antwort1Btn.onClick.AddListener(ContinueWithDialogue);
                Antwort2Btn.GetComponentInChildren<TextMeshProUGUI>().text = falscheAntwort;
                Antwort2Btn.onClick.AddListener(() => DisplayLastSentencAndEnd(AntwortBeiFalscherAussage));
            }
            else
            {
                Antwort2Btn.GetComponentInChildren<TextMeshProUGUI>().text = richtigeAntwort;
                Antwort2Btn.onClick.AddListener(ContinueWithDialogue);
                Antwort1Btn.GetComponentInChildren<TextMeshProUGUI>().text = falscheAntwort;
                Antwort1Btn.onClick.AddListener(() => DisplayLastSentencAndEnd(AntwortBeiFalscherAussage));
            }
        }
        else
        {
            // Neither a quiz question nor a plain question: show the continue indicator and let
            // `Update` advance on a tap.
            TypeIndicator.SetActive(true);
            TapToContinue = true;
        }
    }
    /// <summary>
    /// Handler for the ending answer of a plain question. It clears the buttons, slides the answers
    /// out and delegates to `LastAnswerBeforeEnd`, which shows the reply and moves the phase.
    /// </summary>
    public void DisplayLastSentencAndEnd(string lastSentence)
    {
        Antwort1Btn.onClick.RemoveAllListeners();
        Antwort2Btn.onClick.RemoveAllListeners();
        p.canMove = false;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        dialogueUI.SetTrigger("AnswersOut");
        LastAnswerBeforeEnd(lastSentence);
    }
    /// <summary>
    /// Handler for the continuing answer of a plain question; it moves one step forward, the same
    /// way a tap does in `Update`.
    /// </summary>
    public void ContinueWithDialogue()
    {
        Antwort1Btn.onClick.RemoveAllListeners();
        Antwort2Btn.onClick.RemoveAllListeners();
        p.canMove = false;
        dialogueUI.SetTrigger("AnswersOut");
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
        SatzIndex++;
        NextSentence();
    }
    /// <summary>
    /// Types Quentin's closing reply and moves the phase depending on the phase and on the step
    /// being answered. It also sets `dialogueEnd`, so the next tap closes the dialogue.
    /// </summary>
    public void LastAnswerBeforeEnd(string sentence)
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dialog_Tippen(pitchVoice);
        TypeIndicator.SetActive(false);
        p.canMove = false;
        TapToContinue = false;
        FrageTxt.text = sentence;

        // Phase moves: "Erstes Mal" at step 2 becomes "Buch Frage falsch", "Erstes Mal" at step 5
        // and "Buch Frage falsch" at step 4 become "Quiz abgelehnt", and "Quiz verloren" and "Quiz
        // abgelehnt" stay as they are. For example, refusing the quiz at step 5 of the first visit
        // makes the next visit start with "Welcome back!".
        if (save.Phase == "Quiz verloren")
        {
            save.Phase = "Quiz verloren";
        }
        else if (save.Phase == "Erstes Mal" && SatzIndex == 2)
        {
            save.Phase = "Buch Frage falsch";
        }
        else if (save.Phase == "Erstes Mal" && SatzIndex == 5)
        {
            save.Phase = "Quiz abgelehnt";
        }
        else if (save.Phase == "Quiz abgelehnt")
        {
            save.Phase = "Quiz abgelehnt";
        }
        else if (save.Phase == "Buch Frage falsch" && SatzIndex == 4)
        {
            save.Phase = "Quiz abgelehnt";
        }
        TypeIndicator.SetActive(true);
        TapToContinue = true;
        dialogueEnd = true;
    }

    /// <summary>
    /// Entry point for a quiz button click. Listeners are removed at once so a second click cannot
    /// start another `Antwort` coroutine.
    /// </summary>
    public void AntwortEingeben(bool wrongAnswer, Button wrongButton, Button rightButton)
    {
        Antwort1Btn.onClick.RemoveAllListeners();
        Antwort2Btn.onClick.RemoveAllListeners();
        p.canMove = false;
        StartCoroutine(Antwort(wrongAnswer, wrongButton, rightButton));
    }
    /// <summary>
    /// Marks the answer for one second, then resets both buttons and types the reaction. The wrong
    /// answer's button gets `wrongAnswerColor` and the right answer's button gets
    /// `correctAnswerColor`, whichever was clicked.
    /// </summary>
    public IEnumerator Antwort(bool wrongAnswer, Button wrongButton, Button rightButton)
    {
        p.canMove = false;
        TapToContinue = false;
        Cursor.visible = false;
        rightButton.GetComponent<Image>().color = correctAnswerColor;
        wrongButton.GetComponent<Image>().color = wrongAnswerColor;
        // Both buttons are disabled during the one-second reveal, then restored to white and
        // interactable so the next question starts from a neutral look.
        rightButton.interactable = false;
        wrongButton.interactable = false;
        Antwort1Btn.onClick.RemoveAllListeners();
        Antwort2Btn.onClick.RemoveAllListeners();

        if (wrongAnswer == true)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Falsche_Antwort();
            // Reset before the wait so that, once `endDialogue` runs, the next visit in the new
            // "Quiz verloren" phase starts from step 1.
            SatzIndex = 1;
            yield return new WaitForSeconds(1f);
            dialogueUI.SetTrigger("AnswersOut");
            rightButton.GetComponent<Image>().color = Color.white;
            wrongButton.GetComponent<Image>().color = Color.white;
            rightButton.interactable = true;
            wrongButton.interactable = true;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                TypeSentenceAfterQuizAnswer(true, "Leider war deine Antwort falsch... Hinfort mit dir und bilde dich weiter!");
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                TypeSentenceAfterQuizAnswer(true, "Beep, boop! Unfortunately your answer was wrong... Go Away and educate yourself better!");
            }
        }
        else
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Richtige_Antwort();
            // On a right answer `SatzIndex` is left unchanged here; the tap after the "Correct!"
            // line moves it to the next question.
            yield return new WaitForSeconds(1f);
            dialogueUI.SetTrigger("AnswersOut");
            rightButton.GetComponent<Image>().color = Color.white;
            wrongButton.GetComponent<Image>().color = Color.white;
            rightButton.interactable = true;
            wrongButton.interactable = true;
            if (PlayerPrefs.GetInt("Sprache", 0) == 1)
            {
                TypeSentenceAfterQuizAnswer(false, "Richtig! Du bist wohl ein Genie, heh?");
            }
            if (PlayerPrefs.GetInt("Sprache", 0) == 0)
            {
                TypeSentenceAfterQuizAnswer(false, "Correct! You are a little genious, heh?");
            }
        }
    }

    /// <summary>
    /// Grants the map after the quiz is won. The phase is saved as "Quiz Gewonnen" first, so later
    /// visits use the won branch. The dialogue is closed before the map UI appears 0.5 s later.
    /// </summary>
    IEnumerator GetMap()
    {
        save.Phase = "Quiz Gewonnen";
        endDialogue();
        yield return new WaitForSeconds(0.5f);
        FindObjectOfType<UIManager>().ShowNekrosiMpaUpgrade();
        // Removing existing listeners before adding `closeMapUpgradeUI` keeps repeated wins from
        // stacking handlers on the shared OK button.
        FindObjectOfType<UIManager>().OkMapUpgradedBtn.onClick.RemoveAllListeners();
        FindObjectOfType<UIManager>().OkMapUpgradedBtn.onClick.AddListener(closeMapUpgradeUI);
        p.save.gotDungeon1Map = true;
        // The item list is only appended when "Karte" is missing, so the map never appears twice
        // in the inventory.
        if (p.save.Items.Contains("Karte") == false)
        {
            p.save.Items.Add("Karte");
        }
        // Saves after the flag and the item are set, so both are written together.
        p.Save();
    }
    /// <summary>
    /// Handler for the map UI's OK button. It lets physics and time run normally again and plays
    /// the UI's Out animation.
    /// </summary>
    public void closeMapUpgradeUI()
    {
        p.GetComponent<Rigidbody2D>().isKinematic = false;
        // Restoring the time scale before the `Invoke` matters, because `Invoke` delays follow
        // scaled time and would not elapse while the scale is 0.
        Time.timeScale = 1;
        Cursor.visible = false;
        FindObjectOfType<UIManager>().MapUpgradeUI.SetTrigger("Out");
        Invoke("deactivateMapUpgradeUI", 0.5f);
    }
    /// <summary>
    /// Finishes closing the map UI 0.5 s after its Out trigger and gives control back to the
    /// player.
    /// </summary>
    public void deactivateMapUpgradeUI()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        FindObjectOfType<UIManager>().MapUpgradeUI.gameObject.SetActive(false);
        Cursor.visible = false;
        p.canMove = true;
        // Restored directly because trigger events were ignored while the dialogue UI was open;
        // the player can then interact again without leaving and re-entering the trigger.
        inRange = true;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
    }

    /// <summary>
    /// Closes the dialogue, and is the shared end point for taps on final lines and for `GetMap`.
    /// It stops the camera following the NPC, saves the player, resets both indices and deactivates
    /// the UI 0.6 s after its Out trigger.
    /// </summary>
    public void endDialogue()
    {
        // Setting the camera's NPC reference to null undoes the follow target set in
        // `StartDialogue`.
        Camera.main.GetComponent<CamerFollow>().NPC = null;
        Antwort1Btn.onClick.RemoveAllListeners();
        Antwort2Btn.onClick.RemoveAllListeners();
        Cursor.visible = false;
        p.Save();
        FragenIndex = 1;
        SatzIndex = 1;
        dialogueUI.SetTrigger("Out");
        Invoke("deactivateDialogueUI", 0.6f);
    }

    /// <summary>
    /// Runs 0.6 s after `endDialogue`, giving the Out animation time to play before the object is
    /// disabled.
    /// </summary>
    public void deactivateDialogueUI()
    {
        dialogueUI.gameObject.SetActive(false);
        //ich füge hier hinzu, dass das UI nur dann deaktiviert wird wenn kein ItemGetUI geöffnet wird
        if (ItemGetUI.activeInHierarchy == false)
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            // When the item UI is open, movement and `inRange` are left untouched here, so that UI
            // keeps control of the player.
            p.canMove = true;
            inRange = true;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
    }

    /// <summary>
    /// Each frame checks two things: whether a continue input should advance the dialogue, and
    /// whether an interact input should start it.
    /// </summary>
    void Update()
    {
        // Since && binds tighter than ||, this reads as space, controller jump or left mouse
        // button, each only while `TapToContinue` is true and `NoQuestion` holds.
        if (TapToContinue == true && Input.GetKeyDown(KeyCode.Space) && NoQuestion() || TapToContinue == true && Input.GetButtonDown("ControllerJump") && NoQuestion() || TapToContinue == true && Input.GetMouseButtonDown(0) && NoQuestion())
        {
            // A final line ends the dialogue; any other line moves to the next step. Both clear
            // `TapToContinue` first, so one press cannot trigger twice.
            if (dialogueEnd == true)
            {
                TapToContinue = false;
                dialogueEnd = false;
                endDialogue();
            }
            else
            {
                TapToContinue = false;
                SatzIndex++;
                NextSentence();
            }
        }
        // Starts the dialogue only when the player is in range, the dialogue UI is closed and the
        // player can move. The key comes from the player's save data, with a controller button as
        // the alternative.
        if (inRange == true && Input.GetKeyDown(p.save.InteractKey) && !dialogueUI.gameObject.activeInHierarchy && p.canMove == true || inRange == true && Input.GetButtonDown("ControllerInteract") && !dialogueUI.gameObject.activeInHierarchy && p.canMove == true)
        {
            StartDialogue();
        }
    }

    /// <summary>
    /// Returns true when the first answer button's local y is within 2 units of -806; the x value
    /// is copied from the button, so only y counts. For example, y = -805 gives a distance of 1 and
    /// returns true, while y = -700 gives 106 and returns false.
    /// </summary>
    public bool NoQuestion()
    {
        if (Vector2.Distance(Antwort1Btn.transform.localPosition, new Vector2(Antwort1Btn.transform.localPosition.x, -806f)) <= 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Starts a conversation. It closes the prompt, points the camera at this NPC, freezes the
    /// player and types the first line of the current phase.
    /// </summary>
    public void StartDialogue()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        Camera.main.GetComponent<CamerFollow>().NPC = transform.gameObject;
        p.canMove = false;
        // Zeroing the velocity as well as clearing `canMove` stops any sliding that is still
        // underway when the dialogue opens.
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        // Cleared so `Update` cannot start a second dialogue; `deactivateDialogueUI` or
        // `deactivateMapUpgradeUI` restores it.
        inRange = false;
        NameTxt.text = ("Quentin");
        DialogueIcon.sprite = QuentinIcon;
        // `SatzIndex` is expected to be 1 here, as `endDialogue` leaves it, so each phase's step-1
        // case activates the dialogue UI.
        NextSentence();
    }
}
