/*
 * Drives the battle HUD panel and the swipe that begins a battle. Joining the scene creates the
 * panel and mirrors coin and score changes from the model. OnPreStart resets the shown values,
 * shows the swipe tip and listens for touches. Once a swipe moves far enough, the controller hides
 * the tip, stops listening and dispatches "start". Update shows whole seconds of battle time, and
 * OnLeaveScene removes the panel and every listener.
 */
using Play.Scene.Impl.Battle.Model;
using Common.Event;
using UI;
using UnityEngine;
using Common.Touch;
using System;

namespace Play.Scene.Impl.Battle
{
    /**
     * 面板控制器
     * */
    public class BattlePanelController : BattleController
    {

        private BattlePanel mPanel;
        /// <summary>
        /// Last whole second shown, so the panel updates only when the integer changes.
        /// </summary>
        private int mTime = 0;

        private Vector2 mTouchOffset;

        public BattlePanelController(BattleScene scene, BattleModel model, EventDispatcher eventDispatcher) : base(scene, model, eventDispatcher)
        {

        }

        public override void OnJoinScene()
        {
            base.OnJoinScene();
            mPanel = new BattlePanel();
            UIManager.Instance.AddUI(mPanel, 2);
            model.AddEventListener(BattleModelEvent.ADD_COIN, OnAddCoin);
            model.AddEventListener(BattleModelEvent.ADD_SCORE, OnAddScore);
        }

        private void OnAddCoin(IEvent evt)
        {
            mPanel.SetCoin(model.Coin);
        }

        private void OnAddScore(IEvent evt)
        {
            mPanel.SetScore(model.Score);
        }

        protected override void OnPreStart()
        {
            base.OnPreStart();
            //重置界面信息
            ResetPanel();
            //显示滑动提示
            mPanel.EnableSwipeTips(true);
            mPanel.Show();
            //监听滑动开始游戏
            TouchManager.Instance.AddEventListener(TouchEvent.TouchStart, OnTouchStart);
            TouchManager.Instance.AddEventListener(TouchEvent.TouchMove, OnTouchMove);
        }

        private void OnTouchStart(IEvent evt)
        {
            // Each touch restarts the swipe distance, so movement from separate touches does not
            // add up.
            mTouchOffset = Vector2.zero;
        }

        private void OnTouchMove(IEvent evt)
        {
            TouchMoveData moveData = (TouchMoveData)evt.Data;
            // Absolute values are summed per axis, so back-and-forth movement still counts:
            // offsets (30, 0) then (-30, 0) give (60, 0), magnitude 60, past the 50 threshold.
            mTouchOffset.x += Math.Abs(moveData.offset.x);
            mTouchOffset.y += Math.Abs(moveData.offset.y);
            if(mTouchOffset.magnitude > 50)
            {
                // Listeners are removed before dispatching, so this handler stops receiving moves
                // once the battle starts.
                mPanel.EnableSwipeTips(false);
                TouchManager.Instance.RemoveEventListener(TouchEvent.TouchStart, OnTouchStart);
                TouchManager.Instance.RemoveEventListener(TouchEvent.TouchMove, OnTouchMove);
                //开始战斗
                eventDispatcher.Dispatch("start");
            }
        }

        private void ResetPanel()
        {
            mPanel.SetCoin(model.Coin);
            mPanel.SetScore(model.Score);
            mPanel.SetTime((int)model.Time);
        }

        protected override void OnFinish()
        {
            base.OnFinish();
            //关闭界面
            mPanel.Close();
        }

        public override void Update(float time)
        {
            // Runs whether or not the battle has started, since it only mirrors model.Time.
            int seconds = (int)model.Time;
            if (seconds != mTime)
            {
                mTime = seconds;
                mPanel.SetTime(seconds);
            }
        }

        public override void OnLeaveScene()
        {
            UIManager.Instance.RemoveUI(mPanel, true);
            mPanel = null;
            // Touch listeners are also removed here, in case the scene is left before a swipe
            // started the battle.
            TouchManager.Instance.RemoveEventListener(TouchEvent.TouchStart, OnTouchStart);
            TouchManager.Instance.RemoveEventListener(TouchEvent.TouchMove, OnTouchMove);
            model.RemoveEventListener(BattleModelEvent.ADD_COIN, OnAddCoin);
            model.RemoveEventListener(BattleModelEvent.ADD_SCORE, OnAddScore);
            base.OnLeaveScene();
        }

    }
}
