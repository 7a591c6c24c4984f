/*
 * An enemy circle carries a number, bounces around the field and loses a point each time it is
 * hit. The number sets its radius, mass, speed, scale and which numbered child sprite is visible.
 * Move either slides the enemy along its hit knock-back over the stop time, or advances it at its
 * speed and reflects it off the rectangle edges. OnHit starts the knock-back, records the attack
 * time, lowers the number and raises Event_OnHit, plus Event_OnDead when the number reaches zero.
 * Reset clears the hit state for reuse from the pool.
 */
using UnityEngine;
using Common.Event;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening.Plugins.Core.PathCore;

namespace Play.Scene.Impl.Battle
{

    /**
     * 敌人
     * */
    public class Enemy : EventDispatcher
    {
        public const string Event_OnHit = "OnHit";
        public const string Event_OnDead = "OnDead";

        private static int DEFAULT_NUMBER = 1;
        private static float DEFAULT_SPEED = 2f;
        private static float DEFAULT_RADIUS = 0.2f;
        private static float DEFAULT_MASS = 1f;

        private Vector2 mMoveDirection;

        //命中期间，会停止正常移动
        private bool mIsHit = false;
        //命中期间移动速度
        private Vector2 mHitMoveOffset;
        //命中总暂停时间
        private float mHitTotalStopTime;
        //命中暂停经过的时间
        private float mHitStopTime;
        //命中动画
        private SpriteRenderer mHitRenderer;
        //敌人
        private Transform mCircle;
        //攻击ID映射表
        private Dictionary<int, float> mAttackMapping = new Dictionary<int, float>(2);

        public Enemy()
        {
            ResGameObject = Object.Instantiate(Resources.Load<GameObject>("battle/circle"));
            ResTransform = ResGameObject.transform;
            mHitRenderer = ResTransform.Find("Hit").GetComponent<SpriteRenderer>();
            // The hit sprite starts hidden; ShowHitAnimation reveals it.
            mHitRenderer.gameObject.SetActive(false);

            mCircle = ResTransform.Find("Circle");
            //默认敌人数量
            SetCount(DEFAULT_NUMBER);
        }

        public GameObject ResGameObject { get; private set; }

        public Transform ResTransform { get; private set; }

        /** 总数量 */
        public int TotalCount { get; private set; }

        /** 当前数量 */
        public int Number { get; private set; }

        /** 半径 */
        public float Radius { get; private set; }

        /** 速度 */
        public float Speed { get; private set; }

        /** 质量 */
        public float Mass { get; private set; }

        public Vector2 MoveDirection
        {
            get
            {
                return mMoveDirection;
            }
            set
            {
                mMoveDirection = value.normalized;
            }
        }

        public Vector2 Position
        {
            get
            {
                return ResTransform.position;
            }
            set
            {
                ResTransform.position = value;
            }
        }

        public void SetCount(int count)
        {
            TotalCount = count;
            SetNumber(count);
        }

        public void SetNumber(int number)
        {
            Number = number;
            int childCount = mCircle.childCount;
            for(int i = 0; i < childCount; i++)
            {
                Transform child = mCircle.GetChild(i);
                // Only the child whose name parses to the number is shown; each child of Circle
                // needs a numeric name, or Convert.ToInt16 throws.
                child.gameObject.SetActive(System.Convert.ToInt16(child.name) == number);
            }
            // Each extra point adds 0.1 to radius and mass and removes 0.1 from speed: number 3
            // gives radius 0.4, mass 1.2, speed 1.8 and scale 1.2.
            Radius = DEFAULT_RADIUS + (number - 1) * 0.1f;
            Mass = DEFAULT_MASS + (number - 1) * 0.1f;
            Speed = DEFAULT_SPEED - (number - 1) * 0.1f;
            Vector3 scale = Vector3.one * (1 + (number - 1) * 0.1f);
            mCircle.localScale = scale;
            mHitRenderer.transform.localScale = scale;
        }

