/*
 * Makes the given object's Button the current UI selection. Objects without a Button component are
 * left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighlightBtn : MonoBehaviour
{
    public GameObject newBtn;
    
    public void highlightBtn(GameObject newBtnToAssign)
    {
        if (newBtnToAssign.GetComponent<Button>())
        {
            newBtnToAssign.GetComponent<Button>().Select();
        }
    }
}
