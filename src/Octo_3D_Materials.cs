/*
 * Flashes a skinned mesh white. Start caches its material array, WhiteMat fills every slot with
 * flashWhite and keeps the slot count, and ResetMat restores the cached array.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Octo_3D_Materials : MonoBehaviour
{
    public Material[] defMaterials;
    public Material flashWhite;

    void Start()
    {
        defMaterials = GetComponent<SkinnedMeshRenderer>().materials;
    }

    public void WhiteMat()
    {
        Material[] whiteMats = new Material[GetComponent<SkinnedMeshRenderer>().materials.Length];

        for (int i = 0; i < whiteMats.Length; i++)
        {
            whiteMats[i] = flashWhite;
        }

        GetComponent<SkinnedMeshRenderer>().materials = whiteMats;

    }
    public void ResetMat()
    {
        GetComponent<SkinnedMeshRenderer>().materials = defMaterials;
    }
}
