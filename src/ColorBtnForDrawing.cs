/*
 * Both methods have empty bodies, so attaching this component or calling chooseColor has no
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorBtnForDrawing : MonoBehaviour
{
    void Start()
    {
        
    }

    public void chooseColor()
    {

    }
}
