/*
 * Carries the enemy as event data; the coin controller casts evt.Data to this on "enemy_hit".
 */
namespace Play.Scene.Impl.Battle
{
    public struct EnemyData
    {
        public Enemy enemy;
        public EnemyData(Enemy enemy)
        {
            this.enemy = enemy;
        }
    }
}
