/*
 * Pool callbacks for Enemy: Create builds a new enemy, Retain shows it, Release resets its hit and
 * movement state before hiding it, and Clean destroys it.
 */
using Common.Pool;
using DG.Tweening;
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    public class EnemyCreator : PoolItemCreator<Enemy>
    {

        public override Enemy Create()
        {
            return new Enemy();
        }

        public override void Retain(Enemy item)
        {
            item.ResGameObject.SetActive(true);
        }

        public override void Release(Enemy item)
        {
            item.Reset();
            item.ResGameObject.SetActive(false);
        }

        public override void Clean(Enemy item)
        {
            item.Dispose();
        }

    }
}
