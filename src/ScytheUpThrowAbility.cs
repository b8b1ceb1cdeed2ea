/*
 * Drives a scythe thrown straight up. Start locks its X position, spawns particles at the player,
 * hides the player's sprite, points the camera at the scythe and starts SpawnPlayer. While flying,
 * Update holds the player still and moves the scythe up at 25 units per second. After 0.35 s the
 * player is moved to the scythe, shown again and given the down-attack trigger, while the scythe
 * stops and turns off its collider, sprite, trail and hitbox. After another 0.4 s the player's
 * strike state and physics are restored and the scythe is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScytheUpThrowAbility : MonoBehaviour
{
    public GameObject Player;
    public GameObject SpawnParticles;

    public bool flying = true;

    public ParticleSystem FlugTrail;
    public CircleCollider2D HitBoxColl;

    private void Start()
    {
        this.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
        Instantiate(SpawnParticles, Player.transform.position, Quaternion.identity);
        Player.GetComponentInChildren<SpriteRenderer>().enabled = false;
        StartCoroutine(SpawnPlayer());
        Camera.main.GetComponent<CamerFollow>().target = this.transform;
    }

    public IEnumerator SpawnPlayer()
    {
        // Realtime waits ignore Time.timeScale, so the sequence keeps its timing while the game is
        // slowed or paused.
        yield return new WaitForSecondsRealtime(0.35f);
        
        Player.GetComponent<Movement>().ScytheInHand = true;
        Instantiate(SpawnParticles, this.transform.position, Quaternion.identity);
        Player.transform.position = this.transform.position;
        if (Camera.main.GetComponent<CamerFollow>())
        {
            Camera.main.GetComponent<CamerFollow>().target = Player.transform;
        }
        Player.GetComponentInChildren<SpriteRenderer>().enabled = true;
        Player.GetComponent<Movement>().TestAnim.SetTrigger("Attack_Down");
        flying = false;
        this.GetComponent<CircleCollider2D>().enabled = false;
        this.GetComponent<SpriteRenderer>().enabled = false;
        this.GetComponent<Rigidbody2D>().isKinematic = false;
        this.GetComponent<Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
        FlugTrail.Stop();
        HitBoxColl.enabled = false;
        
        yield return new WaitForSecondsRealtime(0.4f);
        
        Player.GetComponent<Movement>().inScytheStrike = false;
        Player.GetComponent<Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
        Player.GetComponent<Rigidbody2D>().isKinematic = false;
        // Setting None then FreezeRotation leaves only rotation frozen, releasing any position
        // locks.
        Player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        Player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (flying)
        {
            // Zeroing the player's velocity each frame keeps the hidden player in place during the
            // flight.
            Player.GetComponent<Rigidbody2D>().velocity = UnityEngine.Vector2.zero;
            GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
        }
    }
}
