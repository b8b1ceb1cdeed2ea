/*
 * Highlights a UI element while the pointer is over it. Entering plays a navigation sound, makes
 * the element the EventSystem's selection and shows its highlight image and, if present, its
 * "Auswahl Icon" child. Leaving hides them again and drops the selection only if this element
 * still holds it. Update keeps the first child's Image matched to the current selection every
 * frame, so selection by keyboard or controller shows the same highlight.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;//wird bei den Buttons gebraucht
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Selectable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    


    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        // In the scene with build index 0 the sound comes from spawning the HomeMenuManager's
        // MenuNavAudio object at the origin; every other scene calls the SoundManager on the
        // object tagged "Sound".
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {

            Instantiate(GameObject.Find("HomeMenuManager").GetComponent<HomeMenuManager>().MenuNavAudio, new Vector2(0, 0), Quaternion.identity);

        }
        else
        {

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().NavigateButtonsSound();
        }


        EventSystem.current.SetSelectedGameObject(gameObject);

        // "Back Btn" keeps its highlight image on its parent's first child instead of its own.
        if (gameObject.name == "Back Btn")
        {
            transform.parent.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().enabled = true;
        }

        if (transform.Find("Auswahl Icon"))
        {
            transform.Find("Auswahl Icon").gameObject.SetActive(true);
        }


    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
 

        if (gameObject.name == "Back Btn")
        {
            transform.parent.gameObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().enabled = false;
        }


        // The check stops this element from clearing a selection that another element has already
        // taken.
        if (EventSystem.current.currentSelectedGameObject == this.gameObject)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }

        if (transform.Find("Auswahl Icon"))
        {
            transform.Find("Auswahl Icon").gameObject.SetActive(false);
        }

    }

    void Update()
    {


        // Aktiviert wenn man in das Auswahl Objekt mit dem Cursor gelangt und deaktiviert es wieder wenn der Cursor das verlässt, sonst nicht
        if (EventSystem.current.currentSelectedGameObject == transform.gameObject)
        {

            transform.GetChild(0).GetComponent<Image>().enabled = true; //Auswahl grafik an  

        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().enabled = false; //Auswahl grafik aus
        }

 
    }



}
