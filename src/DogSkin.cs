using UnityEngine;

/// <summary>
/// One skin of the pet dog as the dog house (Hundehütte) offers it: icon, name and description in
/// both languages, and its price in coins.
/// </summary>
[System.Serializable]
public class DogSkin
{
    public Sprite Icon;
    public string name_Englisch;
    public string name_Deutsch;
    public string description_Englisch;
    public string description_Deutsch;
    public int Price;
}
