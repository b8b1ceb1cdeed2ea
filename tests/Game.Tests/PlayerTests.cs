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
    }
}
