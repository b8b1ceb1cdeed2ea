/*
 * Serializable data holder; etageFreigeschaltet starts at 0 after the empty constructor.
 */
using UnityEngine;

[System.Serializable]
public class PlantaniaManagerSaveData 
{
    public int etageFreigeschaltet;
    public PlantaniaManagerSaveData()
    {

    }
}
