using UnityEngine;

public class Octo_BulletChecker : MonoBehaviour
{
    public Boss_Octo boss;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only bullets with chaseMaki false are deflected back, and Random.Range(0,11) on ints
        // gives 0 to 10, so 8 of 11 rolls pass.
        if(collision.GetComponent<Octo_Bullet>() && !collision.GetComponent<Octo_Bullet>().chaseMaki && UnityEngine.Random.Range(0,11) <= 7)
        {
            collision.GetComponent<Octo_Bullet>().Deflect();
            // Fires the "Nahkampf" trigger on the first entry of boss.Tentakel.
            boss.Tentakel[0].GetComponent<Animator>().SetTrigger("Nahkampf");
        }
    }
}
