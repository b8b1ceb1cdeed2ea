/*
 * Hovering this field plays the navigation sound and passes the shark string to the Player's
 * ChooseShark. It reacts both to a UI pointer event and to OnMouseEnter on a collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SharkSwitchField : MonoBehaviour, IPointerEnterHandler
{
    public string shark;

    public void OnPointerEnter(PointerEventData eventData)
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        Debug.Log(shark + " Hai ausgewählt");
        FindObjectOfType<Player>().ChooseShark(shark);
    }

    public void OnMouseEnter()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        Debug.Log(shark + " Hai ausgewählt");
        FindObjectOfType<Player>().ChooseShark(shark);
    }

}
