/*
 * Shows a self-destroying countdown: the object is destroyed after duration seconds while Tick
 * lowers the displayed number once per second.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemIndicatorUI : MonoBehaviour
{
    public int duration;
    public TextMeshProUGUI TimerTxt;
    public Image icon;

    void Start()
    {
        Destroy(gameObject, duration);
        // The number is not zero-padded, so a duration of 5 shows as "00 : 5".
        TimerTxt.text = "00 : " + duration;
        InvokeRepeating("Tick", 1.0f, 1.0f);
    }

    public void Tick()
    {
        if (duration > 0)
        {
            duration -= 1;
            TimerTxt.text = "00 : " + duration;
        }
    }


}
