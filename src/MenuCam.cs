/*
 * Scrolls this object right at 4 units per second, keeps Maki's x on it, and spawns a new corridor
 * chunk whenever its 2D trigger touches an object tagged Ground.
 */
using UnityEngine;

public class MenuCam : MonoBehaviour
{
    //Intro Video
    public GameObject Maki;

    public GameObject ZellentraktPrefab;
    public GameObject SäulenPrefab;

    public GameObject SpawnPoint;
    public GameObject LastChunk;
    public GameObject LastSäulen;

    public SaveManager saver;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {

            SpawnChunk();

        }
    }

    public void SpawnChunk()
    {
        LastChunk = Instantiate(ZellentraktPrefab, SpawnPoint.transform.position, Quaternion.identity);
        LastChunk.GetComponent<HomeMenuPrefab>().menuManager = this;
        // Moving the spawn point on by one chunk width, 47.04, lines the next chunk up after this
        // one; after three spawns it sits 141.12 units from where it began.
        SpawnPoint.transform.position += new Vector3(47.04f,0,0);
    }
    
    void Update()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.right * 4;

        if (LastSäulen != null)
        {
            LastSäulen.GetComponent<Rigidbody2D>().velocity = Vector2.left;
        }

        Maki.transform.position = new Vector3(transform.position.x, Maki.transform.position.y, Maki.transform.position.z);
    }
}
