/*
 * Shows the boss gate as open whenever the Vulkan_Manager's save says so, both after load and on
 * every later enable.
 */
using UnityEngine;

[System.Serializable]
public class Vulkan_Tür_VorBossSaveData
{
   
}


public class Vulkan_Tür_VorBoss : SaveableMonoBehaviour<Vulkan_Tür_VorBossSaveData>
{
    public Animator anim;

    protected override void StartPostSaveLoad()
    {
        anim = GetComponent<Animator>();
        if(FindObjectOfType<Vulkan_Manager>().save.TürZumBossOffen)
        {
            anim.SetTrigger("Offen");
        }
    }

    private void OnEnable()
    {
		// anim is assigned in StartPostSaveLoad, so enables before that do nothing unless it was
		// set in the Inspector.
		if (anim != null)
		{
			if (FindObjectOfType<Vulkan_Manager>().save.TürZumBossOffen)
			{
				anim.SetTrigger("Offen");
			}
		}
	}
}
