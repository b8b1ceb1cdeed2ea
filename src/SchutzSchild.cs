/*
 * Plays the shield's Hurt animation trigger whenever getHit is called.
 */
using UnityEngine;

public class SchutzSchild : MonoBehaviour
{
    public Animator anim;

    public void getHit()
    {
        anim.SetTrigger("Hurt");
    }
}
