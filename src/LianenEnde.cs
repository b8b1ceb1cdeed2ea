using UnityEngine;

/// <summary>
/// Empty marker added to the last vine segment so it can be found by component.
/// </summary>
public class LianenEnde : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
