/*
 * Sends damage from this part to the DschungelBoss found in the scene, then flashes this sprite
 * with the shared hurt material for 0.1 seconds and restores the material cached at Start.
 */
using UnityEngine;

public class BossRankenPart : MonoBehaviour
{
    private Material normalMat;

    public ParticleSystem HurtVFX;

    void Start()
    {
        normalMat = GetComponent<SpriteRenderer>().material;
    }
    public void Hurt(int dmg)
    {
        FindObjectOfType<DschungelBoss>().Hurt(dmg);
        HurtVFX.Play();
        // The hurt material comes from the object named MaterialHolder, which is looked up on
        // every hit.
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
        Invoke(nameof(SpritesTurnDefaultAfterHitHighlight), 0.1f);
    }

    public void SpritesTurnDefaultAfterHitHighlight()
    {
        GetComponent<SpriteRenderer>().material = normalMat;
    }
}
