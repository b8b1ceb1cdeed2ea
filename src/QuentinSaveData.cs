/*
 * Serializable save record holding a single phase string.
 */
using System;

[Serializable]
public class QuentinSaveData
{
    /// <summary>
    /// New records start in the "Erstes Mal" phase.
    /// </summary>
    public string Phase = "Erstes Mal";
}
