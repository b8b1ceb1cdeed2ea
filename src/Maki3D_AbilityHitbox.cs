/*
 * On entering a 3D trigger, applies the current shark form's ability. The Riffhai form damages
 * Boss_Octo3D trigger colliders, and the Hammerhai form breaks Rock_3D rocks and the object named
 * "Break (Octo)". Each successful hit calls GetKnockBack on the parent MakiControllerWaterWorld.
 */
using UnityEngine;

public class Maki3D_AbilityHitbox : MonoBehaviour
{
    public Player p;

    private void OnTriggerEnter(Collider other)
    {
        if(p.currentHai == Player.Haie.Riffhai && other.GetComponent<Boss_Octo3D>() && other.isTrigger)
        {
            transform.parent.GetComponent<MakiControllerWaterWorld>().GetKnockBack();
            other.GetComponent<Boss_Octo3D>().Hurt(p.Power);
        }

        if(p.currentHai == Player.Haie.Hammerhai)
        {
            if (other.gameObject.GetComponent<Rock_3D>()) 
            {
                other.gameObject.GetComponent<Rock_3D>().DestroyRock();
                transform.parent.GetComponent<MakiControllerWaterWorld>().GetKnockBack();
            }

            if (other.gameObject.name == "Break (Octo)")
            {
                // The break collider is a child, so the destroy coroutine runs on its parent's
                // Octo3D_HeilStatue_Kopf.
                other.gameObject.transform.parent.gameObject.GetComponent<Octo3D_HeilStatue_Kopf>().StartCoroutine(other.gameObject.transform.parent.gameObject.GetComponent<Octo3D_HeilStatue_Kopf>().GetDestroyed());
                transform.parent.GetComponent<MakiControllerWaterWorld>().GetKnockBack();
            }
        }
    }
}
