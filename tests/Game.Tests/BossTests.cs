using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BossTests : EnemyFixture
    {
        DschungelBossManager jungle;
        DschungelBoss plantora;
        Collider2D mouth;

        // The jungle boss's room: the manager's trigger, the boss with its head animator first and a mouth.
        void JungleRoom(int life, int phase2At)
        {
            jungle = Host.Fill(Make("Dschungel Boss Manager").AddComponent<DschungelBossManager>(), 2);
            jungle.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            jungle.BossStartPositionInIntro.position = jungle.BossDestinationInIntro.position;
            GameObject boss = Make("Plantora", "Boss");
            boss.AddComponent<Rigidbody2D>();
            Make("Visual").AddComponent<Animator>().transform.SetParent(boss.transform);
            mouth = Make("Rechte Maul").AddComponent<BoxCollider2D>();
            mouth.transform.SetParent(boss.transform);
            plantora = Host.Fill(boss.AddComponent<DschungelBoss>(), 2);
            plantora.healthBar.gameObject.AddComponent<Animator>();
            plantora.SeitlicherBossRechts.AddComponent<BossDerSeitlichKommt>();
            plantora.SeitlicherBossLinks.AddComponent<BossDerSeitlichKommt>();
            plantora.SeitlicherBossRechts.SetActive(false);
            plantora.SeitlicherBossLinks.SetActive(false);
            plantora.maxLife = life;
            plantora.lifeLeftForPhase2 = phase2At;
            plantora.canBeDamaged = true;
            jungle.Boss = boss;
            jungle.TemuBeimBoss.AddComponent<Rigidbody2D>();
            jungle.TemuBeimBoss.SetActive(false);
            jungle.TemuPosiVorMaki.position = new Vector3(100, 0, 0); // Temu swims in from afar
        }

        // J44: the jungle boss's fight starts from its trigger, takes the sword's hits on its mouth,
        // dies, the water comes back and its death is in the save.
        [Fact]
        public void JungleBossFightFromTriggerToSavedDeath()
        {
            LoadLevel(() => JungleRoom(3, 0));
            Host.Trigger("OnTriggerEnter2D", jungle.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(5f);
            Assert.True(jungle.fightStarted);
            Assert.True(Player.canMove);

            for (int i = 0; i < 3; i++) { Swing(mouth); Host.Run(0.2f); }
            Host.Run(8f);
            Assert.True(jungle.save.bossDead);
            Assert.True(Player.save.plantaniaGeschafft);
            Assert.True(jungle.Water.activeSelf);
            Assert.False(jungle.Gift.activeSelf);
            Assert.True(jungle.TemuBeimBoss.activeSelf);
            NoErrors();
        }
    

        // One swing that touches the boss's mouth takes one life, whichever way it is swung, and so
        // does the scythe strike.
        [Theory]
        [InlineData(Maki2D_MeleeHitBox.direction.seitlich, false)]
        [InlineData(Maki2D_MeleeHitBox.direction.unten, false)]
        [InlineData(Maki2D_MeleeHitBox.direction.seitlich, true)]
        public void OneSwingTakesOneLifeFromTheJungleBoss(Maki2D_MeleeHitBox.direction dir, bool scythe)
        {
            LoadLevel(() => JungleRoom(10, 5));
            if (scythe)
            {
                var strike = Make("Scythe Strike").AddComponent<BoxCollider2D>();
                strike.gameObject.AddComponent<Maki2D_ScytheStrikeHitBox>().p = Player;
                Host.Trigger("OnTriggerEnter2D", strike, mouth);
            }
            else Swing(mouth, dir);
            Assert.Equal(9, plantora.life);
        }

        // The cutscene after the fight turns one page a press, also when the second comes during the turn.
        [Fact]
        public void JungleCutsceneTurnsOnePageAPress()
        {
            LoadLevel(() => JungleRoom(3, 0));
            Lines(jungle);
            jungle.CutsceneUI.AddComponent<Animator>();
            jungle.StartCutscene();
            Host.Tap("Space");
            Host.Tap("Space");
            Host.Run(1f);
            Assert.Same(jungle.cutscenSprites[1], jungle.CutsceneImage.sprite);
            NoErrors();
        }

        // At lifeLeftForPhase2 the boss roars with the player held, and once the rage animation ends
        // it fights on in phase 2 and can be hit again.
        [Fact]
        public void JungleBossTurnsToPhaseTwoAfterItsRage()
        {
            LoadLevel(() => JungleRoom(4, 2));
            var anim = plantora.transform.GetChild(0).gameObject.AddComponent<DschungelBossAnimationFunctions>();
            Host.Fill(anim);
            Swing(mouth);
            Swing(mouth);
            Host.Run(1.5f);
            Assert.False(Player.canMove);
            Assert.False(plantora.colliders[0].enabled);

            Host.AnimationEvent(anim.gameObject, "afterWutanfallAnimation");
            Host.Run(1.5f);
            Assert.Equal(2, plantora.phase);
            Assert.True(Player.canMove);
            Assert.True(plantora.colliders[0].enabled);
            NoErrors();
        }
    

        Vulkan_Drache_Manager volcano;
        DracheMinibossManager dragon;
        DracheMiniBossSchweif tail;

        // The volcano dragon's arena: the manager's trigger and a dragon of head, two segments and a
        // tail that carries a rock.
        void DragonArena()
        {
            volcano = Host.Fill(Make("Vulkan Drache Manager").AddComponent<Vulkan_Drache_Manager>(), 2);
            volcano.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            volcano.p = Player;
            GameObject head = Make("Drache");
            head.AddComponent<Rigidbody2D>();
            dragon = Host.Fill(head.AddComponent<DracheMinibossManager>(), 5);
            dragon.player = Player.transform;
            dragon.DefaultGap = 10;
            dragon.SpeedGap = 8;
            dragon.manager = volcano;
            volcano.drache = dragon;
            for (int i = 0; i < 4; i++)
            {
                GameObject part = i == 0 ? head : Make("Drache Teil " + i);
                dragon.BodyParts.Add(part);
                dragon.spriteList.Add(part.AddComponent<SpriteRenderer>());
            }
            GameObject end = dragon.BodyParts[3];
            end.AddComponent<BoxCollider2D>();
            tail = end.AddComponent<DracheMiniBossSchweif>();
            tail.manager = dragon;
            tail.Stein = dragon.FelsAmSchweif;
            dragon.FelsAmSchweif.AddComponent<BoxCollider2D>();
            Host.Fill(dragon.FelsAmSchweif.AddComponent<DracheMiniBossSteinFels>());
        }

        // J45: the dragon fight starts from its trigger; each rock rammed off its tail costs it a
        // segment, the last one kills it, the arena door rises and the win is saved.
        [Fact]
        public void VolcanoDragonFightFromTriggerToSavedDeath()
        {
            LoadLevel(DragonArena);
            Host.Trigger("OnTriggerEnter2D", volcano.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(6f);
            Assert.True(dragon.moving);
            Assert.True(Player.canMove);

            for (int i = 0; i < 2; i++) { Bite(dragon.FelsAmSchweif.transform, Player.Haie.Hammerhai); Host.Run(7.5f); }
            Assert.Equal(2, dragon.BodyParts.Count);
            Bite(dragon.FelsAmSchweif.transform, Player.Haie.Hammerhai);
            Host.Run(7f);
            Assert.True(volcano.save.dead);
            Assert.Equal(2, Player.save.VulkanBesiegeDracheQuest);
            Assert.True(Player.canMove);
            NoErrors();
        }

        // With the rock off, three tail bites cost a segment, and a fourth one in the same chase
        // starts the tail's count again instead of taking another.
        [Fact]
        public void DragonTailLosesOneSegmentForThreeBites()
        {
            LoadLevel(DragonArena);
            dragon.FelsAmSchweif.SetActive(false);
            for (int i = 0; i < 4; i++) Bite(tail, Player.Haie.Makohai);
            Assert.Equal(3, dragon.BodyParts.Count);
            NoErrors();
        }
    

        SeesternKampfManager reef;
        AI_SeesternMiniboss starfish;

        // The starfish's cave: the manager's trigger and the chained starfish with its hitbox.
        void StarfishCave()
        {
            reef = Make("Seestern Kampf Manager").AddComponent<SeesternKampfManager>();
            reef.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            GameObject star = Make("Seestern");
            star.AddComponent<CircleCollider2D>();
            star.AddComponent<AudioSource>();
            starfish = Host.Fill(star.AddComponent<AI_SeesternMiniboss>(), 2);
            starfish.rb = star.AddComponent<Rigidbody2D>();
            starfish.p = Player;
            starfish.manager = reef;
            starfish.maxLife = 3;
            starfish.currentForce = new Vector2(4, 1);
            starfish.healthbar.gameObject.AddComponent<Animator>();
            starfish.HitBox.AddComponent<CircleCollider2D>();
            starfish.HitBox.AddComponent<SeesternDamagePlayer>().ai = starfish;
            reef.ai = starfish;
        }

        // J46: the starfish wakes from its trigger, fights, takes the shark's bites, dies, the door
        // opens, and on the next start it stays beaten.
        [Fact]
        public void StarfishFightFromTriggerToSavedWin()
        {
            LoadLevel(StarfishCave);
            Host.Trigger("OnTriggerEnter2D", reef.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(9f);
            Assert.True(starfish.inFight);
            Assert.True(Player.canMove);

            for (int i = 0; i < 3; i++) { Bite(starfish, Player.Haie.Makohai); Host.Run(0.6f); }
            Host.Run(15f);
            Assert.True(reef.save.bossBesiegt);
            Assert.False(starfish.gameObject.activeSelf);
            Assert.True(Player.canMove);
            NoErrors();

            Saver.save();
            Restart();
            LoadLevel(StarfishCave);
            Assert.False(starfish.gameObject.activeSelf);
            Assert.False(reef.GetComponent<Collider2D>().enabled);
        }

        // While the starfish is held still it puts out a sea urchin at each shoot point, and they
        // burst when it starts to spin.
        [Fact]
        public void StarfishPutsOutUrchinsUntilItSpins()
        {
            LoadLevel(StarfishCave);
            starfish.shootPoints[1].position = new Vector3(6, 2, 0);
            Host.Trigger("OnTriggerEnter2D", reef.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(9f);
            Assert.Equal(starfish.shootPoints.Select(t => t.position), starfish.Seesterne.Select(u => u.transform.position));
            Host.Run(2f);
            Assert.Empty(starfish.Seesterne);
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Seeigel(Clone)");
            NoErrors();
        }

        // Bouncing off a wall turns the starfish's next spin away from it.
        [Fact]
        public void StarfishBouncesOffWalls()
        {
            LoadLevel(StarfishCave);
            var wall = Make("Wall").AddComponent<BoxCollider2D>();
            wall.transform.position = new Vector3(5, 0, 0);
            Host.Collide("OnCollisionEnter2D", starfish.GetComponent<Collider2D>(), wall);
            Assert.Equal(new Vector2(-4, 1), starfish.currentForce);
        }
    

        NaarwaalKampfManager arena;

        NarwaalMiniBossAI Narwhal(string name)
        {
            GameObject go = Make(name);
            go.AddComponent<CapsuleCollider2D>();
            var ai = Host.Fill(go.AddComponent<NarwaalMiniBossAI>());
            ai.rb = go.AddComponent<Rigidbody2D>();
            ai.maxLife = 2;
            go.SetActive(false);
            return ai;
        }

        // J47: the narwhal pair appears from the arena's trigger, dashes, each falls to the shark's
        // bites with its coins, the doors rise and the win is saved, so the trigger starts nothing more.
        [Fact]
        public void NarwhalPairFromTriggerToSavedWin()
        {
            LoadLevel(() =>
            {
                arena = Host.Fill(Make("Kampf Manager").AddComponent<NaarwaalKampfManager>(), 2);
                arena.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
                arena.p = Player;
                arena.narwaal = Narwhal("Narwal 1");
                arena.narwaal2 = Narwhal("Narwal 2");
            });
            Host.Trigger("OnTriggerEnter2D", arena.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(8f);
            Assert.True(Player.canMove);
            Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);
            Assert.True(arena.narwaal.isDashing && arena.narwaal2.isDashing);
            Host.Trigger("OnTriggerEnter2D", arena.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>()); // back in during the fight
            Host.Step();
            Assert.True(Player.canMove);

            foreach (NarwaalMiniBossAI n in new[] { arena.narwaal, arena.narwaal2 })
                for (int i = 0; i < 2; i++) { Bite(n, Player.Haie.Makohai); Host.Run(0.5f); }
            Assert.False(arena.narwaal.gameObject.activeSelf || arena.narwaal2.gameObject.activeSelf);
            Assert.InRange(Coins(), 4, 8);
            Host.Run(3.5f);
            Assert.True(arena.save.NarwaalBesiegt);
            Assert.True(Player.canMove);

            Host.Trigger("OnTriggerEnter2D", arena.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(2f);
            Assert.False(arena.narwaal.gameObject.activeSelf);
            NoErrors();
        }
    

        // J43 (the golem's first fight): the arena's trigger shuts the doors and starts the stone golem,
        // hits on its broken-off back stone bring it down, the doors rise over the shark tooth and
        // the win is saved.
        [Fact]
        public void StoneGolemMiniFightFromTriggerToSavedWin()
        {
            SteingolemMiniKampfManager golemArena = null;
            LoadLevel(() => golemArena = Host.Fill(Make("Steingolem Kampf Manager").AddComponent<SteingolemMiniKampfManager>(), 2));
            golemArena.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            golemArena.CinematicUI.AddComponent<Animator>();
            golemArena.p = Player;
            AI_Steingolem golem = Enemy<AI_Steingolem>("Steingolem", g =>
            {
                g.life = 2;
                g.hasSharkTooth = true;
                g.patrolling = false;
                g.manager = golemArena;
                g.WayPoint1.position = new Vector3(-10, 0, 0);
                g.WayPoint2.position = new Vector3(10, 0, 0);
                g.transform.position = Player.transform.position - new Vector3(3, 0, 0);
            }, typeof(CapsuleCollider2D), typeof(Rigidbody2D), typeof(Animator));
            golemArena.SteinGolem = golem.gameObject;
            var stone = Make("Bruchstein").AddComponent<BoxCollider2D>();
            stone.transform.SetParent(golem.transform);
            stone.gameObject.AddComponent<SteinGolemBruchstein>().ai = golem;
            golemArena.MakoHaiZahn.SetActive(false);

            Host.Trigger("OnTriggerEnter2D", golemArena.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(6.5f);
            Assert.True(golem.patrolling);
            Assert.True(Player.canMove);

            for (int i = 0; i < 2; i++) { Swing(stone); Host.Run(0.3f); }
            Assert.True(golem.isGhost);
            Host.Run(8f);
            Assert.True(golemArena.save.kampfGewonnen);
            Assert.True(golemArena.MakoHaiZahn.activeSelf);
            Assert.True(Player.canMove);
            NoErrors();
        }
    

        // J40: the first dungeon's miniboss wakes from its room's trigger, roars into its second stage
        // at half life, dies at the sword's hits, leaves its corpse and the key, the door opens and the
        // death is saved.
        [Fact]
        public void DungeonMinibossFromTriggerToSavedCorpse()
        {
            MiniBossManager room = null;
            BossAI boss = null;
            LoadLevel(() =>
            {
                room = Host.Fill(Make("MiniBoss Manager").AddComponent<MiniBossManager>(), 2);
                room.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
                room.Player = Player;
                GameObject go = Make("MiniBoss", "MiniBoss");
                go.transform.SetParent(Make("MiniBoss Parent").transform);
                go.AddComponent<CapsuleCollider2D>();
                boss = Host.Fill(go.AddComponent<BossAI>(), 2);
                boss.rb = go.AddComponent<Rigidbody2D>();
                boss.Parent = go.transform.parent.gameObject;
                boss.Manager = room;
                boss.Player = Player.gameObject;
                boss.HealthBar.gameObject.AddComponent<Animator>();
                room.Boss = boss;
                room.Schlüssel.SetActive(false);
            });
            Host.Trigger("OnTriggerEnter2D", room.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(9f);
            Assert.True(boss.started);
            Assert.True(Player.canMove);

            Swing(boss);
            Assert.Same(boss.DamageSprites[0], boss.sprites[0].sprite);
            Host.Run(0.2f);
            Assert.Same(boss.NormalSprites[0], boss.sprites[0].sprite);
            for (int i = 0; i < 24; i++) Swing(boss);
            Assert.Equal(2, boss.Aggression);
            Assert.False(boss.hittable);
            Host.AnimationEvent(boss.gameObject, "RoarBoolOff");
            for (int i = 0; i < 24; i++) Swing(boss);
            Assert.True(boss.dead);
            Host.AnimationEvent(boss.gameObject, "ReplaceObjectByCorpse");
            Host.Run(1f);
            Assert.True(room.save.MiniBossDead);
            Assert.True(room.Corpse.activeSelf && room.Schlüssel.activeSelf);
            Assert.False(boss.Parent.activeSelf);
            Assert.True(Player.canMove);
            NoErrors();
        }
    

        // J39: Nekranios comes down from its trigger, takes the sword's hits, roars into its second
        // phase at 50 life, dies, Temu comes to Maki and the win is saved.
        [Fact]
        public void NekraniosFightFromTriggerToSavedWin()
        {
            BossFight fight = null;
            BossEnemy boss = null;
            LoadLevel(() =>
            {
                fight = Host.Fill(Make("Boss Trigger").AddComponent<BossFight>(), 2);
                fight.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
                fight.p = Player;
                NPC_Temu temu = fight.temuManager = Host.Fill(Make("Temu").AddComponent<NPC_Temu>(), 2);
                temu.Player = Player.gameObject;
                temu.TemuAfterBossObj.AddComponent<Rigidbody2D>();
                temu.TemuDestinationInfrontMakiAfterBoss.position = new Vector3(100, 0, 0); // Temu walks in from afar
                foreach (var f in typeof(NPC_Temu).GetFields())
                    if (f.FieldType == typeof(TemuTrigger))
                    {
                        var trigger = Host.Fill(Make(f.Name).AddComponent<TemuTrigger>());
                        trigger.TemuManager = temu;
                        f.SetValue(temu, trigger);
                    }
                GameObject go = Make("Nekranios", "Boss");
                go.AddComponent<Animator>();
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<CapsuleCollider2D>();
                boss = Host.Fill(go.AddComponent<BossEnemy>(), 2);
                boss.rb = go.AddComponent<Rigidbody2D>();
                boss.p = Player;
                boss.Player = Player.gameObject;
                boss.FightLogic = fight;
                boss.BossTrigger = fight.gameObject;
                boss.life = 60;
                boss.timeBetweenAttacks = 100;
                boss.healthbar.gameObject.AddComponent<Animator>();
                fight.BossScript = boss;
            });
            Host.Trigger("OnTriggerEnter2D", fight.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(8f);
            Assert.True(boss.canBeHitted);
            Assert.True(Player.canMove);

            for (int i = 0; i < 10; i++) Swing(boss);
            Host.Run(6f);
            Assert.Equal(2, boss.state);
            for (int i = 0; i < 50; i++) Swing(boss);
            Host.Run(6f);
            Assert.True(boss.save.beaten);
            Assert.True(Player.save.nekrosiGeschafft);
            Assert.False(boss.gameObject.activeSelf);
            NoErrors();
        }
    

        Octo_Bossfight_Manager temple;
        Boss_Octo octo;
        Collider2D octoHead;

        internal static void Lines(object o)
        {
            foreach (var f in o.GetType().GetFields())
                if (f.FieldType == typeof(string[])) f.SetValue(o, new[] { f.Name + " 1", f.Name + " 2" });
        }

        // Octo's temple hall: the manager's trigger, Octo with his head, tentacles and his shield down.
        void OctoHall()
        {
            temple = Host.Fill(Make("Octo Bossfight Manager").AddComponent<Octo_Bossfight_Manager>(), 2);
            temple.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            temple.p = Player;
            temple.DialogueAnim.gameObject.SetActive(false);
            Lines(temple);
            GameObject go = Make("Octo");
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            octoHead = Make("Kopf").AddComponent<BoxCollider2D>();
            octoHead.transform.SetParent(go.transform);
            octo = Host.Fill(go.AddComponent<Boss_Octo>(), 2);
            octo.p = Player;
            octo.manager = temple;
            octo.maxLife = 6;
            octo.lifeBeforeSchildActive = 3;
            octo.bossHealthBar.gameObject.AddComponent<Animator>();
            octo.SchutzSchild.SetActive(false);
            octo.DialogueAnim.gameObject.SetActive(false);
            foreach (GameObject t in octo.Tentakel.Concat(octo.Tentakel_Frontal_Falling)) t.AddComponent<Animator>();
            octo.CanonBullet.AddComponent<Rigidbody2D>();
            octo.SchutzSchild.name = "Octo Shield Form";
            octo.SchutzSchild.AddComponent<BoxCollider2D>();
            octo.Octo_Frontal.name = "Phase 3"; // the frontal form the shark bites in the flooded hall
            octo.Octo_Frontal.AddComponent<BoxCollider2D>();
            octo.TemuMegalodon.AddComponent<Rigidbody2D>();
            octo.TemuMegalodon.AddComponent<BoxCollider2D>();
            octo.TemuMegalodon.AddComponent<Temu_Megalodon>().boss = octo;
            octo.TemuMegalodon.SetActive(false);
            Lines(octo);
            temple.octo = octo;
        }

        static void TapThrough(int lines)
        {
            for (int i = 0; i < lines; i++) { Host.Tap("Space"); Host.Step(); }
        }

        // J41: Octo's first fight starts from the hall's trigger, Maki walks up, the talk is tapped
        // through, the battle starts and the head takes the sword's hits until Octo raises his shield
        // (phase two), which then keeps the hits off. After his cannonballs and his talk Temu's
        // megalodon swims into the shield and breaks it, the hall floods, the shark bites Octo's
        // frontal form down, he feigns death, flees after his last words and the win is saved.
        [Fact]
        public void OctoFightFromTriggerToSavedWin()
        {
            LoadLevel(OctoHall);
            temple.makiPosInFrontOfOcto.position = Player.transform.position;
            Host.Trigger("OnTriggerEnter2D", temple.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(3.5f);
            TapThrough(3);
            Host.Run(0.5f);
            Assert.True(Player.canMove);
            Assert.True(temple.BossHealthBar.activeSelf);

            for (int i = 0; i < 3; i++) Swing(octoHead);
            Host.Run(3f);
            Assert.Equal(2, octo.phase);
            Assert.True(octo.SchutzSchild.activeSelf);
            Swing(octoHead);
            Assert.Equal(3, octo.bossHealthBar.value);

            TapThrough(3);
            Host.Run(12f); // ten volleys of cannonballs, then his talk
            TapThrough(6);
            Host.Run(0.5f);
            Assert.True(octo.temuSchwimmtRein);
            Host.Trigger("OnTriggerEnter2D", octo.TemuMegalodon.GetComponent<Collider2D>(), octo.SchutzSchild.GetComponent<Collider2D>());
            Host.Run(2f);
            Assert.False(octo.SchutzSchild.activeSelf);
            Assert.True(temple.Water.activeSelf);
            TapThrough(3);
            Host.Run(1f);
            Assert.True(octo.TentakelRadPivot.gameObject.activeSelf);
            Assert.True(Player.canMove);
            Host.Run(21f); // five sweeps of the tentacle wheel, up, in from both sides, his shadow
            Assert.True(octo.chargeDownOnGround);
            GameObject ground = Make("Ground");
            ground.layer = 8;
            Host.Trigger("OnTriggerEnter2D", octo.GetComponent<Collider2D>(), ground.AddComponent<BoxCollider2D>());
            Assert.False(octo.chargeDownOnGround);

            for (int i = 0; i < 3; i++) Bite(octo.Octo_Frontal.transform, Player.Haie.Makohai);
            Host.Run(3f);
            Assert.True(octo.isDead);
            TapThrough(3);
            Host.Run(2.5f);
            Assert.True(Player.save.Octo2DBesiegt);
            Assert.True(new System.IO.FileInfo(Saver.currentMetaData().saveFilePath).Length > 0);
            Assert.False(octo.gameObject.activeSelf);
            Assert.True(Player.canMove);
            NoErrors();
        }

        // The ball Octo shoots, swung back by the sword, hits his head: twelve lives off and he is
        // stunned, his checking collider off, until he recovers five seconds on and attacks again.
        [Fact]
        public void OctoIsStunnedByHisOwnBallSwungBack()
        {
            LoadLevel(() =>
            {
                OctoHall();
                octo.maxLife = 30;
                octo.Bullet.AddComponent<Rigidbody2D>();
                octo.Bullet.AddComponent<BoxCollider2D>();
                Host.Fill(octo.Bullet.AddComponent<Octo_Bullet>());
            });
            octo.StartBattle();
            Host.Run(3.5f);
            Swing(octo.currentBullet.transform);
            Host.Trigger("OnTriggerEnter2D", octo.currentBullet.GetComponent<Collider2D>(), octoHead);
            Host.Step();
            Assert.Equal(18, octo.bossHealthBar.value);
            Assert.False(octo.colliderFürsChecken.enabled);
            Host.Run(5.5f);
            Assert.True(octo.colliderFürsChecken.enabled);
            Assert.Equal(1, octo.phase);
            NoErrors();
        }

        // Each sweep of the tentacle wheel turns it on by 45 degrees, from -45 to -90 first.
        [Fact]
        public void OctoTentacleWheelSweepsFortyFiveDegrees()
        {
            LoadLevel(OctoHall);
            octo.TentakelRadPivot.rotation = Quaternion.Euler(0, 0, -45);
            octo.StartCoroutine(octo.TentakelRad());
            Host.Run(1.1f);
            Assert.InRange(Mathf.DeltaAngle(-90, octo.TentakelRadPivot.eulerAngles.z), -4.5f, 0.5f);
        }
    

        Boss_Steingolem golemBoss;
        SteinGolem_Boss_Trigger golemTrigger;

        Boss_Steingolem_Hand GolemHand(string name)
        {
            GameObject go = Make(name);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>();
            var hand = Host.Fill(go.AddComponent<Boss_Steingolem_Hand>());
            hand.damageObjFaust = Make(name + " Faust").AddComponent<Steingolem_Faust_DamageObject>();
            hand.damageObjKrabbelHand = Make(name + " Krabbelhand").AddComponent<Steingolem_Faust_DamageObject>();
            return hand;
        }

        // The stone golem's hall under the volcano: its trigger, the golem with head and hands.
        void GolemHall()
        {
            golemTrigger = Make("Steingolem Boss Trigger").AddComponent<SteinGolem_Boss_Trigger>();
            golemTrigger.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            GameObject go = Make("Steingolem Boss");
            go.AddComponent<AudioSource>();
            golemBoss = Host.Fill(go.AddComponent<Boss_Steingolem>(), 2);
            golemBoss.rb = go.AddComponent<Rigidbody2D>();
            golemBoss.p = Player;
            golemBoss.maxLife = 4;
            golemBoss.lifeForPhase2 = 2;
            golemBoss.healthBar.gameObject.AddComponent<Animator>();
            golemBoss.KopfAnim.gameObject.AddComponent<Rigidbody2D>();
            golemBoss.handR = GolemHand("Hand R");
            golemBoss.handL = GolemHand("Hand L");
            golemBoss.kopfLogic = Host.Fill(golemBoss.KopfAnim.gameObject.AddComponent<Boss_Steingolem_Kopf_AnimationEvents>());
            golemBoss.kopfLogic.boss = golemBoss;
            golemBoss.kopfLogic.gameObject.AddComponent<BoxCollider2D>();
            golemBoss.kopfLogic.gameObject.AddComponent<SpriteRenderer>();
            golemBoss.CutsceneUIObject.SetActive(false);
            golemBoss.FaustR.AddComponent<Steingolem_Faust_DamageObject>();
            golemBoss.FaustL.AddComponent<Steingolem_Faust_DamageObject>();
            Lines(golemBoss);
            Make("Scene Transition").AddComponent<SceneTrans>().gameObject.AddComponent<Animator>();
        }

        // J43: the stone golem rises from its trigger, takes the hammerhead's rams on its hands, roars
        // into its second phase, falls, and once its story pages are read the volcano is saved as done.
        [Fact]
        public void StoneGolemBossFromTriggerToSavedWin()
        {
            LoadLevel(GolemHall);
            Host.Trigger("OnTriggerEnter2D", golemTrigger.GetComponent<Collider2D>(), Player.GetComponent<Collider2D>());
            Host.Run(4.5f);
            Assert.True(Player.canMove);

            for (int i = 0; i < 2; i++) Bite(golemBoss.handR, Player.Haie.Hammerhai);
            Assert.Equal(2, golemBoss.Phase);
            Host.Run(6f);
            for (int i = 0; i < 2; i++) Bite(golemBoss.handL, Player.Haie.Hammerhai);
            Host.Run(10f);
            Assert.True(golemBoss.CutsceneUIObject.activeSelf);
            for (int i = 0; i < 2; i++) { Host.Tap("Space"); Host.Step(); }
            Assert.True(Player.save.VulkanGeschafft);
            NoErrors();
        }

        // While rocks are to fall, a meteor falls between the two spawns each interval: one at once
        // (the timer has run since the hall was loaded), then one a second.
        [Fact]
        public void StoneGolemDropsMeteorsWhileRocksFall()
        {
            LoadLevel(GolemHall);
            golemBoss.Meteor = Make("Meteor");
            golemBoss.timeBetweenFelsSpawns = 1;
            golemBoss.spawnFelsen = true;
            Host.Run(2.5f);
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "Meteor(Clone)"));
        }
    }

    // Octo's final fight at his fortress in the sea world (scene 2), as a saved game brings it up.
    public class OctoFinalFightTests : Puzzles
    {
        Octo3D_FightManager fortress;
        Boss_Octo3D octo3D;

        void Fortress()
        {
            Make("AchievementManager").AddComponent<AchievementManager>();
            Make("PixelIMG");
            UI.SharkSwitchUI.SetActive(false);        // closed menus
            Inventory.InventoryUI.SetActive(false);
            Host.Fill(Make("Ringflug Manager").AddComponent<Ringflug_Manager>());
            fortress = Host.Fill(Make("Octo3D Fight Manager").AddComponent<Octo3D_FightManager>(), 2);
            fortress.p = Player;
            fortress.DialogUI.AddComponent<Animator>();
            fortress.DialogUI.SetActive(false);
            fortress.CreditsUI.SetActive(false);
            BossTests.Lines(fortress);
            Player.MakiShark.AddComponent<Rigidbody>();
            fortress.playerHai = Host.Fill(Player.MakiShark.AddComponent<MakiControllerWaterWorld>());
            fortress.playerHai.p = Player;
            GameObject go = Make("Octo 3D");
            go.AddComponent<Rigidbody>();
            go.AddComponent<SphereCollider>().isTrigger = true;
            octo3D = Host.Fill(go.AddComponent<Boss_Octo3D>(), 2);
            octo3D.maxLife = 2;
            octo3D.healthBar.gameObject.AddComponent<Animator>();
            foreach (GameObject m in octo3D.MeshObjects) { m.AddComponent<SkinnedMeshRenderer>(); m.AddComponent<Octo_3D_Materials>(); }
            fortress.octo = octo3D;
            Player.Octo3DManager = fortress;
        }

        // J42: with Octo's first fight won and saved in his temple, the sea world loads into the
        // final fight at his fortress; after his talk the Riffhai's bites bring him down, his last
        // words are read, he is gone, the win is saved and the credits roll.
        [Fact]
        public void OctoFinalFightFromTheSeaWorldToTheCredits()
        {
            LoadPuzzle(null, 8);
            Player.save.Octo2DBesiegt = true;
            Player.SaveWithOutPosition();
            Restart();
            LoadPuzzle(Fortress, 2);
            Assert.True(Player.OctosFestung.activeSelf);
            Host.Run(2.5f);
            for (int i = 0; i < 3; i++) { Host.Tap("Space"); Host.Step(); }
            Host.Run(0.5f);
            Assert.True(octo3D.canBeDamaged);
            Assert.True(Player.canMove);

            var bite = Make("Maki3D Ability Hitbox").AddComponent<BoxCollider>();
            bite.transform.SetParent(Player.MakiShark.transform);
            bite.gameObject.AddComponent<Maki3D_AbilityHitbox>().p = Player;
            Player.currentHai = Player.Haie.Riffhai;
            for (int i = 0; i < 2; i++) Host.Trigger("OnTriggerEnter", bite, octo3D.GetComponent<Collider>());
            Host.Run(1.5f);
            for (int i = 0; i < 3; i++) { Host.Tap("Space"); Host.Step(); }
            Host.Run(6f);
            Assert.False(octo3D.gameObject.activeSelf);
            Assert.True(Player.save.OctoFinalBesiegt);
            Assert.True(fortress.CreditsUI.activeSelf);
            NoErrors();
        }
    }
}
