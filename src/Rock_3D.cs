/*
 * Remembers whether a breakable rock was destroyed. DestroyRock plays its effects, sets the save
 * flag and hides the mesh and collider. After the save loads, a rock marked destroyed starts
 * hidden in the same way.
 */
using UnityEngine;
using TMPro;

[System.Serializable]
public class Rock_3DSaveData
{
    public bool destroyed = false;
}
public class Rock_3D : SaveableMonoBehaviour<Rock_3DSaveData>
{
    public GameObject DestroyVFX;

    protected override void StartPostSaveLoad()
    {
        if (save.destroyed)
        {
            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<MeshCollider>().enabled = false;
        }
    }

    public void DestroyRock()
    {
        Instantiate(DestroyVFX, transform.position, Quaternion.identity);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        save.destroyed = true;
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
    }
}
