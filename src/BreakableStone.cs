/*
 * A destructible rock whose destroyed flag is stored in the save object of SaveableMonoBehaviour.
 * Once the save is loaded, a stone already marked destroyed is deactivated. DestroyStone plays the
 * sound and VFX, sets the flag, then hides the stone.
 */
using UnityEngine;

[System.Serializable]
public class StoneData
{
    public bool destroyed;
}

public class BreakableStone : SaveableMonoBehaviour<StoneData>
{
    public GameObject RockDestroyVFX;

    protected override void StartPostSaveLoad()
    {
        if (save.destroyed)
        {
            gameObject.SetActive(false);
        }
    }

    public void DestroyStone()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(transform.position);
        Instantiate(RockDestroyVFX, transform.position, Quaternion.identity);
        save.destroyed = true;
        gameObject.SetActive(false);
    }
}
