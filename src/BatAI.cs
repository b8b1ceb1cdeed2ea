/*
 * Drives a pathfinding enemy that turns to face the player, hurts the player on contact, and takes
 * hits with knockback, a colour flash and a short damage lock. Start records the spawn pose, the
 * player and the AIPath. Hurt either lowers life and starts HurtVFX, or on the fatal hit drops
 * coins and then destroys the bat or turns it into a ghost. A ghost stays active but hidden and
 * inert. respawn, called from OnEnable on later activations, puts it back at its start pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;

public class BatAI : MonoBehaviour
{
	/// <summary>
	/// Starting hit points, copied into the slider maximum in Start; respawn from ghost form sets
	/// life to 2, not back to this value.
	/// </summary>
	public int life = 4;
	/// <summary>
	/// Cleared by a non-fatal hit and set again 0.1 s into HurtVFX; while false, Hurt does nothing
	/// and touching the player deals no damage.
	/// </summary>
	private bool canBeDamaged = true;
	private GameObject Target;
	public GameObject DeadVFX;
	public Color NormalCOlor;
	public Color HurtCOlor;
	public GameObject HealthBar;

	public bool canRespawn = true;
	AIPath ai;
	/// <summary>
	/// Local pose captured in Start and restored by respawn.
	/// </summary>
	Vector2 startPos;
	Quaternion startRot;
	public bool isGhost;

    void Start()
    {
		startPos = transform.localPosition;
		startRot = transform.localRotation;
		Target = GameObject.FindWithTag("Player");
		HealthBar.GetComponent<Slider>().maxValue = life;
		HealthBar.GetComponent<Slider>().value = life;
		// ai stays null without an AIPath, but HurtVFX, turnIntoGhost and respawn all expect one.
		if (GetComponent<AIPath>())
        {
			ai = GetComponent<AIPath>();
        }
		
    }

	private void OnEnable()
    {
		// On the first activation OnEnable runs before Start, so ai is still null and no respawn
		// happens; only later re-activations reset the bat.
		if (canRespawn && ai != null)
        {
			respawn();
        }
    }

    void Update()
    {
		// A ghost keeps its scale. Otherwise scale x is 1 while the bat is right of the player and
		// -1 when it is not, and the health bar gets the same sign.
		if (!isGhost)
        {
			if (transform.position.x > Target.transform.position.x)
			{
				transform.localScale = new Vector2(1, 1);
				HealthBar.transform.localScale = new Vector2(1, 1);
			}
			else
			{
				transform.localScale = new Vector2(-1, 1);
				HealthBar.transform.localScale = new Vector2(-1, 1);
			}
		}
		
		// Synced every frame, so any change to life shows on the slider without further calls.
		HealthBar.GetComponent<Slider>().value = life;
    }

	public IEnumerator HurtVFX()
    {
		// The pathfinder is off for the first 0.1 s while the knockback impulse from Hurt plays
		// out.
		ai.enabled = false;
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
		// Damage is locked for only 0.1 s; the bat can be hit again during the colour flashes that
		// follow.
		canBeDamaged = true;
		yield return new WaitForSeconds(0.2f);
		GetComponent<Animator>().SetTrigger("Move");
		ai.enabled = true;
		// Two hurt/normal flashes 0.2 s apart; the whole coroutine lasts about 0.9 s.
		GetComponent<SpriteRenderer>().color = HurtCOlor;
		
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = NormalCOlor;
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = HurtCOlor;
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = NormalCOlor;
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
		if (collision.gameObject.CompareTag("Player") && canBeDamaged)
		{
			

			collision.gameObject.GetComponent<Player>().Hurt(1);
			// The knockback coroutine runs on the player's Movement component and is given this
			// bat as the source.
			collision.gameObject.GetComponent<Movement>().StartCoroutine(collision.gameObject.GetComponent<Movement>().GetKnockback(gameObject.transform.gameObject));

		}
	}

    public void turnIntoGhost()
    {
		isGhost = true;
		ai.enabled = false;
		GetComponent<CircleCollider2D>().enabled = false;
		GetComponent<Rigidbody2D>().isKinematic = true;
		GetComponent<SpriteRenderer>().enabled = false;
		HealthBar.SetActive(false);
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}

	public void respawn()
    {
		// Only a bat coming back from ghost form gets its life reset, to 2; a bat respawned while
		// alive keeps its current life.
		if (isGhost)
		{
			life = 2;
			isGhost = false;
		}
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		transform.localPosition = startPos;
		transform.localRotation = startRot;
		// The health bar is not shown again here; the next non-fatal Hurt reactivates it.
		ai.enabled = true;
		GetComponent<CircleCollider2D>().enabled = true;
		GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
	}

	/// <summary>
	/// A bat dies on the hit that would take its life to 0 or below; with life 4 and 1 damage that
	/// is the fourth hit.
	/// </summary>
	public void Hurt(int Dmg)
    {
		if (canBeDamaged)
        {
			GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Hit(transform.position);

			GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
			
			GetComponent<Animator>().SetTrigger("Hurt");
			// DeadVFX is spawned on every accepted hit, fatal or not.
			Instantiate(DeadVFX, transform.position, Quaternion.identity);

			if (life > Dmg)
			{
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				// Knockback points from the player to the bat: with the bat at (3,0) and the
				// player at (0,0), the direction is (1,0) and the impulse is (150,0).
				Vector3 Richtung = transform.position - Target.transform.position;
				Richtung.Normalize();
				GetComponent<Rigidbody2D>().AddForce(Richtung * 150f, ForceMode2D.Impulse);
				if (!HealthBar.activeInHierarchy)
				{
					HealthBar.SetActive(true);
				}
				life -= Dmg;
				canBeDamaged = false;
				StartCoroutine(HurtVFX());
			}
            else
            {
				int x;
				// Integer Random.Range excludes the upper bound, so x is 1, 2 or 3 with equal
				// chance, dropping 2, 3 or 4 coins.
				x = Random.Range(1, 4);
				if (x == 1)
                {
					GameObject Coin1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					// Each coin's impulse is (1 or 2, 2 or 3) doubled, giving x of 2 or 4 and y of
					// 4 or 6, so coins always fly up and to the right.
					Vector2 Vector2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin1.GetComponent<Rigidbody2D>().AddForce(Vector2 * 2f, ForceMode2D.Impulse);

					GameObject Coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin2.GetComponent<Rigidbody2D>().AddForce(Vector3 * 2f, ForceMode2D.Impulse);
				}
				if (x == 2)
                {
					GameObject Coin1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin1.GetComponent<Rigidbody2D>().AddForce(Vector2 * 2f, ForceMode2D.Impulse);

					GameObject Coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin2.GetComponent<Rigidbody2D>().AddForce(Vector3 * 2f, ForceMode2D.Impulse);

					GameObject Coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin3.GetComponent<Rigidbody2D>().AddForce(Vector4 * 2f, ForceMode2D.Impulse);
				}
				if (x == 3)
                {
					GameObject Coin1 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin1.GetComponent<Rigidbody2D>().AddForce(Vector2 * 2f, ForceMode2D.Impulse);

					GameObject Coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin2.GetComponent<Rigidbody2D>().AddForce(Vector3 * 2f, ForceMode2D.Impulse);

					GameObject Coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector4 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin3.GetComponent<Rigidbody2D>().AddForce(Vector4 * 2f, ForceMode2D.Impulse);

					GameObject Coin4 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
					Vector2 Vector5 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
					Coin4.GetComponent<Rigidbody2D>().AddForce(Vector5 * 2f, ForceMode2D.Impulse);
				}
				
				FindObjectOfType<AchievementManager>().ACH_Reaper();

				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bat_Die(transform.position);

				// On the fatal hit life is not lowered; a respawning bat becomes a ghost until
				// respawn runs.
				if (!canRespawn)
				{
					Destroy(gameObject);
				}
                else
				{
					turnIntoGhost();
				}
				
            }



			
		}
    }
}
