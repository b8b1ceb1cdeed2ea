/*
 * Drives one placement of Temu per room. On first contact it freezes the player and asks the
 * NPC_Temu manager to play that room's scene; later it shows an interaction prompt and starts the
 * room's dialogue on key, controller button or startDialogue. The persisted heared flag splits the
 * two modes, and StartPostSaveLoad uses it to switch a trigger from EventCollider to
 * SpeakCollider, or to retire a trigger that has no SpeakCollider. Before each call into the
 * manager the trigger registers itself as TemuManager.currentTrigger. The trigger callbacks and
 * Update do nothing while the manager's GameObject is inactive in the hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Per-trigger saved state; heared is read here but not set in this class.
/// </summary>
[System.Serializable]
public class TemuSaveData
{
    public bool heared;
}

public class TemuTrigger : SaveableMonoBehaviour<TemuSaveData>
{
    public Raum currentRoom;
    public NPC_Temu TemuManager;
    public Player p;
    public SpriteRenderer TemuSprite;
    public Material normalMat, outlineMat;
    public bool inRange;
    public BoxCollider2D SpeakCollider, EventCollider;
    public Animator InteractionPrompt;

    /// <summary>
    /// Hook overridden from the base class; it branches on save.heared, so the saved data decides
    /// which mode the trigger starts in.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
        if (save.heared && TemuManager.gameObject.activeInHierarchy)
        {
            // Without a SpeakCollider there is nothing left to talk to once heard, so the whole
            // GameObject is switched off and the rest is skipped.
            if (SpeakCollider == null)
            {
                transform.gameObject.SetActive(false);
                return;
            }

            // Only the x of the manager's stored position is taken over; the sprite keeps its own
            // y.
            if (currentRoom == Raum.WasserRaum)
            {
                TemuSprite.transform.position =
                    new Vector2(TemuManager.TemuImWasserRaumPosVorMaki.position.x, TemuSprite.transform.position.y);
            }

            if (currentRoom == Raum.VorBoss)
            {
                TemuSprite.transform.position = new Vector2(TemuManager.TemuVorMakiPosVorBoss.position.x,
                    TemuSprite.transform.position.y);
            }

            // Heard triggers stop firing the event and accept talking instead.
            if (EventCollider != null)
                EventCollider.enabled = false;
            if (SpeakCollider != null)
                SpeakCollider.enabled = true;
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && TemuManager.gameObject.activeInHierarchy)
        {
            // This runs on every player entry, before any branch: the dash direction is zeroed,
            // dashTime is reset to startDashTime, and enableDash is scheduled by name after
            // dashCooldown.
            p.movement.direction = 0;
            p.movement.Invoke("enableDash", p.movement.dashCooldown);
            p.movement.dashTime = p.movement.startDashTime;


            // The event branch needs an EventCollider and a player who can still move; otherwise
            // the prompt branch below handles the entry.
            if (EventCollider != null && p.canMove)
            {
                if (!save.heared)
                {
                    EventCollider.enabled = false;

                    // canMove is cleared, velocity zeroed and Running set false, so the player
                    // stands still for the scene.
                    collision.gameObject.GetComponent<Player>().canMove = false;
                    collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                    collision.gameObject.GetComponent<Movement>().TestAnim.SetBool("Running", false);

                    // Registered before the room call, so the manager already holds this trigger
                    // when the scene begins.
                    TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();

                    if (currentRoom == Raum.Zellentrakt)
                        TemuManager.TemuBemerktJemandenAußerhalbDerZelleUndBittetUmHilfe();

                    if (currentRoom == Raum.TemusZelle)
                        TemuManager.StartCoroutine(TemuManager.MakiSprichtTemuDasErsteMalAn());

                    if (currentRoom == Raum.WasserRaum)
                        TemuManager.TemuHältMakiImWasserRaumAuf();

                    if (currentRoom == Raum.VorBoss)
                        TemuManager.TemuTrifftMakiVorDemBosskampf();

                    if (currentRoom == Raum.NachBoss)
                        TemuManager.TemuTrifftMakiNachDemBosskampf();
                }
                else
                {
                    // Already heard: in Temu's cell with TemuZellenKeyFound set, the player is
                    // frozen the same way, the "CellKey" entry leaves the player's saved Items,
                    // and the rescue coroutine runs on the manager.
                    if (currentRoom == Raum.TemusZelle && p.save.TemuZellenKeyFound)
                    {
                        EventCollider.enabled = false;
                        collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        collision.gameObject.GetComponent<Player>().canMove = false;
                        collision.gameObject.GetComponent<Movement>().TestAnim.SetBool("Running", false);
                        TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
                        p.save.Items.Remove("CellKey");
                        TemuManager.StartCoroutine(TemuManager.MakiBefreitTemuAusDerZelleUndTemuBedanktSich());
                    }
                    else if (TemuSprite != null)
                    {
                        // Entry without an event: the sprite gets its outline, inRange is set and
                        // the prompt is shown. CancelInvoke drops a closePrompt still pending from
                        // a quick exit, so re-entering within 0.1 s keeps the prompt visible.
                        TemuSprite.material = outlineMat;
                        inRange = true;
                        CancelInvoke("closePrompt");
                        InteractionPrompt.gameObject.SetActive(true);
                    }
                }
            }
            else if (TemuSprite != null)
            {
                // Same prompt handling when there is no EventCollider or the player is frozen.
                TemuSprite.material = outlineMat;
                inRange = true;
                CancelInvoke("closePrompt");
                InteractionPrompt.gameObject.SetActive(true);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && TemuManager.gameObject.activeInHierarchy)
        {
            if (TemuSprite != null)
            {
                TemuSprite.material = normalMat;
                inRange = false;
                // The Close animation gets 0.1 s before closePrompt deactivates the prompt object.
                InteractionPrompt.SetTrigger("Close");
                Invoke("closePrompt", 0.1f);
            }
        }
    }

    /// <summary>
    /// Starts the room's dialogue without input. It closes the prompt first, then runs the one room
    /// case whose conditions hold and clears inRange, so a second call does nothing until the
    /// player re-enters.
    /// </summary>
    public void startDialogue()
    {
        InteractionPrompt.SetTrigger("Close");
        Invoke("closePrompt", 0.1f);
        // Each case needs inRange and an inactive DialogueUI, so no dialogue starts over an open
        // one.
        if (currentRoom == Raum.TemusZelle && inRange && TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
            currentRoom == Raum.TemusZelle && inRange && TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
        {
            inRange = false;
            TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
            TemuSprite.material = normalMat;
            TemuManager.MakiSprichtTemuDasZweiteMalOhneSchlüsselAn();
        }

        if (currentRoom == Raum.AmStrand && inRange && TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
            currentRoom == Raum.AmStrand && inRange && TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
        {
            inRange = false;
            TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
            TemuSprite.material = normalMat;
            TemuManager.MakiSprichtTemuAmStrandAn();
        }

        if (currentRoom == Raum.AufzugRaum && inRange && TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
            currentRoom == Raum.AufzugRaum && inRange && TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
        {
            inRange = false;
            TemuSprite.material = normalMat;
            TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
            TemuManager.MakiSprichtMitTemuImAufzugRaum();
        }

        // VorBoss also needs SpeakCollider enabled, which StartPostSaveLoad does once heared is
        // true.
        if (currentRoom == Raum.VorBoss && inRange && SpeakCollider.enabled &&
            TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
            currentRoom == Raum.VorBoss && inRange && SpeakCollider.enabled &&
            TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
        {
            inRange = false;
            TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
            TemuSprite.material = normalMat;
            TemuManager.MakiSprichtTemuVormBossNochmalsAn();
        }
    }

    /// <summary>
    /// Per-frame version of startDialogue, driven by the saved InteractKey or the
    /// ControllerInteract button and skipped while p.canMove is false, which the event branches
    /// clear.
    /// </summary>
    private void Update()
    {
        if (TemuManager.gameObject.activeInHierarchy && p.canMove)
        {
            // GetKeyDown and GetButtonDown are true only in the frame of the press, so holding the
            // key starts one dialogue.
            if (currentRoom == Raum.TemusZelle && Input.GetKeyDown(p.save.InteractKey) && inRange &&
                TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
                currentRoom == Raum.TemusZelle && Input.GetButtonDown("ControllerInteract") && inRange &&
                TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
            {
                inRange = false;
                TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
                TemuSprite.material = normalMat;
                TemuManager.MakiSprichtTemuDasZweiteMalOhneSchlüsselAn();
            }

            if (currentRoom == Raum.AmStrand && Input.GetKeyDown(p.save.InteractKey) && inRange &&
                TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
                currentRoom == Raum.AmStrand && Input.GetButtonDown("ControllerInteract") && inRange &&
                TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
            {
                inRange = false;
                TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
                TemuSprite.material = normalMat;
                TemuManager.MakiSprichtTemuAmStrandAn();
            }

            if (currentRoom == Raum.AufzugRaum && Input.GetKeyDown(p.save.InteractKey) && inRange &&
                TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
                currentRoom == Raum.AufzugRaum && Input.GetButtonDown("ControllerInteract") && inRange &&
                TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
            {
                inRange = false;
                TemuSprite.material = normalMat;
                TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
                TemuManager.MakiSprichtMitTemuImAufzugRaum();
            }

            if (currentRoom == Raum.VorBoss && Input.GetKeyDown(p.save.InteractKey) && inRange &&
                SpeakCollider.enabled && TemuManager.DialogueUI.gameObject.activeInHierarchy == false ||
                currentRoom == Raum.VorBoss && Input.GetButtonDown("ControllerInteract") && inRange &&
                SpeakCollider.enabled && TemuManager.DialogueUI.gameObject.activeInHierarchy == false)
            {
                inRange = false;
                TemuManager.currentTrigger = gameObject.GetComponent<TemuTrigger>();
                TemuSprite.material = normalMat;
                TemuManager.MakiSprichtTemuVormBossNochmalsAn();
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so renaming it silently breaks those calls.
    /// </summary>
    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Set per trigger in the inspector. Unity stores enum fields as their integer value, so
    /// reordering or inserting members changes the room of existing triggers.
    /// TemusZelleMitSchlüssel is not tested in this class.
    /// </summary>
    public enum Raum
    {
        Zellentrakt, TemusZelle, TemusZelleMitSchlüssel, AufzugRaum, WasserRaum, VorBoss, NachBoss, AmStrand,
    }
}
