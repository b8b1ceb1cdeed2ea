/*
 * Saves a collected flag for a key object; once the save is loaded, a collected key hides itself.
 */
using UnityEngine;

[System.Serializable]
public class AufzugKeySave
{
    public bool collected;
}

public class AufzugKey : SaveableMonoBehaviour<AufzugKeySave>
{
    protected override void StartPostSaveLoad()
    {
        if (save.collected)
        {
            gameObject.SetActive(false);
        }
    }
}
