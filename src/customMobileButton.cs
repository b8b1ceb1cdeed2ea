using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class customMobileButton : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Fires the click on press instead of on release.
    /// </summary>
    public void OnPointerDown(PointerEventData data)
    {
        GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }
}
