/*
 * A volleyball minigame ball counts the player's hits and pays them out when it lands. Each
 * collision with a Player-tagged body raises punkte, and Update rewrites the counter text every
 * frame. The first time the trigger meets the seal's box or the player's box, the ball bounces up,
 * splashes, calls the manager's nextBall and is destroyed a second later. Only the seal's box adds
 * punkte to the manager's points.
 */
using TMPro;
using UnityEngine;

public class Volleyball_Ball : MonoBehaviour
{
    public bool bouncedOff;
    public GameObject Splash;
    public Minigame_VolleyBall manager;

    public int punkte;
    public TextMeshProUGUI punktetxt;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Volleyball_SeeHundBox" && !bouncedOff)
        {
            punktetxt.GetComponent<Animator>().SetTrigger("Out");
            // Hides the counter once its "Out" animation has had 0.2 seconds to play.
            Invoke("deactivatePoinText", 0.2f);
            GetComponent<Animator>().SetTrigger("Bounce");
            // bouncedOff guards both branches, so later trigger contacts during the bounce or the
            // one-second wait before destruction are ignored.
            bouncedOff = true;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 8, ForceMode2D.Impulse);

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
            Instantiate(Splash, new Vector2(transform.position.x, transform.position.y - 1), Quaternion.identity);


            manager.points += punkte;
            manager.nextBall();
            Destroy(transform.gameObject, 1f);
        }

        if (collision.gameObject.name == "Volleyball_PlayerBox" && !bouncedOff)
        {
            punktetxt.GetComponent<Animator>().SetTrigger("Out");
            Invoke("deactivatePoinText", 0.2f);
            GetComponent<Animator>().SetTrigger("Bounce");
            bouncedOff = true;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 8, ForceMode2D.Impulse);

            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
            Instantiate(Splash, new Vector2(transform.position.x, transform.position.y - 1), Quaternion.identity);


            manager.nextBall();
            Destroy(transform.gameObject, 1f);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            punkte++;

            // The first hit switches on the hidden counter; later hits only replay its "Score"
            // animation, since the object is already active.
            if (punkte == 1)
            {
                punktetxt.gameObject.SetActive(true);
            }
            else
            {
                punktetxt.GetComponent<Animator>().SetTrigger("Score");
            }
        }
    }

    public void deactivatePoinText()
    {
        punktetxt.gameObject.SetActive(false);
    }

    private void Update()
    {
        punktetxt.text = "x" + punkte.ToString();
    }
}
