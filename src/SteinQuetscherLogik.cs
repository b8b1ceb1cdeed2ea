/*
 * Checks every frame whether the player touches both plates at once and, if so, starts the Player
 * Death coroutine. playerDead is set right after and this class never clears it, so this fires
 * once.
 */
using UnityEngine;

public class SteinQuetscherLogik : MonoBehaviour
{
    public SteinQuetschPlatte platte1;
    public SteinQuetschPlatte platte2;
    public bool playerDead;

    private void Update()
    {
        if (platte1.playerTouch && platte2.playerTouch && !playerDead)
        {
            GameObject.FindWithTag("Player").GetComponent<Player>().StartCoroutine(GameObject.FindWithTag("Player").GetComponent<Player>().Death());
            playerDead = true;
        }
    }
}
