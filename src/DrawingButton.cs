/*
 * One cell or button of the drawing minigame. A pixel takes the current color when pressed or
 * entered while the left mouse button is held, so dragging paints. A color button tints itself
 * with its palette color and selects it. The close button ends the game. Colors are looked up by
 * the enum name, which must match DrawingMechanic's strings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DrawingButton : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
{
    DrawingMechanic manager;
    public btnType type;
    public colorOfBtn color;
    // Start is called before the first frame update
    void Start()
    {
        // Expects exactly one DrawingMechanic in the scene.
        manager = FindObjectOfType<DrawingMechanic>();
        if (type == btnType.colorBtn)
        {
            GetComponent<Image>().color = manager.convertColorFromString(color.ToString());
        }
        if (type == btnType.closeBtn || type == btnType.colorBtn)
        {
            // Pixels get no click listener and are painted only through the pointer handlers.
            GetComponent<Button>().onClick.AddListener(Use);
        }

    }


    public void OnPointerDown(PointerEventData data)
    {
        if (type == btnType.pixel && Input.GetMouseButton(0))
        {
            GetComponent<Image>().color = manager.currentColor;
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        if (type == btnType.pixel && Input.GetMouseButton(0))
        {
            GetComponent<Image>().color = manager.currentColor;
        }
    }

    public void Use()
    {
        if (type == btnType.pixel)
        {
            GetComponent<Image>().color = manager.currentColor;
        }
        if (type == btnType.colorBtn)
        {
            manager.currentColor = manager.convertColorFromString(color.ToString());
            // Also tints the preview image that shows the selected color.
            manager.currentColorImg.color = manager.convertColorFromString(color.ToString());
        }
        if (type == btnType.closeBtn)
        {
            manager.closeDrawingGame();
        }
    }

    public enum colorOfBtn
    {
        red,
        white,
        black,
        blue,
        green,
        yellow,
        purple,
        orange,
        brown,
        grey
    }
    public enum btnType
    {
        pixel,
        colorBtn,
        closeBtn
    }
}
