/*
 * Passes any damage dealt to this piece on unchanged to the assigned AI_Steingolem.
 */
using UnityEngine;

public class SteinGolemBruchstein : MonoBehaviour
{
    public AI_Steingolem ai;

    public void Hurt(int dmg)
    {
        ai.Hurt(dmg);
    }
}
