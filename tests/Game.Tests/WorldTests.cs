using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The parts of the level the player's jobs (J7-J9, J12) rest on that PlayerTests does not reach.
    public class WorldTests : PlayerLevel
    {
        // A template object kept out of play under an inactive holder, as a prefab asset is.
        static GameObject Prefab(string name, string tag = null)
        {
            GameObject holder = Make("Prefabs of " + name);
            holder.SetActive(false);
            GameObject go = Make(name, tag);
            go.transform.SetParent(holder.transform);
            return go;
        }

        // J7: a vine built of segments holds the player, who climbs it one segment a push and jumps off.
        [Fact]
        public void AVineHoldsThePlayerWhoClimbsAndJumpsOff()
        {
            LianenLogic vine = null;
            Begin(() =>
            {
                GameObject segment = Prefab("Segment", "Liane");
                segment.AddComponent<Rigidbody2D>();
                segment.AddComponent<BoxCollider2D>().isTrigger = true;
                vine = Make("Liane").AddComponent<LianenLogic>();
                vine.SegmentPrefab = segment;
                vine.Length = 3;
                vine.transform.position = Start + new Vector3(0, 3);
            });
            Transform[] parts = vine.transform.Cast<Transform>().ToArray();
            Assert.Equal(4, parts.Length);
            Assert.Equal(Start.y + 3 - 3 * 0.45f, parts[3].position.y, 3);
            Assert.NotNull(parts[3].GetComponent<LianenEnde>());

            Touch(parts[1]);
            Host.Step();
            Assert.True(Movement.onLiane);
            Assert.Equal(0, Body.gravityScale);
            Assert.Equal(parts[1].position, Player.transform.position);
            Host.SetAxis("Vertical", -1);
            Host.Step(3);                                   // one push, one segment
            Assert.Equal(parts[2].position, Player.transform.position);
            for (int push = 0; push < 2; push++) { Host.SetAxis("Vertical", 0); Host.Step(); Host.SetAxis("Vertical", -1); Host.Step(); }
            Assert.Equal(parts[3].position, Player.transform.position);   // the end holds

            Host.SetAxis("Vertical", 0);
            Host.Tap("Space");
            Assert.False(Movement.onLiane);
            Assert.Equal(1, Body.gravityScale);
            Assert.True(Player.GetComponent<Betterjump>().enabled);
            Assert.Equal(-15, Body.velocity.x);
        }

        // J7: from the bottom the slope carries the player only while pushed the stairs' way; at the top,
        // down drops the player from the floor onto the slope.
        [Theory]
        [InlineData(true, "W", true)]
        [InlineData(true, null, false)]
        [InlineData(false, "S", true)]
        [InlineData(false, "W", false)]
        public void StairsCarryThePlayerOnlyWhenPushedTheirWay(bool goingUp, string key, bool onSlope)
        {
            TreppeUnten bottom = null;
            Begin(() => { bottom = Host.Fill(Thing<TreppeUnten>("Treppe Unten", "Untagged", Start)); bottom.TreppeNachOben = goingUp; bottom.sortingLayerWithPlayer = 5; });
            if (key != null) Host.Press(key);
            Host.Step();
            Touch(bottom, "OnTriggerStay2D");
            Assert.Equal(onSlope, bottom.TreppeColl.enabled);
            Assert.Equal(onSlope ? 5 : 0, bottom.Geländer.sortingOrder);
        }

        [Fact]
        public void DownAtTheTopOfTheStairsDropsOntoTheSlope()
        {
            TreppeOben top = null;
            Begin(() => top = Host.Fill(Thing<TreppeOben>("Treppe Oben", "Untagged", Start)));
            top.TreppeColl.enabled = false;
            Touch(top, "OnTriggerStay2D");
            Assert.True(top.GroundObenColl.enabled);
            Assert.False(top.TreppeColl.enabled);
            Host.Press("S");
            Host.Step();
            Touch(top, "OnTriggerStay2D");
            Assert.False(top.GroundObenColl.enabled);
            Assert.True(top.TreppeColl.enabled);
        }

        // J7: a trampoline and a water jet throw whatever body lands on them up at the same speed, however it fell.
        [Theory]
        [InlineData(typeof(Trampolin))]
        [InlineData(typeof(SprungWasserBrunnen))]
        public void TrampolineAndWaterJetThrowBodiesUp(System.Type kind)
        {
            Component spring = null;
            Rigidbody2D crate = null;
            Begin(() =>
            {
                spring = Thing<BoxCollider2D>("Spring", "Untagged", Start);
                Host.Fill((MonoBehaviour)spring.gameObject.AddComponent(kind));
                crate = Thing<Rigidbody2D>("Crate", "Untagged", Start + Vector3.right);
            });
            Body.velocity = new Vector2(3, -20);
            crate.velocity = new Vector2(0, -5);
            Touch(spring);
            Host.Trigger("OnTriggerEnter2D", crate.GetComponent<Collider2D>(), spring.GetComponent<Collider2D>());
            Assert.Equal(new Vector2(0, 25), Body.velocity);
            Assert.Equal(new Vector2(0, 25), crate.velocity);
            Assert.Contains("Jump", Movement.TestAnim.Triggered);
        }

        // J8: a swing sends the spawner's bomb flying; after its fuse it breaks the rock near it, damages the
        // barrel, hurts the player in reach and sets off the bomb beside it.
        [Fact]
        public void AStruckBombBlowsUpWhatIsNearItAfterItsFuse()
        {
            BombSpawner spawner = null;
            BreakableStone rock = null;
            WoodCrate barrel = null;
            Bomb second = null;
            Begin(() =>
            {
                GameObject bomb = Prefab("Bomb");
                bomb.AddComponent<Rigidbody2D>();
                bomb.AddComponent<CircleCollider2D>();
                bomb.AddComponent<SpriteRenderer>();
                Host.Fill(bomb.AddComponent<Bomb>());
                spawner = Make("Bomb Spawner").AddComponent<BombSpawner>();
                spawner.Bomb = bomb;
                spawner.transform.position = Start + Vector3.right;
                rock = Host.Fill(Thing<BreakableStone>("Rock", "Breakable Rock", Start + new Vector3(3.2f, 0)));
                barrel = Crate(Start + new Vector3(3.6f, 1));
                second = Object.Instantiate(bomb, Start + new Vector3(1, 2.5f), Quaternion.identity).GetComponent<Bomb>();
            });
            Bomb first = spawner.currentBomb.GetComponent<Bomb>();
            Player.save.gotScythe = true;
            Host.Tap("Q");
            Assert.Equal(new Vector2(30, 25), first.GetComponent<Rigidbody2D>().velocity);
            Assert.True(first.Hit);
            Host.Run(4.1f);
            Assert.True(first);
            Host.Run(0.5f);
            Assert.False(first);
            Assert.False(rock.gameObject.activeSelf);
            Assert.True(rock.save.destroyed);
            Assert.Equal(6, Player.save.lifeSaved);
            Assert.True(second.Hit);
            Host.Run(1f);                                   // its short fuse, after the hit's freeze
            Assert.False(second);
            Assert.Same(barrel.oneLifeSprite, barrel.GetComponent<SpriteRenderer>().sprite);   // one hit from each blast
        }

        // J8: holding and letting go of the right button throws the scythe up; the player follows it up and
        // lands the strike, whose hitbox breaks the stone and the vase it meets and knocks the player back.
        [Fact]
        public void TheScytheUpThrowTakesThePlayerUpAndItsStrikeBreaksThings()
        {
            Maki2D_ScytheStrikeHitBox strike = null;
            BreakableStone stone = null;
            WoodCrate vase = null;
            Begin(() =>
            {
                GameObject scythe = Prefab("Scythe");
                scythe.AddComponent<Rigidbody2D>();
                scythe.AddComponent<CircleCollider2D>();
                scythe.AddComponent<SpriteRenderer>();
                Host.Fill(scythe.AddComponent<ScytheUpThrowAbility>());
                Movement.ScytheForUpThrow = scythe;
                strike = Make("Scythe Strike").AddComponent<Maki2D_ScytheStrikeHitBox>();
                strike.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
                strike.transform.SetParent(Player.transform, false);
                strike.p = Player;
                stone = Host.Fill(Thing<BreakableStone>("Stone", "Untagged", Start));
                vase = Crate(Start, WoodCrate.Typ.Vase);
                Make("Fill").AddComponent<UnityEngine.UI.Image>().transform.SetParent(UI.ScytheStrikeCooldownBar.transform);
            });
            Player.save.hasScytheThrow = true;
            Host.Press("Mouse1");
            Host.Step();
            Assert.True(Movement.inScytheStrike);
            Movement.TestAnim.Play("Maki Charge Anim");     // the animator enters the charge on its trigger
            Host.Release("Mouse1");
            Host.Run(0.25f);
            ScytheUpThrowAbility thrown = Object.FindObjectOfType<ScytheUpThrowAbility>();
            Assert.False(Movement.ScytheInHand);
            Assert.Equal(Start.y + 1, thrown.transform.position.y, 3);
            Assert.Equal(new Vector2(0, 25), thrown.GetComponent<Rigidbody2D>().velocity);
            Assert.Same(thrown.transform, Cam.target);
            Assert.False(Player.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);

            thrown.transform.position += Vector3.up * 8;          // where its flight took it
            Host.Run(0.4f);
            Assert.True(Movement.ScytheInHand);
            Assert.Equal(thrown.transform.position, Player.transform.position);
            Assert.Same(Player.transform, Cam.target);
            Assert.Contains("Attack_Down", Movement.TestAnim.Triggered);
            Host.Run(0.5f);
            Assert.False(thrown);
            Assert.False(Movement.inScytheStrike);
            Assert.False(Body.isKinematic);

            Host.Trigger("OnTriggerEnter2D", strike.GetComponent<Collider2D>(), stone.GetComponent<Collider2D>());
            Host.Trigger("OnTriggerEnter2D", strike.GetComponent<Collider2D>(), vase.GetComponent<Collider2D>());
            Assert.True(stone.save.destroyed);
            Assert.True(vase.isGhost);
            Assert.False(Player.canMove);
            Assert.Equal(new Vector2(-10, 8), Body.velocity);
        }

        // J34: a barrel takes three swings, showing its damage, breaks into coins and is back whole when its
        // room is entered again; a spawner's pot breaks at one swing without coins and is replaced.
        [Fact]
        public void ABarrelTakesThreeSwingsAndComesBackWithItsRoom()
        {
            WoodCrate barrel = null;
            GameObject room = null;
            Begin(() =>
            {
                GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin.AddComponent<Rigidbody2D>();
                room = Make("Raum");
                barrel = Crate(Start + Vector3.right);
                barrel.canDrop = true;
                barrel.transform.SetParent(room.transform);
            });
            Player.save.gotScythe = true;
            void Swing() { Host.Tap("Q"); Host.Run(Movement.timeBetweenAttack + 0.2f); }
            Swing();
            Assert.Same(barrel.twoLifeSprite, barrel.GetComponent<SpriteRenderer>().sprite);
            Swing();
            Assert.Same(barrel.oneLifeSprite, barrel.GetComponent<SpriteRenderer>().sprite);
            Swing();
            Assert.True(barrel.isGhost);
            Assert.False(barrel.GetComponent<SpriteRenderer>().enabled);
            Assert.False(barrel.GetComponent<Collider2D>().enabled);
            Assert.InRange(Object.FindObjectsOfType<Rigidbody2D>().Count(b => b.name == "goldCoin(Clone)"), 1, 3);

            barrel.transform.position += Vector3.right * 4;     // knocked off before it broke
            room.SetActive(false);
            room.SetActive(true);
            Assert.False(barrel.isGhost);
            Assert.True(barrel.GetComponent<Collider2D>().enabled);
            Assert.Same(barrel.NormalSprite, barrel.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(Start + Vector3.right, barrel.transform.position);
        }

        [Fact]
        public void ASpawnersPotBreaksWithoutCoinsAndIsReplaced()
        {
            PotSpawner spawner = null;
            Begin(() =>
            {
                WoodCrate pot = Crate(Vector3.zero, WoodCrate.Typ.Vase);
                pot.canDrop = true;
                pot.transform.SetParent(Prefab("Pot").transform.parent, false);
                spawner = Make("Pot Spawner").AddComponent<PotSpawner>();
                spawner.Pot = pot.gameObject;
                spawner.transform.position = Start + Vector3.right;
            });
            WoodCrate[] Pots() => Object.FindObjectsOfType<WoodCrate>();
            Assert.Single(Pots());
            Player.save.gotScythe = true;
            Host.Tap("Q");
            Assert.True(Pots()[0].isGhost);
            Assert.Equal(0, Object.FindObjectsOfType<Transform>().Count(t => t.name == "goldCoin(Clone)"));
            spawner.gameObject.SetActive(false);
            spawner.gameObject.SetActive(true);
            Assert.Single(Pots());
            Assert.False(Pots()[0].isGhost);
        }

        // J9: a heart upgrade adds a heart, fills them all and saves; its notice holds the player a second
        // before Space lets them go.
        [Fact]
        public void AHeartUpgradeAddsAFullHeartAndIsSaved()
        {
            Begin();
            Player.save.lifeSaved = 3;
            UI.OpenLebenBekommenUI();
            Host.Step();
            Assert.Equal(10, Player.save.maxLife);
            Assert.Equal(10, Player.save.lifeSaved);
            Assert.Equal(5, UI.HeartContainer.childCount);
            Assert.Equal("Lifes increased!", UI.LebenBekommenTitel.text);
            Host.Tap("Space");
            Assert.True(UI.LebenBekommenUI.activeSelf);
            Assert.False(Player.canMove);
            Host.Run(1f);
            Host.Tap("Space");
            Assert.False(UI.LebenBekommenUI.activeSelf);
            Assert.True(Player.canMove);
            Assert.False(Body.isKinematic);

            Restart();
            Begin(awake: false);
            Assert.Equal(10, Player.save.maxLife);
        }

        WoodCrate Crate(Vector3 at, WoodCrate.Typ typ = WoodCrate.Typ.Fass)
        {
            var crate = Host.Fill(Make("Fass").AddComponent<WoodCrate>());
            crate.transform.position = at;
            crate.gameObject.AddComponent<Rigidbody2D>();
            crate.gameObject.AddComponent<BoxCollider2D>();
            crate.gameObject.AddComponent<SpriteRenderer>();
            crate.typ = typ;
            return crate;
        }
    }
}
