/*
 * Plays and stops the roar particles. After the rage animation it sets the parent boss to phase 2
 * and closes its mouth, then one second later frees the player and restarts the phase-2 bite
 * cycle.
 */
using UnityEngine;

public class DschungelBossAnimationFunctions : MonoBehaviour
{

    public ParticleSystem BrüllVFX;

    public void StartScream()
    {
        BrüllVFX.Play();
    }

    public void EndScream()
    {
        BrüllVFX.Stop();
    }

    public void startOfWutanfallAnimation()
    {
        BrüllVFX.Play();
    }

    public void afterWutanfallAnimation()
    {
        BrüllVFX.Stop();
        transform.parent.gameObject.GetComponent<DschungelBoss>().phase = 2;
        transform.parent.gameObject.GetComponent<DschungelBoss>().KopfAnimator.SetTrigger("MaulZu");
        // Invoked by name, so the restart waits one second after the mouth closes.
        Invoke("StartOverWithAttacksAfterWutanfall", 1);
    }

    public void StartOverWithAttacksAfterWutanfall()
    {
        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<Player>().GetComponent<Rigidbody2D>().isKinematic = false;
        transform.parent.gameObject.GetComponent<DschungelBoss>().activateColliders();
        // Started on the parent boss, so that boss's StopAllCoroutines in Hurt can stop this
        // chain.
        transform.parent.gameObject.GetComponent<DschungelBoss>().StartCoroutine(transform.parent.gameObject.GetComponent<DschungelBoss>().SpielerFolgenUndSchnappenPhase2());
    }

    public void ChewSFX()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().ChewSound();
    }
}
