/*
 * Moves a minigame berry straight down at fallSpeed and tells the spawner whether it touched layer
 * 8 (a life lost) or the basket (a point). Either way it removes itself from the spawner's list
 * before it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeereFürMinigame : MonoBehaviour
{
    public GameObject SplashVFX;
    public float fallSpeed;
    public BeerenSpawnerMinigame spawner;
    public bool canMove = true;

    private void Start()
    {
        // Found by object name at start, replacing any value set in the inspector.
        spawner = GameObject.Find("Minigame Manager").GetComponent<BeerenSpawnerMinigame>();
    }

    private void FixedUpdate()
    {
        // Velocity is overwritten each physics step, so while canMove is false the berry hangs in
        // place.
        if (canMove)
        {
            if (GetComponent<Rigidbody2D>())
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.down * fallSpeed;
            }
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 8)
        {
            FindObjectOfType<SoundManager>().Beere_Platzt();
            spawner.LebenVerloren();
            Instantiate(SplashVFX, transform.position, Quaternion.identity);
            spawner.Beeren.Remove(gameObject);
            Destroy(transform.gameObject);

        }
        if (collision.gameObject.name == "Beeren Korb")
        {
            spawner.beereGefangen();
            spawner.Beeren.Remove(gameObject);
            Destroy(transform.gameObject);
        }
    }
}
