/*
 * Passes two callbacks to the NPC_SkeletBoys manager: BackToPlayer calls KameraBeiKeyAngekommen
 * and ArrivedAtPlayer calls AfterKameraFahrt.
 */
using UnityEngine;

public class CamCutsceneBahn : MonoBehaviour
{
    public NPC_SkeletBoys manager;
    public void BackToPlayer()
    {
        manager.KameraBeiKeyAngekommen();
    }

    public void ArrivedAtPlayer()
    {
        manager.AfterKameraFahrt();
    }
}
