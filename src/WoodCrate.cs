/*
 * A breakable object with two kinds: Fass takes three points of damage and shows a sprite for each
 * remaining life, while Vase breaks on any damage. Breaking may scatter one to three gold coins,
 * spawns particles and a kind-specific sound, then turns the object into a hidden, non-colliding
 * ghost instead of destroying it. ResetStats puts a ghost back at the start pose recorded in
 * Start, and re-enabling a ghost calls it. When flagged as thrown, hitting anything other than the
 * player hurts certain enemies, sets off bombs and usually breaks the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodCrate : MonoBehaviour
{
    public enum Typ { Vase, Fass }

    [Header("Fall Damage")]
    [Tooltip("In Meters")]
    public float distanceAllowedToFall;
    private float jumpHeight;
    private float landingHeight;
    private float fallDistance;

    public Typ typ;
    
    [Header("Sprites")]
    public Sprite HitSprite;
    public Sprite NormalSprite;
    public Sprite twoLifeSprite;
    public Sprite oneLifeSprite;

    /// <summary>
    /// Only Fass uses this; RefreshSprite maps 3, 2 and 1 to NormalSprite, twoLifeSprite and
    /// oneLifeSprite, and ResetStats sets it back to 3.
    /// </summary>
    private int life = 3;

    [Header("Droppables")]
    public GameObject DestroyParticles;  

    public bool canDrop;
    
    public bool thrown;

    /// <summary>
    /// Local transform recorded in Start and restored by ResetStats, so a broken object reappears
    /// where it began, under its original parent.
    /// </summary>
    public Transform startParent;
    public Vector2 startPos;
    public Quaternion startRot;

    /// <summary>
    /// Filled in Start with every Collider2D on this object, so the ghost and reset paths switch
    /// them all together.
    /// </summary>
    public Collider2D[] colliders;

    public bool isGhost;

    private bool inRange;
        
    public Animator InteractionPrompt;

    private Player p;

    private void Start()
    {
        jumpHeight = transform.position.y;

        startParent = transform.parent;
        startPos = transform.localPosition;
        startRot = transform.localRotation;
        colliders = GetComponents<Collider2D>();
        p = FindObjectOfType<Player>();
    }

    private void OnEnable()
    {
        // A re-enabled ghost is restored to full state, so deactivating and reactivating a broken
        // object respawns it.
        if(isGhost)
        {
            ResetStats();
        }
    }

    public void closePrompt()
    {
        InteractionPrompt.gameObject.SetActive(false);
    }

    public void Damage(int damage)
    {
        // Example: life 3 and damage 1 leave 2, so HitVFX flashes and then shows twoLifeSprite;
        // damage 3 at full life drops to 0 and breaks it at once. A Vase ignores the amount.
        if (typ == Typ.Fass)
        {
            life -= damage;
            if (life < 1)
            {
                GetDestroyed();
            }
            else
            {
                StartCoroutine(HitVFX());
            }
        }
        else
        {
            GetDestroyed();
        }
    }

    public void ResetStats()
    {
        life = 3;
        // Layer 0 is Unity's Default layer.
        gameObject.transform.gameObject.layer = 0;
        isGhost = false;
        transform.parent = startParent;
        transform.localRotation = startRot;
        transform.localPosition = startPos;
        thrown = false;
        // Physics resumes; turnIntoGhostObject made the body kinematic.
        GetComponent<Rigidbody2D>().isKinematic = false;
        foreach (Collider2D c in colliders)
        {
            c.enabled = true;
        }

        GetComponent<SpriteRenderer>().enabled = true;
        RefreshSprite();
    }

    /// <summary>
    /// The GameObject is kept rather than destroyed: it is hidden, non-colliding and kinematic, so
    /// ResetStats can bring it back.
    /// </summary>
    public void turnIntoGhostObject()
    {
        transform.parent = startParent;
        isGhost = true;
        GetComponent<Rigidbody2D>().isKinematic = true;
        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public IEnumerator HitVFX()
    {
        // Shows HitSprite for 0.1 s, then RefreshSprite picks the sprite for the remaining life.
        GetComponent<SpriteRenderer>().sprite = HitSprite;
        yield return new WaitForSeconds(0.1f);
        RefreshSprite();
    }

    public void RefreshSprite()
    {
        // For Vase nothing changes here, so the sprite stays as it is.
        if (typ == Typ.Fass)
        {
            if (life == 3)
            {
                GetComponent<SpriteRenderer>().sprite = NormalSprite;
            }

            if (life == 2)
            {
                GetComponent<SpriteRenderer>().sprite = twoLifeSprite;
            }

            if (life == 1)
            {
                GetComponent<SpriteRenderer>().sprite = oneLifeSprite;
            }
        }        
    }

    public void GetDestroyed()
    {
        // Integer Random.Range excludes the upper bound, so rand is 1, 2 or 3 and equals the
        // number of coins spawned.
        int rand = Random.Range(1, 4);
        if (canDrop)
        {
            if (rand == 1)
            {
                GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                // Integer components are 1 or 2 for x and 2 or 3 for y; doubled as an impulse this
                // gives x of 2 or 4 and y of 4 or 6, so coins always fly up and to the right.
                Vector2 direction = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin.GetComponent<Rigidbody2D>().AddForce(direction * 2, ForceMode2D.Impulse);
            }
            if (rand == 2)
            {
                GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 direction = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin.GetComponent<Rigidbody2D>().AddForce(direction * 2, ForceMode2D.Impulse);
                GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 direction2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin2.GetComponent<Rigidbody2D>().AddForce(direction2 * 2, ForceMode2D.Impulse);
            }
            if (rand == 3)
            {
                GameObject coin = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 direction = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin.GetComponent<Rigidbody2D>().AddForce(direction * 2, ForceMode2D.Impulse);
                GameObject coin2 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 direction2 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin2.GetComponent<Rigidbody2D>().AddForce(direction2 * 2, ForceMode2D.Impulse);
                GameObject coin3 = Instantiate(GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin, transform.position, Quaternion.identity);
                Vector2 direction3 = new Vector2(Random.Range(1, 3), Random.Range(2, 4));
                coin3.GetComponent<Rigidbody2D>().AddForce(direction3 * 2, ForceMode2D.Impulse);
            }            
        }        
        // Particles and sound run on every break, whether or not coins dropped.
        GameObject DestroyParticlesObject = Instantiate(DestroyParticles, transform.position, Quaternion.identity);
        if (typ == Typ.Fass)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Holzfass_Zerbricht(transform.position);
        }
        else
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Vase_Zerbricht(transform.position);
        }
        turnIntoGhostObject();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a thrown object reacts, and contacts with the Player-tagged object are ignored.
        if (collision.gameObject.tag != "Player" && thrown)
        {


            // These checks are independent, so an object carrying several of these components
            // receives each effect.
            if (collision.gameObject.GetComponent<BatAI>())
            {
                collision.gameObject.GetComponent<BatAI>().Hurt(1);              
            }

            if (collision.gameObject.GetComponent<SkelettAI>())
            {
                collision.gameObject.GetComponent<SkelettAI>().Hurt(1);
            }

            if (collision.gameObject.GetComponent<AI_SpeerSkelett>())
            {
                collision.gameObject.GetComponent<AI_SpeerSkelett>().Hurt(1);
            }

            if (collision.gameObject.GetComponent<Bomb>())
            {
                collision.gameObject.GetComponent<Bomb>().CallExplosionAfterDelay();
            }

            // The object breaks unless it hit a child of something with a DistanceJoint2D or an
            // object with a PlatformEffector2D; enemies and bombs hit above also break it when
            // neither applies.
            if (collision.transform.parent == null || !collision.transform.parent.gameObject.GetComponent<DistanceJoint2D>())
            {
                if (!collision.gameObject.GetComponent<PlatformEffector2D>())
                {
                    GetDestroyed();
                }
            }          
        }
    }
    private void HealthDrain()
    {

    }
}
