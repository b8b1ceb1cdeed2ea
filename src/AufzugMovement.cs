/*
 * Moves an elevator between five fixed floor positions in its parent's local space, with access
 * gated by keys the player hands in. The player interacts at the terminal. If the player holds
 * more keys than the elevator has stored, the keys are taken over and their items removed.
 * Otherwise the floor UI opens and the doors close. A floor button sets Ziel and parents the
 * player to the elevator; FixedUpdate then moves it until it reaches Ziel exactly, and
 * AufzugAngekommen saves the position, unparents the player and reopens the doors. The save holds
 * the last arrival position and the number of stored keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;


[System.Serializable]
public class AufzugSaveData
{
    /// <summary>
    /// X and y of localPosition at the last arrival, written by AufzugAngekommen and read back in
    /// StartPostSaveLoad.
    /// </summary>
    public float[] position = new float[2];
    public int direction;
    /// <summary>
    /// Number of keys handed in. RefreshKeys and CheckForEtagen handle 0 to 4, and CheckForEtagen
    /// reads Lampe[0] through Lampe[foundKeys], so Lampe needs foundKeys + 1 entries.
    /// </summary>
    public int foundKeys;
}

public class AufzugMovement : SaveableMonoBehaviour<AufzugSaveData>
{
    //Türen
    public BoxCollider2D[] Doors;

    //StatusBools
    public bool playerInRange;
    /// <summary>
    /// True from a floor choice until arrival; while true, FixedUpdate moves the car and
    /// interaction and terminal highlighting are blocked.
    /// </summary>
    public bool moving;
    public bool up;

    //EtagenKoordinaten
    public Vector2 Etage1;
    /// <summary>
    /// The floor vectors are compared to localPosition with ==, so the current floor is only
    /// recognised when the car sits exactly on one.
    /// </summary>
    public Vector2 Etage2;
    public Vector2 Etage3;
    public Vector2 Etage4;
    public Vector2 Etage5;
    public GameObject Player;
    public GameObject AufzugUI;
    /// <summary>
    /// Current target in local space, set by chooseEtage and approached in FixedUpdate.
    /// </summary>
    public Vector2 Ziel;

    //UIElemente
    public Button Etage1Btn;
    public Button Etage2Btn;
    public Button Etage3Btn;
    public Button Etage4Btn;
    public Button Etage5Btn;
    public int EtagenButtonIndex;
    /// <summary>
    /// Filtered into AccessableEtagenButtons each time the UI opens, keeping only interactable
    /// buttons, for controller navigation.
    /// </summary>
    public Button[] AllEtagenButtons;
    public List<Button> AccessableEtagenButtons;

    //Kamera
    public CamerFollow cam;

    //Aufzugsobjekte
    public GameObject ZahnRadR;
    public GameObject ZahnRadL;
    public SpriteRenderer terminal;

    //TerminalMaterial
    public Material highlight;
    public Material normal;

    //Sound
    public AudioSource LiftSound;

    //Schlüssel
    public GameObject Key1;
    public GameObject Key2;
    public GameObject Key3;
    public GameObject Key4;

    //Temu
    public TemuTrigger AufzugTemuEventTrigger;
    public bool AufzugLimited;

    //Lampen
    public Image[] Lampe;
    public Sprite LampeAus;
    public Sprite LampeAn;

    //PlayerPosition
    public Transform PlayerPos;

    /// <summary>
    /// Hidden in two steps: the "Close" trigger plays, then closePrompt deactivates the object 0.1
    /// s later. Code that shows it again cancels that pending call first.
    /// </summary>
    public Animator InteractionPrompt;

    /// <summary>
    /// Starts the two-step prompt hide whenever the component is enabled.
    /// </summary>
    public void OnEnable()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
    }

    /// <summary>
    /// Restores state after the save has loaded, then wires the UI.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        // Restores the last arrival position, local like the floor vectors.
        transform.localPosition = new Vector3(save.position[0], save.position[1], 0);
        // Runs after the position is restored, because it decides the current floor from
        // localPosition.
        DeactivateCurrentEtageBtn();

        //Setzt Spieler auf Variable
        Player = GameObject.FindWithTag("Player");

        //Buttons zuweisen - Funktionen auf den Buttons - Eventlistener, AUFZUGUI besser controllerfähig
        Etage1Btn.onClick.AddListener(delegate { chooseEtage(1); });
        Etage2Btn.onClick.AddListener(delegate { chooseEtage(2); });
        Etage3Btn.onClick.AddListener(delegate { chooseEtage(3); });
        Etage4Btn.onClick.AddListener(delegate { chooseEtage(4); });
        Etage5Btn.onClick.AddListener(delegate { chooseEtage(5); });

        AufzugUI.SetActive(false);

        // Resets the camera offset; FixedUpdate sets it again while the car moves.
        cam.offset = new Vector3(0f, 0f, 0f);

        // Key visuals are only maintained for a limited elevator.
        if (AufzugLimited == true)
        {
            RefreshKeys();
        }
    }

    /// <summary>
    /// Shows the first foundKeys key objects. A count of 0, or any value above 4, leaves the
    /// objects as they are.
    /// </summary>
    public void RefreshKeys()
    {
        //switch-case um anzuzeigen welche Schlüssel der Aufzug bereits besitzt.
        switch (save.foundKeys)
        {
            case 0:
                break;
            case 1:
                Key1.SetActive(true);
                Key2.SetActive(false);
                Key3.SetActive(false);
                Key4.SetActive(false);
                break;
            case 2:
                Key1.SetActive(true);
                Key2.SetActive(true);
                Key3.SetActive(false);
                Key4.SetActive(false);
                break;
            case 3:
                Key1.SetActive(true);
                Key2.SetActive(true);
                Key3.SetActive(true);
                Key4.SetActive(false);
                break;
            case 4:
                Key1.SetActive(true);
                Key2.SetActive(true);
                Key3.SetActive(true);
                Key4.SetActive(true);
                break;
        }
    }

    //Türen schließen
    public void closeDoors()
    {
        foreach (BoxCollider2D Door in Doors)
        {
            Door.enabled = true;

        }

    }

    //Türen öffnen
    public void openDoors()
    {
        foreach (BoxCollider2D Door in Doors)
        {
            Door.enabled = false;
        }

    }

    /// <summary>
    /// Lights the lamps and unlocks floor buttons from the stored key count. Example: foundKeys 2
    /// lights Lampe[0] to Lampe[2] and makes floors 1 to 3 interactable, floors 4 and 5 not. These
    /// settings replace what DeactivateCurrentEtageBtn set for floors in that range.
    /// </summary>
    public void CheckForEtagen()
    {
        // Resets every lamp first, so lamps from a higher earlier count do not stay lit.
        foreach (Image lampen in Lampe)
        {
            lampen.sprite = LampeAus;
        }

        for (int i = 0; i <= save.foundKeys; i++)
        {
            Lampe[i].sprite = LampeAn;
        }

        //aktueller Status vom Player Keys wird geholt.
        int EtageUnlocker = save.foundKeys;

        //Welcher Case trifft zu?
        switch (EtageUnlocker)
        {
            case 0:
                Etage1Btn.interactable = true;
                Etage2Btn.interactable = false;
                Etage3Btn.interactable = false;
                Etage4Btn.interactable = false;
                Etage5Btn.interactable = false;
                break;
            case 1:
                Etage1Btn.interactable = true;
                Etage2Btn.interactable = true;
                Etage3Btn.interactable = false;
                Etage4Btn.interactable = false;
                Etage5Btn.interactable = false;
                break;
            case 2:
                Etage1Btn.interactable = true;
                Etage2Btn.interactable = true;
                Etage3Btn.interactable = true;
                Etage4Btn.interactable = false;
                Etage5Btn.interactable = false;
                break;
            case 3:
                Etage1Btn.interactable = true;
                Etage2Btn.interactable = true;
                Etage3Btn.interactable = true;
                Etage4Btn.interactable = true;
                Etage5Btn.interactable = false;
                break;
            case 4:
                Etage1Btn.interactable = true;
                Etage2Btn.interactable = true;
                Etage3Btn.interactable = true;
                Etage4Btn.interactable = true;
                Etage5Btn.interactable = true;
                break;
        }
    }

    //AufzugUI öffnen
    public void openAufzugUI()
    {
        // Freezes the player before the UI opens, so they cannot walk while choosing a floor.
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Disables the current floor's button first; when limited, CheckForEtagen runs afterwards
        // and overrides it.
        DeactivateCurrentEtageBtn();

        if (AufzugLimited == true)
        {
            CheckForEtagen();
        }

        // Rebuilt on every opening so the controller list matches the current interactable states.
        AccessableEtagenButtons.Clear();

        foreach (Button EtagenButton in AllEtagenButtons)
        {
            if (EtagenButton.interactable == true)
            {
                AccessableEtagenButtons.Add(EtagenButton);
            }
        }

        AufzugUI.SetActive(true);
        terminal.material = normal;
        // The controller manager gets the filtered list before it selects a button, so the
        // selection starts on a reachable floor.
        GameObject.Find("AntwortControllerManager").GetComponent<ControllerAntwortManager>().AufzugButtons = AccessableEtagenButtons;
        GameObject.Find("AntwortControllerManager").GetComponent<ControllerAntwortManager>().SelectButtonWhenAufzugUIOpened();
        Cursor.visible = true;
    }

    //TriggerCollider
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Only reacts once the player holds at least one key (Dungeon1Keys not zero).
        if (collision.gameObject.tag == "Player" && this.Player.GetComponent<Player>().save.Dungeon1Keys != 0)
        {
            // Stops a pending closePrompt, then toggles the prompt object off and on to show it
            // again.
            CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
            playerInRange = true;
            if (moving == false)
            {
                terminal.material = highlight;
            }
        }


    }

    /// <summary>
    /// Leaving has no key check, so the prompt and highlight are always reset when the player
    /// exits.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            playerInRange = false;
            terminal.material = normal;
        }
    }

    /// <summary>
    /// Disables the button for the floor the car is on and enables the other four. If the position
    /// matches no floor exactly, the buttons keep their previous states.
    /// </summary>
    public void DeactivateCurrentEtageBtn()
    {
        if ((Vector2)gameObject.transform.localPosition == Etage1)
        {
            Etage1Btn.interactable = false;
            Etage2Btn.interactable = true;
            Etage3Btn.interactable = true;
            Etage4Btn.interactable = true;
            Etage5Btn.interactable = true;
            return;
        }
        else if ((Vector2)gameObject.transform.localPosition == Etage2)
        {
            Etage1Btn.interactable = true;
            Etage2Btn.interactable = false;
            Etage3Btn.interactable = true;
            Etage4Btn.interactable = true;
            Etage5Btn.interactable = true;
            return;
        }
        else if ((Vector2)gameObject.transform.localPosition == Etage3)
        {
            Etage1Btn.interactable = true;
            Etage2Btn.interactable = true;
            Etage3Btn.interactable = false;
            Etage4Btn.interactable = true;
            Etage5Btn.interactable = true;
            return;
        }
        else if ((Vector2)gameObject.transform.localPosition == Etage4)
        {
            Etage1Btn.interactable = true;
            Etage2Btn.interactable = true;
            Etage3Btn.interactable = true;
            Etage4Btn.interactable = false;
            Etage5Btn.interactable = true;
            return;
        }
        else if ((Vector2)gameObject.transform.localPosition == Etage5)
        {
            Etage1Btn.interactable = true;
            Etage2Btn.interactable = true;
            Etage3Btn.interactable = true;
            Etage4Btn.interactable = true;
            Etage5Btn.interactable = false;
            return;
        }

    }

    public void DeactivateAufzugUI()
    {
        AufzugUI.SetActive(false);
    }

    //Event wenn Knopf im Aufzug gedrückt wird
    public void chooseEtage(int Etage)
    {
        Player.transform.position = PlayerPos.position;
        Cursor.visible = false;
        terminal.material = normal;
        LiftSound.Play();
        AufzugUI.GetComponent<Animator>().SetTrigger("Out");
        // The 0.4 s delay lets the "Out" animation play before the UI object is deactivated.
        Invoke("DeactivateAufzugUI", 0.4f);

        // A value outside 1 to 5 still plays the sound and closes the UI, but it leaves moving
        // false, so the car never departs or arrives.
        switch (Etage)
        {
            case 1:
                Ziel = Etage1;
                moving = true;
                // Parenting makes the player ride along as the car's localPosition changes.
                Player.transform.parent = gameObject.transform;
                break;

            case 2:
                Ziel = Etage2;
                moving = true;
                Player.transform.parent = gameObject.transform;
                break;

            case 3:
                Ziel = Etage3;
                moving = true;
                Player.transform.parent = gameObject.transform;
                break;

            case 4:
                Ziel = Etage4;
                moving = true;
                Player.transform.parent = gameObject.transform;
                break;

            case 5:
                Ziel = Etage5;
                moving = true;
                Player.transform.parent = gameObject.transform;
                break;

        }


    }

    /// <summary>
    /// Runs once FixedUpdate reaches Ziel exactly. It records the arrival, frees the player and
    /// reopens the doors.
    /// </summary>
    public void AufzugAngekommen()
    {
        CancelInvoke("closePrompt");
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        // Saved before anything else so the next load restores this floor.
        save.position[0] = transform.localPosition.x;
        save.position[1] = transform.localPosition.y;

        openDoors();
        moving = false;
        Player.transform.parent = null;
        terminal.material = highlight;
        Player.GetComponent<Player>().canMove = true;
        LiftSound.Stop();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Aufzug_Ding();

        // Advances the event manager's phase to 3 only on arrival at Etage2 while the player holds
        // exactly one key and the phase is still below 3.
        if (this.Player.GetComponent<Player>().save.Dungeon1Keys == 1 && AufzugTemuEventTrigger.TemuManager.save.Phase < 3 && (Vector2)gameObject.transform.localPosition == Etage2)
        {
            AufzugTemuEventTrigger.TemuManager.save.Phase = 3;
        }

        Player.GetComponent<Player>().Save();
    }

    private void Update()
    {
        // Controller cancel and Escape do the same thing: close the UI, free the player and reopen
        // the doors without moving.
        if (Input.GetButtonDown("ControllerAttack") && AufzugUI.activeInHierarchy == true)
        {
            Cursor.visible = false;
            Player.GetComponent<Player>().canMove = true;
            AufzugUI.GetComponent<Animator>().SetTrigger("Out");
            Invoke("DeactivateAufzugUI", 0.4f);
            openDoors();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && AufzugUI.activeInHierarchy == true)
        {
            Cursor.visible = false;
            Player.GetComponent<Player>().canMove = true;
            AufzugUI.GetComponent<Animator>().SetTrigger("Out");
            Invoke("DeactivateAufzugUI", 0.4f);
            openDoors();
        }

        // && binds tighter than ||, so this reads as (keyboard interact key or controller
        // interact), each requiring the player in range, the car still and the player free to
        // move.
        if (playerInRange == true && Input.GetKeyDown(Player.GetComponent<Player>().save.InteractKey) && moving == false
        && Player.GetComponent<Player>().canMove == true || playerInRange == true && Input.GetButtonDown("ControllerInteract") && moving == false
       && Player.GetComponent<Player>().canMove == true)
        {
            interagieren();
        }
    }

    /// <summary>
    /// Interacting first hands in keys if the player holds more than are stored; otherwise it opens
    /// the floor UI.
    /// </summary>
    public void interagieren()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);

        // Example: the player holds 3 keys and 1 is stored. foundKeys becomes 3, and ElevatorKey1
        // to ElevatorKey3 are removed from the player's items.
        if (this.Player.GetComponent<Player>().save.Dungeon1Keys > save.foundKeys)
        {

            // Takes the player's full count and removes the item of every key handed in.
            save.foundKeys = this.Player.GetComponent<Player>().save.Dungeon1Keys;

            if (save.foundKeys >= 1)
            {
                this.Player.GetComponent<Player>().save.Items.Remove("ElevatorKey1");
            }
            if (save.foundKeys >= 2)
            {
                this.Player.GetComponent<Player>().save.Items.Remove("ElevatorKey2");
            }
            if (save.foundKeys >= 3)
            {
                this.Player.GetComponent<Player>().save.Items.Remove("ElevatorKey3");
            }
            if (save.foundKeys >= 4)
            {
                this.Player.GetComponent<Player>().save.Items.Remove("ElevatorKey4");
            }

            FindObjectOfType<SoundManager>().KeyInLock();

            RefreshKeys();
        }
        else
        {
            openAufzugUI();
            this.Player.GetComponent<Player>().canMove = false;
            // Enables the door colliders so the player stays inside while the UI is open.
            closeDoors();
        }

    }

    /// <summary>
    /// Moves the car toward Ziel at 20 units per second. Time.deltaTime inside FixedUpdate is the
    /// fixed step.
    /// </summary>
    private void FixedUpdate()
    {
        if (moving == true)
        {
            // MoveTowards does not overshoot, so localPosition ends up exactly equal to Ziel and
            // the arrival check below can fire. Assigning the Vector2 sets local z to 0.
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, Ziel, 20 * Time.deltaTime);
            ZahnRadL.transform.Rotate(0f, 0f, 10f);
            ZahnRadR.transform.Rotate(0f, 0f, 10f);

            // The camera offset is -1 while descending, 6 while ascending and 3 once the heights
            // match, for example on the arrival step.
            if (transform.localPosition.y > Ziel.y)
            {
                cam.offset = new Vector3(0f, -1f, 0f);
            }
            else if (transform.localPosition.y < Ziel.y)
            {
                cam.offset = new Vector3(0f, 6.0f, 0f);
            }
            else if (transform.localPosition.y == Ziel.y)
            {
                cam.offset = new Vector3(0f, 3.0f, 0f);
            }

            if ((Vector2)transform.localPosition == Ziel)
            {
                AufzugAngekommen();
            }
        }
    }

    /// <summary>
    /// Second step of the prompt hide, called by Invoke 0.1 s after the "Close" trigger.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