        public void Move(float time, Rect rect, float speedMultiple)
        {
            float minX = rect.xMin + Radius;
            float maxX = rect.xMax - Radius;
            float minY = rect.yMin + Radius;
            float maxY = rect.yMax - Radius;
            //起点坐标
            Vector2 beginPosition = Position;
            if (mIsHit)
            {
                mHitStopTime += time;
                float hitOffsetRate = 0;
                if (mHitStopTime >= mHitTotalStopTime)
                {
                    // On the frame the stop time runs out, only the part of the frame inside it is
                    // used, so the total movement equals mHitMoveOffset. With stop time 0.2, 0.15
                    // elapsed and a 0.1 s frame, the rate is (0.1 - 0.05) / 0.2 = 0.25.
                    hitOffsetRate = (time - (mHitStopTime - mHitTotalStopTime)) / mHitTotalStopTime;
                }
                else
                {
                    hitOffsetRate = time / mHitTotalStopTime;
                }
                Vector2 targetPosition = beginPosition + mHitMoveOffset * hitOffsetRate;
                // Knock-back is clamped to the inset rectangle instead of bouncing.
                Position = new Vector2(System.Math.Max(System.Math.Min(maxX, targetPosition.x), minX),
                    System.Math.Max(System.Math.Min(maxY, targetPosition.y), minY));
                // Normal movement resumes on the next call after the stop time has passed.
                mIsHit = mHitStopTime < mHitTotalStopTime;
            }
            else
            {
                // Distance for this frame; the loop below spends it, bouncing off walls until the
                // rest fits inside.
                float moveDistance = Speed * time * speedMultiple;
                //计算反弹
                Vector2 fromDirection = mMoveDirection;
                while (true)
                {
                    Vector2 targetPosition = beginPosition + fromDirection * moveDistance;
                    if (targetPosition.x >= minX && targetPosition.x <= maxX && targetPosition.y >= minY && targetPosition.y <= maxY)
                    {
                        beginPosition = targetPosition;
                        break;
                    }
                    Vector2 toDirection;
                    float distance = 0;
                    // rightDistance is set when moving toward xMin, leftDistance toward xMax,
                    // upDistance toward yMin and downDistance toward yMax. Each is the travel
                    // along fromDirection needed to reach that wall, and float.MaxValue when
                    // moving away from it.
                    float rightDistance = Vector2.Dot(fromDirection, Vector2.right) < 0 ? -(beginPosition.x - minX) / fromDirection.x : float.MaxValue;
                    float leftDistance = Vector2.Dot(fromDirection, Vector2.left) < 0 ? (beginPosition.x - maxX) / -fromDirection.x : float.MaxValue;
                    float upDistance = Vector2.Dot(fromDirection, Vector2.up) < 0 ? -(beginPosition.y - minY) / fromDirection.y : float.MaxValue;
                    float downDistance = Vector2.Dot(fromDirection, Vector2.down) < 0 ? (beginPosition.y - maxY) / -fromDirection.y : float.MaxValue;
                    distance = Mathf.Min(Mathf.Min(Mathf.Min(rightDistance, leftDistance), upDistance), downDistance);
                    // The nearest wall picks the inward normal, e.g. Vector2.right for xMin.
                    // Within the 0.001 tolerance, the first match in this order wins, which
                    // settles corners.
                    if (System.Math.Abs(distance - rightDistance) <= 0.001f)
                    {
                        toDirection = Vector2.right;
                    }
                    else if (System.Math.Abs(distance - leftDistance) <= 0.001f)
                    {
                        toDirection = Vector2.left;
                    }
                    else if (System.Math.Abs(distance - upDistance) <= 0.001f)
                    {
                        toDirection = Vector2.up;
                    }
                    else
                    {
                        toDirection = Vector2.down;
                    }
                    beginPosition = beginPosition + fromDirection * distance;
                    // Reflection: toUnKnown is the normal times -dot(normal, dir), and adding it
                    // twice flips the part of dir along the normal. For dir (-0.6, 0.8) at xMin,
                    // toUnKnown is (0.6, 0) and the new dir is (0.6, 0.8).
                    Vector2 toUnKnown = toDirection * Vector2.Dot(toDirection, -fromDirection);
                    fromDirection = toUnKnown + (fromDirection + toUnKnown);
                    moveDistance -= distance;
                    // Stored so later frames keep the bounced direction.
                    mMoveDirection = fromDirection;
                }

                ResTransform.position = beginPosition;
            }
        }

        public void OnHit(int attackId, Vector2 moveDirection, float moveTime)
        {
            mIsHit = true;
            mHitTotalStopTime = moveTime;
            mHitStopTime = 0;
            // Heavier enemies are pushed less: the knock-back is the given vector divided by Mass,
            // spread over moveTime seconds.
            mHitMoveOffset = moveDirection / Mass;
            // Keeps the real time of each attack ID's latest hit; GetAttackTime returns it, or -1
            // if that attack never hit.
            mAttackMapping[attackId] = Time.realtimeSinceStartup;
            //播放击打动画效果
            ShowHitAnimation();
            //减少数量
            int number = (Number - 1);
            SetNumber(number);
            Dispatch(Event_OnHit, null);
            if (number <= 0)
            {
                //销毁自己
                Dispatch(Event_OnDead, null);
            }
        }

        /// <summary>
        /// 获取某类型道具使用的时间
        /// <returns>道具使用的时间</returns>
        /// </summary>
        public float GetAttackTime(int attackId)
        {
            float time = 0;
            if (mAttackMapping.TryGetValue(attackId, out time))
            {
                return time;
            }
            return -1;
        }

        /// <summary>
        /// Fades the hit sprite from white to half alpha over 0.5 s, then hides it.
        /// </summary>
        private void ShowHitAnimation()
        {
            mHitRenderer.gameObject.SetActive(true);
            mHitRenderer.color = Color.white;
            Color targetColor = Color.white;
            targetColor.a = 0.5f;
            mHitRenderer.DOColor(targetColor, 0.5f).OnComplete(StopHitAnimation);
        }

        private void StopHitAnimation()
        {
            // DOKill also stops a fade that is still running when Reset calls this.
            mHitRenderer.DOKill();
            mHitRenderer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Called from EnemyCreator.Release. The number is left as it is, and CreateSingleEnemy
        /// sets it again through SetCount.
        /// </summary>
        public void Reset()
        {
            //移除Tween动画
            StopHitAnimation();
            mAttackMapping.Clear();
            mMoveDirection = Vector2.zero;
            mIsHit = false;
            mHitMoveOffset = Vector2.zero;
            mHitStopTime = 0;
        }

        public void Dispose()
        {
            Object.Destroy(ResGameObject);
            ResGameObject = null;
            ResTransform = null;
            mHitRenderer = null;
            mCircle = null;
        }

    }
}
