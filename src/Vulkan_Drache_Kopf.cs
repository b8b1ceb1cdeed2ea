using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dragon head: it turns toward the target and drags the listed body parts along its recorded path.
/// </summary>
public class Vulkan_Drache_Kopf : MonoBehaviour
{
    public Transform target;
    public bool chasePlayer;

    public Rigidbody2D rb;
    public float speed = 2;

    public List<Transform> bodyParts;
    public List<Vector2> positions = new List<Vector2>();
    public List<Quaternion> rotations = new List<Quaternion>();
    public float distanceBetweenParts;


    void Update()
    {
        if (chasePlayer)
        {
            Vector2 lookDir = new Vector2(target.position.x - transform.position.x, target.position.y - transform.position.y);
            // Setting transform.right points the sprite's local x axis at the target, which is
            // also the direction used for velocity in FixedUpdate.
            transform.right = lookDir;
        }
        
    }

    public void MoveBodyParts()
    {
        // Index 0 is the head itself, so only the trailing parts are moved, and of those only the
        // ones that already have a recorded position.
        for (int i = 1; i < bodyParts.Count && i <= positions.Count; i++)
        {
            // The blend factor shrinks with the index. With distanceBetweenParts 0.5, part 1 moves
            // halfway toward its target and part 2 moves a quarter of the way, which makes later
            // segments lag more.
            bodyParts[i].position = Vector3.Slerp(bodyParts[i].position, positions[i - 1], distanceBetweenParts / i);
            bodyParts[i].rotation = Quaternion.Slerp(bodyParts[i].rotation, rotations[i - 1], distanceBetweenParts / i);
        }
    }

    private void FixedUpdate()
    {
        //history of previous positions
        positions.Insert(0, transform.position);
        // Rotations are recorded in step with positions so that both lists share the same indices.
        rotations.Insert(0, transform.rotation);
        // Newest first, one entry kept for each body part.
        if (positions.Count > bodyParts.Count)
        {
            positions.RemoveAt(bodyParts.Count);
            rotations.RemoveAt(bodyParts.Count);
        }
        if (chasePlayer)
        {
            rb.velocity = transform.right * speed;
        }

        MoveBodyParts();
    }
}
