/*
 * On touching the object named exactly "Octo Shield Form" while boss.temuSchwimmtRein is set, this
 * clears that flag so the hit fires once, stops its own body, plays the break sound, shakes the
 * camera and starts the boss's explosion coroutine.
 */
using UnityEngine;

public class Temu_Megalodon : MonoBehaviour
{
    public Boss_Octo boss;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Octo Shield Form" && boss.temuSchwimmtRein)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
            boss.temuSchwimmtRein = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Camera.main.GetComponent<CamerFollow>().StartShake(0.8f, 1.5f);
            boss.StartCoroutine(boss.ExplosionWennTemuGegenSchildSchwimmt());
        }
    }
}
