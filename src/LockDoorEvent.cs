/*
 * Runs a locked-room fight: triggerEvent closes the doors and shows the event UI, spawnEnemies
 * activates the skeleton a second later and closeEventUI hides the UI after two. When Skelett is
 * destroyed, stopLogic a second later restores audio, shows the key, marks the chest opened, saves
 * and opens the doors.
 */
using UnityEngine;

public class LockDoorEvent : MonoBehaviour
{
    public Animator EventUIAnim;
    public Animator DoorAnim;
    bool eventRunning;
    public Vector3 DoorStartPos;
    public GameObject spawnVFX, Player;
    public bool cutsceneRunning;
    public GameObject Key1;
    public Truhe truhe;
    public GameObject Skelett;


    public void triggerEvent()
    {
        eventRunning = true;
        cutsceneRunning = true;
        openEventUI();
        closeDoors();
    }

    public void openEventUI()
    {
        Player.GetComponent<Player>().DeactivateUIBeforeCutscene();
        if (!EventUIAnim.gameObject.activeInHierarchy)
        {
            EventUIAnim.gameObject.SetActive(true);
        }

        // Both timers start together, so enemies appear at 1 second and the UI starts closing at
        // 2.
        Invoke(nameof(spawnEnemies), 1);
        Invoke(nameof(closeEventUI), 2);
    }

    public void spawnEnemies()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToActionAmbience();
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Spawn();
        Skelett.SetActive(true);
        Instantiate(spawnVFX, Skelett.transform.position, Quaternion.identity);
        // cutsceneRunning must be cleared before canMove is set, or Update would lock the player
        // again next frame.
        cutsceneRunning = false;
        Player.GetComponent<Player>().canMove = true;
        Player.GetComponent<Player>().save.gotScythe = true;
        Player.GetComponent<Movement>().FightBtnMobile.gameObject.SetActive(true);
    }

    public void closeEventUI()
    {
        Player.GetComponent<Player>().ActivateUIAfterCutscene();
        EventUIAnim.SetTrigger("EndEvent");
        Invoke(nameof(DeactivateCutsceneUI), 0.5f);
    }
    // Update is called once per frame
    void Update()
    {
        if (cutsceneRunning)
        {
            Player.GetComponent<Player>().canMove = false;
        }

        // A destroyed Skelett compares equal to null; clearing eventRunning in endEvent makes this
        // fire once.
        if(Skelett == null && eventRunning)
        {
            endEvent();
        }
    }

    public void closeDoors()
    {
        DoorAnim.SetTrigger("Close");
    }

    public void endEvent()
    {
        eventRunning = false;
        Invoke(nameof(stopLogic), 1);
    }

    public void DeactivateCutsceneUI()
    {
        EventUIAnim.gameObject.SetActive(false);
    }

    public void stopLogic()

    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
        Key1.SetActive(true);
        truhe.save.opened = true;
        Player.GetComponent<Player>().Save();
        DoorAnim.SetTrigger("Open");
    }







}
