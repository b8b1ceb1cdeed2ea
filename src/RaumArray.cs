using UnityEngine;

/// <summary>
/// Room indices in the save lists are positions in Rooms, so reordering this array changes which
/// rooms a save file marks as uncovered.
/// </summary>
public class RaumArray : MonoBehaviour
{
    public GameObject[] Rooms;
    public SaveManager saver;

    // Start is called before the first frame update
    void Start()
    {
        saver = GameObject.Find("SaveManager").GetComponent<SaveManager>();
    }
}
