using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : PlayerLevel
    {
        // J6: a saved slot starts in its room at its position, with the hearts and coins on the HUD.
        [Fact]
        public void TheLevelStartsInTheSavedRoomAndShowsTheHud()
        {
            Begin();
            Player.save.currentSavedRoom = 2;
            Player.save.coinsSaved = 5;
            Player.transform.position = new Vector3(3, 4, 0);
            Inventory.SaveGame();

            Restart();
            Begin(awake: false);
            Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(Rooms.Rooms, r => r.activeSelf));
            Assert.Equal(new Vector3(3, 4, 0), Player.transform.position);
            Assert.Equal(4, UI.HeartContainer.childCount);
            Assert.Equal("5", Player.coinText.text);
        }

        // J7: walking sets the body's sideways speed and faces the way; a jump from the ground lifts it.
        [Fact]
        public void WalkingAndJumpingDriveTheBody()
        {
            Begin();
            Host.Press("A");
            Host.Step();
            Assert.Equal(-Player.walkSpeed, Body.velocity.x);
            Assert.True(Player.transform.localScale.x < 0);
            Host.Tap("Space");
            Assert.Equal(Player.jumpForce, Body.velocity.y);
            Assert.Equal(1, PlayerPrefs.GetInt("Jumps"));
        }

        // J8: a swing of the scythe cuts the grass in reach.
        [Fact]
        public void AScytheSwingCutsTheGrassInReach()
        {
            Grass grass = null;
            Begin(() =>
            {
                grass = Host.Fill(Thing<Grass>("Grass", "Grass", Start + Vector3.right));
                grass.gameObject.AddComponent<SpriteRenderer>();
            });
            Player.save.gotScythe = true;
            Host.Tap("Q");
            Assert.False(grass.GetComponent<BoxCollider2D>().enabled);
            Assert.Same(grass.DestroyedSprite, grass.GetComponent<SpriteRenderer>().sprite);
        }

        // J9: a hazard takes hearts; the last heart's loss opens the game-over menu.
        [Fact]
        public void HazardsTakeHeartsUntilGameOver()
        {
            HurtPlayer spikes = null;
            Begin(() =>
            {
                spikes = Thing<HurtPlayer>("Spikes", "Untagged", Start);
                spikes.damage = 4;
                Host.Fill(Make("AntwortControllerManager").AddComponent<ControllerAntwortManager>(), 1)
                    .AufzugButtons.Add(Make("Retry").AddComponent<UnityEngine.UI.Button>());
            });
            Touch(spikes);
            Host.Step();
            Assert.Equal(4, Player.save.lifeSaved);
            Assert.Equal(2, UI.HeartContainer.childCount);
            Assert.True(UI.HurtUI.activeSelf);

            Host.Run(2f);
            Touch(spikes);
            Host.Run(3f);
            Assert.True(Player.isDead);
            Assert.True(Inventory.GameOverPanel.activeSelf);
            Assert.Equal(0, Time.timeScale);
        }

        // J9: fire takes two life and pushes the player away from it.
        [Fact]
        public void FireTakesTwoLifeAndKnocksBack()
        {
            Transform fire = null;
            Begin(() => fire = Thing<Transform>("Fire", "Fire", Start + Vector3.right));
            int life = Player.save.lifeSaved;
            Touch(fire);
            Assert.Equal(life - 2, Player.save.lifeSaved);
            Assert.True(Body.velocity.x < 0);
            Assert.False(Player.canMove);
        }

        // J10: a coin adds to the slot's purse, its total and the total over all slots.
        [Fact]
        public void ACoinCountsInThePurseAndTheTotals()
        {
            Transform coin = null;
            Begin(() => coin = Thing<Transform>("Coin", "Coin", Start));
            PlayerPrefs.SetInt("CoinsCollectedOverall", 10);
            Touch(coin);
            Host.Step();
            Assert.Equal(1, Player.save.coinsSaved);
            Assert.Equal(1, Player.save.coinsCollectedOverall);
            Assert.Equal(11, PlayerPrefs.GetInt("CoinsCollectedOverall"));
            Assert.Equal("1", Player.coinText.text);
            Assert.False(coin);
        }

        // J11: holding R in the water opens the shark choice, the stick picks, letting go switches.
        [Fact]
        public void HoldingRInTheWaterChoosesTheShark()
        {
            WaterType water = null;
            Begin(() => water = Thing<WaterType>("Water", "Water", Start));
            Player.save.Items.AddRange(new[] { "ReefSharkTeeth", "MakoSharkTeeth" });
            Touch(water);
            Host.Press("R");
            Host.Step();
            Assert.True(UI.SharkSwitchUI.activeSelf);
            Assert.False(UI.HammerhaiBtn.interactable);
            Host.SetAxis("Horizontal", 1);
            Host.Step();
            Assert.Same(UI.MakoHaiBtn.gameObject, EventSystem.current.currentSelectedGameObject);
            Host.SetAxis("Horizontal", 0);
            Host.Release("R");
            Host.Run(0.2f);
            Assert.Equal(Player.Haie.Makohai, Player.currentHai);
            Assert.Equal(Movement.makoSharkSpeed, Movement.swimSpeed);
            Assert.False(UI.SharkSwitchUI.activeSelf);
            Assert.True(Player.canMove);
        }

        // J12: a door swaps the rooms behind the fade, moves the player and saves the room entered.
        [Fact]
        public void ADoorSwapsTheRoomsAndSavesTheRoomEntered()
        {
            RoomDorTrigger door = null;
            Begin(() =>
            {
                door = Host.Fill(Thing<RoomDorTrigger>("Door", "Untagged", Start));
                door.ownRoom = Rooms.Rooms[0];
                door.NextRoom = Rooms.Rooms[1];
                door.nextRoomPosition.position = new Vector3(20, 5, 0);
            });
            Touch(door);
            Host.Run(1.1f);
            Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(Rooms.Rooms, r => r.activeSelf));
            Assert.Equal(new Vector3(20, 5, 0), Player.transform.position);
            Assert.True(Player.canMove);

            Restart();
            Begin(awake: false);
            Assert.Equal(1, Player.save.currentSavedRoom);
            Assert.Contains(1, Player.save.RäumeAufgedeckt_Nekrosi);
            Assert.True(Rooms.Rooms[1].activeSelf);
        }
    
        // --- the rules the jobs rest on ---

        // A new game's first room of each dungeon is revealed on the map.
        [Fact]
        public void ANewGameRevealsTheFirstRoomOfEachDungeon()
        {
            Begin(awake: false);
            Assert.Contains(0, Player.save.RäumeAufgedeckt_Nekrosi);
            Assert.Contains(0, Player.save.RäumeAufgedeckt_Plantania);
            Assert.Contains(0, Player.save.RäumeAufgedeckt_Vulcanio);
        }

        // Pointing at a shark's field in the switch menu selects that shark and its button.
        [Theory]
        [InlineData("Riff")]
        [InlineData("Hammer")]
        [InlineData("Mako")]
        public void PointingAtASharkFieldSelectsItsButton(string shark)
        {
            SharkSwitchField field = null;
            Begin(() => { field = Make("Field").AddComponent<SharkSwitchField>(); field.shark = shark; }, awake: false);
            Player.save.Items.AddRange(new[] { "ReefSharkTeeth", "HammerheadSharkTeeth", "MakoSharkTeeth" });
            field.OnPointerEnter(new PointerEventData(EventSystem.current));
            var button = shark == "Riff" ? UI.RiffhaiBtn : shark == "Hammer" ? UI.HammerhaiBtn : UI.MakoHaiBtn;
            Assert.Equal(shark, Player.selectedShark);
            Assert.Same(button.gameObject, EventSystem.current.currentSelectedGameObject);
        }

        // Entering water moves the player into the tile as its current runs, and leaving moves out again.
        [Theory]
        [InlineData(WaterType.direction.horizontal, 0f, -0.5f, 0f, 0f)]
        [InlineData(WaterType.direction.vertical, 0.5f, 0f, 0f, 0.5f)]
        public void WaterTakesThePlayerInAsItsCurrentRuns(WaterType.direction current, float inX, float inY, float outX, float outY)
        {
            WaterType water = null;
            Begin(() => { water = Thing<WaterType>("Water", "Water", Start + Vector3.right); water.dir = current; });
            Touch(water);
            Assert.True(Movement.swimming);
            Assert.Equal(0, Body.gravityScale);
            Assert.Equal(Start + new Vector3(inX, inY), Player.transform.position);
            Touch(water, "OnTriggerExit2D");
            Assert.False(Movement.swimming);
            Assert.Equal(Start + new Vector3(outX, outY), Player.transform.position);
        }

        // A dash rolls the player invulnerable until its time is up, also when the direction is let go during it,
        // then the dash comes back after its cooldown.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ADashRollsInvulnerableForItsTime(bool holdDirection)
        {
            Begin(() => { Movement.startDashTime = 0.2f; Movement.dashCooldown = 0.5f; });
            Host.Press("D");
            Host.Step();
            Host.Tap("LeftShift");
            Host.Step();
            Assert.Equal(2, Movement.direction);
            Assert.False(Player.canBeDamaged);
            Assert.Equal(21, Player.gameObject.layer);
            Assert.False(Movement.canDash);
            if (!holdDirection) Host.Release("D");
            Host.Run(0.3f);
            Assert.Equal(0, Movement.direction);
            Assert.True(Movement.canAttack);
            Host.Run(0.6f);
            Assert.True(Player.canBeDamaged);
            Assert.True(Movement.canDash);
        }

        // Against a wall in the air the fall slows to the slide speed, and a jump pushes off the wall.
        [Fact]
        public void AWallSlowsTheFallAndAJumpPushesOff()
        {
            Vector3 air = Start + new Vector3(0, 5);
            Begin(() => { Movement.wallSlidingSpeed = 2; Solid("Wall", air + new Vector3(0.4f, 0), new Vector2(0.5f, 4)); });
            Player.transform.position = air;
            Body.velocity = new Vector2(0, -10);
            Host.Step();
            Assert.True(Movement.wallSliding);
            Assert.Equal(-2, Body.velocity.y, 0); // Betterjump adds its pull in the same frame
            Host.Tap("Space");
            Assert.Equal(new Vector2(-8, 12), Body.velocity);
            Assert.False(Movement.canMoveMidAir);
        }

        // On a ladder the vertical input climbs and the player is held on the ladder's line.
        [Fact]
        public void ALadderIsClimbedWithTheVerticalInput()
        {
            Transform ladder = null;
            Begin(() => { ladder = Thing<Transform>("Ladder", "Leiter", Start + new Vector3(0.3f, 0)); Make("Top").transform.SetParent(ladder); });
            Touch(ladder);
            Host.SetAxis("Vertical", 1);
            Host.Step();
            Assert.True(Movement.onLeader);
            Assert.Equal(0, Body.velocity.x);
            Assert.Equal(5, Body.velocity.y, 0); // Betterjump adds its pull in the same frame
            Assert.Equal(ladder.position.x, Player.transform.position.x);
            Host.SetAxis("Vertical", 0);
            Host.Step();
            Assert.Equal(Vector2.zero, Body.velocity);
        }

        // On a handheld the on-screen stick walks and turns the player.
        [Fact]
        public void TheOnScreenStickWalksOnAHandheld()
        {
            Host.Device = DeviceType.Handheld;
            Begin();
            Movement.moveJoystick.Horizontal = -1;
            Host.Step();
            Assert.Equal(-Player.walkSpeed, Body.velocity.x);
            Assert.Equal(1, Movement.turndirectionController);
            Assert.True(Player.transform.localScale.x < 0);
        }

        // A second swing waits for the time between attacks.
        [Fact]
        public void ASecondSwingWaitsForTheTimeBetweenAttacks()
        {
            Begin();
            Player.save.gotScythe = true;
            var swings = Movement.TestAnim.Triggered;
            Host.Tap("Q");
            Host.Step();
            Host.Tap("Q");
            Assert.Single(swings, t => t.StartsWith("Attack_Side"));
            Host.Run(Movement.timeBetweenAttack);
            Host.Tap("Q");
            Assert.Equal(new[] { "Attack_Side", "Attack_Side_2" }, swings.FindAll(t => t.StartsWith("Attack_Side")));
        }

        // A hit costs its damage, halved (rounding down) under the shield; a second hit in the same moment costs nothing.
        [Theory]
        [InlineData(false, 3, 5)]
        [InlineData(true, 3, 7)]
        [InlineData(true, 1, 8)]
        public void AHitCostsItsDamageHalvedUnderTheShield(bool shield, int damage, int lifeLeft)
        {
            HurtPlayer hazard = null;
            Begin(() => hazard = Thing<HurtPlayer>("Hazard", "Untagged", Start));
            hazard.damage = damage;
            if (shield) Player.ShieldBoost(59);
            Touch(hazard);
            Touch(hazard);
            Assert.Equal(lifeLeft, Player.save.lifeSaved);
            Assert.False(Player.canBeDamaged);
        }

        // Lava kills at once; on the ground the death animation plays, in the air the body bursts.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LavaKillsOnTheGroundOrInTheAir(bool grounded)
        {
            Transform lava = null;
            Begin(() => lava = Thing<Transform>("Lava", "Lava", Start));
            if (!grounded) { Player.transform.position += Vector3.up * 5; Host.Step(); }
            Touch(lava);
            Host.Run(0.6f);
            Assert.True(Player.isDead);
            Assert.Equal(Vector2.zero, Body.velocity);
            Assert.False(Player.GetComponent<CapsuleCollider2D>().enabled);
            Assert.Equal(grounded, Player.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(grounded, Movement.TestAnim.Triggered.Contains("Die"));
        }

        // A boost potion runs for its time, counting down on the HUD, then ends.
        [Fact]
        public void ASpeedBoostCountsDownAndEnds()
        {
            Begin();
            Player.SpeedBoost(3);
            Assert.Equal(10, Player.walkSpeed);
            Assert.True(UI.SpeedIndicator.activeSelf);
            Host.Run(1.5f);
            Assert.Equal("00:1", UI.SpeedIndicator.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Host.Run(1.6f);
            Assert.Equal(7, Player.walkSpeed);
            Assert.False(UI.SpeedIndicator.activeSelf);
        }

        // A Maki coin marks its place in the level's four, and stays gone on the next start.
        [Fact]
        public void AMakiCoinIsKeptInTheSave()
        {
            MakiCoinLogic coin = null;
            void Coin() { coin = Thing<MakiCoinLogic>("MakiCoin", "Untagged", Start); coin.Noumber = 2; coin.gameObject.AddComponent<Animator>(); }
            Begin(Coin);
            Touch(coin);
            Assert.True(Player.save.MakiCoin3);
            Host.Run(2.1f);
            Assert.False(coin.gameObject.activeSelf);
            Inventory.SaveGame();

            Restart();
            Begin(Coin, awake: false);
            Assert.False(coin.gameObject.activeSelf);
        }

        // A gold coin flies to a player who owns the magnet, and stays put otherwise.
        [Theory]
        [InlineData(true, -9f)]
        [InlineData(false, 0f)]
        public void AGoldCoinFliesToThePlayerWithTheMagnet(bool magnet, float speed)
        {
            GoldCoin coin = null;
            Begin(() => coin = Host.Fill(Thing<GoldCoin>("GoldCoin", "Untagged", Start + new Vector3(3, 0))));
            if (magnet) Player.save.Items.Add("Magnet");
            Touch(coin);
            Host.Step();
            Assert.Equal(new Vector2(speed, 0), coin.rb.velocity);
        }

        // A door saves the room entered under the index of the scene it is in.
        [Theory]
        [InlineData(1, 0)]
        [InlineData(3, 1)]
        [InlineData(4, 2)]
        [InlineData(5, 3)]
        [InlineData(8, 4)]
        public void ADoorSavesTheRoomUnderTheScenesIndex(int scene, int saved)
        {
            RoomDorTrigger door = null;
            Begin(() =>
            {
                door = Host.Fill(Thing<RoomDorTrigger>("Door", "Untagged", Start));
                door.ownRoom = Rooms.Rooms[0];
                door.NextRoom = Rooms.Rooms[2];
            }, awake: false, scene: scene);
            Touch(door);
            Host.Run(0.6f);
            PlayerSaveData s = Player.save;
            int[] rooms = { s.currentSavedRoom, s.currentSavedRoom_NPCInsel, s.currentSavedRoom_Plantania, s.currentSavedRoom_Vulcanio, s.currentSavedRoom_OctosTempel };
            for (int i = 0; i < rooms.Length; i++) Assert.Equal(i == saved ? 2 : 0, rooms[i]);
        }

        // The camera rig follows the player but stays inside the room's limits.
        [Theory]
        [InlineData(100f, 100f, 10f, 5f)]
        [InlineData(-100f, -100f, -10f, -5f)]
        [InlineData(2f, 1f, 2f, 1f)]
        public void TheCameraFollowsWithinItsLimits(float x, float y, float camX, float camY)
        {
            Begin(() =>
            {
                Cam.followPlayer = true;
                Cam.xLeftLimit = -10; Cam.xRightLimit = 10; Cam.yDownLimit = -5; Cam.yUpLimit = 5;
            }, awake: false);
            Player.transform.position = new Vector3(x, y);
            Host.Run(3f);
            Vector3 rig = Cam.transform.parent.position;
            Assert.Equal(camX, rig.x, 2);
            Assert.Equal(camY, rig.y, 2);
            Assert.Equal(-10, rig.z);
        }

        // Holding down looks down by up to three units; letting go looks back.
        [Fact]
        public void TheCameraLooksDownWhileDownIsHeld()
        {
            Begin(() => { Cam.canLookUpAndDown = true; Cam.yDownLimit = -100; Cam.yUpLimit = 100; Cam.xLeftLimit = -200; }, awake: false);
            Host.SetAxis("Vertical", -1);
            Host.Run(0.2f);
            Assert.Equal(-3, Cam.offset.y);
            Host.SetAxis("Vertical", 0);
            Host.Step(2);
            Assert.Equal(0, Cam.offset.y);
        }

        // A hit shakes the camera unless screen shake is turned off in the settings.
        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void AHitShakesTheCameraUnlessTurnedOff(int screenShakeOff, bool shakes)
        {
            HurtPlayer hazard = null;
            Begin(() => hazard = Thing<HurtPlayer>("Hazard", "Untagged", Start));
            PlayerPrefs.SetInt("ScreenShake", screenShakeOff);
            hazard.damage = 1;
            Touch(hazard);
            Host.Step();
            Assert.Equal(shakes, Cam.transform.localPosition != Vector3.zero);
        }
    }
}
