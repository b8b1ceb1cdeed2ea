/*
 * Runs the drawing minigame window. Closing, whether by the close button, Escape or the controller
 * attack button, copies the painted colors to the library painting and plays the close animation.
 * After 0.5 s it re-enables player movement, ends drawing and hides this object. It also converts
 * between palette names and the colors set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawingMechanic : MonoBehaviour
{
    public RectTransform[] allButtons;
    public Color currentColor;
    public Image currentColorImg;
    public BoxCollider2D coll;
    public GameObject DrawUI;

    [Header("Colors")]
    public Color red;
    public Color white;
    public Color black;
    public Color blue;
    public Color green;
    public Color yellow;
    public Color purple;
    public Color orange;
    public Color brown;
    public Color grey;

    void Update()
    {
        if (DrawUI.activeInHierarchy)
        {
            //press Escape or the controller attack button for closing this game
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("ControllerAttack"))
            {
                closeDrawingGame();
            }
        }
    }
    public void closeDrawingGame()
    {
        FindObjectOfType<LeeresGemälde>().SetColorsOfPaintingInLibrary();
        GetComponent<Animator>().SetTrigger("Close");
        // The 0.5 s delay lets the Close animation play before the object is deactivated.
        Invoke("DeactivateUI", 0.5f);
    }
    public void DeactivateUI()
    {
        FindObjectOfType<Player>().canMove = true;
        FindObjectOfType<LeeresGemälde>().endDrawing();
        this.transform.gameObject.SetActive(false);
    }
    public Color convertColorFromString(string Name)
    {
        
        if (Name == "red") return red;
        if (Name == "white") return white;
        if (Name == "black") return black;
        if (Name == "blue") return blue;
        if (Name == "green") return green;
        if (Name == "yellow") return yellow;
        if (Name == "purple") return purple;
        if (Name == "orange") return orange;
        if (Name == "brown") return brown;
        // Any name that is not listed falls back to grey.
        return grey;
    }
    public string convertStringFromColor(Color c)
    {
        
        // Uses exact Color equality. If two palette entries share a value, the first match wins,
        // and a color matching none of the first nine returns "grey".
        if (c == red) return "red";
        if (c == white) return "white";
        if (c == black) return "black";
        if (c == blue) return "blue";
        if (c == green) return "green";
        if (c == yellow) return "yellow";
        if (c == purple) return "purple";
        if (c == orange) return "orange";
        if (c == brown) return "brown";
        return "grey";
    }
}
