using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ElevatorTests : Puzzles
    {
        AufzugMovement lift;

        void Setup(Vector3 shaftAt = default)
        {
            LoadPuzzle(() =>
            {
                lift = Thing<AufzugMovement>("Aufzug", 2);
                lift.transform.SetParent(Make("Schacht").transform);
                lift.transform.parent.position = shaftAt;
                lift.Etage1 = new Vector2(0, 0); lift.Etage2 = new Vector2(0, 10); lift.Etage3 = new Vector2(0, 20);
                lift.Etage4 = new Vector2(0, 30); lift.Etage5 = new Vector2(0, 40);
                lift.AllEtagenButtons = new[] { lift.Etage1Btn, lift.Etage2Btn, lift.Etage3Btn, lift.Etage4Btn, lift.Etage5Btn };
                lift.Lampe = new[] { 0, 1, 2, 3, 4 }.Select(i => Make("Lampe " + i).AddComponent<Image>()).ToArray();
                lift.AufzugUI.AddComponent<Animator>();
                lift.AufzugLimited = true;
                lift.cam = Cam;
                AnswerManager();
            });
        }

        // J32: keys handed in at the terminal unlock floors; the ride ends on the floor, saved.
        [Fact]
        public void KeysUnlockFloorsAndTheRideIsSaved()
        {
            Setup();
            Player.save.Dungeon1Keys = 2;
            Player.save.Items.AddRange(new[] { "ElevatorKey1", "ElevatorKey2" });
            Touch(lift);
            Host.Tap("E");                        // hands the keys in
            Host.Step();
            Host.Tap("E");                        // opens the panel
            Assert.True(lift.AufzugUI.activeSelf);
            Assert.True(lift.Etage3Btn.interactable);
            Assert.False(lift.Etage4Btn.interactable);
            lift.Etage3Btn.onClick.Invoke();
            Host.Run(2);
            Assert.False(lift.moving);
            Assert.Null(Player.transform.parent);
            Assert.True(Player.canMove);
            Assert.Equal(20f, lift.save.position[1], 3);
            Assert.DoesNotContain("ElevatorKey2", Player.save.Items);
            Assert.True(File.Exists(Saver.currentMetaData().saveFilePath));
        }

        // Each key handed in opens one more floor, and every key item handed in leaves the inventory,
        // also when several are handed in at once.
        [Theory]
        [InlineData(1)]
        [InlineData(3)]
        [InlineData(4)]
        public void EachKeyOpensOneMoreFloorAndLeavesTheInventory(int keys)
        {
            Setup();
            Player.save.Dungeon1Keys = keys;
            for (int k = 1; k <= keys; k++) Player.save.Items.Add("ElevatorKey" + k);
            Touch(lift);
            Host.Tap("E");
            Host.Step();
            Host.Tap("E");
            Assert.Equal(keys + 1, lift.AllEtagenButtons.Count(b => b.interactable));
            Assert.Equal(keys + 1, lift.Lampe.Count(l => l.sprite == lift.LampeAn));
            Assert.DoesNotContain(Player.save.Items, i => i.StartsWith("ElevatorKey"));
        }

        // The button of the floor the cabin stands at is off, also when the shaft is not at the origin.
        [Fact]
        public void TheCurrentFloorCannotBeChosen()
        {
            Setup(new Vector3(30, -50, 0));
            lift.AufzugLimited = false;
            Player.save.Dungeon1Keys = lift.save.foundKeys = 2;
            Touch(lift);
            Host.Tap("E");
            Assert.False(lift.Etage1Btn.interactable);
            lift.Etage2Btn.onClick.Invoke();
            Host.Run(2);
            Host.Tap("E");
            Assert.False(lift.Etage2Btn.interactable);
            Assert.True(lift.Etage1Btn.interactable);
        }
    }
}

namespace Game.Tests
{
    public class StoneTabletTests : Puzzles
    {
        SteintafelRätselManager riddle;

