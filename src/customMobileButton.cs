/*
 * Fires the Button's onClick on pointer down instead of on release, and clears eligibleForClick so
 * the same press does not click again on release; inactive or non-interactable buttons are
 * ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class customMobileButton : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData data)
    {
        UnityEngine.UI.Button button = GetComponent<UnityEngine.UI.Button>();
        if (!button.IsActive() || !button.IsInteractable())
            return;
        data.eligibleForClick = false;
        button.onClick.Invoke();
    }
}
