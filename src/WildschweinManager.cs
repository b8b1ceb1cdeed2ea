using UnityEngine;

/// <summary>
/// The boar event after the Hammerhai tutorial: when UIManager closes that tutorial, a boar runs in
/// from its spawn point (MoveInDirection, as in the Nekranios fight) and the player gets control
/// back.
/// </summary>
public class WildschweinManager : MonoBehaviour
{
    public GameObject Wildschwein;
    public Transform WildschweinSpawnPoint;
    public bool moveRight = true;

    public void StartWildSchweinEnterEvent()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Spawn();
        GameObject newWildschwein = Instantiate(Wildschwein, WildschweinSpawnPoint.position, Quaternion.identity);
        newWildschwein.transform.localScale = new Vector2(moveRight ? 1f : -1f, 1f);
        newWildschwein.GetComponent<MoveInDirection>().moveRight = moveRight;

        GameObject.FindWithTag("Player").GetComponent<Player>().canMove = true;
        Cursor.visible = false;
    }
}