        void Setup(int difficulty)
        {
            LoadPuzzle(() =>
            {
                riddle = Thing<SteintafelRätselManager>("Steintafel Rätsel");
                riddle.difficulty = difficulty;
                riddle.DialogueUI.SetActive(false);
                riddle.steinTafeln = Buttons("Steintafel", 9);
                foreach (Button b in riddle.steinTafeln)
                {
                    Make("Face").AddComponent<Image>().transform.SetParent(b.transform);
                    b.transform.GetChild(0).gameObject.AddComponent<Animator>();
                    Make("Highlight").transform.SetParent(b.transform);
                    Host.Fill(b.gameObject.AddComponent<SteinTafel>());
                }
                Host.Fill(Make("Minigame Tutorial").AddComponent<MinigameTutorialManager>());
            });
            Touch(riddle);
            Host.Tap("E");
            Wait(8 + difficulty * 0.5f);       // countdown, then the pattern lights up and turns back
        }

        // J33: the player repeats the pattern shown on the tablets and wins the map.
        [Fact]
        public void RepeatingThePatternWinsTheMap()
        {
            Random.InitState(3);
            Setup(4);
            Assert.True(riddle.minigameRunning);
            foreach (Button b in riddle.zuLösendesMuster.ToList()) b.onClick.Invoke();
            Host.Tap("Escape");  // during the end animation the quit question doesn't open
            Wait(5);
            Assert.False(riddle.DialogueUI.activeSelf);
            Assert.True(Player.save.gotDungeon2Map);
            Assert.Contains("Karte", Player.save.Items);
            Assert.False(riddle.RätselUI.activeSelf);
            Assert.True(UI.MapUpgradeUI.gameObject.activeSelf);
        }

        // The right tablets in another order lose: no map, the player stands outside and moves again.
        [Fact]
        public void TheRightTabletsInAnotherOrderLose()
        {
            Random.InitState(3);
            Setup(4);
            foreach (Button b in riddle.zuLösendesMuster.AsEnumerable().Reverse().ToList()) b.onClick.Invoke();
            Wait(6);
            Assert.False(Player.save.gotDungeon2Map);
            Assert.True(Player.canMove);
            Assert.Equal(riddle.playerPosAfter.position, Player.transform.position);
        }

        // Any of the nine tablets can be in the pattern, the last one too.
        [Fact]
        public void ThePatternCanHoldTheLastTablet()
        {
            Random.InitState(1);
            Setup(8);
            Assert.Contains(riddle.steinTafeln[8], riddle.zuLösendesMuster);
        }
    }
}

namespace Game.Tests
{
    public class BreakableTests : Puzzles
    {
        FelsBrechRätsel puzzle;

        void RockPuzzle()
        {
            LoadPuzzle(() =>
            {
                puzzle = Thing<FelsBrechRätsel>("Fels Rätsel");
                puzzle.solution = new[] { 2, 0, 1 };
                puzzle.Felsen = new GameObject[3];
                for (int i = 0; i < 3; i++)
                {
                    var rock = Thing<FelsBrechRätselFelsen>("Fels " + i);
                    rock.felsIndex = i;
                    puzzle.Felsen[i] = rock.gameObject;
                }
            });
        }

        void Break(int rock) => Strike(puzzle.Felsen[rock].GetComponent<Collider2D>());

        // J34: the hammerhead breaks the rocks in the right order and the door goes up, for good.
        [Fact]
        public void RocksBrokenInOrderOpenTheDoor()
        {
            RockPuzzle();
            Break(2); Break(0); Break(1);
            Wait(3.5f);
            Assert.Equal("Hoch", puzzle.Türe.Triggered.Last());
            Assert.True(puzzle.save.rätselGelöst);
            Assert.True(Player.canMove);
            Assert.All(puzzle.Felsen, f => Assert.False(f.activeSelf));
        }

        // Another order puts all rocks back and the puzzle starts over.
        [Fact]
        public void RocksBrokenInAnotherOrderComeBack()
        {
            RockPuzzle();
            Break(0); Break(2); Break(1);
            Wait(3.5f);
            Assert.False(puzzle.save.rätselGelöst);
            Assert.All(puzzle.Felsen, f => Assert.True(f.activeSelf));
            Assert.Empty(puzzle.playersSolution);
            Assert.True(Player.canMove);
        }

