/*
 * Replaces all click listeners of the first child Button with func, so only func runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InteractTextBtnHandler : MonoBehaviour
{
    public void setFunction(UnityAction func)
    {
        GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        GetComponentInChildren<Button>().onClick.AddListener(func);
    }
}
