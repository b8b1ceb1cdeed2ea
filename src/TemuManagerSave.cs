/// <summary>
/// Serializable save data holding a single integer Phase value.
/// </summary>
[System.Serializable]
public class TemuManagerSave 
{
    public int Phase;
}
