/*
 * A door that moves the player into NextRoom through the RaumManager found by the Raumwechsler
 * tag. Without useWithE, touching the trigger starts the transition at once. With useWithE,
 * entering shows a prompt and highlights the door, and the interact key or controller button then
 * calls useDoor. Both routes set RaumManager.newRoom before calling SetPlayerPos, then swap the
 * room objects in configRooms 0.4 seconds later. While closed is set, neither route runs.
 */
using UnityEngine;

public class RoomDorTrigger : MonoBehaviour
{
    GameObject Raumwechsler; 
    public Transform nextRoomPosition;
    public GameObject ownRoom;
    public GameObject NextRoom;
    public GameObject OwnCamera;
    public bool useWithE;
    [HideInInspector]
    public bool inRange;
    public bool closed;

    public bool doorNotVisibleDefault;
    public Color normalColor;
    public Color interactColor;

    GameObject Player;
    public Animator InteractionPrompt;

    void Start()
    {
        Player = GameObject.FindWithTag("Player");
        Raumwechsler = GameObject.FindWithTag("Raumwechsler");
    } 

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && closed == false) 
        {
            if (useWithE)
            {
                // A recent exit may have scheduled closePrompt. Cancelling it and turning the
                // prompt off and on again restarts its animation, so it does not vanish 0.1 s
                // later.
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(false);
                InteractionPrompt.gameObject.SetActive(true);
                inRange = true;
                // A door hidden by default becomes visible by tinting it with interactColor. A
                // door that is visible by default swaps to the shared interact material instead.
                if (doorNotVisibleDefault)
                {
                    GetComponent<SpriteRenderer>().color = interactColor;    
                }
                else
                {
                    GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
                }
            }
            else
            {
                Player.GetComponent<Movement>().TestAnim.SetBool("Running", false);
                Player.GetComponent<Movement>().moveJoystick.ResetJoystick();
                
                collision.gameObject.GetComponent<Player>().canMove = false;
                collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                // newRoom must be set before SetPlayerPos, because RaumManager.configPlayer reads
                // it half a second later to save the room index.
                Raumwechsler.GetComponent<RaumManager>().newRoom = NextRoom;    
                Raumwechsler.GetComponent<RaumManager>().SetPlayerPos(nextRoomPosition);
                // The swap at 0.4 s comes before configPlayer moves the player at 0.5 s, so the
                // new room is already active when the player arrives.
                Invoke("configRooms", 0.4f);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (useWithE)
            {
                InteractionPrompt.SetTrigger("Close");
                Invoke("closePrompt", 0.1f);
                if (doorNotVisibleDefault == false)
                {
                    GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
                }    
            }
            // inRange is cleared for every door on exit, but only doors using useWithE ever set
            // it.
            inRange = false;
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    private void Update()
    {
        // The two halves differ only in the input: the player's saved InteractKey on the keyboard,
        // or the ControllerInteract button. Because && binds tighter than ||, each half carries
        // all of its own conditions.
        if (inRange && useWithE && Input.GetKeyDown(Player.GetComponent<Player>().save.InteractKey) && closed == false && Player.GetComponent<Player>().canMove || inRange && useWithE && Input.GetButtonDown("ControllerInteract") && closed == false && Player.GetComponent<Player>().canMove)
        {
            if (closed)
            {
                return;
            }
            else
            {
                useDoor();
            }
        }
    }

    public void useDoor()
    {
        // Besides the walk-through steps, this cancels the dash, closes the prompt and resets the
        // highlight. Clearing inRange means holding the key cannot trigger the door again during
        // the transition.
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        Player.GetComponent<Movement>().direction = 0;
        Player.GetComponent<Movement>().InvokeTOCancelDash();
        Player.GetComponent<Movement>().dashTime = Player.GetComponent<Movement>().startDashTime;
        Player.GetComponent<Movement>().moveJoystick.ResetJoystick();
                
        Player.GetComponent<Player>().canMove = false;
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        inRange = false;
        if (doorNotVisibleDefault)
        {
            GetComponent<SpriteRenderer>().color = normalColor;
        }
        else
        {
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;    
        }
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Metalltür_Öfnnen();
        Raumwechsler.GetComponent<RaumManager>().newRoom = NextRoom;
        Raumwechsler.GetComponent<RaumManager>().SetPlayerPos(nextRoomPosition);
        Invoke("configRooms", 0.4f);
    }

    public void configRooms()
    {
        NextRoom.SetActive(true);
        ownRoom.SetActive(false);
    }
}
