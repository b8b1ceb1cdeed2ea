using UnityEngine;

/// <summary>
/// Holds all information about when the player encounters a NPC
/// </summary>
[System.Serializable]
public class Dialogue
{
    public string charName;
    [Range(-3f, 3f)]
    public float pitchVoice;
    public Sprite charPortrait;
    [TextArea(3, 10)]
    public string[] sentencesEnglisch;
    [TextArea(3, 10)]
    public string[] sentencesDeutsch;
}
