/*
 * Base class for components whose state T lives in SaveManager's dictionary. Start calls
 * StartPreSaveLoad, fetches or creates save under an ID, then calls StartPostSaveLoad. The ID
 * joins the scene name, the object name and T's short type name, for example
 * Level.Rock.Rock_3DSaveData, and drops the scene part when sharedAcrossScenes is set. Objects
 * whose name and T match share a single entry.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SaveableMonoBehaviour<T> : MonoBehaviour where T : new()
{

    public bool sharedAcrossScenes = false;
    public T save;

    public string getSaveObjectID()
    {
        string fileName = "";
        if (!sharedAcrossScenes)
        {
            fileName = SceneManager.GetActiveScene().name + ".";
        }

        string fullName = typeof(T).FullName;
        fileName = fileName + gameObject.name + "." + fullName.Substring(fullName.LastIndexOf('.') + 1);
        return fileName;
    }

    protected virtual void StartPreSaveLoad()
    {

    }

    protected virtual void StartPostSaveLoad()
    {

    }

    void Start()
    {
        SaveManager saver = FindObjectOfType<SaveManager>();
        StartPreSaveLoad();
        save = saver.getSaveData<T>(getSaveObjectID());

        StartPostSaveLoad();
    }
}
