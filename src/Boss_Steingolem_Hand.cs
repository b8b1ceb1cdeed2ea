/*
 * Drives one hand of the stone golem boss as a small state machine. The value of currentState
 * picks the velocity that FixedUpdate writes to the Rigidbody2D each physics step. The speeds come
 * from the shared Boss_Steingolem. Two movement states end inside this class: Update ends the move
 * to SchaffePosition, and OnTriggerEnter2D ends the downward charge. Each sets the state back to
 * idle and zeroes the velocity. Hurt passes damage on to the boss and briefly flashes whichever
 * hand sprite is active.
 */
using UnityEngine;

public class Boss_Steingolem_Hand : MonoBehaviour
{
    /// <summary>
    /// Picks the sideways direction in flySidewardsTowardsPlayer: true moves the hand left and
    /// false moves it right.
    /// </summary>
    public bool rechteHand;
    Boss_Steingolem boss;
    Player p;
    public Transform VFXSpawnPoint;
    public Transform SchaffePosition;
    public SpriteRenderer faustSprite;
    public SpriteRenderer SchafferSprite;
    public SpriteRenderer krabbelhandSprite;
    public Steingolem_Faust_DamageObject damageObjFaust;
    public Steingolem_Faust_DamageObject damageObjKrabbelHand;
    /// <summary>
    /// This class only ever sets this to idle, so every other state has to be assigned through this
    /// public field.
    /// </summary>
    public state currentState;
    public GameObject WaterImpactVFX;
    public GameObject StoneImpactVFX;

    void Start()
    {
        // Both lookups take the first match in the scene. FixedUpdate and Hurt dereference them,
        // so a Player and a Boss_Steingolem must exist.
        p = FindObjectOfType<Player>();
        boss = FindObjectOfType<Boss_Steingolem>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (currentState == state.chargeDownwardsPlayer)
        {
            ContactPoint2D[] contacts= new ContactPoint2D[10];
            collision.GetContacts(contacts);
            Vector3 currentContact = contacts[0].point;
            // A layer 8 contact during the charge stops the hand. It disables the fist damage
            // object, shakes the camera and spawns the stone VFX. Switching to idle and zeroing
            // the velocity keeps FixedUpdate from pushing the hand down again.
            if (collision.gameObject.layer == 8)
            {
                damageObjFaust.inAttack = false;
                Camera.main.GetComponent<CamerFollow>().StartShake(0.3f, 0.5f);
                Instantiate(StoneImpactVFX, VFXSpawnPoint.position, Quaternion.identity);
                FindObjectOfType<SoundManager>().Maki_JumpIntoWater(transform.position);
                currentState = state.idle;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            // This check runs apart from the layer check inside the branch already entered. A
            // collider on layer 8 with the Water tag therefore spawns both effects.
            if (collision.gameObject.CompareTag("Water"))
            {
                Instantiate(WaterImpactVFX, VFXSpawnPoint.position, Quaternion.identity);
            }
        }
    }

    public void Hurt(int dmg)
    {
        boss.Hurt(dmg);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        // The fist is checked first, so if both sprites are active only the fist flashes. Each
        // flash lasts 0.2 s until the matching restore method runs.
        if (faustSprite.gameObject.activeInHierarchy)
        {
            faustSprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            Invoke("faustNormalMat", 0.2f);
        }
        else if (krabbelhandSprite.gameObject.activeInHierarchy)
        {
            krabbelhandSprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
            Invoke("krabbelHandNormalMat", 0.2f);
        }
    }

    /// <summary>
    /// The restore methods are called through Invoke by their string names, so renaming one
    /// silently stops the hurt material from being reset.
    /// </summary>
    public void faustNormalMat()
    {
        faustSprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }
    public void krabbelHandNormalMat()
    {
        krabbelhandSprite.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
    }

    void Update()
    {
        // The hand stops once it is within 0.25 units. Otherwise FixedUpdate would keep pushing it
        // at full speed along the normalized direction and carry it past the target.
        if(currentState == state.getInErschafferMode && Vector2.Distance(transform.position, SchaffePosition.position) <= 0.25f)
        {
            currentState = state.idle;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }

    private void FixedUpdate()
    {
        if (currentState == state.flySidewardsTowardsPlayer)
        {
            if (rechteHand)
            {
                // For example, with faustFollowPlayerSpeed 5 the right hand gets a velocity of
                // (-5, 0).
                GetComponent<Rigidbody2D>().velocity = Vector2.left * boss.faustFollowPlayerSpeed;
            }
            if (!rechteHand)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.right * boss.faustFollowPlayerSpeed;
            }
        }
        if (currentState == state.chargeDownwardsPlayer)
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.down * boss.faustChargeDownSpeed;
        }
        if (currentState == state.hoverOverPlayerBeforeCharge)
        {
            // The target takes the player's x and the height of HandPosObenBeiFaustPunch, so the
            // hand tracks the player sideways at a fixed height. For example, a hand at (0, 5) and
            // a target at (3, 9) give the direction (0.6, 0.8). At speed 5 that is a velocity of
            // (3, 4).
            Vector2 direction = (new Vector2(p.transform.position.x, boss.HandPosObenBeiFaustPunch.position.y) - (Vector2)transform.position);
            direction.Normalize();
            GetComponent<Rigidbody2D>().velocity = direction * boss.faustFollowPlayerSpeed;
        }
        if (currentState == state.getInErschafferMode)
        {
            Vector2 direction = (Vector2)SchaffePosition.position - (Vector2)transform.position;
            direction.Normalize();
            GetComponent<Rigidbody2D>().velocity = direction * boss.faustFollowPlayerSpeed;
        }
    }

    public enum state
    {
        idle,
        hoverOverPlayerBeforeCharge,
        chargeDownwardsPlayer,
        flySidewardsTowardsPlayer,
        getInErschafferMode
    }
}
