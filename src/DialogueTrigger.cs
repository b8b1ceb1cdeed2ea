/*
 * Lets the player start a dialogue with an NPC or object while standing in its 2D trigger.
 * Entering the trigger shows the interaction prompt and switches the sprites to the interact
 * material. Leaving the trigger, or starting the dialogue, closes the prompt and restores the
 * normal material. Each frame, Update checks for the interact key or controller button while
 * inRange is set and the player can move, and turns Head toward the player. inRange is the shared
 * flag: canInteract sets it, and both exiting and PlayTheDialogue clear it, so the dialogue starts
 * again only after the player re-enters.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    public Dialogue dialogue;
    
    public bool inRange;

    GameObject Player;
    GameObject raumManager;

    public bool singleSprite;
    public SpriteRenderer[] Body;
    public GameObject Head;
    public bool objectToInspect;
    public Animator InteractionPrompt;

    // Start is called before the first frame update
    void Start()
    {
        inRange = false;
        raumManager = GameObject.FindWithTag("Raumwechsler");
        Player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (inRange && Head != null)
        {
            // Points the head's local x axis at the player, so Head should face right in its
            // default pose.
            Head.transform.right = Player.transform.position - Head.transform.position;
        }
        // && binds tighter than ||, so this reads as (in range, keyboard interact key from the
        // save, can move) or (controller button, in range, can move).
        if (inRange && Input.GetKeyDown(Player.GetComponent<Player>().save.InteractKey) && Player.GetComponent<Player>().canMove || Input.GetButtonDown("ControllerInteract") && inRange && Player.GetComponent<Player>().canMove)
        {
          PlayTheDialogue();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            canInteract();
        }
          
    }

    public void PlayTheDialogue()
    {
      // Plays the close animation, then closePrompt deactivates the prompt 0.1 s later.
      InteractionPrompt.SetTrigger("Close");
      Invoke("closePrompt", 0.1f);
      Camera.main.GetComponent<CamerFollow>().NPC = this.gameObject;
      inRange = false;
      FindObjectOfType<DialogueManager>().StartDialogue(dialogue, this.gameObject);
      if (singleSprite && GetComponent<SpriteRenderer>())
      {
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
      }
      // Body holds extra renderers for multi-part sprites, and it can be used together with
      // singleSprite.
      if (Body.Length != 0)
      {
        foreach (SpriteRenderer spr in Body)
        {
          spr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
      }
    }

    public void canInteract()
    {
        // Cancels any closePrompt still pending from a recent exit; without this, the prompt just
        // shown would be hidden 0.1 s later.
        CancelInvoke("closePrompt");
        // Turning the object off and back on restarts the prompt's animation from its default
        // state.
        InteractionPrompt.gameObject.SetActive(false);
        InteractionPrompt.gameObject.SetActive(true);
        if (singleSprite && GetComponent<SpriteRenderer>())
        {
          GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
        }
        if (Body.Length != 0)
        {
            foreach (SpriteRenderer spr in Body)
            {
              spr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            }  
        }
        inRange = true;
    }


    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            if (singleSprite && GetComponent<SpriteRenderer>())
            {
              GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            }
            if (Body.Length != 0)
            {
                foreach (SpriteRenderer spr in Body)
                {
                  spr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
                }  
            }
        }
        
    }

    /// <summary>
    /// This method is invoked by its name string, so renaming it breaks both delayed calls.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

}
