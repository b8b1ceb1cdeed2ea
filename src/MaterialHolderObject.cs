/*
 * Keeps editor-assigned materials and a coin object in one component for other scripts.
 */
using UnityEngine;

public class MaterialHolderObject : MonoBehaviour
{
    //Materialien für Schalter und Kristall
    public Material interactMat;
    public Material normalMat;
    public Material hurtMat;
    public Material whiteOutline;
    public Material scrollMat;

    public GameObject goldCoin;

}
