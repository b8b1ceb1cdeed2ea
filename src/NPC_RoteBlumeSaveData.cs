/// <summary>
/// Saved state: a high score and a first-time flag.
/// </summary>
[System.Serializable]
public class NPC_RoteBlumeSaveData
{
    public int highScore;
    public bool firstTime = true;
}