        // A hammerhead wall and a crystal broken by the shark stay broken on the next start.
        [Fact]
        public void BrokenWallAndCrystalStayBrokenAfterLoading()
        {
            HammerhaiSteinWand wall = null;
            Kristall crystal = null;
            void Scene()
            {
                wall = Thing<HammerhaiSteinWand>("Steinwand");
                crystal = Thing<Kristall>("Kristall");
                crystal.GetComponent<SpriteRenderer>().sprite = crystal.normalSprite;
            }
            LoadPuzzle(Scene);
            Strike(wall);
            for (int hit = 0; hit < 3; hit++) Strike(crystal);
            Wait(1);
            Assert.Contains("Kristall", Player.save.Items);
            UI.OKButton.onClick.Invoke();
            Wait(1);
            Assert.True(Player.canMove);
            Player.Save();

            Restart();
            LoadPuzzle(Scene);
            Assert.False(wall.gameObject.activeSelf);
            Assert.False(crystal.gameObject.activeSelf);
        }

        // A room's holder brings back one object when the room is left and entered again through its
        // doors, and none while its object is still there.
        [Fact]
        public void TheHolderRespawnsOneObjectWhenTheRoomIsEnteredAgain()
        {
            RespawnObjectWhenLeftRoom holder = null;
            RoomDorTrigger leave = null, back = null;
            LoadPuzzle(() =>
            {
                holder = Host.Fill(Make("Vasen Halter").AddComponent<RespawnObjectWhenLeftRoom>());
                holder.transform.SetParent(Rooms.Rooms[0].transform);
                holder.currentObject = Make("Vase");
                holder.currentObject.transform.SetParent(holder.transform);
                leave = Thing<RoomDorTrigger>("Door out");
                leave.transform.SetParent(Rooms.Rooms[0].transform);
                (leave.ownRoom, leave.NextRoom) = (Rooms.Rooms[0], Rooms.Rooms[1]);
                back = Thing<RoomDorTrigger>("Door back");
                back.transform.SetParent(Rooms.Rooms[1].transform);
                (back.ownRoom, back.NextRoom) = (Rooms.Rooms[1], Rooms.Rooms[0]);
            });
            int Copies() => holder.transform.Cast<Transform>().Count(t => t.name == "RespawnObject(Clone)");
            void OutAndBack()
            {
                Touch(leave);
                Wait(1.1f);
                Touch(back);
                Wait(1.1f);
                Assert.True(Rooms.Rooms[0].activeSelf);
            }

            Object.Destroy(holder.currentObject);
            OutAndBack();
            Assert.Equal(1, Copies());
            OutAndBack();
            Assert.Equal(1, Copies());
        }
    }
}

namespace Game.Tests
{
    public class LeverTests : Puzzles
    {
        Vulkan_Manager manager;

        void Volcano()
        {
            LoadPuzzle(() =>
            {
                manager = Host.Fill(Make("Vulkan Manager").AddComponent<Vulkan_Manager>());
                manager.CinematicUI.AddComponent<Animator>();
                manager.HebelFürShortcut = Thing<Vulkan_Hebel>("Hebel Geheimgang", 1);
                manager.HebelVorBoss = Thing<Vulkan_Hebel>("Hebel Vor Boss", 1);
                manager.HebelVorBoss.ortDesHebels = Vulkan_Hebel.ort.MinecartVorBoss;
            }, 5);
        }

        // J35: the player pulls the lever, the cutscene shows the secret door going up, control comes back.
        [Fact]
        public void TheLeverOpensTheSecretDoor()
        {
            Volcano();
            Touch(manager.HebelFürShortcut);
            Host.Tap("E");
            Assert.False(Player.canMove);
            Wait(6);
            Assert.True(manager.save.TürBeimShortCutOffen);
            Assert.Contains("Hoch", manager.TürBeiMinecartGeheim.Triggered);
            Assert.False(manager.CinematicUI.activeSelf);
            Assert.True(Player.canMove);
        }

