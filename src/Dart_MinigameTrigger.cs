/*
 * Opens the dart minigame's instructions when the player stands in this trigger and presses
 * interact. Entering and leaving the trigger show and hide a prompt and set inRange. Update checks
 * inRange together with the player's canMove flag and whether the game UI is already open.
 * OpenAnleitung freezes the player and passes StartDart to the tutorial manager as the callback
 * that hides the tutorial and enables the game UI.
 */
using UnityEngine;

public class Dart_MinigameTrigger : MonoBehaviour
{
    public GameObject Player;
    public GameObject DartGameUI;
    public bool inRange;
    public Animator InteractionPrompt;
    public void StartDart() {
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);
        DartGameUI.SetActive(true);  }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            // Cancelling a pending closePrompt keeps a quick exit and re-entry from hiding the new
            // prompt.
            this.CancelInvoke("closePrompt");
            this.InteractionPrompt.gameObject.SetActive(false);
            this.InteractionPrompt.gameObject.SetActive(true);
            inRange = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
           this.InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt",0.1f);
            inRange = false;
            
        }
    }
    public void closePrompt()
    {
        this.InteractionPrompt.gameObject.SetActive(false);
    }
    private void Update()
    {
        if (inRange && !DartGameUI.activeInHierarchy && Input.GetKeyDown(KeyCode.E) && this.Player.GetComponent<Player>().canMove || inRange && !DartGameUI.activeInHierarchy && Input.GetButtonDown("ControllerInteract") && this.Player.GetComponent<Player>().canMove)
        {
            OpenAnleitung();
        }
    }

    public void OpenAnleitung() {
        this.Player.GetComponent<Player>().canMove = false;
        this.Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("Dart", FindObjectOfType<Player>().save.DartHighScore, StartDart);
    }
}
