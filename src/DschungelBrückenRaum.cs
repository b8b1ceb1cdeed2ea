/*
 * Saves whether the bridge was lowered and restores that state on load and on every later enable:
 * a lowered bridge gets its "Unten" trigger, and the holder chains and their collider are
 * disabled. playEvent locks the player and chains Invoke calls. After 1 s the event camera shows
 * the "Fällt" animation for 2 s, and 0.5 s after the camera closes the player can move again.
 */
using UnityEngine;

[System.Serializable]
public class DschungelBrückenRaumManagerSaveData
{
    public bool brückeUnten;
}
public class DschungelBrückenRaumManager : SaveableMonoBehaviour<DschungelBrückenRaumManagerSaveData>
{
    public Animator brückeAnimator;
    public GameObject EventCam;
    public BrückenHalterKetten brückenHalterKette;
    protected override void StartPostSaveLoad()
    {
        if (save.brückeUnten)
        {
            brückenHalterKette.KetteRechts.SetActive(false);
            brückenHalterKette.KetteLinks.SetActive(false);
            brückenHalterKette.GetComponent<BoxCollider2D>().enabled = false;
            brückeAnimator.SetTrigger("Unten");
        }
    }
    private void OnEnable()
    {
        if (save.brückeUnten)
        {
            brückeAnimator.SetTrigger("Unten");
            brückenHalterKette.KetteRechts.SetActive(false);
            brückenHalterKette.KetteLinks.SetActive(false);
            brückenHalterKette.GetComponent<BoxCollider2D>().enabled = false;
        }
        
    }
    public void playEvent()
    {
        // The flag is saved before the animation plays, so a save made mid-event already counts
        // the bridge as down.
        save.brückeUnten = true;
        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = false;
        GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Invoke("startEvent", 1f);
    }
    public void startEvent()
    {
        EventCam.SetActive(true);
        brückeAnimator.SetTrigger("Fällt");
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
