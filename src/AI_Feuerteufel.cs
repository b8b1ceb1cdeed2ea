/*
 * Drives a hopping enemy that, until hit, keeps launching upward from its start height and resting
 * there, and once hit explodes on its next trigger contact. Start schedules the first boost, then
 * boost and Update hand control back and forth through Invoke, with inJump marking the airborne
 * phase. GetHit stops that loop and sets gotHit, which arms the explosion in OnTriggerEnter2D.
 */
using UnityEngine;

public class AI_Feuerteufel : MonoBehaviour
{
    public float upForce;
    /// <summary>
    /// Height the body falls back to; Update treats reaching or passing startPos.y as a landing.
    /// </summary>
    Vector2 startPos;
    bool inJump;
    public float startDelay;
    public bool gotHit;
    public GameObject ExplodeVFX;

    void Start()
    {
        startPos = transform.position;
        Invoke("boost", startDelay);
    }

    public void boost()
    {
        // Made dynamic so the impulse and gravity act; Update makes it kinematic again on landing
        // to hold it still during the pause.
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().AddForce(Vector2.up * upForce, ForceMode2D.Impulse);
        // inJump is set only after 1 second, so Update's landing check does not fire at launch
        // while the body is still at its start height.
        Invoke("inJumpTrue", 1);
    }

    public void inJumpTrue()
    {
        inJump = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (inJump && transform.position.y <= startPos.y)
        {
            inJump = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().isKinematic = true;
            // Rests 1 second before boost starts the next hop; this loop repeats until GetHit
            // cancels it.
            Invoke("boost", 1);
        }
    }

    public void GetHit(Transform player)
    {
        gotHit = true;
        // Cancels any pending boost or inJumpTrue, and clearing inJump keeps Update from
        // restarting the hop loop.
        CancelInvoke();
        inJump = false;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        
        // Pushes the body away from the player along x with impulse 28; if both x positions are
        // equal, neither branch runs and no push is given.
        if (player.position.x > transform.position.x)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.left * 28, ForceMode2D.Impulse);
        }

        if (player.position.x < transform.position.x)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 28, ForceMode2D.Impulse);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gotHit)
        {
            FindObjectOfType<AchievementManager>().ACH_Reaper();
            Instantiate(ExplodeVFX, transform.position, Quaternion.identity);
            Camera.main.GetComponent<CamerFollow>().StartShake(.1f, .2f);
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
            // Each collider within radius 3 is run through every test below independently, so one
            // collider can receive several effects.
            Collider2D[] hit = Physics2D.OverlapCircleAll(transform.position, 3f);
            foreach (Collider2D c in hit)
            {
                if (c.CompareTag("Grass"))
                {
                    c.GetComponent<Grass>().Destroy();
                }

                if (c.GetComponent<AI_Feuerteufel>() != null)
                {
                    c.GetComponent<AI_Feuerteufel>().GetHit(transform);
                }

                if (c.CompareTag("Breakable Rock"))
                {
                    c.GetComponent<BreakableStone>().DestroyStone();
                }

                if (c.GetComponent<Rigidbody2D>() != null)
                {
                    if (c.tag != "PhysicCoin")
                    {
                        if (c.CompareTag("Player"))
                        {
                            // dir is not normalized, so the push grows with distance: a target 2
                            // units away gets an impulse of magnitude 40.
                            Vector2 dir = c.transform.position - transform.position;
                            c.GetComponent<Rigidbody2D>().AddForce(dir * 20, ForceMode2D.Impulse);
                            c.GetComponent<Player>().Hurt(2);
                        }

                        if (c.GetComponent<WoodCrate>() != null && c.isTrigger == false)
                        {
                            Vector2 dir = c.transform.position - transform.position;
                            c.GetComponent<Rigidbody2D>().AddForce(dir * 20, ForceMode2D.Impulse);
                            c.GetComponent<WoodCrate>().Damage(1);
                        }

                        if (c.GetComponent<Bomb>() && c != gameObject)
                        {
                            Vector2 dir = c.transform.position - transform.position;
                            c.GetComponent<Rigidbody2D>().AddForce(dir * 20, ForceMode2D.Impulse);
                            c.GetComponent<Bomb>().CallExplosionAfterDelay();
                        }

                        if (c.CompareTag("MiniBoss"))
                        {
                            c.GetComponent<BossAI>().Hurt(3);
                        }

                        if (c.CompareTag("Bat"))
                        {
                            c.GetComponent<BatAI>().Hurt(2);
                        }

                        if (c.gameObject.GetComponent<SkelettAI>())
                        {
                            c.GetComponent<SkelettAI>().Hurt(2);
                        }

                        if (c.GetComponent<AI_SpeerSkelett>())
                        {
                            c.GetComponent<AI_SpeerSkelett>().Hurt(2);
                        }
                    }
                    else
                    {
                        // Colliders tagged PhysicCoin are only popped upward and skip every damage
                        // check.
                        c.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 20, ForceMode2D.Impulse);
                    }
                }
            }
            Destroy(transform.gameObject);
        }
    }
}
