/*
 * Gives each on-screen keyboard key a Symbol, copied from its child label for Letter keys only,
 * and routes the key's button click to ChooseKey when the object starts.
 */
using UnityEngine;
using TMPro;
public class KeyController : MonoBehaviour
{
    public HomeMenuManager home;

    public string Symbol;
    public keyKind thisKey;
    public enum keyKind
    {
        Letter,
        Enter,
        Space,
        Shift,
        delete,
        noumber
    }
    void Start()
    {
        if(thisKey == keyKind.Letter)
        {
            Symbol = GetComponentInChildren<TextMeshProUGUI>().text;
        }
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ChooseKey);
    }


    public void ChooseKey()
    {
    }

}
