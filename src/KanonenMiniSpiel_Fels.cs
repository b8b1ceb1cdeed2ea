/*
 * Controls a falling rock in the cannon minigame: it moves down at speed until stopped, shows its
 * remaining life, and loses one life per hit. At zero or below it breaks, tells the spawner and
 * spawns particles.
 */
using TMPro;
using UnityEngine;

public class KanonenMiniSpiel_Fels : MonoBehaviour
{
    public float speed = 5;

    public int life;

    public bool canMove = true;

    public GameObject ShotParticels;
    public TextMeshProUGUI lifeText;

    public void Hurt()
    {
        // Every hit shakes the minigame camera, even when the hit does not break the rock.
        life--;
        GameObject.Find("Cam (Kanonen Minigame)").GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);

        // The break sequence plays the sound, calls destroyedARock on the spawner, spawns the
        // particles and destroys the rock.
        if (life <= 0)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
            FindObjectOfType<KanonenMinispiel_FelsSpawner>().destroyedARock();
            GameObject z = Instantiate(ShotParticels, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
        // The label is refreshed every frame, so life changes show without a separate call.
        lifeText.text = life.ToString();
    }

    void FixedUpdate()
    {
        // When canMove is false, the rock's velocity is set to zero every physics step and it
        // stays in place.
        if (canMove == true)
            GetComponent<Rigidbody2D>().velocity = Vector2.down * speed;
        else
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
