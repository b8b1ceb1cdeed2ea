/*
 * Runs the dragon boss fight's intro and death sequences and stores whether the dragon is dead.
 * When the player enters this trigger, KampfIntro runs once: it freezes player and dragon, plays
 * the cinematic, switches the player to hammerhead swimming and then frees both. DracheStirbt,
 * started elsewhere, swaps in the dead-dragon scene and calls DracheIstTot. One second later that
 * invokes AfterDeathSequenz, which restores control, sets save.dead and the quest value and raises
 * the door. On load, a saved death hides every dragon object and disables the trigger, so the
 * fight cannot start again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Vulkan_Drache_ManagerSaveData
{
    public bool dead;
}

public class Vulkan_Drache_Manager : SaveableMonoBehaviour<Vulkan_Drache_ManagerSaveData>
{
    public Player p;
    public Animator CinematicUI;
    public Animator waterAnim;
    public Animator TürAnim;
    public Animator KopfAnim;

    public GameObject deactivatePlayerUI;

    public bool fightStarted;
    public DracheMinibossManager drache;

    public GameObject toterDrache;

    public GameObject WhiteScreen;
    public Transform playerPosInDeadScene;

    public GameObject[] LetzteTeileVomDrachen;
    public GameObject[] GanzerDrache;

    /// <summary>
    /// Runs after the save data is loaded, so save.dead already holds the stored value here.
    /// </summary>
    protected override void StartPostSaveLoad()
    {
        if (save.dead)
        {
            foreach(GameObject o in GanzerDrache)
            {
                o.SetActive(false);
            }
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // KampfIntro sets fightStarted before its first yield, so StartCoroutine has set it before
        // returning. Re-entering the trigger therefore cannot start a second intro.
        if (collision.CompareTag("Player") && !fightStarted)
        {
            StartCoroutine(KampfIntro());
        }
    }

    public IEnumerator KampfIntro()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);

        TürAnim.SetTrigger("Runter");

        fightStarted = true;
        drache.moving = false;
        drache.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(1);
        CinematicUI.gameObject.SetActive(true);
        deactivatePlayerUI.SetActive(false);
        yield return new WaitForSeconds(1);
        Camera.main.GetComponent<CamerFollow>().StartShake(3.75f, 0.2f);
        waterAnim.SetTrigger("WasserHoch");
        KopfAnim.SetTrigger("Brüll");
        yield return new WaitForSeconds(0.3f);
        GameObject.FindWithTag("Sound").GetComponent<AudioLowPassFilter>().enabled = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);


        p.movement.bubbleTrail.Play();


        // The following steps put the player straight into hammerhead swimming: no gravity, jump
        // script off, swim speed taken from HammerHeadSpeed, and the first child turned -90
        // degrees.
        p.currentHai = Player.Haie.Hammerhai;
        p.movement.canCollideWithWater = false;
        p.movement.SwitchToSharkCollider();

        p.movement.swimming = true;

        Instantiate(p.movement.BubbleExplos, new Vector2(p.transform.position.x, p.transform.position.y - 1), Quaternion.Euler(-90, 0, 0));
        Instantiate(p.movement.Splash, new Vector2(p.transform.position.x, p.transform.position.y - 0.5f), Quaternion.identity);

        p.movement.swimSpeed = p.movement.HammerHeadSpeed;

        p.movement.TestAnim.SetTrigger("HammerhaiSwim");

        p.GetComponent<Rigidbody2D>().gravityScale = 0;
        p.GetComponent<Betterjump>().enabled = false;
        p.transform.rotation = Quaternion.Euler(0, 0, 0);
        p.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0 , -90);

        yield return new WaitForSeconds(2);

        deactivatePlayerUI.SetActive(true);

        CinematicUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(1);
        CinematicUI.gameObject.SetActive(false);
        p.canMove = true;
        drache.moving = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToActionAmbience();
    }

    public IEnumerator DracheStirbt()
    {

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
        WhiteScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        // The player is moved and frozen while the white screen covers the view.
        p.gameObject.transform.position = playerPosInDeadScene.position;
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        toterDrache.SetActive(true);
        foreach (GameObject o in LetzteTeileVomDrachen)
        {
            // Skips entries that are missing or already destroyed.
            if (o != null)
            {
                Destroy(o);
            }
        }

        yield return new WaitForSeconds(0.5f);

        WhiteScreen.SetActive(false);
        yield return new WaitForSeconds(3);

        Destroy(toterDrache);

        DracheIstTot();
    }

	public void DracheIstTot()
    {
        CinematicUI.SetTrigger("EndEvent");
        deactivatePlayerUI.SetActive(true);
        // Gives the EndEvent animation one second before AfterDeathSequenz deactivates the
        // cinematic UI.
        Invoke("AfterDeathSequenz", 1);
    }

    public void AfterDeathSequenz()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        CinematicUI.gameObject.SetActive(false);
        p.canMove = true;
        save.dead = true;

        p.save.VulkanBesiegeDracheQuest = 2;
        save.dead = true;
        TürAnim.SetTrigger("Hoch");
    }
}
