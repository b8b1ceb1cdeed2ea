/*
 * Holds parameterless public methods that play sounds through the object tagged "Sound" and switch
 * player state. AttackStart/AttackEnd set and clear stopPlayer. RiffHaiStarkerBissStart and
 * RiffHaiStarkerBissEnde switch the player's layer, the ability hitbox, inSharkAbility and
 * rotation freezing on and then back off.
 */
using UnityEngine;

public class FootStepSFXScript : MonoBehaviour
{
    public GameObject Visual;
    public Player p;
    public GameObject AbilityHitbox;
    public void FootStepSFX()
    {
        // Every sound method searches for the Sound-tagged object on each call; if no object
        // carries that tag, FindWithTag returns null and the call throws.
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_StoneStep(transform.position);
    }

    public void LadderStepSFX()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Maki_LadderStep(transform.position);
    }


    public void AngelAuswerfenSFX()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dart_PfeilWerfen();
    }

    public void AngelLandetImWasserSFX()
    {
        GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Angel_LandetImWasser();
    }

    public void AttackStart()
    {
        // An attack in the air leaves movement unlocked. AttackEnd clears stopPlayer without
        // checking isGrounded, so it also runs harmlessly after an airborne attack.
        if (p.movement.isGrounded)
        {
            p.movement.stopPlayer = true;
        }
    }
    public void AttackEnd()
    {
        p.movement.stopPlayer = false;
    }

    public void ResetPlayerPosAfterAttack()
    {
        Visual.transform.localPosition = new Vector3(0.33f, 0.3461f, 0f);
    }

    public void RiffHaiStarkerBissStart()
    {
        p.transform.gameObject.layer = 21; //player ignore raycast
        AbilityHitbox.SetActive(true);
        p.movement.inSharkAbility = true;
        p.GetComponent<Rigidbody2D>().freezeRotation = true;
    }
    public void RiffHaiStarkerBissEnde()
    {
        p.transform.gameObject.layer = 10; //player layer
        AbilityHitbox.SetActive(false);
        // Besides undoing each change made by the start method, this also clears
        // RiffhaiBoostBeimBiss, which the start method never sets.
        p.movement.RiffhaiBoostBeimBiss = false;
        p.movement.inSharkAbility = false;
        p.GetComponent<Rigidbody2D>().freezeRotation = false;
    }
}
