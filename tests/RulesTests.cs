/*
 * Checks two battle rules on objects built directly, with no host or scene start: how speed
 * multiples combine, and one enemy move step against a wall.
 */
using Play.Scene;
using Play.Scene.Impl.Battle;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The battle's rules that need no start.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void SpeedMultiplesInForceAreMultipliedAndGoBackToOneWhenNoneAre()
        {
            BattleScene scene = new BattleScene(new SceneContext("battle"), null);

            // Multiples are kept per key and multiplied: 0.5 * 0.4 = 0.2. Setting key 1 again to
            // 0.25 replaces its old value, giving 0.25 * 0.4 = 0.1.
            scene.AddSpeedMultiple(1, 0.5f);
            scene.AddSpeedMultiple(2, 0.4f);
            Assert.Equal(0.2f, scene.SpeedMultiple, 5);
            scene.AddSpeedMultiple(1, 0.25f);
            Assert.Equal(0.1f, scene.SpeedMultiple, 5);
            scene.RemoveSpeedMultiple(1);
            Assert.Equal(0.4f, scene.SpeedMultiple, 5);
            // With no keys left, the multiple is exactly 1.
            scene.RemoveSpeedMultiple(2);
            Assert.Equal(1f, scene.SpeedMultiple);
        }

        [Fact]
        public void EnemyBouncesOffTheWallAndStaysInsideTheField()
        {
            Enemy enemy = new Enemy();
            enemy.Position = new Vector2(0.5f, 5);
            enemy.MoveDirection = Vector2.left;

            // Moving left from x = 0.5 toward the wall at x = 0, the enemy is expected back at x =
            // 0.9, with y unchanged and now heading right.
            enemy.Move(0.25f, new Rect(0, 0, 6.5f, 10.6f), 2);

            Assert.Equal(0.2f + 1 - 0.3f, enemy.Position.x, 4);
            Assert.Equal(5, enemy.Position.y, 4);
            Assert.Equal(Vector2.right, enemy.MoveDirection);
        }
    }
}
