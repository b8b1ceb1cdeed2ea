/*
 * When the Player touches this pickup, it puts a new item button into the first empty inventory
 * slot, adds this object's name to the save's item list and destroys the pickup. If no slot is
 * empty, nothing happens and the pickup stays.
 */
using UnityEngine;

public class ItemPickup : MonoBehaviour
{
    public Player p;
    public GameObject ItemBtnPrefab;

    // Start is called before the first frame update
    void Start()
    {
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {

            for (int i = 0; i < p.invManager.InventorySlots.Length; i++)
            {
                if (p.invManager.InventorySlots[i].transform.childCount == 0)
                {
                    GameObject item = Instantiate(ItemBtnPrefab);

                    // Parents the new button under the slot, moves it onto the slot and resets its
                    // scale to 1 so it sits inside the slot.
                    item.transform.parent = p.invManager.InventorySlots[i].gameObject.transform;
                    item.transform.position = p.invManager.InventorySlots[i].gameObject.transform.position;
                    item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    p.save.Items.Add(name);

                    Destroy(gameObject);

                    // Stops after the first empty slot, so one pickup fills exactly one slot.
                    break;
                }
            }
        }
    }
}
