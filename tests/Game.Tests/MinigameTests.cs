using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MinigameTests : Minigames
    {
        // --- J20 Darts ---
        Dart_MinigameTrigger dartTrigger;
        Dart_Minigame dart;

        void LoadDarts() => LoadWith(() =>
        {
            dart = Thing<Dart_Minigame>("Dart Game UI", active: false);
            dart.speed = 20;
            At(dart.MidPoint, 0, 0);
            At(dart.RoterPunktMitteAußenRand, 0, 0.5f);
            At(dart.GrünerKreisMitteAußenRand, 0, 1);
            At(dart.x3KreisBeginn, 0, 5);
            At(dart.x3KreisEnde, 0, 5.5f);
            At(dart.x2KreisBeginn, 0, 9.5f);
            At(dart.RandPoint, 0, 10);
            At(dart.ThrowArrow, 0, -3);
            Make("Score").AddComponent<Text>().transform.SetParent(dart.ScorePopUpUI.transform);
            dartTrigger = Thing<Dart_MinigameTrigger>("Dart Trigger");
            dartTrigger.Player = Player.gameObject;
            dartTrigger.DartGameUI = dart.gameObject;
        });

        // Aim at (x, y): the sweep limits are put on that point; then two presses throw.
        void Throw(float x, float y)
        {
            foreach (GameObject limit in new[] { dart.IndicatorLimitLeft, dart.IndicatorLimitRight, dart.IndicatorLimitUp, dart.IndicatorLimitDown })
                At(limit, x, y);
            Host.Tap("Space");
            Host.Step();
            Host.Tap("Space");
            Host.Run(2f);
        }

        [Fact]
        public void DartsCountDownFrom151ToTheEndScreenAndBestScore()
        {
            LoadDarts();
            Interact(dartTrigger);
            Assert.True(Tutor.TutorialUI.activeSelf);
            ConfirmAndCount();
            Assert.True(dart.gameRunning);
            Throw(0, 0);
            Throw(0, 0);
            Throw(0, 0);
            Assert.Equal(1, dart.points);
            Throw(0.3f, 3);
            Assert.Equal(0, dart.points);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Same(Tutor.Silber, Tutor.MedailleImgGameOver.sprite);
            Assert.Equal(4, Player.save.DartHighScore);
            CloseEndScreen();
            Assert.False(dart.gameObject.activeSelf);
            Assert.True(Player.canMove);
        }
    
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
            Assert.Equal(score, dart.GetScore(new Vector2(x, y)));
        }

        [Fact]
        public void DartBelowZeroIsABustButCountsTheThrow()
        {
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
            Wait(600);
            Interact(dartTrigger);
            ConfirmAndCount();
            Host.Tap("Space");
            Host.Step();
            Host.Tap("Space");
            Host.Run(0.35f);
            Assert.Equal(151, dart.points);
            Host.Run(1f);
            Assert.Equal(101, dart.points);
        }

        // --- J21 Volleyball ---
        [Fact]
        public void VolleyballTouchesScoreUntilTheTimeRunsOut()
        {
            Minigame_VolleyBall game = null;
            GameObject ball = null;
            LoadWith(() =>
            {
                Tutor.Wasserball_Name_Englisch = "Water volleyball";
                ball = Prefab("WasserBall", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator));
                Host.Fill(ball.AddComponent<Volleyball_Ball>());
                game = Thing<Minigame_VolleyBall>("Minigame Manager");
                game.gameObject.AddComponent<Rigidbody2D>();
                game.WasserBall = ball;
                game.p = Player;
                game.mulitiplikatorText.gameObject.AddComponent<Animator>();
                Make("Volleyball_SeeHundBox").AddComponent<BoxCollider2D>();
            });
            Assert.Equal("Water volleyball", Tutor.gameNameText.text);
            ConfirmAndCount();
            Assert.True(game.miniGameRunning);
            Collider2D shot = GameObject.Find("WasserBall(Clone)").GetComponent<Collider2D>();
            for (int i = 0; i < 3; i++) Host.Collide("OnCollisionEnter2D", shot, Player.GetComponent<Collider2D>());
            Host.Trigger("OnTriggerEnter2D", shot, GameObject.Find("Volleyball_SeeHundBox").GetComponent<Collider2D>());
            Assert.Equal(3, game.points);
            Wait(121);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Equal(3, Player.save.VolleyballScore);
            CloseEndScreen();
            Assert.Contains("FadeOut", Object.FindObjectOfType<SceneTrans>().GetComponent<Animator>().Triggered);
        }

        // --- J22 Billiards ---
        BilliardTrigger table;
        BilliardMinigame billiard;

        void LoadBilliards() => LoadWith(() =>
        {
            billiard = Thing<BilliardMinigame>("Billiard", 2, active: false);
            billiard.p = Player;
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
            KöController cue = Host.Fill(billiard.Kö.AddComponent<KöController>(), 2);
            cue.WhiteBall = billiard.WhiteBall;
            cue.manager = billiard;
            cue.cam = Cam.GetComponent<Camera>();
            GameObject frame = Make("Billiard Table");
            frame.AddComponent<SpriteRenderer>();
            table = Thing<BilliardTrigger>("Billiard Trigger");
            table.transform.SetParent(frame.transform);
            table.p = Player;
            table.BilliardObject = billiard.gameObject;
        });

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
            Host.Press("Mouse0");
            Host.Run(0.3f);
            Host.Release("Mouse0");
            Host.Step();
            Host.AnimationEvent(billiard.Kö, "PushWhiteBall");
            Assert.Equal(1, billiard.shots);
            Assert.NotEqual(Vector2.zero, billiard.WhiteBall.GetComponent<Rigidbody2D>().velocity);
            Pot(billiard.Bälle[1]);
            Pot(billiard.Bälle[0]);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Same(Tutor.Gold, Tutor.MedailleImgGameOver.sprite);
            Assert.Equal(1, Player.save.BillardScore);
            CloseEndScreen();
            Assert.False(billiard.gameObject.activeSelf);
        }

        [Fact]
        public void BilliardsBlackBallFirstLosesAndKeepsNoBest()
        {
            LoadBilliards();
            Interact(table);
            ConfirmAndCount();
            Pot(billiard.Bälle[0]);
            Assert.True(Tutor.MiniGameEndUI.activeSelf);
            Assert.Same(Tutor.Unranked, Tutor.MedailleImgGameOver.sprite);
            Assert.Equal(0, Player.save.BillardScore);
        }
    }
}
