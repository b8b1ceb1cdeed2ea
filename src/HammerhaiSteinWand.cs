/*
 * Persists whether a wall is broken through HammerhaiSteinWandSaveData. Break plays a sound and an
 * effect, sets zerbrochen and hides the object. After the save has loaded, StartPostSaveLoad hides
 * the object again if the flag is set, so a broken wall stays gone.
 */
using UnityEngine;

[System.Serializable]
public class HammerhaiSteinWandSaveData
{
    public bool zerbrochen;
}

public class HammerhaiSteinWand : SaveableMonoBehaviour<HammerhaiSteinWandSaveData>
{
    public GameObject DestroyVFX;

    protected override void StartPostSaveLoad()
    {
        if (save.zerbrochen)
        {
            transform.gameObject.SetActive(false);
        }
    }

    public void Break()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        save.zerbrochen = true;
        Instantiate(DestroyVFX, transform.position, Quaternion.identity);
        transform.gameObject.SetActive(false);
    }
}
