using UnityEngine;

/// <summary>
/// One page of the fish book: name, description and habitat in both languages, and the rarity
/// (1 common, 2 rare, 3 epic).
/// </summary>
[System.Serializable]
public class Fisch
{
    public string name_Deutsch;
    public string name_Englisch;
    public string description_Deutsch;
    public string description_Englisch;
    public string Fundort_Deutsch;
    public string Fundort_Englisch;
    public int Seltenheit;
}
