/*
 * A UI button tile for a puzzle. Hovering shows its second child and reports the button to
 * SteintafelRätselManager as selected. Clicking plays a turn sound and toggles the tile between
 * white and grey, adding it to or removing it from the manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SteinTafel : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public int index;
    private bool mouseOn;
    public Sprite grey;
    public Sprite white;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(turn);
    }

    public enum colorOfTafel
    {
        grey,
        white
    };

    public void OnPointerEnter(PointerEventData data)
    {
        // mouseOn filters repeated enter events, and non-interactable buttons are neither
        // highlighted nor selected.
        if (!mouseOn && GetComponent<Button>().interactable)
        {
            mouseOn = true;
            transform.GetChild(1).gameObject.SetActive(true);
            FindObjectOfType<SteintafelRätselManager>().selectNewTafel(GetComponent<Button>());
        }
    }

    public void OnPointerExit(PointerEventData data)
    {
        if (mouseOn && GetComponent<Button>().interactable)
        {
            mouseOn = false;
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void turn()
    {
        FindObjectOfType<SoundManager>().SteinTafelDrehen();
        // The colour is read from the first Image found by GetComponentInChildren, which can be
        // this object's own Image, compared to the white sprite. White removes the tile and
        // animates to grey; any other sprite adds it and animates to white, so the sprite itself
        // only changes through the animator.
        if (GetComponentInChildren<Image>().sprite == white)
        {
            FindObjectOfType<SteintafelRätselManager>().RemoveSteinTafel(GetComponent<Button>());
            GetComponentInChildren<Animator>().SetTrigger("TurnGrey");
        }
        else
        {
            FindObjectOfType<SteintafelRätselManager>().AddNewSteinTafel(GetComponent<Button>());
            GetComponentInChildren<Animator>().SetTrigger("TurnWhite");
        }
    }
}
