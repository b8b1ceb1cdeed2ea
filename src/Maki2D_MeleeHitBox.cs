/*
 * Handles a player melee hit: when a collider enters this trigger, OnTriggerEnter2D runs one of
 * three branches, chosen by dir, against that collider. Each branch is a flat run of independent
 * ifs, so one collider can match several of them. A match can damage the target by p.Power, shake
 * the main camera through CamerFollow, play a SoundManager effect, push a Rigidbody2D or turn a
 * projectile around. The branches share most cases: only seitlich kicks bombs and reverses
 * FeuerPfeil, oben launches AI_Feuerteufel instead of calling it, and unten also bounces the
 * player's own Rigidbody2D upward. Later cases in each branch run only when the collider has a
 * Rigidbody2D and is not tagged PhysicCoin; earlier cases run on any collider.
 */
using UnityEngine;

/// <summary>
/// Needs p assigned, because the damage calls read p.Power, the push cases read
/// p.movement.turndirectionController, and the unten branch writes to p's Rigidbody2D. The hitbox
/// holds no state of its own beyond these two fields.
/// </summary>
public class Maki2D_MeleeHitBox : MonoBehaviour
{
    /// <summary>
    /// Player whose Power is read at the moment of each hit, so a change to Power takes effect on
    /// the next collider that enters.
    /// </summary>
    public Player p;
    /// <summary>
    /// Only selector between the three branches; a value with no branch of its own would make a hit
    /// do nothing.
    /// </summary>
    public direction dir;
    /// <summary>
    /// Unity calls this once per collider entering the trigger, so a target that stays inside the
    /// hitbox is hit once until it leaves and enters again. Every lookup (Camera.main, FindWithTag,
    /// FindObjectOfType, GameObject.Find) is redone on each hit rather than cached.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // seitlich branch: the fullest set of cases, and the only one that kicks Bomb objects and
        // reverses FeuerPfeil.
        if(dir == direction.seitlich)
        {
            if (collision.GetComponent<BossRankenPart>())
            {
                // Shake arguments 0.1f, 0.1f are the common hit feel here; only the Boss_Octo
                // cases pass 0.2f as the second value.
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                collision.GetComponent<BossRankenPart>().Hurt(p.Power);
            }
            // && binds tighter than ||, so this reads (Rechte Maul and no BossRankenPart) or
            // (Linke Maul and no BossRankenPart). A mouth object that carries BossRankenPart was
            // already hurt by the case above and is kept from hurting the DschungelBoss a second
            // time.
            if (collision.gameObject.name == "Rechte Maul" && !collision.GetComponent<BossRankenPart>() || collision.gameObject.name == "Linke Maul" && !collision.GetComponent<BossRankenPart>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                // Damage goes to the first DschungelBoss found in the scene, not to the collider
                // itself, so the mouths act as weak spots of that boss.
                FindObjectOfType<DschungelBoss>().Hurt(p.Power);
            }
            if (collision.GetComponent<SteinGolemBruchstein>())
            {
                collision.GetComponent<SteinGolemBruchstein>().Hurt(p.Power);
            }
            if (collision.CompareTag("Grass"))
            {
                // Matches on the Grass tag but calls Grass.Destroy, so anything tagged Grass is
                // expected to carry that component.
                collision.GetComponent<Grass>().Destroy();
            }
            if (collision.name == "Spike Ball")
            {
                // Hitting a collider named Spike Ball does no damage itself; it hands that object
                // to SpikeFallOffChain on the BossEnemy of the object named Nekranios.
                GameObject.Find("Nekranios").GetComponent<BossEnemy>().SpikeFallOffChain(collision.gameObject);
            }
            if (collision.transform.gameObject.name == "Spinne")
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                // The FallSpinneAI is taken from the parent transform, so the collider named
                // Spinne is a child of the object holding the AI.
                collision.transform.parent.GetComponent<FallSpinneAI>().Hurt(p.Power);
            }

