/*
 * Advances model.Time by each frame's time while the battle is started; the enemy spawner and HUD
 * clock read that value.
 */
using Play.Scene.Impl.Battle.Model;
using Common.Event;

namespace Play.Scene.Impl.Battle
{

    /**
     * 时间控制器
     * */
    public class BattleTimeController : BattleController
    {

        public BattleTimeController(BattleScene scene, BattleModel model, EventDispatcher eventDispatcher) : base(scene, model, eventDispatcher)
        {

        }

        public override void Update(float time)
        {
            if (!isStart)
            {
                return;
            }
            model.Time += time;
        }

    }
}
