/*
 * A lever opens either the secret minecart passage or the gate before the boss, chosen by
 * ortDesHebels, and keeps its state in the Vulkan_Manager's save flags. Entering the trigger while
 * the matching flag is false highlights the sprites and shows the interaction prompt; leaving
 * resets them. Pressing E or the controller interact button while in range calls Use. Use sets the
 * flag, animates the lever and starts the manager's matching cutscene coroutine. OnEnable replays
 * the used state when the object is re-enabled after its door was opened.
 */
using UnityEngine;

public class Vulkan_Hebel : MonoBehaviour
{
    public enum ort
    {
        MinecartGeheimgang,
        MinecartVorBoss,
    }
    public ort ortDesHebels;

    public Animator InteractionPrompt;

    public SpriteRenderer[] sprites;


    public bool inRange;

    public GameObject CinematicUI;
    public GameObject playerUI;

    [Header("Geheimgang")]
    public Animator TürBeiMinecartGeheim;
    public Animator hebelAnim;

    public Vulkan_Manager manager;
    void Start()
    {
        // OnEnable runs before Start, so on the first enable manager may still be null unless
        // assigned in the Inspector. Vulkan_Manager also assigns itself here in StartPostSaveLoad
        // and applies the saved used state at that point.
        manager = FindObjectOfType<Vulkan_Manager>();
    }

    private void OnEnable()
    {

        if (manager != null)
        {
            if (ortDesHebels == ort.MinecartGeheimgang)
            {
                if (manager.save.TürBeimShortCutOffen)
                {
                    hebelAnim.SetTrigger("Benutzt");
                    InteractionPrompt.SetTrigger("Close");
                    // closePrompt deactivates the prompt 0.1 seconds after the "Close" trigger is
                    // set.
                    Invoke("closePrompt", 0.1f);
                    TürBeiMinecartGeheim.SetTrigger("Oben");

                    inRange = false;
                    foreach (SpriteRenderer x in sprites)
                    {
                        x.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
                    }
                    InteractionPrompt.SetTrigger("Close");
                    Invoke("closePrompt", 0.1f);
                }
            }
            // The boss gate's lever does the same; the gate's animator sits on the manager, and
            // "Offen" is its already-open state.
            else if (ortDesHebels == ort.MinecartVorBoss && manager.save.TürZumBossOffen)
            {
                hebelAnim.SetTrigger("Benutzt");
                manager.TorZumBoss.SetTrigger("Offen");

                inRange = false;
                foreach (SpriteRenderer x in sprites)
                {
                    x.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
                }
                InteractionPrompt.SetTrigger("Close");
                Invoke("closePrompt", 0.1f);
            }
        }


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (ortDesHebels == ort.MinecartGeheimgang)
        {
            if (collision.gameObject.CompareTag("Player") && !manager.save.TürBeimShortCutOffen)
            {
                inRange = true;
                foreach (SpriteRenderer x in sprites)
                {
                    x.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
                }
                // Cancels a pending closePrompt from a recent exit so it cannot hide the prompt
                // that is about to reopen. Toggling the object off and on restarts its animator.
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(false);
                InteractionPrompt.gameObject.SetActive(true);
            }
        }
        else if(ortDesHebels == ort.MinecartVorBoss)
        {
            if (collision.gameObject.CompareTag("Player") && !manager.save.TürZumBossOffen)
            {
                inRange = true;
                foreach (SpriteRenderer x in sprites)
                {
                    x.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().interactMat;
                }
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(false);
                InteractionPrompt.gameObject.SetActive(true);
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            inRange = false;
            foreach (SpriteRenderer x in sprites)
            {
                x.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
            }
            InteractionPrompt.SetTrigger("Close");
            Invoke("closePrompt", 0.1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so both the key and the controller button need inRange.
        if (inRange && Input.GetKeyDown(KeyCode.E) || (inRange && Input.GetButtonDown("ControllerInteract")))
        {
            if (ortDesHebels == ort.MinecartGeheimgang)
            {
                if (!manager.save.TürBeimShortCutOffen || !manager.save.TürBeimShortCutOffen)
                {
                    Use();
                }
            }
            if(ortDesHebels == ort.MinecartVorBoss)
                {
                if (!manager.save.TürZumBossOffen || !manager.save.TürZumBossOffen)
                {
                    Use();
                }
            }
        }
    }

    public void Use()
    {
        if(ortDesHebels == ort.MinecartGeheimgang)
        {
            manager.save.TürBeimShortCutOffen = true;
        }
        if (ortDesHebels == ort.MinecartVorBoss)
        {
            manager.save.TürZumBossOffen = true;
        }
        // "Benutzen" plays the live use animation; OnEnable and the manager set "Benutzt" for a
        // lever that is already used.
        GetComponent<Animator>().SetTrigger("Benutzen");

        // Clearing inRange makes Update ignore further presses. OnTriggerEnter2D will not set it
        // again, because the matching flag is now true.
        inRange = false;
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        foreach (SpriteRenderer x in sprites)
        {
            x.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }

        if(ortDesHebels == ort.MinecartGeheimgang)
        {
            manager.StartCoroutine(manager.GeheimgangAuf());
        }
        if (ortDesHebels == ort.MinecartVorBoss)
        {
            manager.StartCoroutine(manager.TorZumBossAuf());
        }
    }

    /// <summary>
    /// Invoked 0.1 seconds after "Close" so the prompt object is hidden once its closing animation
    /// has started.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
