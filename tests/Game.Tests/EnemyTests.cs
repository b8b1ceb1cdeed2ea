using System;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests : EnemyFixture
    {
        static readonly Dictionary<string, Func<EnemyFixture, MonoBehaviour>> Enemies = new Dictionary<string, Func<EnemyFixture, MonoBehaviour>>
        {
            ["Bat"] = f => f.Enemy<BatAI>("Bat", null, typeof(SpriteRenderer), typeof(Animator), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(AIPath)),
            ["Flyrus"] = f => f.Enemy<FlyrusAI>("Flyrus", a => a.timeBetweenShots = 100, typeof(SpriteRenderer), typeof(Animator), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(AIPath)),
            ["KrabbelSpinne"] = f => f.Enemy<KrabbelSpinneAI>("Spider", a => { a.life = 3; a.canRespawn = true; }, typeof(Animator), typeof(CapsuleCollider2D), typeof(Rigidbody2D)),
            ["BlattSamurai"] = f => f.Enemy<BlattSamuraiAI>("Blatt Samurai", a => { a.life = 3; a.WayPoint1.position = new Vector3(-10, 0, 0); a.WayPoint2.position = new Vector3(10, 0, 0); },
                typeof(CapsuleCollider2D), typeof(Rigidbody2D)),
            ["FallSpinne"] = f => f.Enemy<FallSpinneAI>("Fall Spinne", a =>
            {
                a.life = 3;
                a.bodyCollider = new GameObject("Spinne").AddComponent<CapsuleCollider2D>();
                a.bodyCollider.transform.SetParent(a.transform);
            }, typeof(BoxCollider2D), typeof(Animator)),
            ["Skelett"] = f => f.Enemy<SkelettAI>("Skelett", a => a.canBeHitted = true, typeof(Animator), typeof(BoxCollider2D), typeof(Rigidbody2D)),
        };

        static readonly Dictionary<string, Func<EnemyFixture, MonoBehaviour>> SeaEnemies = new Dictionary<string, Func<EnemyFixture, MonoBehaviour>>
        {
            ["Krabbe"] = f => f.Enemy<AI_Krabbe>("Krabbe", a => { a.maxLife = 2; a.Visual.AddComponent<SpriteRenderer>(); }, typeof(CircleCollider2D), typeof(Rigidbody2D)),
            ["Kugelfisch"] = f => f.Enemy<AI_Kugelfisch>("Kugelfisch", a => { a.maxLife = 2; a.rb = a.GetComponent<Rigidbody2D>(); a.colliders = new[] { a.GetComponent<Collider2D>() }; a.Visual.AddComponent<SpriteRenderer>(); a.Visual.AddComponent<Animator>(); },
                typeof(CircleCollider2D), typeof(Rigidbody2D)),
            ["Oktopus"] = f => f.Enemy<AI_Oktopus>("Oktopus", a => { a.maxLife = 2; a.life = 2; a.rb = a.GetComponent<Rigidbody2D>(); a.colliders = new[] { a.GetComponent<Collider2D>() }; a.Visual.AddComponent<SpriteRenderer>(); a.Visual.AddComponent<Animator>(); },
                typeof(CircleCollider2D), typeof(Rigidbody2D)),
        };

        static bool Dead(MonoBehaviour ai) => !ai || !ai.gameObject.activeSelf || !ai.GetComponent<Collider2D>().enabled;

        // J38: an enemy hurts the player on contact, takes the sword's hits, dies with 2-4 coins as a
        // ghost, and is back whole when its room is entered again.
        [Theory]
        [InlineData("Bat")]
        [InlineData("Flyrus")]
        [InlineData("KrabbelSpinne")]
        [InlineData("BlattSamurai")]
        public void EnemyHurtsTakesHitsDiesWithCoinsAndRespawns(string kind)
        {
            LoadLevel();
            MonoBehaviour ai = Enemies[kind](this);
            Host.Step();
            int life = Player.save.lifeSaved;
            Host.Collide("OnCollisionEnter2D", ai.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Assert.Equal(life - 1, Player.save.lifeSaved);

            for (int i = 0; i < 6 && ai.GetComponent<Collider2D>().enabled; i++) { Swing(ai); Host.Run(1f); }
            Assert.False(ai.GetComponent<Collider2D>().enabled);
            Assert.InRange(Coins(), 2, 4);

            ai.gameObject.SetActive(false);
            ai.gameObject.SetActive(true);
            Assert.True(ai.GetComponent<Collider2D>().enabled);
            NoErrors();
        }
    

        // A hit at least as strong as the life left kills (the strength potion makes the sword hit 3):
        // a bat or spiders with 3 life die at the first swing, the skeleton's 6 at the second.
        [Theory]
        [InlineData("Bat", 1)]
        [InlineData("KrabbelSpinne", 1)]
        [InlineData("FallSpinne", 1)]
        [InlineData("Skelett", 2)]
        public void AHitAsStrongAsTheLifeLeftKills(string kind, int swings)
        {
            LoadLevel();
            MonoBehaviour ai = Enemies[kind](this);
            if (ai is BatAI bat) bat.life = 3;
            Host.Step();
            Player.Power = 3;
            Component body = ai is FallSpinneAI spider ? spider.bodyCollider : ai; // the hanging spider's body
            for (int i = 1; i < swings; i++) { Swing(body); Host.Run(1f); }
            Assert.False(Dead(ai));
            Swing(body);
            Host.Step();
            Assert.True(Dead(ai));
        }

        // The hell hound faces the player, dies in water (20 damage) and comes back chasing: life full,
        // pathfinding on.
        [Fact]
        public void HellHoundKilledByWaterRespawnsChasing()
        {
            LoadLevel();
            AI_Höllenhund hound = Enemy<AI_Höllenhund>("Hound", a => { a.maxLife = 5; a.Visual.AddComponent<Animator>(); a.rb = a.GetComponent<Rigidbody2D>(); a.colliders = new Collider2D[] { a.GetComponent<Collider2D>() }; },
                typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(AIPath));
            Host.Step();
            foreach (float x in new[] { 0f, 6f }) // it faces the player up on its left and on its right
            {
                Player.transform.position = new Vector3(x, 3, 0);
                Host.Step();
                Vector2 aim = (Player.transform.position - hound.Visual.transform.position).normalized;
                Assert.True(Vector2.Dot(aim, hound.Visual.transform.right) > 0.99f);
            }
            var water = Make("Water").AddComponent<BoxCollider2D>();
            water.gameObject.AddComponent<WaterType>();
            Host.Trigger("OnTriggerEnter2D", water, hound.GetComponent<Collider2D>());
            Assert.True(Dead(hound));
            Assert.False(hound.GetComponent<AIPath>().enabled);

            hound.gameObject.SetActive(false);
            hound.gameObject.SetActive(true);
            Assert.False(Dead(hound));
            Assert.True(hound.GetComponent<AIPath>().enabled);
        }
    

        // A bitten pufferfish is knocked back for a second, then the knockback ends.
        [Fact]
        public void PufferfishKnockbackEndsAfterASecond()
        {
            LoadLevel();
            AI_Kugelfisch fish = Enemy<AI_Kugelfisch>("Kugelfisch", a => { a.maxLife = 3; a.rb = a.GetComponent<Rigidbody2D>(); a.Visual.AddComponent<SpriteRenderer>(); a.Visual.AddComponent<Animator>(); },
                typeof(CircleCollider2D), typeof(Rigidbody2D));
            Host.Step();
            Bite(fish, Player.Haie.Makohai);
            Assert.True(fish.getsKnockBack);
            Host.Run(1.1f);
            Assert.False(fish.getsKnockBack);
            NoErrors();
        }

        // The volcano dragon's body parts follow the head's latest path, however long it has flown,
        // with no error in the first steps while the path is shorter than the body.
        [Fact]
        public void DragonBodyFollowsTheHeadsLatestPath()
        {
            LoadLevel();
            var head = Make("Drache Kopf").AddComponent<Vulkan_Drache_Kopf>();
            head.rb = head.gameObject.AddComponent<Rigidbody2D>();
            head.distanceBetweenParts = 0.5f;
            head.bodyParts = new List<Transform> { head.transform, Make("Teil 1").transform, Make("Teil 2").transform };
            Host.Run(1f);
            head.transform.position = new Vector3(10, 0, 0);
            Host.Run(1f);
            Assert.True(head.bodyParts[1].position.x > 9 && head.bodyParts[2].position.x > 9);
            Assert.True(head.positions.Count <= head.bodyParts.Count);
            NoErrors();
        }
    

        static FallingSpike[] Spikes() => UnityEngine.Object.FindObjectsOfType<FallingSpike>().Where(s => s.name.EndsWith("(Clone)")).ToArray();

        // J38 hazards: while Maki stays under a spike spawner a spike falls every 2 seconds, one that
        // hits her hurts her and breaks, and the spikes stop once she has left.
        [Fact]
        public void SpikesFallWhileMakiIsUnderTheSpawner()
        {
            LoadLevel();
            GameObject spike = Make("Falling Spike");
            spike.AddComponent<Rigidbody2D>();
            spike.AddComponent<BoxCollider2D>().isTrigger = true;
            spike.AddComponent<FallingSpike>();
            var spawner = Host.Fill(Make("Spike Spawner").AddComponent<SpikeSpawner>());
            spawner.FallingSpike = spike;
            var zone = spawner.gameObject.AddComponent<BoxCollider2D>();
            zone.isTrigger = true;
            Collider2D maki = Player.GetComponent<Collider2D>();

            Host.Trigger("OnTriggerStay2D", zone, maki);
            Host.Run(2.1f);
            Assert.Equal(2, Spikes().Length);
            int life = Player.save.lifeSaved;
            Host.Trigger("OnTriggerEnter2D", Spikes()[0].GetComponent<Collider2D>(), maki);
            Host.Step();
            Assert.Equal(life - 1, Player.save.lifeSaved);
            Assert.Single(Spikes());

            Host.Trigger("OnTriggerExit2D", zone, maki);
            Host.Run(4f);
            Assert.Single(Spikes());
            NoErrors();
        }
    

        // J38 in the sea: crab, pufferfish and octopus take the Mako's bites, die with 2-4 coins as
        // ghosts and are back whole when their room is entered again.
        [Theory]
        [InlineData("Krabbe")]
        [InlineData("Kugelfisch")]
        [InlineData("Oktopus")]
        public void SeaEnemyDiesToBitesWithCoinsAndRespawns(string kind)
        {
            LoadLevel();
            MonoBehaviour ai = SeaEnemies[kind](this);
            Host.Step();
            for (int i = 0; i < 4 && !Dead(ai); i++) { Bite(ai, Player.Haie.Makohai); Host.Run(2.1f); }
            Assert.True(Dead(ai));
            if (ai is AI_Krabbe crab) Assert.False(crab.DmgHitbox.enabled); // the ghost hurts no one after its hurt flash
            if (ai is AI_Kugelfisch fish)
            {
                Assert.False(fish.DmgHitbox.enabled);
                Player.transform.position = fish.transform.position;
                int life = Player.save.lifeSaved;
                fish.Explode(); // an attack animation that ends after the death
                Assert.Equal(life, Player.save.lifeSaved);
            }
            Assert.InRange(Coins(), 2, 4);

            ai.gameObject.SetActive(false);
            ai.gameObject.SetActive(true);
            Assert.False(Dead(ai));
            NoErrors();
        }
    }
}
