/*
 * Runs the credits Animator at triple speed while Space or ControllerJump is held and at normal
 * speed otherwise; CreditsEnd restores Time.timeScale and loads build scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits_Functions : MonoBehaviour
{
    public void CreditsEnd()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Space) || Input.GetButton("ControllerJump"))
        {
            GetComponent<Animator>().speed = 3;
        }
        if (!Input.GetKey(KeyCode.Space) && !Input.GetButton("ControllerJump"))
        {
            GetComponent<Animator>().speed = 1;
        }
    }
}
