/*
 * Breakable stone: Break plays a sound, spawns an effect, reports felsIndex to the scene's
 * FelsBrechRätsel, then deactivates itself.
 */
using UnityEngine;

public class FelsBrechRätselFelsen : MonoBehaviour
{
    public int felsIndex;

    public GameObject DestroyVFX;

    public void Break()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        Instantiate(DestroyVFX, transform.position, Quaternion.identity);

        FindObjectOfType<FelsBrechRätsel>().BreakStone(felsIndex);

        transform.gameObject.SetActive(false);
    }
}