        // A door opened by its lever is open again after saving and loading, and the lever is spent.
        [Theory]
        [InlineData(Vulkan_Hebel.ort.MinecartGeheimgang)]
        [InlineData(Vulkan_Hebel.ort.MinecartVorBoss)]
        public void AnOpenedDoorStaysOpenAfterLoading(Vulkan_Hebel.ort lever)
        {
            Volcano();
            Vulkan_Hebel used = lever == Vulkan_Hebel.ort.MinecartVorBoss ? manager.HebelVorBoss : manager.HebelFürShortcut;
            Touch(used);
            Host.Tap("E");
            Wait(6);
            Player.Save();

            Restart();
            Volcano();
            used = lever == Vulkan_Hebel.ort.MinecartVorBoss ? manager.HebelVorBoss : manager.HebelFürShortcut;
            Animator door = lever == Vulkan_Hebel.ort.MinecartVorBoss ? manager.TorZumBoss : manager.TürBeiMinecartGeheim;
            Assert.Contains(lever == Vulkan_Hebel.ort.MinecartVorBoss ? "Offen" : "Oben", door.Triggered);
            Assert.Contains("Benutzt", used.hebelAnim.Triggered);
            Touch(used);
            Assert.False(used.inRange);

            // A lever whose room is left and entered again still shows as spent, and its door stays open.
            used.hebelAnim.Triggered.Clear();
            manager.TorZumBoss.Triggered.Clear();
            used.gameObject.SetActive(false);
            used.gameObject.SetActive(true);
            Assert.Contains("Benutzt", used.hebelAnim.Triggered);
            Assert.Equal(lever == Vulkan_Hebel.ort.MinecartVorBoss, manager.TorZumBoss.Triggered.Contains("Offen"));
        }

        // The mako bites the chains through, the jungle bridge falls and stays down after loading.
        [Fact]
        public void BittenChainsLowerTheBridgeForGood()
        {
            DschungelBrückenRaumManager room = null;
            void Scene()
            {
                room = Host.Fill(Make("Brücken Raum").AddComponent<DschungelBrückenRaumManager>());
                room.brückenHalterKette = Thing<BrückenHalterKetten>("Brücken Kette");
                room.brückenHalterKette.manager = room;
            }
            LoadPuzzle(Scene, 4);
            Strike(room.brückenHalterKette, Player.Haie.Makohai);
            Wait(4.5f);
            Assert.Contains("Fällt", room.brückeAnimator.Triggered);
            Assert.True(Player.canMove);
            Player.Save();

            Restart();
            LoadPuzzle(Scene, 4);
            Assert.Contains("Unten", room.brückeAnimator.Triggered);
            Assert.False(room.brückenHalterKette.KetteLinks.activeSelf);
            Assert.False(room.brückenHalterKette.GetComponent<BoxCollider2D>().enabled);
        }

        // A thrown vase hits the eye: it closes and the bridge builds part by part, once.
        [Fact]
        public void AVaseOnTheEyeBuildsTheBridge()
        {
            Auge eye = null;
            LoadPuzzle(() =>
            {
                eye = Thing<Auge>("Auge", 3);
                eye.Player = Player.gameObject;
                foreach (GameObject part in eye.BrückenParts) part.SetActive(false);
                eye.Brücke.SetActive(false);
            });
            var vase = Make("Vase", "Vase").AddComponent<BoxCollider2D>();
            Host.Collide("OnCollisionEnter2D", vase, eye.GetComponent<Collider2D>());
            Wait(5);
            Assert.Equal(eye.ClosedEyeSprite, eye.GetComponent<SpriteRenderer>().sprite);
            Assert.All(eye.BrückenParts, p => Assert.True(p.activeSelf));
            Assert.True(eye.save.finished);
            Assert.True(Player.canMove);
        }

