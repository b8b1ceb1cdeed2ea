/*
 * Keeps one bomb per spawner. Enabling the spawner or calling SpawnNewBomb destroys any previous
 * bomb and places a fresh one at the spawner, as a sibling under its parent.
 */
using UnityEngine;

public class BombSpawner : MonoBehaviour
{
    public GameObject currentBomb;
    public GameObject Bomb;
    private void OnEnable()
    {
        SpawnNewBomb();
        
    }

    public void SpawnNewBomb()
    {
        if(currentBomb !=null)
        {
            Destroy(currentBomb);
        }
        currentBomb = Instantiate(Bomb, transform.position , Quaternion.identity);
        currentBomb.transform.parent = gameObject.transform.parent;
    }
}
