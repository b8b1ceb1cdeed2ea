/*
 * openDoor plays a stone break sound and spawns DestroyVFX at this object's position, then hands
 * on to manager.playEvent.
 */
using UnityEngine;

public class SteinFelsTürÖffner : MonoBehaviour
{
    public RätselManagerHammerhaiTutorial manager;
    public GameObject DestroyVFX;
    public void openDoor()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        Instantiate(DestroyVFX, transform.position, Quaternion.identity);
        manager.playEvent();
    }
}