        // Breaking the stone switch drops the volcano bridge for a while, then it rises and the switch is back.
        [Fact]
        public void TheStoneSwitchDropsTheBridgeForAWhile()
        {
            Vulkan_FallBrücke_Manager bridge = null;
            LoadPuzzle(() =>
            {
                bridge = Host.Fill(Make("Fall Brücke").AddComponent<Vulkan_FallBrücke_Manager>());
                bridge.gameObject.AddComponent<Animator>();
                bridge.timeForEvent = 5;
                bridge.SteinSchalter = Make("Vulkan_SteinSchalter");
                bridge.SteinSchalter.AddComponent<BoxCollider2D>();
            }, 5);
            Animator anim = bridge.GetComponent<Animator>();
            Strike(bridge.SteinSchalter.GetComponent<Collider2D>());
            Wait(5.5f);
            Assert.Equal("Runter", anim.Triggered.Last());
            Assert.False(bridge.SteinSchalter.activeSelf);
            Assert.True(Player.canMove);
            Wait(5);
            Assert.Equal("Hoch", anim.Triggered.Last());
            Assert.True(bridge.SteinSchalter.activeSelf);
        }

        // The jungle ambush shuts the door and spawns enemies; when the first one is gone the door
        // opens and the lever appears.
        [Fact]
        public void TheAmbushEndsWithTheLever()
        {
            DschungelLandKampfFalle trap = null;
            LoadPuzzle(() => trap = Thing<DschungelLandKampfFalle>("Kampf Falle", 2), 4);
            foreach (GameObject e in trap.Enemies) e.SetActive(false);
            Touch(trap);
            Wait(1.5f);
            Assert.Equal("Runter", trap.MechanikTür.Triggered.Last());
            Assert.All(trap.Enemies, e => Assert.True(e.activeSelf));
            trap.Enemies[0].SetActive(false);
            Wait(2.5f);
            Assert.Equal("Hoch", trap.MechanikTür.Triggered.Last());
            Assert.True(trap.Hebel.activeSelf);
            Assert.True(trap.save.eventDone);
            Assert.True(Player.canMove);
        }

        // The locked room: the doors shut, a skeleton comes; once it is destroyed the key appears,
        // the chest counts as opened and the doors open.
        [Fact]
        public void TheLockedRoomOpensWhenTheSkeletonIsGone()
        {
            LockDoorEvent room = null;
            LoadPuzzle(() =>
            {
                room = Host.Fill(Make("Lock Door Event").AddComponent<LockDoorEvent>());
                room.Player = Player.gameObject;
                room.truhe = Thing<Truhe>("Truhe");
                room.Skelett.SetActive(false);
                room.Key1.SetActive(false);
            });
            room.triggerEvent();
            Assert.Equal("Close", room.DoorAnim.Triggered.Last());
            Wait(2.5f);
            Assert.True(room.Skelett.activeSelf);
            Assert.True(Player.save.gotScythe);
            Object.Destroy(room.Skelett);
            Wait(1.5f);
            Assert.True(room.Key1.activeSelf);
            Assert.True(room.truhe.save.opened);
            Assert.Equal("Open", room.DoorAnim.Triggered.Last());
        }
    }
}

namespace Game.Tests
{
    public class MinecartTests : Puzzles
    {
        ShieldController cart;

        void Mine(System.Action extra = null)
        {
            LoadPuzzle(() =>
            {
                cart = Thing<ShieldController>("Minecart", 0, "Cart");
                cart.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
                cart.gameObject.AddComponent<AudioSource>();
                cart.transform.position = new Vector3(10, 2, 0);
                cart.sitPoint.localPosition = new Vector3(0, 1, 0);
                extra?.Invoke();
            }, 5);
        }

        // J36: the player gets into the cart, it drives off with them seated, and a jump throws them out ahead.
        [Fact]
        public void RideTheCartAndJumpOut()
        {
            Mine();
            Touch(cart);
            Host.Step(2);
            Assert.True(cart.playerSitting);
            Assert.Equal(15f, cart.GetComponent<Rigidbody2D>().velocity.x);
            Assert.Equal(cart.sitPoint.position, Player.transform.position);
            Assert.True(Cam.inCart);
            Host.Tap("Space");
            Assert.False(cart.playerSitting);
            Assert.Null(Player.transform.parent);
            Assert.True(Player.canMove);
            Assert.Equal(new Vector2(25, 15), Player.GetComponent<Rigidbody2D>().velocity);
            Host.Step(2);
            Assert.Equal(8f, cart.GetComponent<Rigidbody2D>().velocity.x);
        }

