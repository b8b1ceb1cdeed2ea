/*
 * Provides a public PlayerCanMove method whose body performs no action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTrans : MonoBehaviour
{
    public void PlayerCanMove()
    {
    }
}
