/*
 * Moves and turns the player arrow from touch drags. Each move offset is scaled from pixels to
 * world units, added to the arrow's position and clamped so the arrow stays inside
 * scene.Rectangle. The offsets also add up in mMoveOffset, which MoveRotation uses to turn the
 * arrow with a 0.1 s tween; a new turn starts only when no turn is running. Touch handling does
 * nothing while isStart is false.
 */
using Common.Event;
using Common.Touch;
using UnityEngine;
using DG.Tweening;
using Play.Scene.Impl.Battle.Model;

namespace Play.Scene.Impl.Battle
{

    /**
     * 玩家控制器
     * */
    public class BattlePlayerController : BattleController
    {
        private const float RATE_MULTIPLE = 2.5f;

        private bool mIsMoving = false;
        private float mRate = 0.1f;
        private Vector3 mMoveOffset = Vector3.zero;

        public BattlePlayerController(BattleScene scene, BattleModel model, EventDispatcher eventDispatcher) : base(scene, model, eventDispatcher)
        {
            
        }

        public override void OnJoinScene()
        {
            base.OnJoinScene();
            TouchManager.Instance.AddEventListener(TouchEvent.TouchStart, OnTouchStart);
            TouchManager.Instance.AddEventListener(TouchEvent.TouchMove, OnTouchMove);
            TouchManager.Instance.AddEventListener(TouchEvent.TouchEnd, OnTouchEnd);
            float cameraSize = Camera.main.orthographicSize;
            // The visible height is 2 * orthographicSize, so with size 5 on a 1000-pixel screen
            // one pixel is 0.01 units, and mRate is 0.025, moving the arrow 2.5 times as far as
            // the finger.
            mRate = RATE_MULTIPLE * cameraSize * 2 / Screen.height;
        }

        protected override void OnStart()
        {
            // Clears pending rotation and kills tweens on the player transform, so a turn from a
            // previous round cannot finish and change this state.
            mMoveOffset = Vector3.zero;
            mIsMoving = false;
            //停止Tween动画
            scene.MyPlayer.ResTransform.DOKill();
        }

        private void OnTouchStart(IEvent evt)
        {
            if (!isStart)
            {
                return;
            }
        }

        private void OnTouchMove(IEvent evt)
        {
            if (!isStart)
            {
                return;
            }
            TouchMoveData moveData = (TouchMoveData)evt.Data;
            //根据偏移值计算移动距离
            Vector3 offset = moveData.offset * mRate;
            mMoveOffset += offset;
            //新坐标
            Player player = scene.MyPlayer;
            Transform resTransform = player.ResTransform;
            Rect rect = scene.Rectangle;
            Vector3 position = resTransform.position + offset;
            //防越界处理
            position.x = Mathf.Clamp(position.x, rect.xMin + player.Radius, rect.xMax - player.Radius);
            position.y = Mathf.Clamp(position.y, rect.yMin + player.Radius, rect.yMax - player.Radius);

            resTransform.position = position;
            MoveRotation();
        }

        private void MoveRotation()
        {
            // While a turn runs, moves still add to mMoveOffset, but no new turn starts.
            if (mIsMoving)
            {
                return;
            }
            // Offsets shorter than 0.1 units (0.01 squared) do not turn the arrow.
            if(mMoveOffset.sqrMagnitude < 0.01f)
            {
                return;
            }
            mIsMoving = true;
            Vector3 up = Vector3.up;
            // Angle gives 0 to 180 degrees and is negated for x >= 0, because a positive z
            // rotation turns up toward the left: offset (1, 1) gives 45 and a z rotation of -45,
            // pointing up-right.
            float offset = Vector3.Angle(up, mMoveOffset);
            if (mMoveOffset.x >= 0)
            {
                offset = -offset;
            }
            Transform resTransform = scene.MyPlayer.ResTransform;
            // Kills any running tween first, so only one rotation is active.
            resTransform.DOKill();
            resTransform.DORotate(Vector3.forward * offset, 0.1f).OnComplete(OnRotationCompleted);
        }

        private void OnRotationCompleted()
        {
            mIsMoving = false;
            // The offset is cleared before MoveRotation is called, so that call returns at the
            // small-offset check, and the next turn waits for new touch movement.
            mMoveOffset = Vector3.zero;
            MoveRotation();
        }

        private void OnTouchEnd(IEvent evt)
        {
            if (!isStart)
            {
                return;
            }
        }

        public override void OnLeaveScene()
        {
            TouchManager.Instance.RemoveEventListener(TouchEvent.TouchStart, OnTouchStart);
            TouchManager.Instance.RemoveEventListener(TouchEvent.TouchMove, OnTouchMove);
            TouchManager.Instance.RemoveEventListener(TouchEvent.TouchEnd, OnTouchEnd);
            base.OnLeaveScene();
        }

    }
}
