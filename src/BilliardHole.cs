/*
 * Handles what enters a billiard pocket. A ball of kind Sonstige or SchwarzeAcht is snapped to the
 * pocket, shown vanishing and deactivated, and the black eight is also reported to the manager.
 */
using UnityEngine;

public class BilliardHole : MonoBehaviour
{
    public GameObject VerschwindVFX;
    public BilliardMinigame manager;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<BilliardKugel>())
        {
            if (collision.gameObject.GetComponent<BilliardKugel>().art == BilliardKugel.Ballart.Sonstige)
            {
                collision.gameObject.transform.position = transform.position;
                Instantiate(VerschwindVFX, transform.position, Quaternion.identity);
                collision.gameObject.SetActive(false);
            }
            if (collision.gameObject.GetComponent<BilliardKugel>().art == BilliardKugel.Ballart.SchwarzeAcht)
            {
                collision.gameObject.transform.position = transform.position;
                Instantiate(VerschwindVFX, transform.position, Quaternion.identity);
                collision.gameObject.SetActive(false);
                manager.SchwarzeKugelVersenkt();
            }            
        }
        if (collision.gameObject.GetComponent<WhiteBallBillard>())
        {
            // The white ball gets the vanish effect but stays active; the manager resets it.
            manager.ResetWhiteBall();
            Instantiate(VerschwindVFX, transform.position, Quaternion.identity);
        }
    }
}
