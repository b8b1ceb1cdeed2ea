/*
 * Drives a 2D bomb that, once armed, blinks and ticks through a fuse and then blows up, damaging,
 * pushing or breaking what lies within a circle of radius 3. Go starts the long fuse and
 * CallExplosionAfterDelay the short one. Both coroutines set the shared Hit flag, which also lets
 * OnCollisionEnter2D detonate the bomb at once when it touches a breakable rock or one of the
 * enemy kinds. A blast that reaches another bomb pushes it and starts that bomb's short fuse, so
 * bombs chain. Every detonation path ends by destroying the bomb's GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    /// <summary>
    /// Set when a fuse starts and never cleared. While it is false, collisions are ignored and Go
    /// can still start the long fuse.
    /// </summary>
    public bool Hit = false;
    /// <summary>
    /// These two sprites are swapped every 0.3 seconds while a fuse burns, together with a tick
    /// sound.
    /// </summary>
    public Sprite Flash, Normal;
    public GameObject ExplosionVFX;
    /// <summary>
    /// Contact detonation for an armed bomb. The checks are not exclusive: rocks and bats are
    /// matched by tag, the two skeleton kinds by component. Each matching branch breaks or hurts
    /// only the touched object, shakes the camera, plays the blast sound, spawns the effect and
    /// destroys the bomb. There is no area damage on this path.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (Hit == true)
        {
            if (collision.gameObject.CompareTag("Breakable Rock"))
            {
                collision.gameObject.GetComponent<BreakableStone>().DestroyStone();
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
                Instantiate(ExplosionVFX, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            if (collision.gameObject.CompareTag("Bat"))
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                collision.gameObject.GetComponent<BatAI>().Hurt(2);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
                Instantiate(ExplosionVFX, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            // Skeletons are matched by component rather than tag, so any object carrying SkelettAI
            // qualifies whatever its tag.
            if (collision.gameObject.gameObject.GetComponent<SkelettAI>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                collision.gameObject.GetComponent<SkelettAI>().Hurt(2);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
                Instantiate(ExplosionVFX, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            if (collision.gameObject.GetComponent<AI_SpeerSkelett>())
            {
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
                collision.gameObject.GetComponent<AI_SpeerSkelett>().Hurt(2);
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
                Instantiate(ExplosionVFX, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Arms the bomb with the long fuse. Only a call on an unarmed bomb starts Explode. Later
    /// calls, and calls on a bomb already on its short fuse, just keep Hit true.
    /// </summary>
    public void Go()
    {
      
        if (Hit == false)
        {
            StartCoroutine(Explode());
        }
        Hit = true;
    }

    /// <summary>
    /// Long fuse: fourteen sprite swaps, each followed by a 0.3-second wait, give 14 × 0.3 = 4.2
    /// seconds before the blast.
    /// </summary>
    private IEnumerator Explode()
    {
        Hit = true;
        GetComponent<SpriteRenderer>().sprite = Normal;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Normal;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Normal;   
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Normal;   
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Normal;   
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Normal;   
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Normal;   
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        // Blast: effect, camera shake and sound, then every collider within radius 3 of the bomb's
        // position is handled by its tag or components.
        Instantiate(ExplosionVFX, transform.position , Quaternion.identity);
        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
        foreach (Collider2D c in Physics2D.OverlapCircleAll(transform.position, 3f))
        {

            // Grass and breakable rock are checked before the Rigidbody2D test, so they break even
            // without a body of their own. Only this long-fuse blast breaks rocks.
            if (c.CompareTag("Grass"))
            {
                c.GetComponent<Grass>().Destroy();
            }
            if (c.CompareTag("Breakable Rock"))
            {
                c.GetComponent<BreakableStone>().DestroyStone();
            }

            // Only colliders whose own GameObject has a Rigidbody2D get knockback or damage. A
            // collider whose body sits on a parent object is skipped.
            if(c.GetComponent<Rigidbody2D>() != null)
            {
                // Coins take no damage and get only a fixed upward impulse of 20 in the else
                // branch.
                if (c.tag != "PhysicCoin")
                {
                    if (c.CompareTag("Player"))
                    {
                        // The push uses the raw offset, not a normalized one, so the impulse grows
                        // with distance. A player 2 units away gets an impulse of 40; one 0.5
                        // units away gets only 10.
                        Vector2 dir2 = c.transform.position - transform.position;
                        c.GetComponent<Rigidbody2D>().AddForce(dir2 * 20, ForceMode2D.Impulse);
                        c.GetComponent<Player>().Hurt(2);
                    }
                    // Trigger colliders on a crate are excluded, so only its solid collider is
                    // pushed and damaged.
                    if (c.GetComponent<WoodCrate>() != null && c.isTrigger == false)
                    {
                        Vector2 dir2 = c.transform.position - transform.position;
                        c.GetComponent<Rigidbody2D>().AddForce(dir2 * 20, ForceMode2D.Impulse);
                        c.GetComponent<WoodCrate>().Damage(1);
                    }
                    // Skipping the bomb's own object keeps it from restarting itself. Any other
                    // bomb is pushed and put on the short fuse, which chains detonations. A bomb
                    // already on a fuse then runs both coroutines, and the first to finish
                    // destroys it.
                    if (c.GetComponent<Bomb>() && c.gameObject != gameObject)
                    {
                        Vector2 dir2 = c.transform.position - transform.position;
                        c.GetComponent<Rigidbody2D>().AddForce(dir2 * 20, ForceMode2D.Impulse);
                        c.GetComponent<Bomb>().CallExplosionAfterDelay();
                    }
                    // The mini boss takes 3 damage, while the other enemy kinds take 2.
                    if (c.CompareTag("MiniBoss"))
                    {
                        c.GetComponent<BossAI>().Hurt(3);
                    }
                    if (c.CompareTag("Bat"))
                    {
                        c.GetComponent<BatAI>().Hurt(2);
                    }
                    if (c.GetComponent<Collider2D>().gameObject.GetComponent<SkelettAI>())
                    {
                        c.gameObject.GetComponent<SkelettAI>().Hurt(2);
                    }
                    if (c.GetComponent<Collider2D>().gameObject.GetComponent<AI_SpeerSkelett>())
                    {
                        c.GetComponent<AI_SpeerSkelett>().Hurt(2);
                    }
                }
                else
                {
                    c.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 20, ForceMode2D.Impulse);
                }
            }
        }
        // Destroying the bomb also ends any other fuse coroutine still running on it.
        Destroy(gameObject);
    }
    /// <summary>
    /// Short fuse used for chain reactions: two swaps of 0.3 seconds give 0.6 seconds. The blast
    /// matches Explode except that breakable rocks are left intact.
    /// </summary>
    public IEnumerator ExplodeAfter0_5fSec()
    {
        // Setting Hit here lets a chained bomb also go off on contact, and it stops a later Go
        // from starting the long fuse.
        Hit = true;
        GetComponent<SpriteRenderer>().sprite = Flash;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().sprite = Normal;
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        yield return new WaitForSeconds(0.3f);
        Instantiate(ExplosionVFX, transform.position, Quaternion.identity);
        Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
        foreach (Collider2D c in Physics2D.OverlapCircleAll(transform.position, 3f))
        {

            if (c.CompareTag("Grass"))
            {
                c.GetComponent<Grass>().Destroy();
            }
            if (c.GetComponent<Rigidbody2D>() != null)
            {
                if (c.tag != "PhysicCoin")
                {
                    if (c.CompareTag("Player"))
                    {
                        Vector2 dir2 = c.transform.position - transform.position;
                        c.GetComponent<Rigidbody2D>().AddForce(dir2 * 20, ForceMode2D.Impulse);
                        c.GetComponent<Player>().Hurt(2);
                    }
                    if (c.GetComponent<Bomb>() && c.gameObject != gameObject)
                    {
                        Vector2 dir2 = c.transform.position - transform.position;
                        c.GetComponent<Rigidbody2D>().AddForce(dir2 * 20, ForceMode2D.Impulse);
                        c.GetComponent<Bomb>().CallExplosionAfterDelay();
                    }
                    if (c.GetComponent<WoodCrate>() != null && c.isTrigger == false)
                    {
                        Vector2 dir2 = c.transform.position - transform.position;
                        c.GetComponent<Rigidbody2D>().AddForce(dir2 * 20, ForceMode2D.Impulse);
                        c.GetComponent<WoodCrate>().Damage(1);
                    }
                    if (c.CompareTag("MiniBoss"))
                    {
                        c.GetComponent<BossAI>().Hurt(3);
                    }
                    if (c.CompareTag("Bat"))
                    {
                        c.GetComponent<BatAI>().Hurt(2);
                    }
                    if (c.GetComponent<Collider2D>().gameObject.GetComponent<SkelettAI>())
                    {
                        c.gameObject.GetComponent<SkelettAI>().Hurt(2);
                    }
                    if (c.GetComponent<Collider2D>().gameObject.GetComponent<AI_SpeerSkelett>())
                    {
                        c.GetComponent<AI_SpeerSkelett>().Hurt(2);
                    }
                }
                else
                {
                    c.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 20, ForceMode2D.Impulse);
                }
            }
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Entry point for other bombs to start this bomb's coroutine. Each call starts another short
    /// fuse in parallel.
    /// </summary>
    public void CallExplosionAfterDelay()
    {
        StartCoroutine(ExplodeAfter0_5fSec());
    }
}
