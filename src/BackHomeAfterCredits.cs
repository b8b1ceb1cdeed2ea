/*
 * BackHome loads the scene at build index 0, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackHomeAfterCredits : MonoBehaviour
{
    public void BackHome ()
    {
        SceneManager.LoadScene(0);
    }
}
