/*
 * Effect methods for a dying creature: each spawns DestroyVFX, plays the stone-break sound and
 * shakes the camera at this object's position. Only DestroyHead also destroys the GameObject.
 */
using UnityEngine;

public class Sterbender_Drache_AnimationCode : MonoBehaviour
{
    public Transform Schwanz;
    public Transform Head;
    public GameObject DestroyVFX;
    public Vulkan_Drache_Manager manager;

    public void DestroySchwanz()
    {
        Instantiate(DestroyVFX, transform.position, Quaternion.identity);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
    }

    public void DestroyHead()
    {
        Instantiate(DestroyVFX, transform.position, Quaternion.identity);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
        Destroy(transform.gameObject);
    }
}
