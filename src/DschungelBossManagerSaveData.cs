/*
 * Serializable holder for one flag recording whether the jungle boss is dead.
 */
using UnityEngine;

[System.Serializable]
public class DschungelBossManagerSaveData
{
    public bool bossDead;
}
