/*
 * Applies the player's ability hitbox to whatever collider enters it, with the effect chosen by
 * the shark form in p.currentHai: the Makohai bites grass, chains and creatures, the Hammerhai
 * breaks stone objects and hits the stone golem boss, and any other form does nothing here. Each
 * target type is tested in its own if, so a collider carrying several of the listed components
 * gets every matching effect. Damage uses p.Power, and many hits also start the knockback
 * coroutine on p.movement or a short camera shake.
 */
using UnityEngine;

public class Maki2D_AbilityHitbox : MonoBehaviour
{
    public Player p;
    public GameObject StoneShatterVFX;
    public GameObject GrassBiteVFX;
    public Transform VFXPos;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (p.currentHai == Player.Haie.Makohai)
        {
            if (collision.CompareTag("Grass"))
            {
                collision.GetComponent<Grass>().Destroy();
            }

            if (collision.GetComponent<MinecartRaumHalterKette>())
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().KetteSchwung(this.transform.position);
                collision.GetComponent<MinecartRaumHalterKette>().Break();
            }

            if(collision.GetComponent<BrückenHalterKetten>())
            {
                GameObject.FindWithTag("Sound").GetComponent<SoundManager>().KetteSchwung(this.transform.position);
                collision.GetComponent<BrückenHalterKetten>().Zerbeißen();
            }

            // Creature hits only count when the Rigidbody2D sits on the collider's own object and
            // the tag is not "PhysicCoin"; GetComponent searches only that GameObject, so a
            // creature whose Rigidbody2D is elsewhere takes no damage here.
            if (collision.GetComponent<Rigidbody2D>() && collision.tag != "PhysicCoin")
            {
                if (collision.GetComponent<BatAI>())
                {
                    // Each creature hit uses the same camera shake, 0.1 for both arguments.
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<BatAI>().Hurt(p.Power);
                }

                if (collision.GetComponent<FlyrusAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<FlyrusAI>().Hurt(p.Power);
                }

                if (collision.GetComponent<NarwaalMiniBossAI>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<NarwaalMiniBossAI>().Hurt(p.Power);
                    // The two minibosses also push the player back through GetKnockbackAsShark,
                    // started on p.movement so the coroutine belongs to that component.
                    p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                }

                if (collision.GetComponent<AI_SeesternMiniboss>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_SeesternMiniboss>().Hurt(p.Power);
                    p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                }

                if (collision.GetComponent<AI_Krabbe>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    // Krabbe, Kugelfisch and Oktopus also receive this hitbox's transform besides
                    // the damage value.
                    collision.GetComponent<AI_Krabbe>().Hurt(p.Power, this.transform);
                }

                if(collision.GetComponent<AI_Kugelfisch>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_Kugelfisch>().Hurt(p.Power, this.transform);
                }

                if(collision.GetComponent<AI_Oktopus>())
                {
                    Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
                    collision.GetComponent<AI_Oktopus>().Hurt(p.Power, this.transform);
                }
            }

            // The dragon tail, the Seeigel and "Phase 3" are checked outside the Rigidbody2D test,
            // so they react even without a Rigidbody2D on the collider.
            if (collision.GetComponent<DracheMiniBossSchweif>())
            {
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.GetComponent<DracheMiniBossSchweif>().Hurt();
            }

            // Only a solid collider of a Seeigel counts; its trigger colliders are ignored.
            if (collision.GetComponent<AI_Seeigel>() && !collision.isTrigger)
            {
                collision.GetComponent<AI_Seeigel>().Hurt(p.Power, this.transform);
                Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.1f);
            }

            // Matched by object name, and the damage goes to the Boss_Octo on the parent, so the
            // object named "Phase 3" has to be a direct child of that boss.
            if (collision.gameObject.name == "Phase 3")
            {
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.transform.parent.GetComponent<Boss_Octo>().Hurt(p.Power);
            }
        }

        if (p.currentHai == Player.Haie.Hammerhai)
        {
            // The switch is found by name and starts BrückeFällt on the first
            // Vulkan_FallBrücke_Manager found in the scene; the coroutine runs on that manager,
            // not on this hitbox.
            if(collision.gameObject.name == "Vulkan_SteinSchalter")
            {
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                FindObjectOfType<Vulkan_FallBrücke_Manager>().StartCoroutine(FindObjectOfType<Vulkan_FallBrücke_Manager>().BrückeFällt());
            }

            if (collision.GetComponent<HammerhaiSteinWand>())
            {
                collision.GetComponent<HammerhaiSteinWand>().Break();
            }

            if (collision.GetComponent<SteinFelsTürÖffner>())
            {
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.GetComponent<SteinFelsTürÖffner>().openDoor();
            }

            if (collision.GetComponent<FelsBrechRätselFelsen>())
            {
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.GetComponent<FelsBrechRätselFelsen>().Break();
            }

            if (collision.GetComponent<DracheMiniBossSteinFels>())
            {
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.GetComponent<DracheMiniBossSteinFels>().DestroyFels();
            }

            if (collision.GetComponent<Kristall>())
            {
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.GetComponent<Kristall>().Crack();
            }

            // Golem hand and head hits spawn StoneShatterVFX at VFXPos's position and rotation
            // before applying damage.
            if (collision.GetComponent<Boss_Steingolem_Hand>())
            {
                Instantiate(StoneShatterVFX, VFXPos.transform.position, VFXPos.transform.rotation);
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.GetComponent<Boss_Steingolem_Hand>().Hurt(p.Power);
            }

            if (collision.GetComponent<Boss_Steingolem_Kopf_AnimationEvents>())
            {
                Instantiate(StoneShatterVFX, VFXPos.transform.position, VFXPos.transform.rotation);
                p.movement.StartCoroutine(p.movement.GetKnockbackAsShark());
                collision.GetComponent<Boss_Steingolem_Kopf_AnimationEvents>().Hurt(p.Power);
            }
        }
    }
}
