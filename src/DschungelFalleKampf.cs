/*
 * Runs a trap fight. When the player enters the trigger on a fresh save, the door closes, every
 * Enemies entry is activated with a spawn effect, and control returns 1.2 s later. Once Update
 * sees the fight won, AfterWonFight opens the door and reveals Hebel. save.eventDone is set when
 * the trap starts, so a reload after that point loads the door open and Hebel shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DschungelLandKampfFalleSaveData
{
    public bool eventDone;
}
public class DschungelLandKampfFalle : SaveableMonoBehaviour<DschungelLandKampfFalleSaveData>
{
    public GameObject[] Enemies;
    public GameObject SpawnVFX;
    public bool kampfOver;
    public bool fightBegon;
    public GameObject Hebel;
    public Animator CinematicUI;
    private Player p;
    public Animator MechanikTür;

    protected override void StartPostSaveLoad()
    {
        if (save.eventDone)
        {
            MechanikTür.SetTrigger("Oben");
            Hebel.SetActive(true);
        }
        else
        {
            Hebel.SetActive(false);
        }
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
    }
    private void Update()
    {
        // Only Enemies[0] is checked, so the win fires when it is inactive, whatever the others
        // are doing. kampfOver makes it fire once, and fightBegon stops it firing before the
        // enemies are activated.
        if (!Enemies[0].activeInHierarchy && !kampfOver && fightBegon)
        {
            kampfOver = true;
            StartCoroutine(AfterWonFight());
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!save.eventDone)
            {
                StartCoroutine(StartFalleEvent());
            }
        }
    }
    public IEnumerator StartFalleEvent()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
        // Set before the first yield, so re-entering the trigger during the event starts nothing
        // new.
        save.eventDone = true;
        MechanikTür.SetTrigger("Runter");
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        CinematicUI.gameObject.SetActive(true);
        FindObjectOfType<UIManager>().DeactiveUIInCutscene.SetActive(false);
        yield return new WaitForSeconds(1);
        // Each enemy gets its own SpawnVFX instance at its position; the instances are not kept.
        foreach (GameObject enemy in Enemies)
        {
            enemy.SetActive(true);
            Instantiate(SpawnVFX, enemy.transform.position, Quaternion.identity);
        }
        CinematicUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(0.2f);
        CinematicUI.gameObject.SetActive(false);
        FindObjectOfType<UIManager>().DeactiveUIInCutscene.SetActive(true);
        p.canMove = true;
        fightBegon = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToActionAmbience();
    }
    /// <summary>
    /// Locks the player and raises the door with "Hoch". After 1 s Hebel appears with a spawn
    /// effect, and 1 s after that control and the default audio return.
    /// </summary>
    public IEnumerator AfterWonFight()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
        p.canMove = false;
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        CinematicUI.gameObject.SetActive(true);
        FindObjectOfType<UIManager>().DeactiveUIInCutscene.SetActive(false);
        MechanikTür.SetTrigger("Hoch");
        yield return new WaitForSeconds(1);
        Hebel.SetActive(true);
        Instantiate(SpawnVFX, Hebel.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        CinematicUI.SetTrigger("EndEvent");
        yield return new WaitForSeconds(0.5f);
        CinematicUI.gameObject.SetActive(false);
        FindObjectOfType<UIManager>().DeactiveUIInCutscene.SetActive(true);
        p.canMove = true;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
    }
}
