/*
 * Each time this object is enabled, it destroys the pot it spawned before and spawns a fresh one
 * at its position with WoodCrate.canDrop turned off.
 */
using UnityEngine;

public class PotSpawner : MonoBehaviour
{
    public GameObject Pot;
    GameObject spawnedPot;

    void OnEnable()
    {
        SpawnPot();
    }

    public void SpawnPot()
    {
        if(spawnedPot != null)
        {
            DestroyImmediate(spawnedPot);
        }

        GameObject pot = Instantiate(Pot, transform.position, Quaternion.identity);
        pot.GetComponent<WoodCrate>().canDrop = false;
        spawnedPot = pot;
    }


}
