/*
 * Drives level pieces through a PlayerLevel base. Each test builds its objects inside a Begin
 * callback and keeps them in locals captured by that callback. It then feeds input and time
 * through Host (Press, Tap, SetAxis, Step, Run) and contacts through Touch or Host.Trigger, and
 * checks positions, velocities, colliders, sprites, animator triggers and saved fields. The
 * private helpers Prefab, Crate and Sign build the recurring pieces. WorldPuzzleTests works the
 * same way over Puzzles, loading scenes with LoadPuzzle and using Player.Save plus Restart to see
 * what a second start reads back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The parts of the level the player's jobs (J7-J9, J12) rest on that PlayerTests does not reach.
    public class WorldTests : PlayerLevel
    {
        // A template object kept out of play under an inactive holder, as a prefab asset is.
        internal static GameObject Prefab(string name, string tag = null)
        {
            // The holder is switched off before the child joins it, so the template is inactive in
            // the hierarchy while its own activeSelf stays true; a copy made with
            // Object.Instantiate and no parent is therefore active at once.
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
                // Length 3 yields four children below, the last one carrying LianenEnde.
                vine.Length = 3;
                vine.transform.position = Start + new Vector3(0, 3);
            });
            Transform[] parts = vine.transform.Cast<Transform>().ToArray();
            Assert.Equal(4, parts.Length);
            // Segments hang 0.45 apart downward from the vine's own position: with Start.y = 0 the
            // vine sits at 3 and the last part at 3 - 1.35 = 1.65.
            Assert.Equal(Start.y + 3 - 3 * 0.45f, parts[3].position.y, 3);
            Assert.NotNull(parts[3].GetComponent<LianenEnde>());

            // Grabbing at the second part turns gravity off and snaps the player onto that part's
            // position.
            Touch(parts[1]);
            Host.Step();
            Assert.True(Movement.onLiane);
            Assert.Equal(0, Body.gravityScale);
            Assert.Equal(parts[1].position, Player.transform.position);
            // A negative Vertical axis moves the player down the vine.
            Host.SetAxis("Vertical", -1);
            Host.Step(3);                                   // one push, one segment
            Assert.Equal(parts[2].position, Player.transform.position);
            // Each further push needs the axis back at 0 and then down again, since holding it for
            // three steps moved only one segment. Of these two pushes, the first reaches parts[3]
            // and the second finds nothing below it.
            for (int push = 0; push < 2; push++) { Host.SetAxis("Vertical", 0); Host.Step(); Host.SetAxis("Vertical", -1); Host.Step(); }
            Assert.Equal(parts[3].position, Player.transform.position);   // the end holds

            Host.SetAxis("Vertical", 0);
            // Space is tapped with the axis at rest, so no climbing input overlaps the jump off
            // the vine.
            Host.Tap("Space");
            Assert.False(Movement.onLiane);
            Assert.Equal(1, Body.gravityScale);
            Assert.True(Player.GetComponent<Betterjump>().enabled);
            Assert.Equal(-15, Body.velocity.x);               // off to the side away from where the player faces
        }

        // J7: from the bottom the slope carries the player only while pushed the stairs' way.
        [Theory]
        [InlineData(true, "W", true)]
        [InlineData(true, null, false)]
        [InlineData(false, "S", true)]
        [InlineData(false, "W", false)]
        public void StairsCarryThePlayerOnlyWhenPushedTheirWay(bool goingUp, string key, bool onSlope)
        {
            // The four cases: stairs going up ride only with W held, and stairs going down ride
            // only with S held. Nothing held, or the opposite key, leaves the slope collider off.
            TreppeUnten bottom = null;
            Begin(() => { bottom = Host.Fill(Thing<TreppeUnten>("Treppe Unten", "Untagged", Start)); bottom.TreppeNachOben = goingUp; bottom.sortingLayerWithPlayer = 5; });
            // The key is pressed and a step run before the stay contact, so it is already held
            // when OnTriggerStay2D runs.
            if (key != null) Host.Press(key);
            Host.Step();
            Touch(bottom, "OnTriggerStay2D");
            Assert.Equal(onSlope, bottom.TreppeColl.enabled);
            // The railing takes sortingLayerWithPlayer, 5 here, only while the slope carries the
            // player, and otherwise stays at 0.
            Assert.Equal(onSlope ? 5 : 0, bottom.Geländer.sortingOrder);
        }

        // At the top of the stairs, down drops the player from the floor onto the slope.
        [Fact]
        public void DownAtTheTopOfTheStairsDropsOntoTheSlope()
        {
            TreppeOben top = null;
            Begin(() => top = Host.Fill(Thing<TreppeOben>("Treppe Oben", "Untagged", Start)));
            // The slope collider starts off, so the first contact shows that without a down key
            // the floor collider stays on and the slope stays off.
            top.TreppeColl.enabled = false;
            Touch(top, "OnTriggerStay2D");
            Assert.True(top.GroundObenColl.enabled);
            Assert.False(top.TreppeColl.enabled);
            Host.Press("S");
            Host.Step();
            // With S held, the same stay contact swaps the two: the floor collider goes off and
            // the slope comes on.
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
                // AddComponent with a Type returns a Component, hence the cast before Host.Fill.
                Host.Fill((MonoBehaviour)spring.gameObject.AddComponent(kind));
                crate = Thing<Rigidbody2D>("Crate", "Untagged", Start + Vector3.right);
            });
            // The player falls at (3, -20) and the crate at (0, -5); both leave at (0, 25), so the
            // sideways speed is dropped and the upward speed does not depend on the fall.
            Body.velocity = new Vector2(3, -20);
            crate.velocity = new Vector2(0, -5);
            Touch(spring);
            // The crate's contact is delivered through its own collider, separately from the
            // player's Touch.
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
                // Layout from Start: spawner 1 right, rock 3.2 right, barrel at (3.6, 1), second
                // bomb at (1, 2.5); the last three all count as near enough to the first bomb's
                // blast.
                rock = Host.Fill(Thing<BreakableStone>("Rock", "Breakable Rock", Start + new Vector3(3.2f, 0)));
                barrel = Crate(Start + new Vector3(3.6f, 1));
                // The copy is made from the template outside its inactive holder, so this second
                // bomb is active in play.
                second = Object.Instantiate(bomb, Start + new Vector3(1, 2.5f), Quaternion.identity).GetComponent<Bomb>();
            });
            // The spawner has already placed a bomb by the time Begin returns.
            Bomb first = spawner.currentBomb.GetComponent<Bomb>();
            // gotScythe lets Q swing at all; the swing sends the bomb off at (30, 25) and marks it
            // Hit.
            Player.save.gotScythe = true;
            Host.Tap("Q");
            Assert.Equal(new Vector2(30, 25), first.GetComponent<Rigidbody2D>().velocity);
            Assert.True(first.Hit);
            // The fuse ends between 4.1 and 4.6 seconds after the swing: the bomb still exists
            // after 4.1 and is gone 0.5 later.
            Host.Run(4.1f);
            Assert.True(first);
            Host.Run(0.5f);
            Assert.False(first);
            Assert.False(rock.gameObject.activeSelf);
            Assert.True(rock.save.destroyed);
            // The blast reaches the player as well and leaves the saved life at 6.
            Assert.Equal(6, Player.save.lifeSaved);
            // The first blast marks the neighbouring bomb Hit, which starts its own fuse.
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
                // The template is handed to Movement, which spawns the thrown scythe from it on
                // release.
                Movement.ScytheForUpThrow = scythe;
                strike = Make("Scythe Strike").AddComponent<Maki2D_ScytheStrikeHitBox>();
                strike.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
                // worldPositionStays false keeps the hitbox at the player's origin, so it moves
                // with the player.
                strike.transform.SetParent(Player.transform, false);
                strike.p = Player;
                stone = Host.Fill(Thing<BreakableStone>("Stone", "Untagged", Start));
                vase = Crate(Start, WoodCrate.Typ.Vase);
                Make("Fill").AddComponent<UnityEngine.UI.Image>().transform.SetParent(UI.ScytheStrikeCooldownBar.transform);
            });
            Player.save.hasScytheThrow = true;
            Host.Press("Mouse1");
            Host.Step();
            // Holding the right button alone enters the strike state; the charge animation is set
            // by hand on the next line.
            Assert.True(Movement.inScytheStrike);
            Movement.TestAnim.Play("Maki Charge Anim");     // the animator enters the charge on its trigger
            Host.Release("Mouse1");
            // After 0.25 s the scythe flies at (0, 25) from one unit above Start, the camera
            // follows it, and the player's first child sprite is hidden.
            Host.Run(0.25f);
            ScytheUpThrowAbility thrown = Object.FindObjectOfType<ScytheUpThrowAbility>();
            Assert.False(Movement.ScytheInHand);
            Assert.Equal(Start.y + 1, thrown.transform.position.y, 3);
            Assert.Equal(new Vector2(0, 25), thrown.GetComponent<Rigidbody2D>().velocity);
            Assert.Same(thrown.transform, Cam.target);
            Assert.False(Player.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);

            thrown.transform.position += Vector3.up * 8;          // where its flight took it
            // 0.4 s later the player is moved onto the scythe, holds it again, the camera returns
            // to the player and the downward attack is triggered.
            Host.Run(0.4f);
            Assert.True(Movement.ScytheInHand);
            Assert.Equal(thrown.transform.position, Player.transform.position);
            Assert.Same(Player.transform, Cam.target);
            Assert.Contains("Attack_Down", Movement.TestAnim.Triggered);
            // After another 0.5 s the thrown copy is destroyed and the player leaves the strike,
            // with physics back on.
            Host.Run(0.5f);
            Assert.False(thrown);
            Assert.False(Movement.inScytheStrike);
            Assert.False(Body.isKinematic);

            // The hitbox's contacts are delivered directly: each hit breaks its target and knocks
            // the player back to (-10, 8) with movement blocked.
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
                // A body on the coin template lets the drops be counted below through Rigidbody2D.
                GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().goldCoin.AddComponent<Rigidbody2D>();
                room = Make("Raum");
                barrel = Crate(Start + Vector3.right);
                barrel.canDrop = true;
                // Parenting to the room lets toggling the room below act as leaving and
                // re-entering it.
                barrel.transform.SetParent(room.transform);
            });
            Player.save.gotScythe = true;
            // Waiting past Movement.timeBetweenAttack lets each tap land as its own swing.
            void Swing() { Host.Tap("Q"); Host.Run(Movement.timeBetweenAttack + 0.2f); }
            Swing();
            Assert.Same(barrel.twoLifeSprite, barrel.GetComponent<SpriteRenderer>().sprite);
            Swing();
            Assert.Same(barrel.oneLifeSprite, barrel.GetComponent<SpriteRenderer>().sprite);
            Swing();
            Assert.True(barrel.isGhost);
            Assert.False(barrel.GetComponent<SpriteRenderer>().enabled);
            Assert.False(barrel.GetComponent<Collider2D>().enabled);
            // Between one and three coins are accepted rather than one exact count.
            Assert.InRange(Object.FindObjectsOfType<Rigidbody2D>().Count(b => b.name == "goldCoin(Clone)"), 1, 3);

            barrel.transform.position += Vector3.right * 4;     // knocked off before it broke
            room.SetActive(false);
            room.SetActive(true);
            // Re-entry restores the barrel whole at Start + right, the place it was made, not
            // where it was pushed to.
            Assert.False(barrel.isGhost);
            Assert.True(barrel.GetComponent<Collider2D>().enabled);
            Assert.Same(barrel.NormalSprite, barrel.GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(Start + Vector3.right, barrel.transform.position);
        }

        /// <summary>
        /// The pot template sits at the origin under an inactive holder, so the only pot counted
        /// below is the spawner's active copy, one unit right of Start.
        /// </summary>
        [Fact]
        public void ASpawnersPotBreaksWithoutCoinsAndIsReplaced()
        {
            PotSpawner spawner = null;
            Begin(() =>
            {
                WoodCrate pot = Crate(Vector3.zero, WoodCrate.Typ.Vase);
                pot.canDrop = true;
                // A throwaway "Pot" template is made only for its inactive holder; moving the
                // crate under it turns the crate into an inactive template.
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
            // canDrop is set on the template, yet the broken copy leaves no coin.
            Assert.Equal(0, Object.FindObjectsOfType<Transform>().Count(t => t.name == "goldCoin(Clone)"));
            // Toggling the spawner stands for re-entering its room; a whole pot is back as the
            // single one found.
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
            // Life is lowered first, so the upgrade visibly refills it to the new maximum of 10.
            Player.save.lifeSaved = 3;
            UI.OpenLebenBekommenUI();
            Host.Step();
            Assert.Equal(10, Player.save.maxLife);
            Assert.Equal(10, Player.save.lifeSaved);
            Assert.Equal(5, UI.HeartContainer.childCount);
            Assert.Equal("Lifes increased!", UI.LebenBekommenTitel.text);
            // The first Space falls within the one-second hold and changes nothing.
            Host.Tap("Space");
            Assert.True(UI.LebenBekommenUI.activeSelf);
            Assert.False(Player.canMove);
            Host.Run(1f);
            Host.Tap("Space");
            Assert.False(UI.LebenBekommenUI.activeSelf);
            Assert.True(Player.canMove);
            Assert.False(Body.isKinematic);

            // The second start reads maxLife 10 without any explicit save call, so the upgrade
            // saved itself.
            Restart();
            Begin(awake: false);
            Assert.Equal(10, Player.save.maxLife);
        }

        // J12: the background layers move with the camera, each by its own factor, as the camera follows the player.
        [Fact]
        public void BackgroundLayersFollowTheCameraByTheirFactor()
        {
            ParallaxLayer near = null, far = null;
            Begin(() =>
            {
                Cam.gameObject.AddComponent<ParallaxCamera>();
                Cam.followPlayer = true;
                // Wide limits keep the camera from being clamped during the 10-unit move.
                Cam.xLeftLimit = -200; Cam.xRightLimit = 200; Cam.yDownLimit = -100; Cam.yUpLimit = 100;
                var background = Make("Background").AddComponent<ParallaxBackground>();
                near = Make("Near").AddComponent<ParallaxLayer>();
                near.parallaxFactor = 0.5f;
                near.transform.SetParent(background.transform);
                // Sun has no ParallaxLayer but is the second child, so Far is the third child and
                // ends up named Layer-2.
                Make("Sun").transform.SetParent(background.transform);
                far = Make("Far").AddComponent<ParallaxLayer>();
                far.parallaxFactor = 0.1f;
                far.transform.SetParent(background.transform);
            }, awake: false);
            // Three seconds first let the camera settle on the player before the baseline is
            // taken.
            Host.Run(3f);
            float cam = Cam.transform.position.x, nearX = near.transform.localPosition.x, farX = far.transform.localPosition.x;
            Player.transform.position += Vector3.right * 10;
            Host.Run(3f);
            float moved = Cam.transform.position.x - cam;
            Assert.InRange(moved, 9.9f, 10.1f);
            // Each layer moves by its factor times the camera's move: a 10-unit move gives 5 for
            // the near layer and 1 for the far one.
            Assert.Equal(moved * 0.5f, near.transform.localPosition.x - nearX, 3);
            Assert.Equal(moved * 0.1f, far.transform.localPosition.x - farX, 3);
            Assert.Equal("Layer-2", far.name);
        }

        // J12: a hidden area's cover fades almost away while the player is inside and comes back after.
        [Fact]
        public void AHiddenAreaShowsWhileThePlayerIsInside()
        {
            HiddenArea cover = null;
            Begin(() => { cover = Thing<HiddenArea>("Cover", "Untagged", Start); cover.gameObject.AddComponent<SpriteRenderer>(); }, awake: false);
            SpriteRenderer sprite = cover.GetComponent<SpriteRenderer>();
            Touch(cover);
            Host.Run(1f);
            // One second inside takes the cover's alpha to 0.2; one second after leaving brings it
            // back within 0.97 to 1.
            Assert.Equal(0.2f, sprite.color.a, 2);
            Touch(cover, "OnTriggerExit2D");
            Host.Run(1f);
            Assert.InRange(sprite.color.a, 0.97f, 1f);
        }

        // J12: a sign opens with E in the chosen language and pauses the game; Space closes it.
        [Theory]
        [InlineData(0, "-The Lounge-")]
        [InlineData(1, "-Der Aufenthaltsraum-")]
        public void ASignReadsInTheChosenLanguage(int language, string title)
        {
            InfoSchild sign = Sign(InfoSchild.Raum.Aufenthaltsraum);
            // The language is set after the sign is built and still decides the title, so it is
            // read when the sign opens.
            PlayerPrefs.SetInt("Sprache", language);
            Touch(sign);
            Assert.True(sign.InteractionPrompt.gameObject.activeSelf);
            Host.Tap("E");
            Assert.True(sign.SchildUI.gameObject.activeSelf);
            Assert.Equal(title, sign.SchildTitleText.text);
            Assert.Equal(0, Time.timeScale);
            Assert.False(Player.canMove);
            Host.Tap("Space");
            // The close needs up to 0.3 s of Run after Space before the panel is gone and time
            // runs again.
            Host.Run(0.3f);
            Assert.False(sign.SchildUI.gameObject.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Assert.True(Player.canMove);
        }

        // The kitchen's sign and its door objects follow Angrus' delivery each time its room is entered.
        [Theory]
        [InlineData(0, false, "I am currently working on new creations! DO NOT DISTURB ME! -Angrus the chef-")]
        [InlineData(1, true, "A place of culinary specialties and delicious food!")]
        public void TheKitchenSignFollowsTheDelivery(int delivery, bool open, string text)
        {
            InfoSchild sign = Sign(InfoSchild.Raum.VorKüche);
            Player.save.BringFoodDeliveryToAngrus = delivery;
            sign.gameObject.SetActive(false);
            // Toggling the sign stands for entering the kitchen's room; delivery 0 shows the
            // closed set of objects and the chef's notice, delivery 1 the open set and the kitchen
            // text.
            sign.gameObject.SetActive(true);
            Assert.Equal(open, sign.AktiveObjekteWennKücheBetretbar[0].activeSelf);
            Assert.Equal(!open, sign.AktiveObjekteWennKücheNichtBetretbar[0].activeSelf);
            Touch(sign);
            Host.Tap("E");
            Assert.Equal(text, sign.SchildInfoText.text);
        }

        InfoSchild Sign(InfoSchild.Raum room)
        {
            InfoSchild sign = null;
            Begin(() =>
            {
                sign = Host.Fill(Thing<InfoSchild>("Schild", "Untagged", Start), 1);
                sign.gameObject.AddComponent<SpriteRenderer>();
                sign.p = Player;
                sign.location = room;
                // The panel starts off, so E turning it on is what the sign tests observe.
                sign.SchildUI.gameObject.SetActive(false);
            });
            return sign;
        }

        // J12: camera zones: a switcher eases a room camera to the side the player entered towards, an offset
        // changer shifts the follow camera while the player is inside, a room zone holds the room camera in place.
        [Fact]
        public void CameraZonesMoveTheCameraWhileThePlayerIsInThem()
        {
            camPosSwitcher switcher = null;
            CamOffSetChanger changer = null;
            RoomTriggerZone zone = null;
            Camera roomCam = null;
            Begin(() =>
            {
                roomCam = Make("Room Camera").AddComponent<Camera>();
                switcher = Thing<camPosSwitcher>("Switcher", "Untagged", Start + Vector3.down);
                switcher.cam = roomCam;
                switcher.posUp = new Vector3(0, 2, -10);
                switcher.posDown = new Vector3(0, -2, -10);
                changer = Thing<CamOffSetChanger>("Offset Changer", "Untagged", Start);
                changer.cam = Cam;
                changer.newOffSet = new Vector2(3, -1);
                zone = Thing<RoomTriggerZone>("Room Zone", "Untagged", Start);
                zone.RoomCam = roomCam.gameObject;
                zone.RoomCamPos = new Vector3(5, 5, -10);
            }, awake: false);
            // The player at Start is above the switcher at Start + down, so it eases the room
            // camera to posDown, y -2.
            Touch(switcher);                                       // from above
            Host.Run(3f);
            Assert.Equal(-2f, roomCam.transform.localPosition.y, 1);
            // Two units below Start puts the player under the switcher, so the next contact eases
            // towards posUp, y 2.
            Player.transform.position = Start + Vector3.down * 2;
            Touch(switcher);                                       // from below
            Host.Run(3f);
            Assert.Equal(2f, roomCam.transform.localPosition.y, 1);

            Touch(changer);
            Assert.Equal(new Vector3(3, -1), Cam.offset);
            Touch(changer, "OnTriggerExit2D");
            // Leaving sets the follow camera's offset to (0, 1.4).
            Assert.Equal(new Vector3(0, 1.4f), Cam.offset);

            Touch(zone, "OnTriggerStay2D");
            // The room zone places the room camera exactly at RoomCamPos on a stay contact,
            // without easing.
            Assert.Equal(new Vector3(5, 5, -10), roomCam.transform.localPosition);
        }

        /// <summary>
        /// Every crate is named "Fass" whatever its typ, which defaults to Fass.
        /// </summary>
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

    // The puzzles and the sea of J35 and J37 that PuzzleTests does not reach.
    public class WorldPuzzleTests : Puzzles
    {
        // J35: a temple lever opens the next floor and its waterfall once; it stays pulled after loading.
        [Fact]
        public void ATempleLeverOpensTheNextFloorForGood()
        {
            PlantaniaManager temple = null;
            DschungelTempelHebel lever = null;
            // The scene builder is a local function, so the same temple can be loaded again after
            // Restart.
            void Temple() => LoadPuzzle(() =>
            {
                temple = Host.Fill(Make("Tempel Manager").AddComponent<PlantaniaManager>(), 4);
                lever = Thing<DschungelTempelHebel>("Tempel Hebel");
            }, 4);
            bool[] Falls() => temple.Wasserfälle.Select(w => w.activeSelf).ToArray();
            Temple();
            // Four waterfalls, with only the first running before the lever is used.
            Assert.Equal(new[] { true, false, false, false }, Falls());
            Touch(lever);
            Assert.True(lever.InteractionPrompt.gameObject.activeSelf);
            Host.Tap("E");
            // A second E tap neither raises the floor past 1 nor triggers the lever animation
            // again.
            Host.Tap("E");
            Assert.Equal(1, temple.save.etageFreigeschaltet);
            Assert.Equal(new[] { false, true, false, false }, Falls());
            Assert.Single(lever.GetComponent<Animator>().Triggered, "Betätigen");
            // Saving before Restart is what lets the second start read the opened floor.
            Player.Save();

            Restart();
            Temple();
            Assert.Equal(new[] { false, true, false, false }, Falls());
            // After loading, the lever is put straight into its pulled state, and one more E
            // leaves the floor at 1.
            Assert.Contains("Betätigt", lever.GetComponent<Animator>().Triggered);
            Touch(lever);
            Host.Tap("E");
            Assert.Equal(1, temple.save.etageFreigeschaltet);
        }

        // J35: once its lever opened it, the door before the volcano boss is open again whenever its room is entered.
        [Fact]
        public void TheDoorBeforeTheBossIsOpenWhenItsRoomIsEnteredAgain()
        {
            Vulkan_Manager manager = null;
            Vulkan_Tür_VorBoss door = null;
            LoadPuzzle(() =>
            {
                manager = Host.Fill(Make("Vulkan Manager").AddComponent<Vulkan_Manager>());
                manager.CinematicUI.AddComponent<Animator>();
                manager.HebelFürShortcut = Thing<Vulkan_Hebel>("Hebel Geheimgang", 1);
                manager.HebelVorBoss = Thing<Vulkan_Hebel>("Hebel Vor Boss", 1);
                // Only the lever placed at MinecartVorBoss is the one that opens the gate.
                manager.HebelVorBoss.ortDesHebels = Vulkan_Hebel.ort.MinecartVorBoss;
                door = Thing<Vulkan_Tür_VorBoss>("Tor Zum Boss");
                manager.TorZumBoss = door.GetComponent<Animator>();
            }, 5);
            Animator gate = door.GetComponent<Animator>();
            void Reenter() { door.gameObject.SetActive(false); door.gameObject.SetActive(true); }
            Reenter();
            // Before the lever, re-entering leaves the gate shut.
            Assert.DoesNotContain("Offen", gate.Triggered);
            Touch(manager.HebelVorBoss);
            Host.Tap("E");
            // Six seconds of Wait cover the opening sequence up to the gate's "Auf" trigger.
            Wait(6);
            Assert.Contains("Auf", gate.Triggered);
            Reenter();
            // Afterwards every re-entry ends on "Offen".
            Assert.Equal("Offen", gate.Triggered.Last());
        }

        // J35: an ambush once begun counts as done: after loading its door is up, its lever there, and
        // entering again starts nothing.
        [Fact]
        public void AnAmbushOnceBegunIsDoneAfterLoading()
        {
            DschungelLandKampfFalle trap = null;
            void Scene() => trap = Thing<DschungelLandKampfFalle>("Kampf Falle", 2);
            LoadPuzzle(Scene, 4);
            Assert.False(trap.Hebel.activeSelf);
            Touch(trap);
            // Half a second after the contact the ambush has begun; the save then records it.
            Wait(0.5f);
            Player.Save();

            Restart();
            LoadPuzzle(Scene, 4);
            // The enemies are switched off first, so any that a new start of the ambush switched
            // back on would show up below.
            foreach (GameObject e in trap.Enemies) e.SetActive(false);
            Assert.Equal(new[] { "Oben" }, trap.MechanikTür.Triggered);
            Assert.True(trap.Hebel.activeSelf);
            Touch(trap);
            Wait(1.5f);
            // A fresh contact after loading adds no door trigger, wakes no enemy and leaves the
            // player free to move.
            Assert.Equal(new[] { "Oben" }, trap.MechanikTür.Triggered);
            Assert.All(trap.Enemies, e => Assert.False(e.activeSelf));
            Assert.True(Player.canMove);
        }

        // J37: a watchtower drops a bomb marker under the shark in sight, every few seconds; the marker follows
        // the shark, holds still just before it blows up, and is gone with the blast.
        [Fact]
        public void AWatchtowerBombsTheSharkInSight()
        {
            Wachturm tower = null;
            Transform shark = null;
            LoadPuzzle(() =>
            {
                // The shark carries the Player tag and is also the tower's target.
                shark = Make("Maki Shark", "Player").transform;
                shark.gameObject.AddComponent<BoxCollider>();
                shark.position = new Vector3(10, 1, 20);
                tower = Host.Fill(Make("Wachturm").AddComponent<Wachturm>());
                tower.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                tower.player = shark;
                tower.timeBetweenAttacks = 3;
                tower.BombenIndicator = WorldTests.Prefab("Bomben Indicator");
                Host.Fill(tower.BombenIndicator.AddComponent<Bomben_Indicator3D>());
            });
            Bomben_Indicator3D[] Markers() => Object.FindObjectsOfType<Bomben_Indicator3D>();
            Host.Trigger("OnTriggerEnter", shark.GetComponent<Collider>(), tower.GetComponent<Collider>());
            // With timeBetweenAttacks at 3, 3.1 s yield exactly one marker, placed at the shark's
            // x and z with y 0.05.
            Host.Run(3.1f);
            Bomben_Indicator3D marker = Assert.Single(Markers());
            Assert.Equal(new Vector3(10, 0.05f, 20), marker.transform.position);
            shark.position = new Vector3(14, 1, 25);
            Host.Run(1f);
            Assert.Equal(new Vector3(14, 0.05f, 25), marker.transform.position);
            Host.Run(0.85f);
            shark.position = new Vector3(30, 1, 25);
            Host.Run(0.1f);
            // Counting from the contact: marker by 3.1 s, still following at 4.1 s, already held
            // at x 14 when the shark moves away at 4.95 s, and gone by 5.25 s.
            Assert.Equal(14f, marker.transform.position.x);
            Host.Run(0.2f);
            Assert.False(marker);
            Transform blast = Object.FindObjectsOfType<Transform>().Single(t => t.name == "ExplosionVFX(Clone)");
            // The blast appears where the marker stood, at y 0.21, with scale 2.6.
            Assert.Equal(new Vector3(14, 0.21f, 25), blast.position);
            Assert.Equal(new Vector3(2.6f, 2.6f, 2.6f), blast.localScale);
            Host.Trigger("OnTriggerExit", shark.GetComponent<Collider>(), tower.GetComponent<Collider>());
            // After the shark leaves, 4 s, more than one attack interval, pass without a new
            // marker.
            Host.Run(4f);
            Assert.Empty(Markers());
        }

        // J37: at the old pirate ship the player does not own, E saves where shark and ship are and sails
        // into the ship's scene at its fixed spawn point.
        [Fact]
        public void EAtTheOldShipGoesAboardItsScene()
        {
            PiratenschiffManager ship = null;
            Transform shark = null;
            LoadPuzzle(() =>
            {
                Make("Scene Transition").AddComponent<SceneTrans>().gameObject.AddComponent<Animator>();
                UI.Wasserwelt_Schild.AddComponent<Animator>();
                shark = Make("Maki Shark", "Player").transform;
                shark.gameObject.AddComponent<BoxCollider>();
                shark.position = new Vector3(3, 1, 7);
                // The shark's position (3, 1, 7) is what gets saved as the sea position.
                Player.MakiShark = shark.gameObject;
                ship = Host.Fill(Make("Piratenschiff").AddComponent<PiratenschiffManager>());
                ship.gameObject.AddComponent<BoxCollider>();
                ship.transform.position = new Vector3(9, 0, 7);
                ship.follow = ship.gameObject.AddComponent<PathCreation.Examples.PathFollower>();
                ship.p = Player;
                ship.SceneIndex = 6;
                Player.Piratenschiff = ship.gameObject;
            });
            // Contact stops the ship's path follower and shows its name.
            Host.Trigger("OnTriggerEnter", shark.GetComponent<Collider>(), ship.GetComponent<Collider>());
            Assert.False(ship.follow.enabled);
            Assert.Equal("Old Pirate ship", UI.InselName.text);
            Host.Tap("E");
            PlayerSaveData save = Player.save;
            // The ship-scene position is a fixed spawn point, not taken from any object in this
            // scene, while the ship's own spot (9, 0, 7) is kept for coming back.
            Assert.Equal(new[] { -6.44f, -2.37f, 0f }, save.SavedPos_Piratenschiff);
            Assert.Equal(new[] { 3f, 1f, 7f }, save.SavedPos_Wasserwelt);
            Assert.Equal(new[] { 9f, 0f, 7f }, save.SavedPos_VomPiratenschiff);
            Assert.True(ship.IsInvoking("EnterIsland"));   // loads the ship's scene two seconds later
            // E also writes the save file named in the current metadata.
            Assert.True(System.IO.File.Exists(Saver.currentMetaData().saveFilePath));
        }
    }
}
