/*
 * Handles a temple lever. While the player is in its trigger, the interact key or controller
 * button plays "Betätigen", saves the lever as pulled, raises the manager's etageFreigeschaltet by
 * one up to 3 and calls refreshWasserfälle. A pulled lever is set to its "Betätigt" state on load
 * and on later enables, and no longer reacts to the trigger. interactMat marks when it can be
 * used.
 */
using UnityEngine;
[System.Serializable]
public class DschungelTempelHebelSaveData
{
    public bool betätigt;
}
public class DschungelTempelHebel : SaveableMonoBehaviour<DschungelTempelHebelSaveData>
{
    private PlantaniaManager manager;
    private Animator anim;
    private bool inRange;
    private Player p;
    public Animator InteractionPrompt;
    protected override void StartPostSaveLoad()
    {
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
        anim = GetComponent<Animator>();
        if (save.betätigt)
        {
            deactivateHebel();
        }
        manager = GameObject.Find("Tempel Manager").GetComponent<PlantaniaManager>();
    }
    private void OnEnable()
    {
        // anim is only assigned in StartPostSaveLoad; the null check skips any enable that happens
        // before then.
        if (anim != null)
        {
            if (save.betätigt)
            {
                deactivateHebel();
            }
                
        }
    }
    public void deactivateHebel()
    {
        anim.SetTrigger("Betätigt");
        inRange = false;
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
    }
    private void Update()
    {
        // Checks inRange on both sides of the OR, so presses only count while the player is inside
        // the trigger.
        if (inRange && Input.GetKeyDown(p.save.InteractKey) || inRange && Input.GetButtonDown("ControllerInteract"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            anim.SetTrigger("Betätigen");
            // At 3 the count stays 3, but the lever is still saved as pulled and the waterfalls
            // are still refreshed.
            if (manager.save.etageFreigeschaltet < 3)
            {
                manager.save.etageFreigeschaltet++;
            }
            save.betätigt = true;
            manager.refreshWasserfälle();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!save.betätigt)
            {
                // Cancelling a pending closePrompt keeps a quick exit and re-entry from hiding the
                // prompt just reopened; switching it off and on restarts its Animator.
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(false);
                InteractionPrompt.gameObject.SetActive(true);
                inRange = true;
                GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
            }
            
        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
            inRange = false;
            GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
