/*
 * Pool callbacks for Coin: Create builds a new coin, Retain and Release activate and deactivate
 * its GameObject, and Clean destroys it.
 */
using Common.Pool;
using UnityEngine;

namespace Play.Scene.Impl.Battle
{
    public class CoinCreator : PoolItemCreator<Coin>
    {

        public override Coin Create()
        {
            return new Coin();
        }

        public override void Retain(Coin item)
        {
            item.ResGameObject.SetActive(true);
        }

        public override void Release(Coin item)
        {
            item.ResGameObject.SetActive(false);
        }

        public override void Clean(Coin item)
        {
            item.Dispose();
        }

    }
}
