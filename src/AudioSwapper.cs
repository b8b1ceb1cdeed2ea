/*
 * Asks the tagged SoundManager to switch to newClip each time the object is enabled, fetching the
 * manager there because OnEnable runs before Start.
 */
using UnityEngine;

public class AudioSwapper : MonoBehaviour
{
    private SoundManager soundM;

    public AudioClip newClip;
    void Start()
    {
        
        soundM = GameObject.FindWithTag("Sound").GetComponent<SoundManager>();

    }

    private void OnEnable()
    {
        soundM = GameObject.FindWithTag("Sound").GetComponent<SoundManager>();
        soundM.SwapTrack(newClip);
    }
}
