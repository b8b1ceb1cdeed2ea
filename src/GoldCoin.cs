/*
 * Makes a coin home in on the player. When a Player-tagged collider touches it and that player's
 * save Items list contains "Magnet", the coin stores the player, turns off gravity and sets
 * followPlayer; from then on FixedUpdate steers it toward the player at a constant speed.
 */
using TMPro;
using UnityEngine;

public class GoldCoin : MonoBehaviour
{
    public CircleCollider2D collider;
    public bool followPlayer;
    public Rigidbody2D rb;
    GameObject Player;
    void Start()
    {
        // Keeps the trigger collider off for the first 0.5 seconds after Start, so the coin cannot
        // react to contacts right after it appears.
        Invoke("aktiviereCollider", 0.5F);
    }
    public void aktiviereCollider()
    {
        collider.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !followPlayer)
        {
            if(collision.gameObject.GetComponent<Player>().save.Items.Contains("Magnet"))
            {
                Player = collision.gameObject;
                followPlayer = true;
                rb.gravityScale = 0;
            }
        }
    }

    private void FixedUpdate()
    {
        if(followPlayer)
        {
            // Normalizing before scaling gives a constant speed of 9 whatever the distance. For
            // example, a player 3 units to the right gives a velocity of (9, 0).
            Vector2 direction = Player.transform.position - transform.position;
            direction.Normalize();
            rb.velocity = direction * 9;
        }
    }
}
