/*
 * Singleton that runs the balls of the current level. Init picks the common or reward level object
 * and loads its data, Start starts that level's timer, and the pause, ice, progress and cleanup
 * calls pass straight to it. Init must run before any of these except GetProgress, which returns 0
 * while no level is chosen. A destroyed Ball calls Divide, which takes two balls from the level
 * and launches them as halves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class BallManger : Singleton<BallManger>
    {
        private Dictionary<string, BarrierBase> _poolDic;

        /// <summary>
        /// 普通关卡类
        /// </summary>
        private LevelCoomon _levelCoomon;
        /// <summary>
        /// 奖励关卡
        /// </summary>
        private LevelReward _levelReward;
        /// <summary>
        /// 当前关卡
        /// </summary>
        private LevelBase _curLevel;

        private BallManger()
        {
            // The two level objects are created once and reused across levels; Init only switches
            // between them.
            _poolDic = new Dictionary<string, BarrierBase>();
            _levelCoomon = new LevelCoomon();
            _levelReward = new LevelReward();
        }

        public void Init(int curLevel, LevelStruct level)
        {
            // An unrecognised level type leaves the previous selection in place.
            switch ((LevelType)level.Type)
            {
                case LevelType.Common:
                    _curLevel = _levelCoomon;
                    break;
                case LevelType.Reward:
                    _curLevel = _levelReward;
                    break;
                default:
                    break;
            }
            _curLevel.SetLevelData(curLevel, level);
        }

        public void Start()
        {
            _curLevel.SetTimer();
        }

        /// <summary>
        /// 获取当前进度
        /// </summary>
        /// <returns></returns>
        public float GetCurProgress()
        {
            return _curLevel.GetCurProgress();
        }

        /// <summary>
        /// 获取当前进度
        /// </summary>
        /// <returns></returns>
        public int GetProgress()
        {
            // Returns 0 before Init has chosen a level.
            if (null == _curLevel)
            {
                return 0;
            }
            return _curLevel.LevelProgress;
        }

        /// <summary>
        /// 关卡结束回收
        /// </summary>
        public void Clean()
        {
            _curLevel.CleanBallList();
        }

        /// <summary>
        /// 冰冻
        /// </summary>
        /// <param name="isActive"></param>
        public void OnIce(bool isActive)
        {
            _curLevel.OnIce(isActive);
        }

        public void Pause()
        {
            _curLevel.Pause();
        }

        public void Continue(bool isCoroutine = true)
        {
            _curLevel.Continue(isCoroutine);
        }

        /// <summary>
        /// 分球
        /// </summary>
        public void Divide(Vector3 pos, BallVO ballVO, bool isDestory = false)
        {
            BallVO leftBallVO = ballVO;
            BallVO rightBallVO = ballVO;
            // The left piece gets half the hit count rounded down and the right piece gets the
            // rest, with zero raised to one: 7 splits into 3 and 4, while 1 gives 0, raised to 1,
            // and 1, so the pieces together can hold more than the parent.
            float halfHitCount = (ballVO.HitCount * 1f) / 2f;
            int remainder = (int)(ballVO.HitCount % 2f);
            int leftHitCount = 0;
            int rightHitCount = 0;
            if (remainder == 0)
            {
                leftHitCount = (int)halfHitCount;
                rightHitCount = leftHitCount;
            }
            else
            {
                leftHitCount = (int)halfHitCount;
                rightHitCount = leftHitCount + 1;
            }
            leftBallVO.HitCount = leftHitCount == 0 ? 1 : leftHitCount;
            rightBallVO.HitCount = rightHitCount == 0 ? 1 : rightHitCount;
            // Each split pair gets a new z offset from the running CurBallOffsetZ, shared by both
            // pieces, so every pair sits at its own depth.
            GameGlobalData.CurBallOffsetZ += GameGlobalData.BALL_OFFSET_Z;

            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    leftBallVO.InitPos = new Vector3(pos.x, pos.y, GameGlobalData.CurBallOffsetZ);
                    // GetBall supplies a Ball from the current level, and Ball.Divide then does
                    // all of its setup.
                    Ball ball = _curLevel.GetBall<Ball>();
                    // 2*i-1 gives -1 (left) for i = 0 and +1 (right) for i = 1, the direction for each piece.
                    ball.Divide(i, leftBallVO, 2 * i - 1);
                }
                else
                {
                    rightBallVO.InitPos = new Vector3(pos.x, pos.y, GameGlobalData.CurBallOffsetZ);
                    Ball ball = _curLevel.GetBall<Ball>();
                    ball.Divide(i, rightBallVO, 2 * i - 1);
                }
            }
        }
    }
}
