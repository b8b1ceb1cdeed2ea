/*
 * Serializable save record for the mini boss: death, corpse position, key.
 */
using UnityEngine;

[System.Serializable]
public class MiniBossDungeon1SaveData
{
    public bool MiniBossDead;
    public float[] CorpsePos;
    public bool keyCollected;
}
