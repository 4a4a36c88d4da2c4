/*
 * Builds and spawns the barrier balls of an ordinary level. SetLevelData picks one barrier
 * combination at random from the level's list. It turns each entry into a BallVO with physics,
 * split and coin data, and resets the progress counters. SetTimer then starts a per-frame timer
 * whose callback spawns the next ball once the interval has passed and the global ShowValue is
 * within the level's bound. The level number sets a global red value, and the failure count can
 * lower hit counts on later levels.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class LevelCoomon : LevelBase
    {
        int _listLength;
        int _showBound;
        float _curTime;
        float _timeMax;

        public LevelCoomon()
        {
            // Spawn interval used by UpdateSpawn, and the barrier prefab path that GetBall loads.
            _timeMax = GameGlobalData.BALL_SPAWN_TIME;
            _resPath = ResPath.BARRIER;
        }

        public override void SetLevelData(int curLevel, LevelStruct level)
        {
            base.SetLevelData(curLevel, level);
            SetRedValue(curLevel);
            var combineJson = Singleton<GameJson>.Instance.BarrierCombineJson;
            // IDs in CombineIDs are 1-based indexes into the combine table.
            int index = Random.Range(0, level.CombineIDs.Length);
            int combineID = level.CombineIDs[index];
            if (combineJson.Length >= combineID)
            {
                BarrierCombineStruct combine = combineJson[combineID - 1];

                _dataList = CreateBattleData(combine, level);
                _listLength = _dataList.Count;
                _levelProgress = 0;
                _showBound = _dataList[_levelProgress].ShowBound;
                // Starting the clock at the full interval lets the first ball spawn on the first
                // tick that passes the ShowValue check.
                _curTime = _timeMax;
            }
            else
            {
                Debug.LogError("combineJson is null:" + combineID);
                _dataList = null;
            }
        }

        public override void SetTimer()
        {
            // The timer repeats every frame; UpdateSpawn adds that frame's time.
            _timer = Timer.Register(Time.deltaTime, null, UpdateSpawn, true);
        }

        public override float GetCurProgress()
        {
            // Fraction of the balls already spawned; e.g. 3 of 12 gives 0.25.
            return _levelProgress * 1f / _listLength;
        }

        void UpdateSpawn(float time)
        {
            _curTime += Time.deltaTime;
            // A spawn needs the interval to have passed and ShowValue not above the bound. Time
            // keeps building while ShowValue is too high, so the ball appears on the first frame
            // it drops.
            if (GameGlobalData.ShowValue <= _showBound && _curTime >= _timeMax)
            {
                _curTime = 0;

                if (_listLength > _levelProgress)
                {
                    Ball ball = GetBall<Ball>();
                    BallVO ballVO = _dataList[_levelProgress];
                    ball.SpawnDoMove(ballVO);
                    _levelProgress++;

                    // After the last ball the timer is cancelled, so UpdateSpawn is no longer
                    // called.
                    if (_listLength <= _levelProgress)
                    {
                        _timer.Cancel();
                    }
                }
            }
        }

        void SetRedValue(int curLevel)
        {
            // baseCount/4 is integer division, so curLevel 0 to 2 (baseCount 2, 4, 6) sets -1,
            // while curLevel 3 gives 8 and curLevel 10 gives 22.
            var baseCount = (curLevel + 1) * 2;
            GameGlobalData.BallRedValue = baseCount / 4 <= 1 ? -1 : baseCount;

        }

        List<BallVO> CreateBattleData(BarrierCombineStruct combine, LevelStruct level)
        {
            var len = combine.BallID.Length;
            // Returns null when the hit count or direction arrays are not multiples of the BallID
            // length; only the first BallID.Length entries of each are read.
            if (combine.HitCont.Length % len != 0 || combine.Dir.Length % len != 0)
            {
                Debug.LogError("combine length is error :");
                return null;
            }

            var barrierJson = Singleton<GameJson>.Instance.BarrierJson;
            var firepowerData = GameGlobalData.GetFirePowerData();
            List<BallVO> list = new List<BallVO>();
            for (int i = 0; i < len; i++)
            {
                BallVO data;
                data = new BallVO();
                data.BallID = combine.BallID[i];
                data.HitCount = combine.HitCont[i];
                data.HitCount = lowerHp(data.HitCount);
                // Any positive direction maps to 1, zero or negative to -1.
                data.Dir = combine.Dir[i] > 0 ? 1 : -1;
                data.ShowBound = level.ShowBound;
                // The fall x mirrors with the direction and is shifted by half the barrier's first
                // scale, opposite to Dir.
                data.FallX = GameGlobalData.BALL_FALL_X * data.Dir + (float)barrierJson[data.BallID - 1].Scales[0] * data.Dir * -0.5f;
                data.Atk = (float)firepowerData.Power;
                int index = Random.Range(0, level.InitPos.Length);
                // Each ball gets its own z depth from its index, and the last value stays in
                // CurBallOffsetZ.
                GameGlobalData.CurBallOffsetZ = GameGlobalData.BALL_OFFSET_Z * i;
                data.InitPos = new Vector3(GameGlobalData.BALL_INIT_X * data.Dir, (float)level.InitPos[index], GameGlobalData.CurBallOffsetZ);
                if (barrierJson.Length >= data.BallID)
                {
                    BarrierConfigStruct barrierConfig = barrierJson[data.BallID - 1];
                    data.SideForce = (float)barrierConfig.SideForce;
                    data.DivideCount = barrierConfig.DivideCount;
                    data.Scales = new float[barrierConfig.Scales.Length];
                    for (int j = 0; j < barrierConfig.Scales.Length; j++)
                    {
                        data.Scales[j] = (float)barrierConfig.Scales[j];
                    }


                    var divideIDs = barrierConfig.DivideIDs;
                    int divideIDsLen = divideIDs.Length;
                    data.Force = new float[divideIDsLen];
                    data.Shake = new float[divideIDsLen];
                    data.GravityScale = new float[divideIDsLen];
                    data.HitEffect = new float[divideIDsLen];
                    data.ShowValues = new int[divideIDsLen];
                    // Each DivideIDs entry is another 1-based barrier ID whose values fill slot j
                    // of the per-split arrays.
                    for (int j = 0; j < divideIDsLen; j++)
                    {
                        int id = divideIDs[j] - 1;
                        var subBarrierJson = barrierJson[id];
                        data.Force[j] = (float)subBarrierJson.Force;
                        data.GravityScale[j] = (float)subBarrierJson.GravityScale;
                        data.HitEffect[j] = (float)subBarrierJson.HitEffect;
                        data.Shake[j] = (float)subBarrierJson.HitRate;
                        data.ShowValues[j] = subBarrierJson.ShowValue;
                    }
                    data.DivideUpForce = (float)barrierConfig.DivideUpForce;
                    data.ShowSpeed = (float)barrierConfig.DOMoveSpeed;
                    data.DivideSideForce = (float)barrierConfig.DivideSideForce;
                    data.RatateSpeed = (float)barrierConfig.RotateSpeed;
                    data.CurDivideCount = 0;
                    data.DivideValue = 0;
                    // The ball's coins are added to the level total and then split across its
                    // 2^(DivideCount-1) paths by GetCoinVO.
                    GameGlobalData.CurTotalCoin += combine.Coin[i];
                    data.CoinDatas = GetCoinVO(combine.Coin[i], data.DivideCount);
                    GameGlobalData.SetNeedHitCount(data.DivideCount);

                    list.Add(data);
                }
                else
                {
                    Debug.LogError("BarrierConfigStruct data is null:" + data.BallID);
                    return null;
                }
            }
            return list;
        }

        /// <summary>
        /// No reduction below 2 failures or before level 5. After that, each failure past the
        /// second takes 5% off, capped at 20%, and only whole hit points are removed. Example: 4
        /// failures and 37 hits give 10%, and 3.7 floors to 3, so 34.
        /// </summary>
        float lowerHp(float oldHp)
        {
            int failCount = GameGlobalData.FailCount;
            int startCount = 2;
            float lowerRate = 0.05f;
            float downMax = 0.2f;
            if (failCount < startCount)
            {
                return oldHp;
            }
            if (GameGlobalData.CurLevel < 5)
            {
                return oldHp;
            }
            int count = Mathf.Max(failCount - startCount, 0);
            float downValue = count * lowerRate;
            float downRate = Mathf.Min(downValue, downMax);
            float hpDown = downRate * oldHp;
            float newHp = oldHp - Mathf.Floor(hpDown);
            return newHp;
        }
    }
}
