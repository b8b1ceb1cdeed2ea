/*
 * Makes a reusable bomb that reacts to contact with a Boss_Octo3D or the player. It plays an
 * explosion sound and effect, hides its visual and disables its sphere collider, and RespawnBomb
 * reverses that. The boss receives ForceDirObj's forward direction and this bomb through
 * CallGegenBombeGeschwommen. The player takes 2 damage and runs its GegenBombeGeschwommen
 * coroutine with this bomb.
 */
using UnityEngine;

public class WasserBombe : MonoBehaviour
{
    public GameObject BombeVisual;
    public GameObject ExplosionVFX;
    public GameObject ForceDirObj;

    private void OnTriggerEnter(Collider other)
    {
        //Boss
        if (other.gameObject.GetComponent<Boss_Octo3D>())
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
            other.gameObject.GetComponent<Boss_Octo3D>().GeradGegenBombeGeschwommen = true;
            // The boss's running coroutines are stopped before it receives the push direction, so
            // its current routine does not continue alongside the reaction.
            other.gameObject.GetComponent<Boss_Octo3D>().StopAllCoroutines();
            other.gameObject.GetComponent<Boss_Octo3D>().CallGegenBombeGeschwommen(ForceDirObj.transform.forward, this);
            Instantiate(ExplosionVFX, transform.position, Quaternion.Euler(0, 90, 0));
            BombeVisual.SetActive(false);
            // With the collider disabled, the bomb cannot explode again until RespawnBomb
            // re-enables it.
            GetComponent<SphereCollider>().enabled = false;

    
        }

        if (other.gameObject.CompareTag("Player"))
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
            // Damage goes to the Player found in the scene by type, not to a component read from
            // the touching object.
            FindObjectOfType<Player>().Hurt(2);
            other.gameObject.GetComponent<MakiControllerWaterWorld>().StartCoroutine(other.gameObject.GetComponent<MakiControllerWaterWorld>().GegenBombeGeschwommen(this));
            Instantiate(ExplosionVFX, transform.position, Quaternion.Euler(0, 90, 0));
            BombeVisual.SetActive(false);
            GetComponent<SphereCollider>().enabled = false;

        }


    }

    /// <summary>
    /// Handles non-trigger contact with the same player reaction as the trigger path.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
            FindObjectOfType<Player>().Hurt(2);
            collision.gameObject.GetComponent<MakiControllerWaterWorld>().StartCoroutine(collision.gameObject.GetComponent<MakiControllerWaterWorld>().GegenBombeGeschwommen(this));
            Boss_Octo3D boss = collision.gameObject.GetComponent<Boss_Octo3D>();
            if (boss)
            {
                boss.GeradGegenBombeGeschwommen = true;
                boss.StopAllCoroutines();
                boss.CallGegenBombeGeschwommen(ForceDirObj.transform.forward, this);
            }
            Instantiate(ExplosionVFX, transform.position, Quaternion.Euler(0, 90, 0));
            BombeVisual.SetActive(false);
            GetComponent<SphereCollider>().enabled = false;

        }
    }

    /// <summary>
    /// The bomb object is never destroyed, so this restores it in place.
    /// </summary>
    public void RespawnBomb()
    {
        BombeVisual.SetActive(true);
        GetComponent<SphereCollider>().enabled = true;
    }

}
