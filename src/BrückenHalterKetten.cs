/*
 * When Zerbeißen runs, it hides both chains, disables the collider and spawns the break VFX. After
 * 0.5 s TriggerEvent, called by name through Invoke, tells the room manager to play its event.
 */
using UnityEngine;

public class BrückenHalterKetten : MonoBehaviour
{
    public DschungelBrückenRaumManager manager;
    public GameObject DestroyVFX;
    public Transform VFXSpawnPoint;
    public GameObject KetteLinks;
    public GameObject KetteRechts;

    public void Zerbeißen()
    {
        Invoke("TriggerEvent", 0.5f);
        KetteLinks.SetActive(false);
        KetteRechts.SetActive(false);
        GetComponent<BoxCollider2D>().enabled = false;
        Instantiate(DestroyVFX, VFXSpawnPoint.position, Quaternion.identity);
    }

    public void TriggerEvent()
    {
        manager.playEvent();
    }
}
