/*
 * A rock obstacle with three lives by default. Each hit plays a break sound and effect. At zero
 * lives it spawns the effect again, hides itself and makes the boss manager remove a body part.
 */
using UnityEngine;

public class DracheMiniBossSteinFels : MonoBehaviour
{
    public int SteinLife = 3;
    public GameObject DestroyVFX;
    public void HitStone()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(this.transform.position);
        Instantiate(DestroyVFX, this.transform.position, Quaternion.identity);
        SteinLife--;
        if(SteinLife <= 0)
        {
            DestroyFels();
        }
    }

    public void DestroyFels()
    {
        Instantiate(DestroyVFX, this.transform.position, Quaternion.identity);
        this.transform.gameObject.SetActive(false);
        FindObjectOfType<DracheMinibossManager>().DestroyLastPart();
    }
}
