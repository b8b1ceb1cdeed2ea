/*
 * While the player stays inside this trigger, a coroutine spawns a FallingSpike every 2 seconds.
 * Each spike appears at a random x between LeftLimit and RightLimit, at the spawner's own height.
 * Leaving the trigger clears spawning, and the loop stops at its next check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikeSpawner : MonoBehaviour
{
    public GameObject FallingSpike;
    public Transform LeftLimit;
    public Transform RightLimit;
    public bool spawning;
    public bool spawnedOnce;
    public bool inCoroutine;

    private void Start()
    {
        
    }

    public IEnumerator SpawnSpikes()
    {
        // spawning is re-checked only after each 2 second wait. If the player leaves and re-enters
        // within that wait, the same loop simply keeps going.
        while (spawning)
        {
            inCoroutine = true;
            Instantiate(FallingSpike, new Vector2(Random.Range(LeftLimit.position.x, RightLimit.position.x), transform.position.y), Quaternion.identity);
            yield return new WaitForSeconds(2f);
        }
        if (!spawning)
        {
            inCoroutine = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            spawning = true;
            // inCoroutine stays true until the loop exits, which keeps OnTriggerStay2D from
            // stacking a second spawning loop on every physics step.
            if (!inCoroutine)
            {
                StartCoroutine(SpawnSpikes());
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && spawning)
        {
            spawning = false;
        }
    }
}
