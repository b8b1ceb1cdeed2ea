/*
 * Moves a 2D projectile in a straight line between the player and the transform in Octo, and each
 * Deflect call switches its target. Start aims it at the "Player"-tagged object. FixedUpdate
 * applies dir times speed on every physics step. OnTriggerEnter2D ends the flight on the player,
 * on an object named "Kopf", or on layers 8 or 27. Each of these hits spawns ExplodeVFX and
 * notifies the Boss_Octo found in the scene.
 */
using UnityEngine;

public class Octo_Bullet : MonoBehaviour
{
    public float speed;
    [HideInInspector] public Transform Octo;
    private Transform player;
    private Rigidbody2D rb;
    private Vector2 dir;
    /// <summary>
    /// True while dir points at the player, which matches the aim Start sets; Deflect flips it.
    /// </summary>
    public bool chaseMaki = true;
    public GameObject ExplodeVFX;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
        rb = GetComponent<Rigidbody2D>();
        dir = player.position - transform.position;
        dir.Normalize();
    }

    /// <summary>
    /// Aims dir once from the current positions, so the bullet flies straight afterwards and does
    /// not home.
    /// </summary>
    public void Deflect()
    {
        if (chaseMaki)
        {
            dir = Octo.position - transform.position;
            dir.Normalize();
        }
        else
        {
            dir = player.position - transform.position;
            dir.Normalize();
        }
        chaseMaki = !chaseMaki;
    }
    private void FixedUpdate()
    {
        rb.velocity = dir * speed;
    }
    /// <summary>
    /// Destroy takes effect only at the end of the frame, so the later checks in this call still
    /// run after an earlier branch has matched.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && chaseMaki)
        {
            collision.GetComponent<Player>().Hurt(2);
            Instantiate(ExplodeVFX, transform.position, Quaternion.Euler(90f, 0f, 0f));
            FindObjectOfType<Boss_Octo>().afterBulletAttack();
            Destroy(gameObject);
        }
        if (collision.gameObject.name == "Kopf" && chaseMaki == false)
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(0.2f, 0.8f);
            Instantiate(ExplodeVFX, transform.position, Quaternion.Euler(90f, 0f, 0f));
            FindObjectOfType<Boss_Octo>().StunnedAfterBallHit();
            Destroy(gameObject);
        }
        if (collision.gameObject.layer == 8 || collision.gameObject.layer == 27)
        {
            Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.5f);
            Instantiate(ExplodeVFX, transform.position, Quaternion.Euler(90f, 0f, 0f));
            FindObjectOfType<Boss_Octo>().afterBulletAttack();
            Destroy(gameObject);
        }
    }
}
