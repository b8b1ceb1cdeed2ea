/*
 * Shows an interaction prompt while the player is inside this trigger and plays its close
 * animation on exit. An object with an AufzugMovement shows it only if the Dungeon1Keys count is
 * not zero. An object with a Truhe shows it only while that chest is unopened, and any other
 * object shows it on every entry.
 */
using UnityEngine;

/// <summary>
/// When the Player walks into a NPC, chest, lock etc that has this script attached the "E" pr indicator promt pops up
/// </summary>
public class Detect_InteractPrompt : MonoBehaviour
{
    public Animator InteractionPrompt; 
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (GetComponent<AufzugMovement>())
            {
                if (GetComponent<AufzugMovement>().Player.GetComponent<Player>().save.Dungeon1Keys != 0)
                {
                    // The pending closePrompt is cancelled and the prompt is toggled off and on,
                    // so re-entering right after leaving shows it again.
                    this.CancelInvoke("closePrompt");
                    this.InteractionPrompt.gameObject.SetActive(false);
                    this.InteractionPrompt.gameObject.SetActive(true);
                }
            }
            else if(GetComponent<Truhe>())
            {
                if (!GetComponent<Truhe>().save.opened)
                {
                    this.CancelInvoke("closePrompt");
                    this.InteractionPrompt.gameObject.SetActive(false);
                    this.InteractionPrompt.gameObject.SetActive(true);
                }
            } else
                    { this.CancelInvoke("closePrompt");
                        this.InteractionPrompt.gameObject.SetActive(false);
                        this.InteractionPrompt.gameObject.SetActive(true);
                    }
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            this.InteractionPrompt.SetTrigger("Close");
            // The prompt is hidden 0.1 seconds after its close trigger, giving the animation time
            // to start.
            Invoke("closePrompt",0.1f);
        }
    }
    public void closePrompt()
    {
        this.InteractionPrompt.gameObject.SetActive(false);
    }
}
