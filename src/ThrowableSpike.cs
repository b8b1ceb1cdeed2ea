/*
 * A spike that, once thrown is set from outside, stuns a Boss-tagged object it collides with if
 * that boss's canBeHitted is true, then destroys itself. The Stun coroutine runs on the boss, so
 * it continues after the spike is gone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class throwableSpike : MonoBehaviour
{
    public bool thrown;
    private Player p;
    public Animator InteractionPrompt;

    void Start()
    {
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        p = GameObject.FindWithTag("Player").GetComponent<Player>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Boss") && thrown)
        {
            if (other.gameObject.GetComponent<BossEnemy>().canBeHitted)
            {
                other.gameObject.GetComponent<BossEnemy>().StartCoroutine(other.gameObject.GetComponent<BossEnemy>().Stun());
                Destroy(gameObject);
            }
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }
}
