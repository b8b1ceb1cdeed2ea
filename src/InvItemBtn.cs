/*
 * Lets an inventory slot button report mouse hover to the InventoryManager and, on click, ask it
 * to select this slot when the slot's item allows it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InvItemBtn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        FindObjectOfType<InventoryManager>().HoverInvSlot(GetComponent<Button>());
    }

    public void OnMouseDown()
    {
        // Selection needs all three: the slot holds an item, the item edit popup is closed, and
        // the first child's ItemBtn is consumable. The childCount test runs first, so an empty
        // slot never reaches GetChild(0).
        if (transform.childCount > 0 && !FindObjectOfType<InventoryManager>().ItemEditPopUp.activeInHierarchy && transform.GetChild(0).GetComponent<ItemBtn>().consumable == true)
        {
            FindObjectOfType<InventoryManager>().SelectInvSlot(gameObject);
        }
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
    }

}
