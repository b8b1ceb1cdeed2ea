/*
 * Starts the starfish miniboss fight when the player enters this trigger, and persists whether the
 * boss was beaten. After loading, a beaten boss has its trigger disabled, particles stopped,
 * chains broken and object deactivated. Entering otherwise passes null to SwapTrack and starts
 * WakeUp on the AI.
 */
using System;
using UnityEngine;

[Serializable]
public class SeesternKampfManagerData
{
    public bool bossBesiegt;
}

public class SeesternKampfManager : SaveableMonoBehaviour<SeesternKampfManagerData>
{
    public AI_SeesternMiniboss ai;

    private void OnEnable()
    {
        // Stops the sleep particles when the boss object is already inactive.
        if (!ai.gameObject.activeInHierarchy)
        {
            ai.zZParticles.Stop();
        }
    }
    
    protected override void StartPostSaveLoad()
    {
        if (save.bossBesiegt)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            ai.zZParticles.Stop();
            ai.KettenAbreissen();
            ai.gameObject.SetActive(false);
            
        }
    }

    private void OnTriggerEnter2D (Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !ai.inFight && !save.bossBesiegt)
        {
            GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
            // Disabling the trigger keeps later entries from restarting the fight.
            GetComponent<BoxCollider2D>().enabled = false;
            ai.zZParticles.Stop();
            ai.StartCoroutine(ai.WakeUp());
        }
    }
}
