using UnityEngine;

/// <summary>
/// Draws the route formed by the children of StreckeParent as scene-view lines between consecutive
/// children.
/// </summary>
public class VisualisiereStrecke : MonoBehaviour
{
    public Transform[] Strecke;
    public Transform StreckeParent;

    void Awake()
    {
        // The race reads the route in play, where OnDrawGizmos does not run.
        Strecke = StreckeParent.GetComponentsInChildren<Transform>();
    }

    void Start()
    {
        
    }

    void OnDrawGizmos()
    {
        // Re-read on every gizmo draw so that added, removed or reordered children show up without
        // entering play mode.
        Strecke = StreckeParent.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren also returns StreckeParent itself at index 0, so the loop starts
        // at 1 to skip it. With 4 children the array length is 5 and 3 lines are drawn.
        for (int i = 1; i < Strecke.Length - 1; i++)
        {
            Debug.DrawLine(Strecke[i].position, Strecke[i + 1].position);
        }
    }

    void Update()
    {


    }
}
