/*
 * Plays the dead boss's effects. Enabling the object schedules Gebrüll 0.3 s later, and
 * BossAufBodenGelandet plays the stone-break sound, shakes the camera and runs ErdbebenSFX for 1.5
 * s. The remaining methods start and stop BrüllVFX.
 */
using UnityEngine;

public class DschungelBoss_Tot_AnimFunctions : MonoBehaviour
{
    public GameObject WhiteScreen;
    public ParticleSystem BrüllVFX;
    public AudioSource ErdbebenSFX;
    private void OnEnable()
    {
        Invoke("Gebrüll", 0.3f);
    }
    public void Gebrüll()
    {
        // Uses the AudioSource on this object, which is separate from ErdbebenSFX.
        GetComponent<AudioSource>().Play();
    }
    public void BossAufBodenGelandet()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);

        Camera.main.GetComponent<CamerFollow>().StartShake(1, 1);
        ErdbebenSFX.Play();
        Invoke("EndErdbeben", 1.5f);
    }
    public void EndErdbeben()
    {
        ErdbebenSFX.Stop();
    }
    public void StartBrüllVFX()
    {
        BrüllVFX.Play();
    }
    public void EndBrüllVFX()
    {
        BrüllVFX.Stop();
    }
}
