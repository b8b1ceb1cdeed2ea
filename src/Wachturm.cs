/*
 * While the player is inside this object's 3D trigger, drops a bomb indicator at the player's x/z
 * position, at least timeBetweenAttacks seconds apart, and hands it the player reference.
 */
using UnityEngine;

public class Wachturm : MonoBehaviour
{
    public float timeBetweenAttacks;
    private float timer;

    public GameObject BombenIndicator;
    public bool playerInSight;
    public Transform player;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInSight = true;
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInSight = false;

        }
    }

    private void Update()
    {
        // The timer also grows while the player is away, so after a long absence the first
        // indicator spawns on the first frame the player is seen.
        if(playerInSight == true && timer >= timeBetweenAttacks)
        {
            GameObject bombenIndi = Instantiate(BombenIndicator, new Vector3(player.position.x, 0.05f, player.position.z), Quaternion.Euler(-90f, 0f, 0f));
            bombenIndi.GetComponent<Bomben_Indicator3D>().player = player;


            timer = 0;

        }
        else
        {
            timer += Time.deltaTime;
        }

    }
}
