/*
 * Opens a puzzle door, clears a rock and remembers this in save. On load, an opened door goes to
 * its Oben state with the rock gone; otherwise it goes to Unten with the rock present. playEvent
 * sets the save flag and hides the rock at once. A chain of delays of 0.5, 1, 2 and 0.5 s then
 * freezes the player, shows EventCam, plays Hoch, and finally restores the camera and control.
 */
using UnityEngine;

[System.Serializable]
public class RätselManagerHammerhaiTutorialSaveData
{
    public bool türGeöffnet;
}
public class RätselManagerHammerhaiTutorial : SaveableMonoBehaviour<RätselManagerHammerhaiTutorialSaveData>
{
    public Animator TürAnim;
    public GameObject SteinFels;
    public GameObject EventCam;

    protected override void StartPostSaveLoad()
    {
        if(save.türGeöffnet)
        {
            TürAnim.SetTrigger("Oben");
            SteinFels.SetActive(false);
        }
        else
        {
            TürAnim.SetTrigger("Unten");
            SteinFels.SetActive(true);
        }
    }

    public void playEvent()
    {
        save.türGeöffnet = true;
        // Only the collider and renderer are turned off here; the rock object itself is
        // deactivated only by StartPostSaveLoad on a later load.
        SteinFels.GetComponent<CircleCollider2D>().enabled = false;
        SteinFels.GetComponent<SpriteRenderer>().enabled = false;
        Invoke("EventAfterDelay", 0.5f);
    }

    public void EventAfterDelay()
    {
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = false;
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        EventCam.SetActive(true);
        Invoke("startEvent", 1f);
    }

    public void startEvent()
    {
        TürAnim.SetTrigger("Hoch");
        Invoke("EndEvent", 2f);
    }

    public void EndEvent()
    {
        EventCam.SetActive(false);
        Invoke("deactivateEvent", 0.5f);
    }
    public void deactivateEvent()
    {
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
