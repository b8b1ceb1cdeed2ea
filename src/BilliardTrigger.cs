/*
 * Starts the billiard minigame from the world. While the player stands in this trigger, an
 * interaction prompt shows and the parent sprite is highlighted. Pressing interact opens the
 * tutorial screen with the saved score. The tutorial calls back StartBilliard, which activates the
 * minigame object, resets it through OpenBillardTisch and freezes the player until
 * BilliardMinigame.EndMinigame releases them.
 */
using UnityEngine;

public class BilliardTrigger : MonoBehaviour
{
    public GameObject BilliardObject;
    public bool inRange;
    public Player p;
    public Animator InteractionPrompt;

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.CompareTag("Player")){
           // Cancelling a pending close keeps a quick exit and re-entry from hiding the new
           // prompt; toggling the object restarts its animator.
           CancelInvoke("closePrompt");
            InteractionPrompt.gameObject.SetActive(false);
            InteractionPrompt.gameObject.SetActive(true);
          inRange = true;
          transform.parent.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
        
    }
    private void OnTriggerExit2D(Collider2D collision) {
        if(collision.gameObject.CompareTag("Player")){
        InteractionPrompt.SetTrigger("Close");
        // The prompt object is hidden 0.1 s after the close animation is triggered, via
        // closePrompt called by name.
        Invoke("closePrompt", 0.1f);
        inRange = false;
        transform.parent.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    

    // Update is called once per frame
    void Update()
    {
        // The check on BilliardObject keeps interact presses during a game from reopening the
        // tutorial.
        if((inRange && Input.GetKeyDown(p.save.InteractKey) && !BilliardObject.activeInHierarchy) || (inRange && Input.GetButtonDown("ControllerInteract") && !BilliardObject.activeInHierarchy)){
           OpenAnleitung(); 
        }
    }

    public void OpenAnleitung(){
        p.GetComponent<Player>().canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        FindObjectOfType<MinigameTutorialManager>().OpenAnleitung("Billard", p.save.BillardScore, StartBilliard);
        
    }
    public void StartBilliard(){
        FindObjectOfType<MinigameTutorialManager>().TutorialUI.SetActive(false);
        // Activated before OpenBillardTisch because that method starts a coroutine on this object.
        BilliardObject.SetActive(true);
        BilliardObject.GetComponent<BilliardMinigame>().OpenBillardTisch();
        Cursor.visible = true;
        p.canMove = false;
        p.ui.DeactiveUIInCutscene.SetActive(false);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        p.GetComponent<Rigidbody2D>().isKinematic = true;
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
