using UnityEngine;

/// <summary>
/// Holds no behaviour yet; step does nothing.
/// </summary>
public class DogFunctionsHolder : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void step()
    {
    }
}
