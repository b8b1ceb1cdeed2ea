/*
 * Builds a vertical chain of Length + 1 segment prefabs under this object at start and marks the
 * lowest one as the end with a small trigger collider and LianenEnde.
 */
using System.Collections.Generic;
using UnityEngine;

public class LianenLogic : MonoBehaviour
{
    public int Length;
    public GameObject SegmentPrefab;
    public List<GameObject> LianenSegemente;
    GameObject LastSegment;
    private float SegmentLength = 0.45f;


    // Start is called before the first frame update
    void Start()
    {
       GenerateLiane();
    }

    /// <summary>
    /// Segments are 0.45 units apart straight down: with Length 3 they sit at y, y−0.45, y−0.9 and
    /// y−1.35. Each call appends to LianenSegemente, and its last entry becomes the end.
    /// </summary>
    public void GenerateLiane()
    {
        var Segment = Instantiate(SegmentPrefab, transform.position, Quaternion.identity);
        Segment.transform.parent = transform;
        LianenSegemente.Add(Segment);
        for (int i = 0; i < Length; i++)
        {
            float scale = i + 1;
            var NextSegment = Instantiate(SegmentPrefab, new Vector3(transform.position.x, transform.position.y - SegmentLength * scale, 0), Quaternion.identity);
            NextSegment.transform.parent = transform;
            LianenSegemente.Add(NextSegment);
        }
        LastSegment = LianenSegemente[LianenSegemente.Count - 1];
        LastSegment.gameObject.AddComponent<CircleCollider2D>();
        LastSegment.gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
        LastSegment.gameObject.GetComponent<CircleCollider2D>().radius = 0.2f;
        LastSegment.gameObject.AddComponent<LianenEnde>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
