/*
 * Moves a healing statue that rises from the water, turns its head toward the player and spins its
 * tentacle every physics step. MoveUp resets it to y = -6 with normal materials and lets
 * FixedUpdate lift it. GetDestroyed stops the beam, flashes the statue white in time with tick
 * sounds, explodes, calls Boss_Octo3D.StatueKaputt and finally drops the statue back to -6. The
 * player transform is found once in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Octo3D_HeilStatue_Kopf : MonoBehaviour
{
    public Transform HeadPivot;
    public Transform Tentakel;
    public Transform BreakPart;
    Transform player;

    public ParticleSystem HeilStrahl, Schaum, Ringschaum;
    public GameObject DestroyVFX;

    /// <summary>
    /// When false, FixedUpdate raises the statue; when true, it lowers it, and only while BreakPart
    /// is active.
    /// </summary>
    public bool statueUnten = true;
    public float tentakelRotSpeed = 2;

    public Material whiteMat, normalMat;
    public Material[] whiteMatsForHead, normalMatsForHead;

    public GameObject WaterSplash, FireExplosion;

    private void Start()
    {
        setNormalMat();
        transform.position = new Vector3(transform.position.x, -6, transform.position.z);
        tentakelRotSpeed = 2;

        player = FindObjectOfType<MakiControllerWaterWorld>().transform;
        HeilStrahl.Stop();
    }

    public void MoveUp()
    {
        setNormalMat();
        HeilStrahl.Stop();
        // Rising from -6, FixedUpdate adds 1 per step while y ≤ 5.5, so it stops at 6 after 12
        // steps.
        transform.position = new Vector3(transform.position.x, -6, transform.position.z);
        tentakelRotSpeed = 2;

        Tentakel.gameObject.SetActive(true);
        HeadPivot.gameObject.SetActive(true);
        BreakPart.gameObject.SetActive(true);

        statueUnten = false;

        HeilStrahl.Play();
    }

    public IEnumerator GetDestroyed()
    {
        Instantiate(DestroyVFX, BreakPart.position, Quaternion.identity);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        BreakPart.gameObject.SetActive(false);
        HeilStrahl.Stop();

        yield return new WaitForSeconds(.5f);

        // Turning the splash off and then on restarts it even if it is still active.
        WaterSplash.SetActive(false);
        WaterSplash.SetActive(true);

        // BreakPart is now inactive, so FixedUpdate stops moving the statue and this height of 1.9
        // holds.
        tentakelRotSpeed = 30;
        transform.position = new Vector3(transform.position.x, 1.9f, transform.position.z);

        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_JumpIntoWater(transform.position);

        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        // Nine ticks 0.2 s apart alternate the materials, five white and four normal, ending on
        // white. The tentacle and head are hidden while still white, and they stay white until
        // MoveUp resets them.
        FlashWhite();

        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        setNormalMat();

        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        FlashWhite();

        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        setNormalMat();

        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        FlashWhite();
        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        setNormalMat();

        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        FlashWhite();
        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        setNormalMat();

        yield return new WaitForSeconds(.2f);
        FindObjectOfType<SoundManager>().Bomb_TickSound(transform.position);
        FlashWhite();

        yield return new WaitForSeconds(.2f);

        FireExplosion.SetActive(false);
        FireExplosion.SetActive(true);
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Bomb_ExplodeSound(transform.position);
        Tentakel.gameObject.SetActive(false);
        HeadPivot.gameObject.SetActive(false);
        // The boss is told about 2.5 s after the call, and the statue sinks 2 s after that.
        FindObjectOfType<Boss_Octo3D>().StatueKaputt();

        yield return new WaitForSeconds(2f);

        WaterSplash.SetActive(false);
        transform.position = new Vector3(transform.position.x, -6, transform.position.z);
    }



    public void FlashWhite()
    {
        Tentakel.GetComponent<MeshRenderer>().material = whiteMat;
        HeadPivot.transform.GetChild(0).GetComponent<MeshRenderer>().materials = whiteMatsForHead;
    }
    public void setNormalMat()
    {
        Tentakel.GetComponent<MeshRenderer>().material = normalMat;
        HeadPivot.transform.GetChild(0).GetComponent<MeshRenderer>().materials = normalMatsForHead;
    }

    private void FixedUpdate()
    {
        if (BreakPart.gameObject.activeInHierarchy)
        {
            // Lowering subtracts 1 per step while y ≥ -6, so starting from 6 it ends at -7.
            if (statueUnten && transform.position.y >= -6)
            {
                transform.position -= new Vector3(0, 1, 0);
            }
            else if (!statueUnten && transform.position.y <= 5.5)
            {
                transform.position += new Vector3(0, 1, 0);
            }
        }

        // The target uses the statue's own height, so the head turns only about the vertical axis.
        HeadPivot.transform.LookAt(new Vector3(player.position.x, transform.position.y, player.position.z));
        // Turns tentakelRotSpeed degrees per physics step about local z: 2 normally, 30 after
        // destruction.
        Tentakel.transform.Rotate(0, 0, -tentakelRotSpeed);
    }
}