        // Walking into the resetter puts every listed cart back where it stood, at rest.
        [Fact]
        public void TheResetterPutsTheCartBack()
        {
            MinecartResetter resetter = null;
            Mine(() => resetter = Thing<MinecartResetter>("Minecart Resetter"));
            resetter.minecarts = new[] { cart };
            Touch(cart);
            Host.Step(2);
            cart.transform.position = new Vector3(60, -5, 0);
            Host.Tap("Space");
            Touch(resetter);
            Host.Step();
            Assert.False(cart.start);
            Assert.Equal(new Vector3(10, 2, 0), cart.transform.position);
            Assert.Equal(Vector2.zero, cart.GetComponent<Rigidbody2D>().velocity);
        }

        // At the throw point the seated player flies off to the left and moves again half a second later.
        [Fact]
        public void TheThrowPointThrowsThePlayerOut()
        {
            RauswurPunktMinecart point = null;
            Mine(() => point = Thing<RauswurPunktMinecart>("Rauswurf Punkt"));
            Touch(cart);
            Host.Step(2);
            Host.Trigger("OnTriggerEnter2D", cart.GetComponent<Collider2D>(), point.GetComponent<Collider2D>());
            Assert.False(cart.playerSitting);
            Assert.Null(Player.transform.parent);
            Assert.Equal(new Vector2(-15, 12), Player.GetComponent<Rigidbody2D>().velocity);
            Assert.False(Player.canMove);
            Host.Run(0.6f);
            Assert.True(Player.canMove);
        }

        // The mako bites the chain: the empty cart rolls off to the right. In lava it stops.
        [Fact]
        public void TheBittenChainLetsTheCartRollIntoTheLava()
        {
            MinecartRaumHalterKette chain = null;
            MinecartLava lava = null;
            Mine(() =>
            {
                chain = Thing<MinecartRaumHalterKette>("Minecart Kette");
                lava = Thing<MinecartLava>("Minecart Lava");
            });
            chain.minecart = cart;
            Strike(chain, Player.Haie.Makohai);
            Host.Step(2);
            Assert.False(chain.gameObject.activeSelf);
            Assert.False(cart.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Equal(8f, cart.GetComponent<Rigidbody2D>().velocity.x);
            Host.Trigger("OnTriggerEnter2D", cart.GetComponent<Collider2D>(), lava.GetComponent<Collider2D>());
            Assert.False(cart.start);
            Assert.False(cart.GetComponent<AudioSource>().isPlaying);
        }
    }
}

namespace Game.Tests
{
    // The sea world (scene 2): the player's shark swims in 3D between the islands.
    public class SeaWorldTests : Puzzles
    {
        MakiControllerWaterWorld shark;
        PiratenschiffManager Ship;

        void Sea(System.Action extra = null)
        {
            LoadPuzzle(() =>
            {
                Make("PixelIMG");
                Host.Fill(Make("Ringflug Manager").AddComponent<Ringflug_Manager>());
                shark = Host.Fill(Make("Maki Shark", "Player").AddComponent<MakiControllerWaterWorld>());
                shark.gameObject.AddComponent<Rigidbody>();
                shark.gameObject.AddComponent<BoxCollider>();
                shark.rb = shark.GetComponent<Rigidbody>();
                shark.p = Player;
                shark.Visual.transform.SetParent(shark.transform);
                shark.speed_Riffhai = 10;
                shark.turnStrength_Riffhai = 90;
                Player.MakiShark = shark.gameObject;
                Ship = Host.Fill(Make("Piratenschiff").AddComponent<PiratenschiffManager>());
                Ship.gameObject.AddComponent<Rigidbody>();
                Ship.gameObject.AddComponent<BoxCollider>();
                Ship.follow = Ship.gameObject.AddComponent<PathCreation.Examples.PathFollower>();
                Ship.schiffController = Host.Fill(Ship.gameObject.AddComponent<Controller_Piratenschiff>());
                Ship.schiffController.enabled = false;
                Ship.p = Player;
                Player.Piratenschiff = Ship.gameObject;
                Player.currentHai = Player.Haie.Riffhai;
                UI.SharkSwitchUI.SetActive(false);        // closed menus
                Inventory.InventoryUI.SetActive(false);
                extra?.Invoke();
            }, 2);
        }

