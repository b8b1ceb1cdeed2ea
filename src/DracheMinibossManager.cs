/*
 * Drives a segmented dragon mini-boss. The head either flies a looping waypoint route (square or
 * zigzag) or chases the player. Each body part trails behind by reading an older head position
 * from a history recorded every physics step. Hits arrive through Hurt: after three of them, or
 * when a DracheMiniBossSteinFels rock is destroyed, the second-to-last body part is removed, the
 * phase advances, a timed chase begins and falling-rock spawning toggles. When only two parts
 * remain, the player is frozen and the parent manager runs the death sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DracheMinibossManager : MonoBehaviour
{
    public int lifeOfSchwanz = 3;
    /// <summary>
    /// Head positions with the newest at index 0; one entry is added per FixedUpdate.
    /// </summary>
    List<Vector2> posHistory = new List<Vector2>();
    public int Gap = 10;
    public float bodySpeed = 5;
    [Header("Stats")]
    public float speed;
    public int phase;
    [Header("Components & Prefabs")]
    public GameObject SteinFels;
    public GameObject FelsAmSchweif;
    public Transform SpawnL, SpawnR;
    [Header("Drache Movement")]
    public List<SpriteRenderer> spriteList;
    public List<GameObject> BodyParts;
    public SpriteRenderer[] zusätzlicheSprites;
    /// <summary>
    /// Number of history steps between neighbouring body parts while on the route; SpeedGap is used
    /// while chasing instead. Each odd phase lowers both by one.
    /// </summary>
    public int DefaultGap;
    public int SpeedGap;
    public bool moving;
    [Header("Strecken")]
    public Transform[] VierEck_Strecke;
    public Transform[] ZigZag_Strecke;
    public enum Muster
    {
        viereck,
        zickZack
    }
    public Transform currentDestination;
    public Muster currentMuster;
    public bool chasePlayer;
    public Transform player;

    public Vulkan_Drache_Manager manager;

    public bool spawnFelsen;

    public ParticleSystem brüllVFX;

    private void Start()
    {
        // The spawn loop runs only while spawnFelsen is already true, so if it starts false the
        // coroutine ends at once and rocks begin with phase 1.
        StartCoroutine(spawnStones());
        currentMuster = Muster.viereck;
        // Starts at index 4, so VierEck_Strecke needs at least five points.
        currentDestination = VierEck_Strecke[4];
    }
    void FixedUpdate()
    {
        if (moving == true)
        {
            if (chasePlayer == false)
            {
                Vector3 directionToMove = (currentDestination.position - transform.position);
                directionToMove.Normalize();
                this.GetComponent<Rigidbody2D>().velocity = directionToMove * speed;
            }
            else
            {
                Vector3 directionToMove = (player.position - transform.position);
                directionToMove.Normalize();
                // Chasing moves the head 1.5 times faster than following the route.
                this.GetComponent<Rigidbody2D>().velocity = directionToMove * (speed * 1.5f);
            }
        }
        if (moving)
        {
            if(chasePlayer == false)
            {
                // A waypoint counts as reached within 0.2 units.
                if(Vector2.Distance(transform.position,currentDestination.position) <= 0.2f)
                {
                    ChooseNextDestination();
                }

                Vector3 directionToLook = currentDestination.position - transform.position;
                // Atan2 turns the direction into a z rotation in degrees, so the sprite's x axis
                // faces the target.
                float angle = Mathf.Atan2(directionToLook.y, directionToLook.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
            else
            {
                Vector3 directionToLook = player.position - transform.position;
                float angle = Mathf.Atan2(directionToLook.y, directionToLook.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }
            
        // Recorded even when not moving, so a resting head keeps filling the history with its
        // current position.
        posHistory.Insert(0, transform.position);

        if (moving)
        {
            int index = 0;
            foreach (GameObject body in BodyParts)
            {
                Vector2 point;

                if(chasePlayer == true)
                {
                    // Part i targets the head position i×gap steps back, clamped to the oldest
                    // entry. For example, with a gap of 10, the part at index 2 heads for where
                    // the head was 20 physics steps ago, and index 0 uses the current position.
                    point = posHistory[Mathf.Min(index * SpeedGap, posHistory.Count - 1)];
                }
                else
                {
                    point = posHistory[Mathf.Min(index * DefaultGap, posHistory.Count - 1)];
                }

                Vector3 moveDirection = point - (Vector2)body.transform.position;

                // Covers only a fraction of the distance per step, so parts ease toward their
                // point instead of snapping. Inside FixedUpdate, Time.deltaTime equals the fixed
                // step.
                body.transform.position += moveDirection * bodySpeed * Time.deltaTime;

                // The direction is measured after the move, so each part faces the distance still
                // left to its point.
                Vector3 directionToLook = point - (Vector2)body.transform.position;
                float angle = Mathf.Atan2(directionToLook.y, directionToLook.x) * Mathf.Rad2Deg;
                body.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                index++;
            }
        }
    }

    public void startGebrüll()
    {
        brüllVFX.Play();
    }
    public void stopGebrüll()
    {
        brüllVFX.Stop();
    }

    public void ChooseNextDestination()
    {
        if(currentMuster == Muster.viereck)
        {
            // Wrapping goes to index 1, not 0, so index 0 is reached only when FindNearestPos
            // picks it.
            if(currentDestination == VierEck_Strecke[VierEck_Strecke.Length-1])
            {
                currentDestination = VierEck_Strecke[1];
            }
            else
            {
                // IndexOf returns -1 when the current destination is not in this list, which gives
                // index 0.
                currentDestination = VierEck_Strecke[System.Array.IndexOf(VierEck_Strecke, currentDestination) + 1];
            }

        }
        else if(currentMuster == Muster.zickZack)
        {
            if (currentDestination == ZigZag_Strecke[ZigZag_Strecke.Length - 1])
            {
                currentDestination = ZigZag_Strecke[1];
            }
            else
            {
                currentDestination = ZigZag_Strecke[System.Array.IndexOf(ZigZag_Strecke, currentDestination) + 1];
            }
        }
    }

    public void SwitchFlugMuster()
    {
        if(currentMuster == Muster.viereck)
        {
            currentMuster = Muster.zickZack;
        }
        else
        {
            currentMuster = Muster.viereck;
        }
        // The new route starts at its nearest point, so the head does not cross the arena to reach
        // the first waypoint.
        currentDestination = FindNearestPos();
    }

    public Transform FindNearestPos()
    {
        if(currentMuster == Muster.viereck)
        {
            Transform ret = VierEck_Strecke[0];

            foreach(Transform t in VierEck_Strecke)
            {
                // Strict less-than keeps the earliest point when distances tie.
                if(Vector2.Distance(this.transform.position,t.position) < Vector2.Distance(this.transform.position, ret.position))
                {
                    ret = t;
                }
            }

            return ret;
        }
        else
        {
            Transform ret = ZigZag_Strecke[0];

            foreach (Transform t in ZigZag_Strecke)
            {
                if (Vector2.Distance(this.transform.position, t.position) < Vector2.Distance(this.transform.position, ret.position))
                {
                    ret = t;
                }
            }

            return ret;
        }
    }

    public void Hurt()
    {
        lifeOfSchwanz--;

        foreach(SpriteRenderer spr in spriteList)
        {
            spr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
        }
        foreach (SpriteRenderer spr in zusätzlicheSprites)
        {
            spr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
        }

        // Shows the hurt material for 0.2 s; every hit schedules its own reset.
        Invoke("resetMaterials", 0.2f);

        if(lifeOfSchwanz <= 0)
        { 
            // Reset here before removing a part; stopPlayerChase resets it again when the chase
            // ends.
            lifeOfSchwanz = 3;
            DestroyLastPart();
        }
    }

    public void resetMaterials()
    {
        foreach (SpriteRenderer spr in spriteList)
        {
            spr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
        foreach (SpriteRenderer spr in zusätzlicheSprites)
        {
            spr.material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
        }
    }

    public void DestroyLastPart()
    {
        // Once only two body parts remain, no more are removed and the boss dies instead.
        if (BodyParts.Count == 2)
        {

            StartCoroutine(Die());
            return;
        }

        // The last part jumps to the position of the part before it, and that part is then
        // destroyed, so the chain closes up. spriteList must keep the same order as BodyParts so
        // that its second-to-last entry is the one dropped.
        BodyParts[BodyParts.Count - 1].transform.position = BodyParts[BodyParts.Count - 2].transform.position;
        Destroy(BodyParts[BodyParts.Count - 2]);
        BodyParts.RemoveAt(BodyParts.Count-2);
        spriteList.RemoveAt(spriteList.Count - 2);
        phase++;

        // Odd phases add 0.5 to speed, lower both gaps by one and restart rock spawning. Even
        // phases clear the flag, which ends the running spawn loop after its current wait.
        if (phase == 1 || phase == 3 || phase == 5)
        {
            speed += 0.5f;
            DefaultGap--;
            SpeedGap--;
            spawnFelsen = true;
            StartCoroutine(spawnStones());
        }
        if (phase == 2 || phase == 4 || phase == 6)
        {
            spawnFelsen = false;
        }
        // Every lost part starts a 7 s chase, which stopPlayerChase ends.
        chasePlayer = true;
        Invoke("stopPlayerChase", 7);
    }

    public IEnumerator Die()
    {
        player.GetComponent<Player>().canMove = false;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        moving = false;
        this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(0.5f);
        // Freezing is repeated after the wait, so any movement re-enabled in between is undone
        // before the death sequence runs.
        player.GetComponent<Player>().canMove = false;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Started on the parent manager, so the coroutine runs on that object.
        manager.StartCoroutine(manager.DracheStirbt());
    }
    public void stopPlayerChase()
    {
        chasePlayer = false;
        // With the tail rock active again, DracheMiniBossSchweif ignores tail hits until the rock
        // is gone.
        FelsAmSchweif.SetActive(true);
        lifeOfSchwanz = 3;
        SwitchFlugMuster();
    }
    public IEnumerator spawnStones()
    {

        while(spawnFelsen == true)
        {
            // Every 2 s, shakes the camera and drops a rock at a random x between SpawnL and
            // SpawnR, at SpawnL's height.
            Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
            Instantiate(SteinFels, new Vector2(Random.Range(SpawnL.position.x, SpawnR.position.x), SpawnL.position.y),Quaternion.identity);
            yield return new WaitForSeconds(2);
        }
    }
}
