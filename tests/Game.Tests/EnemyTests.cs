using System;
using System.Collections.Generic;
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
        };

        // J38: an enemy hurts the player on contact, takes the sword's hits, dies with 2-4 coins as a
        // ghost, and is back whole when its room is entered again.
        [Theory]
        [InlineData("Bat")]
        [InlineData("Flyrus")]
        [InlineData("KrabbelSpinne")]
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
            Assert.Empty(Debug.Errors.FindAll(e => !e.Contains("Serialization")));
        }
    }
}
