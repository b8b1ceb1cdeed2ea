/*
 * Holds the volcano level's saved door flags and plays the cutscenes that open the doors. After
 * load, StartPostSaveLoad gives both levers a reference to this manager. For each flag already
 * set, it puts the lever in its used state and the door or gate in its open state. The levers
 * start TorZumBossAuf and GeheimgangAuf after setting the flags. Each coroutine freezes the
 * player, shows the cinematic UI and turns on an event camera while the door animates. UI and
 * control come back 5.5 seconds later (0.5 + 1 + 0.5 + 2 + 0.5 + 1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Vulkan_ManagerSave
{
    public bool TürZumBossOffen;
    public bool TürBeimShortCutOffen;
}

public class Vulkan_Manager : SaveableMonoBehaviour<Vulkan_ManagerSave>
{
	public bool saveLoaded;

    public GameObject CinematicUI;
    public GameObject playerUI;
    public GameObject eventCamMinecart;
    public GameObject eventCamVorBoss;

    [Header("Geheimgang")]
    public Animator TürBeiMinecartGeheim;

    [Header("Geheimgang")]
    public Animator TorZumBoss;

    public Vulkan_Hebel HebelFürShortcut;
    public Vulkan_Hebel HebelVorBoss;
    public GameObject RaumVorBoss;
    protected override void StartPostSaveLoad()
	{
		// Set first, marking that save now holds the loaded values.
		saveLoaded = true;
		HebelFürShortcut.manager = this;
        HebelVorBoss.manager = this;
        if (save.TürBeimShortCutOffen)
        {
            HebelFürShortcut.hebelAnim.SetTrigger("Benutzt");
            HebelFürShortcut.InteractionPrompt.SetTrigger("Close");
            // Invoke is called on the lever, so closePrompt runs on that lever's own prompt.
            HebelFürShortcut.Invoke("closePrompt", 0.1f);
            TürBeiMinecartGeheim.SetTrigger("Oben");
        }
        if (save.TürZumBossOffen)
        {
            HebelVorBoss.hebelAnim.SetTrigger("Benutzt");
            HebelVorBoss.InteractionPrompt.SetTrigger("Close");
            HebelVorBoss.Invoke("closePrompt", 0.1f);
            TorZumBoss.SetTrigger("Offen");
        }
    }

    public IEnumerator TorZumBossAuf()
    {
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(0.5f);
        CinematicUI.SetActive(true);
        playerUI.SetActive(false);
        yield return new WaitForSeconds(1);

        // RaumVorBoss stays active only while the event camera shows the gate, for 0.5 + 2 = 2.5
        // seconds.
        RaumVorBoss.SetActive(true);
        eventCamVorBoss.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TorZumBoss.SetTrigger("Auf");
        yield return new WaitForSeconds(2);
        RaumVorBoss.SetActive(false);
        eventCamVorBoss.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // EndEvent gets one second to play before the cinematic UI object is switched off.
        CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
        playerUI.SetActive(true);
        yield return new WaitForSeconds(1);
        CinematicUI.SetActive(false);
        FindObjectOfType<Player>().canMove = true;
    }

    public IEnumerator GeheimgangAuf()
    {
        FindObjectOfType<Player>().canMove = false;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        yield return new WaitForSeconds(0.5f);
        CinematicUI.SetActive(true);
        playerUI.SetActive(false);
        

        yield return new WaitForSeconds(1);

        eventCamMinecart.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TürBeiMinecartGeheim.SetTrigger("Hoch");
        yield return new WaitForSeconds(2);
        eventCamMinecart.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        CinematicUI.GetComponent<Animator>().SetTrigger("EndEvent");
        playerUI.SetActive(true);
        yield return new WaitForSeconds(1);
        CinematicUI.SetActive(false);
        FindObjectOfType<Player>().canMove = true;
    }
}
