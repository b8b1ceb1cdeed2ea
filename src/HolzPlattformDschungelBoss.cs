/*
 * When a platform with fallingDown set collides with an object that has a WaterType component, it
 * becomes kinematic, plays a splash effect and sound, and snaps back to yPosNormal.
 */
using UnityEngine;

public class HolzPlattformDschungelBoss : MonoBehaviour
{
    public float yPosNormal;
    public bool onWaterSurface;
    public ParticleSystem SplashVFX;
    public bool fallingDown;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<WaterType>() && fallingDown)
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
            SplashVFX.Play();
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);
            // Clearing fallingDown makes later collisions with water do nothing until fallingDown
            // is set again.
            fallingDown = false;
            transform.position = new Vector2(transform.position.x, yPosNormal);
        }
    }
}
