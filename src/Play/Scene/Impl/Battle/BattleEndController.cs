/*
 * When a round finishes, banks its coins, records a new best score and time, reports the score,
 * plays the end sound and opens the end panel. Restarting from the panel closes it and dispatches
 * "pre start", which the scene and the other controllers listen to for their reset.
 */
using Audio;
using Common.Event;
using Social;
using UI;

namespace Play.Scene.Impl.Battle
{
    public class BattleEndController : BattleController
    {
        private BattleEndPanel mPanel;
        public BattleEndController(BattleScene scene, Scene.Impl.Battle.Model.BattleModel model, EventDispatcher eventDispatcher) : base(scene, model, eventDispatcher) { }

        protected override void OnFinish()
        {
            LocalStore.Coin += model.Coin;
            if (LocalStore.BestScore < model.Score)
                LocalStore.BestScore = model.Score;
            // The time is compared before the cast, so 10.7 beats a best of 10 but is stored as
            // 10.
            if (LocalStore.BestTime < model.Time)
                LocalStore.BestTime = (int)model.Time;

            //上传我的成绩
            SocialManager.Insance.ReportScore("YOUR_LEADERBOARD_ID", model.Score);

            //播放音效
            Audio.AudioManager.Instance.PlaySound("audio/sound_end", false);

            //显示面板
            mPanel = new BattleEndPanel(model.Score, model.Time, model.Coin);
            mPanel.AddRestartListener(OnRequestRestart);
            mPanel.Show();
        }

        private void OnRequestRestart()
        {
            // The panel is closed first, so it and its listener are gone before the reset handlers
            // run.
            DisposePanel();
            eventDispatcher.Dispatch("pre start");
        }

        private void DisposePanel()
        {
            if(mPanel != null)
            {
                mPanel.RemoveRestartListener(OnRequestRestart);
                mPanel.Close();
                mPanel = null;
            }
        }


        public override void OnLeaveScene()
        {
            DisposePanel();
            base.OnLeaveScene();
        }
    }

}