            // Sits before the Rigidbody2D gate, so this enemy is hit even when its collider has no
            // Rigidbody2D.
            if (collision.GetComponent<AI_Feuerbogenschütze>())
            {
                collision.GetComponent<AI_Feuerbogenschütze>().Hurt(p.Power);
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
            }

            if (collision.GetComponent<Kristall>())
            {
                // No damage value is passed; Kristall decides for itself what a crack does.
                collision.GetComponent<Kristall>().Crack();
            }

            if (collision.GetComponent<Octo_Bullet>())
            {
                // Deflect takes no direction, so the bullet handles the reversal itself.
                collision.GetComponent<Octo_Bullet>().Deflect();
            }

            // The head and the tentacle attack hitbox both damage the same Boss_Octo. A collider
            // named Kopf that also had Octo_Tentakel_AngriffHitbox would hurt it twice in one hit.
            if (collision.gameObject.name == "Kopf")
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            }

            if (collision.GetComponent<Octo_Tentakel_AngriffHitbox>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            }


            if (collision.GetComponent<SchutzSchild>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                // The shield only receives getHit; p.Power does not reach it.
                collision.GetComponent<SchutzSchild>().getHit();
            }

            // Gate for the remaining cases: the collider's object must have a Rigidbody2D and a
            // tag other than PhysicCoin. Objects without one skip everything below even if they
            // carry a matching AI component.
            if (collision.GetComponent<Rigidbody2D>() != null && collision.tag != "PhysicCoin")
            {
                if (collision.GetComponent<AI_Höllenhund>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    // Only case that also passes this hitbox's transform to the target, alongside
                    // the damage.
                    collision.GetComponent<AI_Höllenhund>().Hurt(p.Power,transform);
                }
                if (collision.GetComponent<KrabbelSpinneAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<KrabbelSpinneAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Boss"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<BossEnemy>().Hurt(p.Power);
                }
                if (collision.GetComponent<AI_SpeerSkelett>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_SpeerSkelett>().Hurt(p.Power);
                }
                if (collision.GetComponent<BlattSamuraiAI>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<BlattSamuraiAI>().Hurt(p.Power);
                }
                if (collision.GetComponent<AI_Feuerteufel>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    // AI_Feuerteufel gets GetHit with the hitbox transform and no Power value,
                    // unlike the oben branch, which launches it instead.
                    collision.GetComponent<AI_Feuerteufel>().GetHit(transform);
                }
                if (collision.CompareTag("Kessel"))
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(transform.position);
                    // turndirectionController picks the push side: 0 gives an impulse of (250, 0)
                    // toward +x, and 1 gives (-250, 0). Any other value plays the sound but pushes
                    // nothing.
                    if (p.movement.turndirectionController == 0)
                    {
                        collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(250, 0), ForceMode2D.Impulse);
                    }
                    else if (p.movement.turndirectionController == 1)
                    {
                        collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(-250, 0), ForceMode2D.Impulse);
                    }
                }
                // Bomb kick: with turndirectionController 0 the impulse is (30, 25), up and toward
                // +x; with 1 it is (-30, 25). The vertical part is the same either way.
                if (p.movement.turndirectionController == 0 && collision.GetComponent<Bomb>() != null)
                {
                    collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(30, 25), ForceMode2D.Impulse);
                }
                if (p.movement.turndirectionController == 1 && collision.GetComponent<Bomb>() != null)
                {
                    collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(-30, 25), ForceMode2D.Impulse);
                }
                if (collision.GetComponent<Bomb>() != null)
                {
                    // Go runs for every bomb, after the kick, even when turndirectionController is
                    // neither 0 nor 1 and no impulse was added.
                    collision.GetComponent<Bomb>().Go();
                }
                // Only a solid collider of a crate takes damage; its trigger colliders entering
                // the hitbox are ignored.
                if (collision.GetComponent<WoodCrate>() != null && !collision.isTrigger)
                {
                    collision.GetComponent<WoodCrate>().Damage(p.Power);
                }
                // MiniBoss tag with BossAI, unlike the Boss tag case above, which calls BossEnemy.
                if (collision.CompareTag("MiniBoss"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    collision.gameObject.GetComponent<BossAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Impulse"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    // A hit on an Impulse-tagged object calls otherDir and deals no damage.
                    collision.GetComponent<ImpulseMove>().otherDir();
                }
                
                if (collision.GetComponent<BatAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    collision.GetComponent<BatAI>().Hurt(p.Power);
                }
                if (collision.GetComponent<FlyrusAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    collision.GetComponent<FlyrusAI>().Hurt(p.Power);
                }
                // All three must hold: Enemy tag, a SkelettAI, and canBeHitted true. While
                // canBeHitted is false the hit is ignored, with no shake.
                if (collision.CompareTag("Enemy") && collision.gameObject.GetComponent<SkelettAI>() && collision.gameObject.GetComponent<SkelettAI>().canBeHitted)
                {

                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<SkelettAI>().Hurt(p.Power);

                }
                if (
    collision.GetComponent<FeuerPfeil>())
                {
                    // Negating speed flips the arrow's travel: a speed of 8 becomes -8, and a
                    // second hit would set it back to 8.
                    collision.GetComponent<FeuerPfeil>().speed =
                        -collision.GetComponent<FeuerPfeil>().speed;
                }
            }
        }
        else if (dir == direction.oben)
        {
            // oben branch: mostly the same cases as seitlich, without the Bomb and FeuerPfeil
            // cases, and with a smaller Kessel push.
            if (collision.GetComponent<BossRankenPart>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                collision.GetComponent<BossRankenPart>().Hurt(p.Power);
            }
            if (collision.gameObject.name == "Rechte Maul" && !collision.GetComponent<BossRankenPart>() || collision.gameObject.name == "Linke Maul" && !collision.GetComponent<BossRankenPart>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                FindObjectOfType<DschungelBoss>().Hurt(p.Power);
            }
            if (collision.GetComponent<SteinGolemBruchstein>())
            {
                collision.GetComponent<SteinGolemBruchstein>().Hurt(p.Power);
            }
            if (collision.CompareTag("Grass"))
            {
                collision.GetComponent<Grass>().Destroy();
            }
            if (collision.name == "Spike Ball")
            {
                GameObject.Find("Nekranios").GetComponent<BossEnemy>().SpikeFallOffChain(collision.gameObject);
            }
            if (collision.transform.gameObject.name == "Spinne")
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                collision.transform.parent.GetComponent<FallSpinneAI>().Hurt(p.Power);
            }

            if (collision.GetComponent<AI_Feuerbogenschütze>())
            {
                collision.GetComponent<AI_Feuerbogenschütze>().Hurt(p.Power);
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
            }

            if (collision.GetComponent<Kristall>())
            {
                collision.GetComponent<Kristall>().Crack();
            }

            if (collision.GetComponent<Octo_Bullet>())
            {
                collision.GetComponent<Octo_Bullet>().Deflect();
            }

            if (collision.gameObject.name == "Kopf")
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            }

            if (collision.GetComponent<Octo_Tentakel_AngriffHitbox>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            }

            if (collision.GetComponent<SchutzSchild>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                collision.GetComponent<SchutzSchild>().getHit();
            }

            // Same Rigidbody2D and PhysicCoin gate as in the seitlich branch.
            if (collision.GetComponent<Rigidbody2D>() != null && collision.tag != "PhysicCoin")
            {
                if (collision.GetComponent<AI_Höllenhund>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_Höllenhund>().Hurt(p.Power, transform);
                }
                
                if (collision.GetComponent<AI_Feuerteufel>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);          
                    // Velocity is zeroed first so the upward impulse of 11 gives the same lift
                    // however the enemy was moving; this branch deals it no damage.
                    collision.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    collision.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 11f, ForceMode2D.Impulse);
                }
                if (collision.GetComponent<KrabbelSpinneAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<KrabbelSpinneAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Boss"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<BossEnemy>().Hurt(p.Power);
                }
                if (collision.GetComponent<AI_SpeerSkelett>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_SpeerSkelett>().Hurt(p.Power);
                }
                if (collision.GetComponent<BlattSamuraiAI>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<BlattSamuraiAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Kessel"))
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(transform.position);
                    if (p.movement.turndirectionController == 0)
                    {
                        // Same sign rule as the seitlich Kessel push, but only 50 instead of 250,
                        // so an oben hit nudges the cauldron less.
                        collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 0), ForceMode2D.Impulse);
                    }
                    else if (p.movement.turndirectionController == 1)
                    {
                        collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(-50, 0), ForceMode2D.Impulse);
                    }
                }
                if (collision.GetComponent<WoodCrate>() != null && !collision.isTrigger)
                {
                    collision.GetComponent<WoodCrate>().Damage(p.Power);
                }
                if (collision.CompareTag("MiniBoss"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    // Unlike the seitlich branch, the BossAI is read through the collider rather
                    // than its gameObject, which reaches the same component.
                    collision.GetComponent<BossAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Impulse"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<ImpulseMove>().otherDir();
                }
               
                if (collision.GetComponent<BatAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    collision.GetComponent<BatAI>().Hurt(p.Power);
                }
                if (collision.GetComponent<FlyrusAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    collision.GetComponent<FlyrusAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Enemy") && collision.gameObject.GetComponent<SkelettAI>() && collision.gameObject.GetComponent<SkelettAI>().canBeHitted)
                {

                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<SkelettAI>().Hurt(p.Power);

                }
            }
        }
        else if (dir == direction.unten)
        {
            // unten branch: the same targets as oben minus AI_Feuerteufel, plus upward bounces of
            // the player's own body.
            if (collision.GetComponent<BossRankenPart>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                // Zeroing the player's velocity before the impulse makes the bounce height
                // independent of fall speed; a vine part gives an impulse of 12.
                p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                p.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 12f, ForceMode2D.Impulse);
                collision.GetComponent<BossRankenPart>().Hurt(p.Power);
            }
            if (collision.gameObject.name == "Rechte Maul" && !collision.GetComponent<BossRankenPart>() || collision.gameObject.name == "Linke Maul" && !collision.GetComponent<BossRankenPart>())
            {
                // The jungle boss mouths give the same 12-strength bounce as the vine parts,
                // before the boss takes damage.
                p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                p.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 12f, ForceMode2D.Impulse);
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                FindObjectOfType<DschungelBoss>().Hurt(p.Power);
            }
            if (collision.GetComponent<SteinGolemBruchstein>())
            {
                collision.GetComponent<SteinGolemBruchstein>().Hurt(p.Power);
            }
            if (collision.CompareTag("Grass"))
            {
                collision.GetComponent<Grass>().Destroy();
            }
            if (collision.name == "Spike Ball")
            {
                GameObject.Find("Nekranios").GetComponent<BossEnemy>().SpikeFallOffChain(collision.gameObject);
            }
            if (collision.transform.gameObject.name == "Spinne")
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                collision.transform.parent.GetComponent<FallSpinneAI>().Hurt(p.Power);
            }
            if (collision.GetComponent<AI_Feuerbogenschütze>())
            {
                // This archer gives a stronger bounce of 14, before its damage is applied.
                p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                p.GetComponent<Rigidbody2D>().AddForce(Vector2.up*14f, ForceMode2D.Impulse);
                collision.GetComponent<AI_Feuerbogenschütze>().Hurt(p.Power);
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
            }

            if (collision.GetComponent<Kristall>())
            {
                collision.GetComponent<Kristall>().Crack();
            }

            if (collision.GetComponent<Octo_Bullet>())
            {
                collision.GetComponent<Octo_Bullet>().Deflect();
            }

            if (collision.gameObject.name == "Kopf")
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            }

            if (collision.GetComponent<Octo_Tentakel_AngriffHitbox>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                FindObjectOfType<Boss_Octo>().Hurt(p.Power);
            }

            if (collision.GetComponent<SchutzSchild>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                collision.GetComponent<SchutzSchild>().getHit();
            }

            // Same gate again; everything inside it, including the generic bounce below, needs a
            // Rigidbody2D and a tag other than PhysicCoin.
            if (collision.GetComponent<Rigidbody2D>() != null && collision.tag != "PhysicCoin")
            {
                if (collision.GetComponent<AI_Höllenhund>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_Höllenhund>().Hurt(p.Power, transform);
                }
                if (collision.GetComponent<KrabbelSpinneAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<KrabbelSpinneAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Boss"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<BossEnemy>().Hurt(p.Power);
                }
                if (collision.GetComponent<AI_SpeerSkelett>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_SpeerSkelett>().Hurt(p.Power);
                }
                if (collision.GetComponent<BlattSamuraiAI>() != null)
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<BlattSamuraiAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Kessel"))
                {
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(transform.position);
                    if (p.movement.turndirectionController == 0)
                    {
                        // Same sign rule and strength of 50 as the oben Kessel push.
                        collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(50, 0), ForceMode2D.Impulse);
                    }
                    else if (p.movement.turndirectionController == 1)
                    {
                        collision.GetComponent<Rigidbody2D>().AddForce(new Vector2(-50, 0), ForceMode2D.Impulse);
                    }
                }
                // Generic bounce: any gated collider not tagged Player gives the player velocity
                // zero and then an upward impulse of 14. This includes a Kessel, crate or enemy
                // hit in this same pass, even when no other case matched.
                if (!collision.gameObject.CompareTag("Player"))
                {
                    p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    p.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 14f, ForceMode2D.Impulse);
                }
                if (collision.GetComponent<WoodCrate>() != null && !collision.isTrigger)
                {
                    // Solid crate colliders only, as in the other branches; the bounce above has
                    // already happened by this point.
                    collision.GetComponent<WoodCrate>().Damage(p.Power);
                }
                if (collision.CompareTag("MiniBoss"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    // MiniBoss damage also plays Fleisch_Impact at the hitbox position, as with
                    // bats and Flyrus.
                    collision.GetComponent<BossAI>().Hurt(p.Power);
                }
                if (collision.CompareTag("Impulse"))
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<ImpulseMove>().otherDir();
                }
                
                if (collision.GetComponent<BatAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    collision.GetComponent<BatAI>().Hurt(p.Power);
                }
                if (collision.GetComponent<FlyrusAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Fleisch_Impact(transform.position);
                    collision.GetComponent<FlyrusAI>().Hurt(p.Power);
                }
                // Same three-part skeleton check as the other branches; canBeHitted false skips
                // the damage but not the bounce above.
                if(collision.CompareTag("Enemy") && collision.gameObject.GetComponent<SkelettAI>() && collision.gameObject.GetComponent<SkelettAI>().canBeHitted)
                {

                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<SkelettAI>().Hurt(p.Power);

                }
               
            }
        }
    }
    /// <summary>
    /// Values for dir; each names one branch of OnTriggerEnter2D.
    /// </summary>
    public enum direction
    {
        /// <summary>
        /// Selects the branch with bomb kicks, FeuerPfeil reversal and a Kessel push of 250.
        /// </summary>
        seitlich,
        /// <summary>
        /// Selects the branch that launches AI_Feuerteufel upward instead of calling it.
        /// </summary>
        oben,
        /// <summary>
        /// Selects the branch that bounces the player upward after hits.
        /// </summary>
        unten
    }
}
