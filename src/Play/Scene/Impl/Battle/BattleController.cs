/*
 * Base class for battle controllers. Each one shares the scene, model and event dispatcher, and
 * follows the round through the "pre start", "start" and "finish" events. The private handlers
 * turn each event into a protected hook, and isStart tracks whether a round is running, so
 * subclasses override hooks instead of subscribing. OnJoinScene and OnLeaveScene must be paired so
 * that the same handlers are added and then removed.
 */
using Common.Event;
using System;
using Play.Scene.Impl.Battle.Model;

namespace Play.Scene.Impl.Battle
{
    public class BattleController : ISceneController, IDisposable
    {
        protected BattleScene scene;
        protected BattleModel model;
        protected EventDispatcher eventDispatcher;
        protected bool isStart = false;

        public BattleController(BattleScene scene, BattleModel model, EventDispatcher eventDispatcher)
        {
            this.scene = scene;
            this.model = model;
            this.eventDispatcher = eventDispatcher;
        }

        public virtual void OnJoinScene()
        {
            eventDispatcher.AddEventListener("pre start", OnPreStart);
            eventDispatcher.AddEventListener("start", OnStart);
            eventDispatcher.AddEventListener("finish", OnFinish);
        }

        private void OnPreStart(IEvent evt)
        {
            OnPreStart();
        }

        protected virtual void OnPreStart()
        {

        }

        private void OnStart(IEvent evt)
        {
            // The flag is set before the hook so that an override already sees the round as
            // running.
            isStart = true;
            OnStart();
        }


        protected virtual void OnStart()
        {

        }

        private void OnFinish(IEvent evt)
        {
            // The flag is cleared before the hook, so OnFinish overrides already see the round as
            // stopped.
            isStart = false;
            OnFinish();
        }

        protected virtual void OnFinish()
        {

        }

        public virtual void Update(float time)
        {

        }

        public virtual void OnLeaveScene()
        {
            eventDispatcher.RemoveEventListener("pre start", OnPreStart);
            eventDispatcher.RemoveEventListener("start", OnStart);
            eventDispatcher.RemoveEventListener("finish", OnFinish);
        }

        public virtual void Dispose()
        {
            scene = null;
            eventDispatcher = null;
        }
    }

}