        // J37: the shark swims ahead with W, turns with the stick and leans into the turn.
        [Fact]
        public void TheSharkSwimsAndLeansIntoTheTurn()
        {
            Sea();
            Host.Press("W");
            Host.SetAxis("Horizontal", 1);
            Host.Run(0.5f);
            Vector3 euler = shark.transform.eulerAngles;
            Assert.InRange(euler.y, 40f, 50f);
            Assert.Equal(9f, euler.z, 2);
            Assert.Equal(10f, shark.rb.velocity.magnitude, 2);
        }

        // At an island's sign the name shows; E (or swimming straight in where there is no sign) sets
        // the island's spawn point and saves, and two seconds later that island loads.
        [Theory]
        [InlineData(4, false, -51.68f)]
        [InlineData(5, false, -4.28f)]
        [InlineData(5, true, -4.28f)]
        public void TheIslandSendsYouToItsOwnSpawn(int island, bool direct, float spawnX)
        {
            IslandTurnToPlayer sign = null;
            Sea(() =>
            {
                Make("Scene Transition").AddComponent<SceneTrans>().gameObject.AddComponent<Animator>();
                sign = Host.Fill(Make("Insel").AddComponent<IslandTurnToPlayer>());
                sign.gameObject.AddComponent<BoxCollider>();
                sign.SceneIndex = island;
                sign.InselName_Englisch = "Island " + island;
                sign.canEnter = true;
                sign.enterOnCollision = direct;
            });
            PlayerSaveData save = Player.save;
            save.SavedPos_Plantania[0] = save.SavedPos_Vulcanio[0] = 50;     // last left deep inside
            save.currentSavedRoom_Plantania = save.currentSavedRoom_Vulcanio = 2;
            Host.Trigger("OnTriggerEnter", shark.GetComponent<Collider>(), sign.GetComponent<Collider>());
            if (!direct)
            {
                Assert.True(UI.Wasserwelt_Schild.activeSelf);
                Assert.Equal("Island " + island, UI.InselName.text);
                Host.Tap("E");
            }
            Assert.True(sign.IsInvoking("EnterIsland"));   // loads SceneIndex two seconds later
            float[] spawn = island == 4 ? save.SavedPos_Plantania : save.SavedPos_Vulcanio;
            Assert.Equal(spawnX, spawn[0]);
            Assert.Equal(0, island == 4 ? save.currentSavedRoom_Plantania : save.currentSavedRoom_Vulcanio);
            Assert.True(File.Exists(Saver.currentMetaData().saveFilePath));
        }

        // The player's own ship: E at the ship boards and steers it, Tab leaves it with the shark beside it.
        [Fact]
        public void BoardTheShipAndLeaveIt()
        {
            Sea(() => UI.Wasserwelt_Schild.AddComponent<Animator>());
            Player.save.MakiBesitzteSchiff = true;
            Host.Trigger("OnTriggerEnter", shark.GetComponent<Collider>(), Ship.GetComponent<Collider>());
            Host.Tap("E");
            Assert.True(Player.save.MakiFährtImSchiff);
            Assert.True(Ship.schiffController.enabled);
            Assert.False(shark.gameObject.activeSelf);
            Ship.transform.position = new Vector3(100, 1.66f, 40);
            Host.Tap("Tab");
            Assert.False(Player.save.MakiFährtImSchiff);
            Assert.True(shark.gameObject.activeSelf);
            Assert.Equal(108f, shark.transform.position.x);
            Assert.Equal(108f, Player.save.SavedPos_Wasserwelt[0]);
        }
    }
}
