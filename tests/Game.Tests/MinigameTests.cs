/*
 * Drives each minigame through simulated play and checks its scores, medals, save data and the
 * return of control to the player. Most tests build their scene in a LoadWith callback, wiring the
 * minigame component, its trigger or NPC and the Player together. They then advance time and input
 * through Host with taps, presses, axis values, collisions, triggers and animation events. The
 * per-game fields are shared by a Load helper and the helpers after it, so a Load call must run
 * before Throw, Pot, Hit, FallThrough, Gauge or Reel reads those fields. Some tests call Restart
 * and load again to show that a value came back from the save.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The scene-building and input helpers used throughout (LoadWith, Thing, Make, At, Host,
    /// Interact, ConfirmAndCount, CloseEndScreen, Wait, Restart) come from the Minigames base
    /// class.
    /// </summary>
    public class MinigameTests : Minigames
    {
        // --- J20 Darts ---
        Dart_MinigameTrigger dartTrigger;
        Dart_Minigame dart;

        /// <summary>
        /// Lays the board out along the y axis from the centre. Red bull ends at 0.5, green ring at
        /// 1, treble band runs 5 to 5.5, double band 9.5 to 10 and the edge is at 10.
        /// DartScoresBySegmentAndRing measures its throws against these distances, so moving any
        /// point changes its expected scores.
        /// </summary>
        void LoadDarts() => LoadWith(() =>
        {
            // The dart UI starts inactive; the trigger stores it as DartGameUI and the end of the
            // first test asserts it inactive again.
            dart = Thing<Dart_Minigame>("Dart Game UI", active: false);
            dart.speed = 20;
            At(dart.MidPoint, 0, 0);
            At(dart.RoterPunktMitteAußenRand, 0, 0.5f);
            At(dart.GrünerKreisMitteAußenRand, 0, 1);
            At(dart.x3KreisBeginn, 0, 5);
            At(dart.x3KreisEnde, 0, 5.5f);
            At(dart.x2KreisBeginn, 0, 9.5f);
            At(dart.RandPoint, 0, 10);
            // The arrow rests at (0, -3); after a throw the first test expects it back at exactly
            // this position.
            At(dart.ThrowArrow, 0, -3);
            // Gives the score pop-up a child with a Text component.
            Make("Score").AddComponent<Text>().transform.SetParent(dart.ScorePopUpUI.transform);
            dartTrigger = Thing<Dart_MinigameTrigger>("Dart Trigger");
            dartTrigger.Player = Player.gameObject;
            dartTrigger.DartGameUI = dart.gameObject;
        });

        // Aim at (x, y): the sweep limits are put on that point; then two presses throw.
        void Throw(float x, float y)
        {
            // Putting all four sweep limits on one point pins the aim there, so the two Space taps
            // below throw at (x, y).
            foreach (GameObject limit in new[] { dart.IndicatorLimitLeft, dart.IndicatorLimitRight, dart.IndicatorLimitUp, dart.IndicatorLimitDown })
                At(limit, x, y);
            Host.Tap("Space");
            Host.Step();
            Host.Tap("Space");
            // Two seconds give the dart time to land before the caller reads points.
            // DartLandsOverFramesLateInASession shows the score is still unchanged 0.35 s after
            // release.
            Host.Run(2f);
        }

        [Fact]
        public void DartsCountDownFrom151ToTheEndScreenAndBestScore()
        {
            // Worked count: three bull throws of 50 take 151 to 1. The fourth throw at (0.3, 3)
            // scores 1 and reaches exactly 0, which ends the game.
            LoadDarts();
            Interact(dartTrigger);
            Assert.True(Tutor.TutorialUI.activeSelf);
            ConfirmAndCount();
            Assert.True(dart.gameRunning);
            Throw(0, 0);
            Assert.Equal(new Vector3(0, -3), dart.ThrowArrow.transform.position); // back at the hand for the next throw
            Throw(0, 0);
            Throw(0, 0);
            // 151 - 3 × 50 = 1.
            Assert.Equal(1, dart.points);
            Throw(0.3f, 3);
            Assert.Equal(0, dart.points);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            // Finishing in four throws gives silver. The medal theory below gives gold for a dart
            // score of 3 and silver for 4.
            Assert.Same(Tutor.Silber, Tutor.MedailleImgGameOver.sprite);
            // The stored best is the throw count, 4, not the points.
            Assert.Equal(4, Player.save.DartHighScore);
            // After the end screen closes, the dart UI must be inactive and the player free to
            // move again.
            CloseEndScreen();
            Assert.False(dart.gameObject.activeSelf);
            Assert.True(Player.canMove);
        }
    
        /// <summary>
        /// Distances from the centre pick the ring, and the direction picks the segment. (0.3, 3)
        /// is about 3.01 out, inside the single area of the segment just right of straight up,
        /// worth 1. (0.3, 5.2) is about 5.21 out, in the 5–5.5 treble band, so 1 × 3 = 3. (0.3,
        /// 9.7) is about 9.70 out, in the 9.5–10 double band, so 1 × 2 = 2. (3, 0) is a single in
        /// the right-hand segment, worth 10. (0, 0.8) falls between 0.5 and 1, giving 25. (0, 11)
        /// lies past the edge at 10 and scores 0.
        /// </summary>
        [Theory]
        [InlineData(0f, 0f, 50)]
        [InlineData(0f, 0.8f, 25)]
        [InlineData(0.3f, 3f, 1)]
        [InlineData(0.3f, 5.2f, 3)]
        [InlineData(0.3f, 9.7f, 2)]
        [InlineData(3f, 0f, 10)]
        [InlineData(0f, 11f, 0)]
        public void DartScoresBySegmentAndRing(float x, float y, int score)
        {
            LoadDarts();
            // GetScore is called directly, without starting a game, so only the layout from
            // LoadDarts matters here.
            Assert.Equal(score, dart.GetScore(new Vector2(x, y)));
        }

        [Fact]
        public void DartBelowZeroIsABustButCountsTheThrow()
        {
            // Four bull throws: 151 → 101 → 51 → 1, and a fourth 50 would go below zero. That
            // throw is a bust: points stay at 1, but Würfe still counts it, and the game does not
            // end.
            LoadDarts();
            Interact(dartTrigger);
            ConfirmAndCount();
            Throw(0, 0);
            Throw(0, 0);
            Throw(0, 0);
            Throw(0, 0);
            Assert.Equal(1, dart.points);
            Assert.Equal(4, dart.Würfe);
            Assert.False(Tutor.MiniGameEndUI.activeSelf);
        }

        [Fact]
        public void DartLandsOverFramesLateInASession()
        {
            LoadDarts();
            // Ten minutes of play pass before the game opens, to check that the landing still
            // takes several frames when the session is long.
            Wait(600);
            Interact(dartTrigger);
            ConfirmAndCount();
            Host.Tap("Space");
            Host.Step();
            Host.Tap("Space");
            // At 0.35 s the dart has not landed, so points are still the starting 151.
            Host.Run(0.35f);
            Assert.Equal(151, dart.points);
            Host.Run(1f);
            // After another second it has landed and a bull's 50 is taken off: 151 - 50 = 101.
            Assert.Equal(101, dart.points);
        }

        // --- J21 Volleyball ---
        [Fact]
        public void VolleyballTouchesScoreUntilTheTimeRunsOut()
        {
            // These are assigned inside the LoadWith callback and read after it returns, which is
            // why they are declared first.
            Minigame_VolleyBall game = null;
            GameObject ball = null;
            LoadWith(() =>
            {
                // The English name set here is asserted below as the game title shown on the
                // tutorial screen.
                Tutor.Wasserball_Name_Englisch = "Water volleyball";
                // The ball is a prefab, and the clone is found by its "(Clone)" name once the game
                // has spawned it.
                ball = Prefab("WasserBall", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator));
                Host.Fill(ball.AddComponent<Volleyball_Ball>());
                game = Thing<Minigame_VolleyBall>("Minigame Manager");
                game.gameObject.AddComponent<Rigidbody2D>();
                game.WasserBall = ball;
                game.p = Player;
                game.mulitiplikatorText.gameObject.AddComponent<Animator>();
                // The box is looked up by name later and used as the trigger that the ball enters.
                Make("Volleyball_SeeHundBox").AddComponent<BoxCollider2D>();
            });
            Assert.Equal("Water volleyball", Tutor.gameNameText.text);
            ConfirmAndCount();
            Assert.True(game.miniGameRunning);
            Collider2D shot = GameObject.Find("WasserBall(Clone)").GetComponent<Collider2D>();
            // Three touches against the player's collider, then one entry into the box, leave 3
            // points, so the box entry adds none.
            for (int i = 0; i < 3; i++) Host.Collide("OnCollisionEnter2D", shot, Player.GetComponent<Collider2D>());
            Host.Trigger("OnTriggerEnter2D", shot, GameObject.Find("Volleyball_SeeHundBox").GetComponent<Collider2D>());
            Assert.Equal(3, game.points);
            // The round lasts long enough that 121 seconds end it; the 3 points are then stored as
            // VolleyballScore.
            Wait(121);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Equal(3, Player.save.VolleyballScore);
            CloseEndScreen();
            // Closing the end screen starts the scene transition's FadeOut; 2.1 s later build
            // index 2 is the active scene.
            Assert.Contains("FadeOut", Object.FindObjectOfType<SceneTrans>().GetComponent<Animator>().Triggered);
            Host.Run(2.1f);
            Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

            // A new start reads the score back from the slot.
            Restart();
            // An empty load after Restart reads the save again, and the score from the earlier
            // session is still 3.
            LoadWith(() => { });
            Assert.Equal(3, Player.save.VolleyballScore);
        }

        // --- J22 Billiards ---
        BilliardTrigger table;
        BilliardMinigame billiard;

        void LoadBilliards() => LoadWith(() =>
        {
            // Two balls are made: index 0 is the black eight and index 1 another ball, placed at
            // (1, 1) and (2, 1).
            billiard = Thing<BilliardMinigame>("Billiard", 2, active: false);
            billiard.p = Player;
            // One stored position per ball, matching the two balls made below.
            billiard.BallPositions = new Vector2[2];
            for (int i = 0; i < 2; i++)
            {
                billiard.Bälle[i].AddComponent<Rigidbody2D>();
                billiard.Bälle[i].AddComponent<CircleCollider2D>();
                billiard.Bälle[i].AddComponent<BilliardKugel>().art = i == 0 ? BilliardKugel.Ballart.SchwarzeAcht : BilliardKugel.Ballart.Sonstige;
                At(billiard.Bälle[i], i + 1, 1);
            }
            billiard.WhiteBall.AddComponent<Rigidbody2D>();
            billiard.WhiteBall.AddComponent<WhiteBallBillard>();
            billiard.Dreieck.AddComponent<Animator>();
            billiard.Kö.AddComponent<Animator>();
            // The cue gets the white ball, the manager and the camera it needs to aim and shoot.
            KöController cue = Host.Fill(billiard.Kö.AddComponent<KöController>(), 2);
            cue.WhiteBall = billiard.WhiteBall;
            cue.manager = billiard;
            cue.cam = Cam.GetComponent<Camera>();
            GameObject frame = Make("Billiard Table");
            frame.AddComponent<SpriteRenderer>();
            table = Thing<BilliardTrigger>("Billiard Trigger");
            // The trigger sits under a frame object that has a SpriteRenderer.
            table.transform.SetParent(frame.transform);
            table.p = Player;
            table.BilliardObject = billiard.gameObject;
        });

        /// <summary>
        /// Every call makes a new hole wired to the manager and sends `ball` into its trigger,
        /// which counts as potting that ball.
        /// </summary>
        void Pot(GameObject ball)
        {
            BilliardHole hole = Thing<BilliardHole>("Hole");
            hole.manager = billiard;
            Host.Trigger("OnTriggerEnter2D", ball.GetComponent<Collider2D>(), hole.GetComponent<Collider2D>());
        }

        [Fact]
        public void BilliardsShotsAndPottingTheBlackLastWins()
        {
            LoadBilliards();
            Interact(table);
            ConfirmAndCount();
            Assert.True(billiard.gameRunning);
            // Holding the mouse for 0.3 s and releasing loads a shot. The shot only counts once
            // the cue animation's PushWhiteBall event fires, which gives 1 shot and a moving white
            // ball.
            Host.Press("Mouse0");
            Host.Run(0.3f);
            Host.Release("Mouse0");
            Host.Step();
            Host.AnimationEvent(billiard.Kö, "PushWhiteBall");
            Assert.Equal(1, billiard.shots);
            Assert.NotEqual(Vector2.zero, billiard.WhiteBall.GetComponent<Rigidbody2D>().velocity);
            // The plain ball goes in before the black, which is the winning order.
            Pot(billiard.Bälle[1]);
            Pot(billiard.Bälle[0]);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Same(Tutor.Gold, Tutor.MedailleImgGameOver.sprite);
            // The best stored is the shot count, 1.
            Assert.Equal(1, Player.save.BillardScore);
            Host.Tap("Space");
            // A Space tap straight away does not close the end screen; CloseEndScreen does
            // afterwards.
            Assert.True(Tutor.MiniGameEndUI.activeSelf); // locked for its first second
            CloseEndScreen();
            Assert.False(billiard.gameObject.activeSelf);
        }

        [Fact]
        public void BilliardsBlackBallFirstLosesAndKeepsNoBest()
        {
            LoadBilliards();
            Interact(table);
            ConfirmAndCount();
            // Potting the black first loses: the medal is Unranked and BillardScore stays 0.
            Pot(billiard.Bälle[0]);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Same(Tutor.Unranked, Tutor.MedailleImgGameOver.sprite);
            Assert.Equal(0, Player.save.BillardScore);
        }
    
        // --- J30 Medals and best scores ---
        [Theory]
        [InlineData("Dart", 3f, true, "Gold", "dart_Gold", "DartHighScore", 0f)]
        [InlineData("Dart", 4f, true, "Silber", null, "DartHighScore", 0f)]
        [InlineData("Wasserball", 31f, true, "Gold", "volleyball_Gold", "VolleyballScore", 31f)]
        [InlineData("GetränkMixer", 6f, true, "Silber", null, "GetränkeMixerScore", 6f)]
        [InlineData("KanonenSchuss", 41f, true, "Gold", "Kanone_Gold", "KanonenSpielScore", 41f)]
        [InlineData("Ringflug", 50f, true, "Gold", "Ringflug_Gold", "RingFlugScore", 50f)]
        [InlineData("Ringflug", 50f, false, "Unranked", null, "RingFlugScore", 0f)]
        [InlineData("Beerenjagd", 20f, false, "Unranked", null, "BeerenJagdScore", 0f)]
        [InlineData("Wettrennen", 95f, false, "Unranked", null, "WettrennenScore", 0f)]
        [InlineData("Billard", 26f, true, "Unranked", null, "BillardScore", 26f)]
        public void EndScreenGivesTheMedalAndKeepsTheBestOnlyOnAWin(string game, float score, bool won, string medal, string goldFlag, string best, float kept)
        {
            LoadWith(() => { });
            Tutor.OpenGameEndUI(game, score, () => { }, won);
            // The medal is named as a field of MinigameTutorialManager and read by reflection,
            // then compared by reference with the sprite shown.
            Assert.Same(typeof(MinigameTutorialManager).GetField(medal).GetValue(Tutor), Tutor.MedailleImgGameOver.sprite);
            foreach (var flag in typeof(PlayerSaveData).GetFields())
                if (flag.Name.EndsWith("_Gold")) Assert.Equal(flag.Name == goldFlag, flag.GetValue(Player.save));
            // The value is boxed as object, so its type must match the float `kept` as well as its
            // value.
            Assert.Equal(kept, typeof(PlayerSaveData).GetField(best).GetValue(Player.save));
        }

        [Fact]
        public void WinningTheLastGoldMedalUnlocksTheTrophyHunter()
        {
            // Achievements are cleared first so the trophy starts locked in this test.
            Steamworks.SteamUserStats.ResetAll();
            LoadWith(() => { });
            // Seven games, each won with a gold-level score. The achievement is asserted locked
            // before each call and unlocked only after the seventh.
            foreach (var (game, score) in new[] { ("Dart", 3f), ("Wasserball", 31f), ("GetränkMixer", 8f), ("Ringflug", 46f), ("Beerenjagd", 51f), ("KanonenSchuss", 41f), ("Wettrennen", 31f) })
            {
                Steamworks.SteamUserStats.GetAchievement("ACH_Trophy_Hunter", out bool before);
                Assert.False(before);
                Tutor.OpenGameEndUI(game, score, () => { }, true);
            }
            Steamworks.SteamUserStats.GetAchievement("ACH_Trophy_Hunter", out bool unlocked);
            Assert.True(unlocked);
        }

        // --- J31 Painting ---
        LeeresGemälde frame;
        DrawingMechanic drawing;

        void LoadPainting() => LoadWith(() =>
        {
            drawing = Thing<DrawingMechanic>("Draw UI", active: false);
            drawing.gameObject.AddComponent<Animator>();
            drawing.DrawUI = drawing.gameObject;
            // The palette colours are given explicitly so the colour asserts below compare against
            // known values.
            drawing.red = Color.red; drawing.blue = Color.blue; drawing.white = Color.white; drawing.black = Color.black;
            drawing.grey = Color.grey;
            frame = Thing<LeeresGemälde>("Leeres Gemälde", 3);
            frame.manager = drawing;
            frame.DrawUI = drawing.gameObject;
            frame.p = Player;
            // Every canvas pixel is moved under the drawing UI and becomes a pixel-type
            // DrawingButton.
            foreach (Image pixel in frame.pixelImagesOnUI)
            {
                pixel.transform.SetParent(drawing.transform);
                pixel.gameObject.AddComponent<DrawingButton>().type = DrawingButton.btnType.pixel;
            }
            // A single colour button, blue. The test finds it by the name "Blue".
            GameObject blue = Make("Blue");
            blue.transform.SetParent(drawing.transform);
            blue.AddComponent<Image>();
            blue.AddComponent<Button>();
            blue.AddComponent<DrawingButton>().type = DrawingButton.btnType.colorBtn;
            blue.GetComponent<DrawingButton>().color = DrawingButton.colorOfBtn.blue;
        });

        [Fact]
        public void PaintedColoursAreSavedToTheLastPixel()
        {
            LoadPainting();
            // Before painting, pixel 2 is grey.
            Assert.Equal(Color.grey, frame.pixelSprites[2].color);
            Interact(frame);
            Assert.True(drawing.gameObject.activeSelf);
            Host.Step();
            // Choosing blue, then pressing pixel 2 while Mouse0 is held, paints it. Escape and 0.6
            // s later the UI is closed.
            GameObject.Find("Blue").GetComponent<Button>().onClick.Invoke();
            Host.Press("Mouse0");
            Host.Step();
            frame.pixelImagesOnUI[2].GetComponent<DrawingButton>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
            Host.Release("Mouse0");
            Host.Tap("Escape");
            Host.Run(0.6f);
            Assert.False(drawing.gameObject.activeSelf);
            Assert.Equal(Color.blue, frame.pixelSprites[2].color);
            // Saves explicitly, because the next load after Restart must read the blue pixel back.
            Player.Save();

            Restart();
            LoadPainting();
            Assert.Equal(Color.blue, frame.pixelSprites[2].color);
            // Both the world sprite and its UI image come back blue after reloading.
            Assert.Equal(Color.blue, frame.pixelImagesOnUI[2].color);
        }

        // --- J25 Drink mixing ---
        [Fact]
        public void DrinkMixingScoresAFullGlassOfTheOrderedColourAndPays()
        {
            // Assigned in the callback and used after it returns.
            NPC_Krabby krabby = null;
            ZapfereiController bar = null;
            LoadWith(() =>
            {
                bar = Thing<ZapfereiController>("Zapferei", 3, active: false);
                bar.p = Player;
                // Glass → Fill → Liquid: the liquid sprite is two levels under the glass and
                // handed to ZapfereiGlas.
                GameObject fill = Make("Fill"), liquid = Make("Liquid");
                fill.transform.SetParent(bar.Glas.transform);
                liquid.transform.SetParent(fill.transform);
                liquid.AddComponent<SpriteRenderer>();
                bar.Glas.AddComponent<BoxCollider2D>().isTrigger = true;
                bar.Glas.AddComponent<ZapfereiGlas>().LiquidSprite = liquid;
                bar.BestellungPrefab = Prefab("Bestellung", typeof(Rigidbody2D));
                // The order prefab gets a "Sauce" child with a SpriteRenderer.
                new GameObject("Sauce", typeof(SpriteRenderer)).transform.SetParent(bar.BestellungPrefab.transform);
                krabby = Lines(Thing<NPC_Krabby>("Krabby"));
                krabby.p = Player;
                krabby.ZapfereiObject = bar.gameObject;
            });
            // A fixed seed makes the ordered colour the same on every run.
            Random.InitState(1);
            Interact(krabby);
            Accept(krabby.OkIchHelfAusBtn);
            Assert.True(Tutor.TutorialUI.activeSelf);
            ConfirmAndCount();
            Assert.True(bar.minigameRunning);
            Color order = bar.currentC;
            float sum = order.r + order.g + order.b;
            // Splits 50 drops by the order's channel shares. For an order (0.6, 0.3, 0.1) the sum
            // is 1, so 30 red, 15 green and the other 5 blue.
            int red = Mathf.RoundToInt(50 * order.r / sum), green = Mathf.RoundToInt(50 * order.g / sum);
            for (int i = 0; i < 50; i++)
            {
                GameObject drop = new GameObject("Drop", typeof(CircleCollider2D));
                drop.AddComponent<LiquidParticle>().c = i < red ? LiquidParticle.color.red : i < red + green ? LiquidParticle.color.green : LiquidParticle.color.blue;
                // Each drop enters the glass's trigger, filling it drop by drop in the ordered
                // ratio.
                Host.Trigger("OnTriggerEnter2D", drop.GetComponent<Collider2D>(), bar.Glas.GetComponent<Collider2D>());
            }
            Host.Step();
            // A full glass of the ordered colour scores one point.
            Assert.Equal(1, bar.points);
            Wait(91);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            // Ninety-one seconds end the round. The coins are 10 and the best score stored is 1.
            Assert.Equal(10, Player.save.coinsSaved);
            Assert.Equal(1, Player.save.GetränkeMixerScore);
            CloseEndScreen();
            Assert.False(bar.gameObject.activeSelf);
        }

        /// <summary>
        /// Each channel may differ by up to 0.6. Row 1 differs by 0.5, 0.2 and 0.3 and matches. Row
        /// 2 misses on blue, 1 − 0.39 = 0.61. Rows 3 and 4 put the limit between 0.6 (match) and
        /// 0.61 (no match).
        /// </summary>
        [Theory]
        [InlineData(1f, 0f, 0f, 0.5f, 0.2f, 0.3f, true)]
        [InlineData(1f, 1f, 1f, 0.4f, 0.4f, 0.39f, false)]
        [InlineData(0f, 0f, 0f, 0.6f, 0f, 0f, true)]
        [InlineData(0f, 0f, 0f, 0f, 0f, 0.61f, false)]
        public void DrinkMatchesTheOrderWithinToleranceOnEachChannel(float r, float g, float b, float r2, float g2, float b2, bool match)
        {
            GameObject counter = Make("Bar");
            // Deactivating the object first means AddComponent runs no Awake, so ColorEquals works
            // on an otherwise untouched controller.
            counter.SetActive(false);
            var bar = counter.AddComponent<ZapfereiController>();
            Assert.Equal(match, bar.ColorEquals(new Color(r, g, b), new Color(r2, g2, b2)));
            // A match also adds one point, so ColorEquals changes state as well as returning a
            // result.
            Assert.Equal(match ? 1 : 0, bar.points);
        }

        // --- J29 Scratch card ---
        [Theory]
        [InlineData(1, true)]
        [InlineData(2, false)]
        public void ScratchCardBoughtFromTheSnakePaysOnAWin(int seed, bool win)
        {
            // Seed 1 gives a winning card and seed 2 a losing one.
            NPC_LotterieSchlange snake = null;
            Rubellos card = null;
            LoadWith(() =>
            {
                card = Thing<Rubellos>("Los", active: false);
                card.gameObject.AddComponent<Animator>();
                card.RubellosVisual.AddComponent<Image>();
                // The scratch object starts hidden.
                card.ScratchObj.SetActive(false);
                snake = Lines(Thing<NPC_LotterieSchlange>("Lotterie Schlange"));
                snake.p = Player;
                snake.Los = card.gameObject;
                // At a price of 50 and 60 coins, buying leaves 10.
                snake.RubellosPreis = 50;
            });
            Player.save.coinsSaved = 60;
            Interact(snake);
            // The seed is set after talking to the snake and just before buying, so the card's
            // draw follows it.
            Random.InitState(seed);
            Accept(snake.RubellosKaufenButton);
            Host.Run(0.2f);
            Assert.True(card.gameObject.activeSelf);
            Assert.Equal(10, Player.save.coinsSaved);
            // Three Space taps, each followed by 0.6 s, scratch the card fully, after which its
            // visual is hidden.
            for (int i = 0; i < 3; i++) { Host.Tap("Space"); Host.Run(0.6f); }
            Assert.False(card.RubellosVisual.activeSelf);
            // A win pays 300 on top of the 10 left; a loss leaves 10.
            Assert.Equal(win ? 310 : 10, Player.save.coinsSaved);
            Host.Run(1f);
            // A second later, one more Space tap closes the card and frees the player.
            Host.Tap("Space");
            Host.Run(0.5f);
            Assert.False(card.gameObject.activeSelf);
            Assert.True(Player.canMove);
        }
    
        // --- J27 Ring flight ---
        [Fact]
        public void RingFlightIsWonByFlyingThroughEveryRing()
        {
            Ringflug_Manager ringflug = null;
            Pelipe_Controller pelipe = null;
            LoadWith(() =>
            {
                // The manager's existing children are moved under a separate UI object. That way
                // GetComponentsInChildren<BoxCollider> sees only the two rings added here.
                ringflug = Host.Fill(Make("Ringflug Manager").AddComponent<Ringflug_Manager>());
                Transform ui = Make("Ringflug UI").transform;
                while (ringflug.transform.childCount > 0) ringflug.transform.GetChild(0).SetParent(ui);
                for (int i = 0; i < 2; i++)
                    new GameObject("Ring " + i, typeof(BoxCollider)).transform.SetParent(ringflug.transform);
                foreach (BoxCollider ring in ringflug.GetComponentsInChildren<BoxCollider>()) ring.isTrigger = true;
                ringflug.pelipePlayer = Player;
                // The flight starts from a 60-second timer.
                ringflug.timer = 60;
                pelipe = Host.Fill(new GameObject("Pelipe", typeof(Rigidbody), typeof(BoxCollider), typeof(Animator)).AddComponent<Pelipe_Controller>());
                for (int i = 0; i < 2; i++)
                    new GameObject("Trail " + i, typeof(ParticleSystem)).transform.SetParent(pelipe.PelipeTrail.transform);
                pelipe.p = Player;
                ringflug.pelipeController = pelipe;
            });
            // The start coroutine runs directly, with no NPC; after 5 s the player can move.
            ringflug.StartCoroutine(ringflug.StartMinigame());
            Host.Run(5f);
            Assert.True(Player.canMove);
            foreach (BoxCollider ring in ringflug.GetComponentsInChildren<BoxCollider>())
            {
                // Each ring is entered twice, yet the score is 2 for two rings, so entering a ring
                // again adds nothing.
                Host.Trigger("OnTriggerEnter", pelipe.GetComponent<Collider>(), ring);
                Host.Trigger("OnTriggerEnter", pelipe.GetComponent<Collider>(), ring);
            }
            Assert.Equal(2, ringflug.score);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Same(Tutor.Gold, Tutor.MedailleImgGameOver.sprite);
            Assert.True(Player.save.Ringflug_Gold);
            // Flying through the last ring wins gold, and a RingFlugScore between 54 and 56 is
            // stored.
            Assert.InRange(Player.save.RingFlugScore, 54f, 56f);
        }
    
        // --- J23 Berry catching ---
        [Fact]
        public void BerriesPausedAndResumedWithinOneDelayKeepOneSpawnLoop()
        {
            BeerenSpawnerMinigame spawner = null;
            LoadWith(() =>
            {
                GameObject game = Make("Beerenjagd Minigame");
                // The game object starts inactive and is switched on below, which starts spawning.
                game.SetActive(false);
                spawner = Lines(Host.Fill(Make("Minigame Manager").AddComponent<BeerenSpawnerMinigame>()));
                spawner.transform.SetParent(game.transform);
                spawner.Beere = Prefab("Beere", typeof(Rigidbody2D), typeof(CircleCollider2D));
                Host.Fill(spawner.Beere.AddComponent<BeereFürMinigame>());
            });
            spawner.transform.parent.gameObject.SetActive(true);
            // After 5.1 s exactly one berry exists.
            Host.Run(5.1f);
            Assert.Single(spawner.Beeren);
            // Tab opens the pause, and the Verlassen button resumes. This happens within one spawn
            // delay, and 2.2 s later there are 3 berries, no more than a single spawn loop would
            // make.
            Host.Tap("Tab");
            Host.Run(0.6f);
            spawner.VerlassenButton.onClick.Invoke();
            Host.Run(2.2f);
            Assert.Equal(3, spawner.Beeren.Count);

            // Out of lives the end screen shows, and the pause key no longer opens the quit dialogue.
            for (int i = 0; i < 3; i++) spawner.LebenVerloren();
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Host.Tap("Tab");
            Host.Run(0.6f);
            Assert.False(spawner.DialogueUI.activeSelf);
        }

        // --- J24 Cannon ---
        NPC_AlterSteinDämon demon;
        KanonenMinispiel_FelsSpawner rocks;
        KanoneMovement cannon;

        void LoadCannon() => LoadWith(() =>
        {
            GameObject game = Make("Kanonen Minigame");
            rocks = Thing<KanonenMinispiel_FelsSpawner>("Fels Spawner");
            rocks.transform.SetParent(game.transform);
            // The rock list is given before any spawn, so Assert.Single and FallThrough can read
            // it from the first rock.
            rocks.Felsen = new System.Collections.Generic.List<KanonenMiniSpiel_Fels>();
            rocks.Fels = Prefab("Fels", typeof(Rigidbody2D), typeof(BoxCollider2D));
            Host.Fill(rocks.Fels.AddComponent<KanonenMiniSpiel_Fels>());
            rocks.p = Player;
            cannon = Make("Kanone").AddComponent<KanoneMovement>();
            cannon.transform.SetParent(game.transform);
            cannon.rb = cannon.gameObject.AddComponent<Rigidbody2D>();
            rocks.kanoneAnim = cannon.gameObject.AddComponent<Animator>();
            // The cannon moves at speed 5, which appears as the velocity asserted after a
            // Horizontal input of 1.
            Host.Fill(cannon).spawner = rocks;
            cannon.speed = 5;
            cannon.Kugel = Prefab("Kugel", typeof(Rigidbody2D), typeof(CircleCollider2D));
            cannon.Kugel.AddComponent<KanonenKugel>().rb = cannon.Kugel.GetComponent<Rigidbody2D>();
            Host.Fill(Make("Cam (Kanonen Minigame)").AddComponent<CamerFollow>()).transform.SetParent(game.transform);
            // Everything is built under the game object before it is switched off; the demon's
            // MinispielObj is switched on when play starts.
            game.SetActive(false);
            demon = Lines(Thing<NPC_AlterSteinDämon>("Alter Stein Dämon", 1));
            demon.p = Player;
            demon.MinispielObj = game;
            demon.spawner = rocks;
            // The spawner and the demon point at each other.
            rocks.ai = demon;
        });

        // The cannon fires (its animation's event) and the ball meets `rock`.
        void Hit(KanonenMiniSpiel_Fels rock)
        {
            // The Shoot event spawns the ball, which is found by its clone name. A step after the
            // trigger lets the hit take effect, or be destroyed, before the caller checks.
            Host.AnimationEvent(cannon.gameObject, "Shoot");
            Host.Trigger("OnTriggerEnter2D", GameObject.Find("Kugel(Clone)").GetComponent<Collider2D>(), rock.GetComponent<Collider2D>());
            Host.Step();
        }

        // The newest rock falls into the spawner's trigger at the bottom.
        void FallThrough() =>
            Host.Trigger("OnTriggerEnter2D", rocks.Felsen[rocks.Felsen.Count - 1].GetComponent<Collider2D>(), rocks.GetComponent<Collider2D>());

        [Fact]
        public void CannonBreaksRocksUntilThreeFallThroughAndGivesTheHudBack()
        {
            LoadCannon();
            Interact(demon);
            Accept(demon.OkIchHelfAusBtn);
            Assert.True(Tutor.TutorialUI.activeSelf);
            ConfirmAndCount();
            Assert.True(rocks.start);
            // While the cannon game runs, the cutscene HUD is hidden; closing the end screen turns
            // it back on.
            Assert.False(UI.DeactiveUIInCutscene.activeSelf);
            Host.SetAxis("Horizontal", 1);
            Host.Run(0.1f);
            Host.SetAxis("Horizontal", 0);
            Assert.Equal(5, cannon.rb.velocity.x);
            Host.Run(3f);
            KanonenMiniSpiel_Fels rock = Assert.Single(rocks.Felsen);
            // With life 2 the first hit leaves the rock alive, and Unity's bool conversion of the
            // destroyed object is false only after the second hit.
            rock.life = 2;
            Hit(rock);
            Assert.True(rock);
            Assert.Equal(0, rocks.rocksDestroyed);
            Hit(rock);
            Assert.False(rock);
            Assert.Equal(1, rocks.rocksDestroyed);
            // Three rocks falling through use the three lives and end the game. The score stored
            // is the single rock destroyed.
            for (int i = 0; i < 3; i++) { Host.Run(3f); FallThrough(); }
            Assert.Equal(0, rocks.life);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Equal(1, Player.save.KanonenSpielScore);
            CloseEndScreen();
            Assert.False(demon.MinispielObj.activeSelf);
            Assert.True(Player.canMove);
            Assert.True(UI.DeactiveUIInCutscene.activeSelf);
        }

        /// <summary>
        /// Break counts set how fast the next rock falls and how long spawns wait. 7 broken gives
        /// speed 5 and 3 s, 8 gives 6 and 2.5 s, and 40 gives 9 and 1 s, so the step happens
        /// between 7 and 8.
        /// </summary>
        [Theory]
        [InlineData(7, 5f, 3f)]
        [InlineData(8, 6f, 2.5f)]
        [InlineData(40, 9f, 1f)]
        public void CannonRocksFallFasterAndComeQuickerAsMoreBreak(int broken, float speed, float delay)
        {
            LoadCannon();
            // StartZapferei starts the game directly, skipping the NPC dialogue.
            demon.StartZapferei();
            Host.Run(5.1f);
            // destroyedARock is called once for each broken rock before the spawn whose speed is
            // read.
            for (int i = 0; i < broken; i++) rocks.destroyedARock();
            rocks.SpawnFels();
            Assert.Equal(speed, rocks.Felsen[0].speed);
            Assert.Equal(delay, rocks.delayBetweenSpawns);
        }

        [Fact]
        public void CannonRockFallingWhileTheQuitQuestionIsOpenCostsNoLifeAndQuittingRestoresTheLevel()
        {
            LoadCannon();
            // The quit dialogue needs an Animator, and both buttons get a text label.
            rocks.DialogueUI.AddComponent<Animator>();
            foreach (Button b in new[] { rocks.ÖffnenButton, rocks.VerlassenButton })
                Make("Label").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(b.transform);
            demon.StartZapferei();
            Host.Run(5.1f);
            rocks.SpawnFels();
            rocks.SpawnFels();
            // Two rocks, then Tab: the game is paused (start is false).
            Host.Tap("Tab");
            Host.Run(0.6f);
            Assert.False(rocks.start);
            // A rock falling while the dialogue is open costs no life (still 3) and leaves one
            // rock in the list.
            FallThrough();
            Assert.Equal(3, rocks.life);
            KanonenMiniSpiel_Fels left = Assert.Single(rocks.Felsen);
            // This button leaves the game. Afterwards the level's default audio and HUD return,
            // the last rock is destroyed, the list is empty and the cannon animation gets
            // StopShooting.
            rocks.ÖffnenButton.onClick.Invoke();
            Host.Step();
            Assert.False(demon.MinispielObj.activeSelf);
            Assert.True(Player.canMove);
            Assert.Same(Sound.defaultAudio, Sound.audioSource.clip);
            Assert.True(UI.DeactiveUIInCutscene.activeSelf);
            Assert.False(left);
            Assert.Empty(rocks.Felsen);
            Assert.Contains("StopShooting", rocks.kanoneAnim.Triggered);
        }

        // --- J26 Narwhal race ---
        NPC_NarWaalWettrennen naro;
        NarwaalWettrennen narwal;
        VisualisiereStrecke route;

        void LoadRace() => LoadWith(() =>
        {
            GameObject strecke = Make("Strecke");
            // Four waypoints, 10 apart in x, at x = 343.11, 353.11, 363.11 and 373.11, all at y
            // 18.57.
            for (int i = 1; i <= 4; i++)
            {
                GameObject point = Make("Wegpunkt " + i);
                point.transform.SetParent(strecke.transform);
                At(point, 333.11f + 10 * i, 18.57f);
            }
            route = Make("Strecke Visualisierung").AddComponent<VisualisiereStrecke>();
            route.StreckeParent = strecke.transform;
            GameObject race = Make("Wettrennen");
            race.SetActive(false);
            narwal = Make("Narwal").AddComponent<NarwaalWettrennen>();
            narwal.transform.SetParent(race.transform);
            narwal.rb = narwal.gameObject.AddComponent<Rigidbody2D>();
            // The goal camera starts off.
            Host.Fill(narwal).CameraAtGoal.SetActive(false);
            // The timer sign gets a "Zeit" text.
            Make("Zeit").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(UI.TimerSign.transform);
            Thing<NarwaalZiellinie>("Ziellinie").transform.SetParent(race.transform);
            naro = Lines(Thing<NPC_NarWaalWettrennen>("Naro"));
            naro.p = Player;
            naro.narwalAI = narwal;
            naro.ZapfereiObject = race;
            // The race costs 80, but only on a loss. The winning test keeps 100 coins; the losing
            // one ends at 20.
            naro.coinsBenötigt = 80;
            naro.OkIchHelfAusBtn.transform.localPosition = new Vector3(0, -806, 0);
            narwal.ai = naro;
            // The player gets a Betterjump component for the race.
            Player.gameObject.AddComponent<Betterjump>();
        });

        [Fact]
        public void RaceWonAtTheFinishLineKeepsTheTimeAndGivesTheMap()
        {
            LoadRace();
            Player.save.coinsSaved = 100;
            Interact(naro);
            Accept(naro.OkIchHelfAusBtn);
            Assert.True(Tutor.TutorialUI.activeSelf);
            ConfirmAndCount();
            Assert.True(narwal.raceStart);
            // Forty seconds pass before the player crosses the finish, so the kept time lies
            // between 40 and 41.
            Wait(40);
            Host.Trigger("OnTriggerEnter2D", Player.GetComponent<Collider2D>(), GameObject.Find("Ziellinie").GetComponent<Collider2D>());
            Host.Run(3.1f);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.InRange(Player.save.WettrennenScore, 40f, 41f);
            CloseEndScreen();
            Assert.False(narwal.transform.parent.gameObject.activeSelf);
            // A Space tap and the OK on the map screen give the map: gotDungeon3Map is set and
            // "Karte" added to the items.
            Host.Tap("Space");
            Host.Run(0.4f);
            UI.OkMapUpgradedBtn.onClick.Invoke();
            Host.Run(0.6f);
            Assert.True(Player.save.gotDungeon3Map);
            Assert.Contains("Karte", Player.save.Items);
            Assert.Equal(100, Player.save.coinsSaved);
            Assert.True(Player.canMove);
        }

        [Fact]
        public void NarwhalSwimsTheRouteOnwardFromItsThirdPointAndWinsAtTheLast()
        {
            LoadRace();
            Player.save.coinsSaved = 100;
            naro.StartZapferei();
            Host.Run(5.1f);
            // The narwhal's first target is route point 2. Moving it onto each target and stepping
            // makes the next point its target, until the last one.
            for (int i = 2; i < route.Strecke.Length; i++)
            {
                Assert.Same(route.Strecke[i], narwal.nextWayPoint);
                narwal.transform.position = narwal.nextWayPoint.position;
                Host.Step();
            }
            Host.Run(3.1f);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            // The narwhal winning means a loss for the player: Unranked, no time kept and 80 coins
            // taken.
            Assert.Same(Tutor.Unranked, Tutor.MedailleImgGameOver.sprite);
            Assert.Equal(0f, Player.save.WettrennenScore);
            CloseEndScreen();
            Host.Tap("Space");
            Host.Run(0.4f);
            Assert.Equal(20, Player.save.coinsSaved);
        }

        // --- J28 Fishing ---
        FishingSpot spot;

        void LoadFishing()
        {
            LoadWith(() =>
            {
                spot = Thing<FishingSpot>("Angelstelle", 3);
                spot.p = Player;
                string[] fish = { "Goldbarsch", "Emeraldperch", "Blueperch" };
                // The fish are renamed so that a catch can be asserted by name.
                for (int i = 0; i < 3; i++) spot.possibleFishes[i].name = fish[i];
                spot.FishingUI.AddComponent<Animator>();
                new GameObject("Rolle", typeof(AudioSource)).transform.SetParent(spot.FishingUI.transform);
                spot.FishingUI.SetActive(false);
                spot.AngelRadRotation.AddComponent<RotateObject>();
                spot.DialogueUI.AddComponent<Animator>();
                spot.DialogueUI.SetActive(false);
                Movement.AngelnSprechblase.AddComponent<Animator>();
                // A ground layer and collider are added under the player, on the mask the movement
                // checks against.
                Movement.ground = LayerMask.GetMask("Ground");
                GameObject ground = Make("Ground");
                ground.layer = LayerMask.NameToLayer("Ground");
                ground.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.2f);
                Inventory.Fische = new Fisch[6];
                for (int i = 0; i < 6; i++)
                    Inventory.Fische[i] = new Fisch { name_Englisch = "Fish " + i, description_Englisch = "", Fundort_Englisch = "", Seltenheit = i % 3 + 1 };
                Inventory.FischBuchUI.SetActive(false);
                Inventory.Smaragdbarsch.AddComponent<Image>();
            });
            // The ground under the player where the save has put it.
            At(GameObject.Find("Ground"), Player.transform.position.x, Player.transform.position.y - 0.1f);
            Host.Step();
        }

        // The gauge swings between borders both put at height y.
        void Gauge(float y)
        {
            // Both borders at the same height. The catching test uses 50, and the escaping test
            // uses 0.
            At(spot.IndicatorBorderTop.gameObject, 0, y);
            At(spot.IndicatorBorderBottom.gameObject, 0, y);
        }

        // Waits at the spot until a fish bites, then strikes and stops the gauge.
        void Reel()
        {
            // Waits up to 40 × 0.5 = 20 s for a bite. The first Space strikes and opens the gauge,
            // and the second stops it.
            for (int i = 0; i < 40 && !spot.fischAnAngel; i++) Host.Run(0.5f);
            Host.Tap("Space");
            Assert.True(spot.FishingUI.activeSelf);
            Host.Tap("Space");
        }

        [Fact]
        public void FishingCatchesAFishIntoTheBagAndTheFishBook()
        {
            LoadFishing();
            Gauge(50);
            Player.save.Items.Add("FishingRod");
            // Seed 5 makes the bite an Emeraldperch.
            Random.InitState(5);
            Interact(spot);
            Assert.True(spot.waitingForFisch);
            Reel();
            Host.Run(0.6f);
            Assert.Equal("Emeraldperch", spot.FischAnDerAngel.name);
            Assert.Contains("Emeraldperch", Player.save.Items);
            // An Emeraldperch sets the emerald-perch flag as well as going into the items.
            Assert.True(Player.save.SmaragdBarschGefunden);
            UI.OKButton.onClick.Invoke();
            Host.Run(1f);
            Assert.True(Player.canMove);
            Assert.False(spot.FishingUI.activeSelf);
            Inventory.FischBuchBtn.onClick.Invoke();
            Assert.True(Inventory.FischBuchUI.activeSelf);
            // The book's first page shows "----" for rarity.
            Assert.Equal("----", Inventory.fischSeltenheitText.text);
            Inventory.nextFishBtn.onClick.Invoke();
            Assert.Equal("FISH 1", Inventory.fischNameText.text);
            // The next page is Fische[1]: its name in capitals, and Seltenheit 2 shown as "RARE".
            Assert.Equal("RARE", Inventory.fischSeltenheitText.text);
        }

        [Fact]
        public void FishStoppedOutsideTheZoneEscapesAndFreesThePlayer()
        {
            LoadFishing();
            Gauge(0);
            Player.save.Items.Add("FishingRod");
            Vector3 before = Player.transform.position;
            // Seed 2, and the gauge at height 0, make the fish escape. The only item stays the
            // rod, and the player ends where they started.
            Random.InitState(2);
            Interact(spot);
            Reel();
            Assert.True(spot.DialogueUI.activeSelf);
            Host.Tap("Space");
            Host.Run(1f);
            Assert.False(spot.DialogueUI.activeSelf);
            Assert.False(spot.FishingUI.activeSelf);
            Assert.Single(Player.save.Items);
            Assert.True(Player.canMove);
            Assert.Equal(before, Player.transform.position);
        }

        [Fact]
        public void RarerFishBiteLessOftenAndSwingTheGaugeFaster()
        {
            LoadFishing();
            Random.InitState(1);
            var counts = new int[3];
            // 1100 picks split near 2:4:5, about 200, 400 and 500. The first fish is the rarest.
            for (int i = 0; i < 1100; i++)
            {
                int fish = System.Array.IndexOf(spot.possibleFishes, spot.chooseFish());
                counts[fish]++;
                // Each pick also sets the gauge speed: 5, 3 and 2 for fish 0, 1 and 2, so the
                // rarest swings fastest.
                Assert.Equal(new[] { 5f, 3f, 2f }[fish], spot.speedOfIndicator);
            }
            Assert.InRange(counts[0], 150, 250);
            Assert.InRange(counts[1], 340, 460);
            Assert.InRange(counts[2], 440, 560);
        }
    }
}
