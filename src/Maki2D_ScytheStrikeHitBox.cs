/*
 * Reacts to each 2D trigger the scythe hitbox enters by testing the touched collider against a
 * long run of separate if-blocks, keyed on a component, a tag or a GameObject name. Each matching
 * block calls that target's damage, break, crack or deflect method, with damage taken from
 * p.Power. The blocks are not exclusive, so a collider that matches several conditions gets every
 * matching reaction, in top-to-bottom order. Many branches also shake the main camera through
 * CamerFollow, play a sound through the object tagged "Sound", and start the Movement's
 * KnockBackAfterScytheStrike coroutine. The blocks inside the Rigidbody2D check run only for
 * colliders that have a Rigidbody2D and are not tagged "PhysicCoin".
 */
using UnityEngine;

public class Maki2D_ScytheStrikeHitBox : MonoBehaviour
{
    /// <summary>
    /// Supplies the damage (Power) and the facing (movement.turndirectionController) that the hit
    /// reactions read, so it must be assigned before any hit lands.
    /// </summary>
    public Player p;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<BossRankenPart>())
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
            collision.GetComponent<BossRankenPart>().Hurt(p.Power);
        }
        // These mouth colliders pass their damage on to the one DschungelBoss found in the scene.
        // The extra BossRankenPart test keeps a mouth that is also a part from being damaged
        // twice, once by the block above and once here.
        if ((collision.gameObject.name == "Rechte Maul" && !collision.GetComponent<BossRankenPart>()) || (collision.gameObject.name == "Linke Maul" && !collision.GetComponent<BossRankenPart>()))
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
            FindObjectOfType<DschungelBoss>().Hurt(p.Power);
        }
        if (collision.GetComponent<SteinGolemBruchstein>())
        {
            // The knockback coroutine is started on the Movement itself, so it runs for as long as
            // that object lives rather than the hitbox.
            FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
            collision.GetComponent<SteinGolemBruchstein>().Hurt(p.Power);
            
        }
        if (collision.CompareTag("Grass"))
        {
            collision.GetComponent<Grass>().Destroy();
        }

        // The spike ball takes no damage. Instead, the BossEnemy on the object named "Nekranios"
        // is told to drop this ball from its chain, so that object must exist in the scene.
        if (collision.name == "Spike Ball")
        {
            GameObject.Find("Nekranios").GetComponent<BossEnemy>().SpikeFallOffChain(collision.gameObject);
        }

        // The spider's collider sits on a child object, so FallSpinneAI is read from the parent
        // transform.
        if (collision.transform.gameObject.name == "Spinne")
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
            collision.transform.parent.GetComponent<FallSpinneAI>().Hurt(p.Power);
        }

        if (collision.GetComponent<AI_Feuerbogenschütze>())
        {
            collision.GetComponent<AI_Feuerbogenschütze>().Hurt(p.Power);
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
        }

        // Crystals and octo bullets are cracked or deflected but take no damage from Power.
        if (collision.GetComponent<Kristall>())
        {
            collision.GetComponent<Kristall>().Crack();
        }

        if (collision.GetComponent<Octo_Bullet>())
        {
            collision.GetComponent<Octo_Bullet>().Deflect();
        }

        // The head and the tentacle attack hitbox both damage the single Boss_Octo in the scene.
        // The second shake argument here is 0.2 instead of the usual 0.1.
        if (collision.gameObject.name == "Kopf")
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .2f);
            FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
        }
        if (collision.GetComponent<Octo_Tentakel_AngriffHitbox>())
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .2f);
            FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
        }

        // The shield is hit without a damage value and always knocks the player back.
        if (collision.GetComponent<SchutzSchild>())
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
            collision.GetComponent<SchutzSchild>().getHit();
            FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
        }

        if (collision.GetComponent<BreakableStone>())
        {
            collision.GetComponent<BreakableStone>().DestroyStone();
            FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
        }

        if (collision.GetComponent<DestructibleFels>())
        {
            collision.GetComponent<DestructibleFels>().DestroyRock();
            FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
        }
        // Everything below needs a Rigidbody2D on the target. Colliders tagged "PhysicCoin" are
        // excluded even when they have one.
        if (collision.GetComponent<Rigidbody2D>() != null && collision.tag != "PhysicCoin")
        {
            if (collision.GetComponent<AI_Höllenhund>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                // Unlike the other Hurt calls, this one also receives the hitbox transform.
                collision.GetComponent<AI_Höllenhund>().Hurt(p.Power, transform);

            }

            if (collision.GetComponent<KrabbelSpinneAI>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                collision.GetComponent<KrabbelSpinneAI>().Hurt(p.Power);
                FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
            }

            // The "Boss" tag is trusted to mean a BossEnemy component is present.
            if (collision.CompareTag("Boss"))
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                collision.GetComponent<BossEnemy>().Hurt(p.Power);
                FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
            }

            if (collision.GetComponent<AI_SpeerSkelett>() != null)
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                collision.GetComponent<AI_SpeerSkelett>().Hurt(p.Power);
                FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
            }

            if (collision.GetComponent<BlattSamuraiAI>() != null)
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                collision.GetComponent<BlattSamuraiAI>().Hurt(p.Power);
                FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
            }

            if (collision.GetComponent<AI_Feuerteufel>() != null)
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                collision.GetComponent<AI_Feuerteufel>().GetHit(transform);
            }

            // Facing 0 pushes the kettle with a +250 impulse on x, and facing 1 with -250. Any
            // other facing value still plays the hit sound but applies no push.
            if (collision.CompareTag("Kessel"))
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(transform.position);
                if (p.movement.turndirectionController == 0)
                {
                   collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(250,0), ForceMode2D.Impulse);
                }

                else if (p.movement.turndirectionController == 1)
                {
                    collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(-250, 0), ForceMode2D.Impulse);
                }
            }

            // A bomb is launched up and away in the facing direction: (30, 25) for facing 0 and
            // (-30, 25) for facing 1.
            if (p.movement.turndirectionController == 0 && collision.GetComponent<Bomb>() != null)
            {
                collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(30, 25), ForceMode2D.Impulse);
            }

            if (p.movement.turndirectionController == 1 && collision.GetComponent<Bomb>() != null)
            {
                collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(-30, 25), ForceMode2D.Impulse);
            }

            // Go runs after the launch force and regardless of facing.
            if (collision.GetComponent<Bomb>() != null)
            {
                collision.GetComponent<Bomb>().Go();
            }

            // Only the crate's non-trigger collider counts, so a crate that also carries a trigger
            // collider is not damaged a second time by it.
            if (collision.GetComponent<WoodCrate>() != null && collision.isTrigger == false)
            {
                collision.GetComponent<WoodCrate>().Damage(p.Power);
            }
            if (collision.CompareTag("MiniBoss"))
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                collision.transform.gameObject.GetComponent<BossAI>().Hurt(p.Power);
                FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());
            }
            // Objects tagged "Impulse" take no damage and only have their ImpulseMove direction
            // reversed.
            if (collision.CompareTag("Impulse"))
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                collision.GetComponent<ImpulseMove>().otherDir();
            }
            if (collision.GetComponent<BatAI>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                collision.GetComponent<BatAI>().Hurt(p.Power);
            }
            if (collision.GetComponent<FlyrusAI>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                collision.GetComponent<FlyrusAI>().Hurt(p.Power);
            }



            // A skeleton must be tagged "Enemy", carry SkelettAI and have canBeHitted set;
            // otherwise the hit is ignored.
            if ((collision.CompareTag("Enemy") && collision.gameObject.GetComponent<SkelettAI>() && collision.gameObject.GetComponent<SkelettAI>().canBeHitted))
            {

                Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .1f);
               collision.GetComponent<SkelettAI>().Hurt(p.Power);
                FindObjectOfType<Movement>().StartCoroutine(FindObjectOfType<Movement>().KnockBackAfterScytheStrike());

            }

            if (collision.GetComponent<FeuerPfeil>())
            {
                // Negating the speed reverses the arrow, so a speed of 5 becomes -5. A second hit
                // would flip it back.
                collision.GetComponent<FeuerPfeil>().speed = -collision.GetComponent<FeuerPfeil>().speed;
            }
        }
    }
}
