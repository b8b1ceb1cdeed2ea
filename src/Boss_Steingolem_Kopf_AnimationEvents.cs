/*
 * Handles animation events and collisions for the golem's head. Animation events start and stop
 * the scream particles, with a camera shake, and move the head between the foreground and the
 * background. While boss.bossRastAufBoden is true, a layer 8 contact stops the head and clears the
 * flag, and touching the Player deals 30 damage.
 */
using UnityEngine;

public class Boss_Steingolem_Kopf_AnimationEvents : MonoBehaviour
{
    public ParticleSystem schreiVFX;
    public Boss_Steingolem boss;
    public Color BGcolor;
    public Color VGcolor;

    public void startSchreiVFX()
    {
        schreiVFX.Play();
        Camera.main.GetComponent<CamerFollow>().StartShake(2f, 0.3f);
    }

    public void stopSchreiVFX()
    {
        schreiVFX.Stop();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Clearing the flag on the first layer 8 contact means later contacts neither shake the
        // camera nor hurt the player until the flag is true again.
        if (collision.gameObject.layer == 8 && boss.bossRastAufBoden)
        {
            boss.bossRastAufBoden = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Camera.main.GetComponent<CamerFollow>().StartShake(0.5f, 0.5f);
        }
        if (collision.CompareTag("Player") && boss.bossRastAufBoden)
        {
            collision.gameObject.GetComponent<Player>().Hurt(30);
        }
    }

    public void Hurt(int dmg)
    {
        boss.Hurt(dmg);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
        // ResetMat is called by its string name after 0.2 s, which ends the hurt flash.
        Invoke("ResetMat", 0.2f);
    }

    public void ResetMat()
    {
        GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    /// <summary>
    /// The collider is enabled only in the foreground, so hits and triggers register only while the
    /// head is drawn at scale 2 with VGcolor.
    /// </summary>
    public void inVorderGrund()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        transform.localScale = new Vector2(2f, 2f);
        GetComponent<SpriteRenderer>().color = VGcolor;
    }

    public void inHintergrund()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        transform.localScale = new Vector2(1.9f, 1.9f);
        GetComponent<SpriteRenderer>().color = BGcolor;
    }
}
