/*
 * Breaking the chain plays a VFX, makes the linked minecart's body dynamic, sets it driving right
 * without a rider, then hides the chain.
 */
using UnityEngine;

public class MinecartRaumHalterKette : MonoBehaviour
{

    public ShieldController minecart;

    public GameObject ChainDestroyVFX;
    public Transform VFXSpawnPoint;

    public void Break()
    {
        Instantiate(ChainDestroyVFX, VFXSpawnPoint.position, Quaternion.identity);
        minecart.GetComponent<Rigidbody2D>().isKinematic = false;
        minecart.driveRight = true;
        minecart.start = true;
        minecart.playerSitting = false;
        this.transform.gameObject.SetActive(false);
    }
}
