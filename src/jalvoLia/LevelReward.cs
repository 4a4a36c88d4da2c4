/*
 * Builds and spawns the parachute reward boxes of a reward level, using the same timer-driven
 * spawn loop as the ordinary level but loading the parachute box prefab. Each box gets a random
 * side, a parachute configuration, one split and one coin path. Building the list also sets the
 * global number of hits needed and the end time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class LevelReward : LevelBase
    {
        int _listLength;

        int _showBound;
        float _curTime;
        float _timeMax;
        public LevelReward()
        {
            _timeMax = GameGlobalData.BALL_SPAWN_TIME;
            _resPath = ResPath.PARACHUTEBOX;
        }

        /// <summary>
        /// Unlike the ordinary level it skips the base method; _dataList is replaced by the list
        /// CreateBattleData returns.
        /// </summary>
        public override void SetLevelData(int curLevel, LevelStruct level)
        {
            var combs = Singleton<GameJson>.Instance.RewardCombineJson;
            var index = Random.Range(0, level.CombineIDs.Length);
            var combineID = level.CombineIDs[index];

            if (combs.Length >= combineID)
            {
                var comb = combs[combineID - 1];
                _dataList = CreateBattleData(comb, level);
            }

            _levelProgress = 0;
            _listLength = _dataList.Count;
            _levelProgress = 0;
            _showBound = _dataList[_levelProgress].ShowBound;
            _curTime = _timeMax;
        }

        public override void SetTimer()
        {
            _timer = Timer.Register(Time.deltaTime, null, UpdateSpawn, true);
            // Also sends a notification so the battle view starts its progress timer.
            ApplicationFacade.Instance.SendNotification(Mediators.BATTLE_SET_PROGRESS_TIMER, true);
        }

        void UpdateSpawn(float time)
        {
            _curTime += Time.deltaTime;
            if (GameGlobalData.ShowValue <= _showBound && _curTime >= _timeMax)
            {
                _curTime = 0;

                if (_listLength > _levelProgress)
                {
                    Reward reward = GetBall<Reward>();
                    BallVO ballVO = _dataList[_levelProgress];
                    reward.Spawn(ballVO);
                    _levelProgress++;

                    if (_listLength <= _levelProgress)
                    {
                        _timer.Cancel();
                    }
                }
            }
        }

        public override float GetCurProgress()
        {
            return _levelProgress * 1f / _listLength;
        }

        List<BallVO> CreateBattleData(RewardCombineStruct combine, LevelStruct level)
        {

            var firepowerData = GameGlobalData.GetFirePowerData();
            var boxJson = Singleton<GameJson>.Instance.ParachuteBoxJson;

            int len = combine.BallID.Length;
            int initPosLen = level.InitPos.Length;
            List<BallVO> list = new List<BallVO>(len);
            for (int i = 0; i < len; i++)
            {
                BallVO data;
                data = new BallVO();
                data.BallID = combine.BallID[i];
                data.HitCount = combine.HitCont[i];
                data.ShowBound = level.ShowBound;
                data.Atk = (float)firepowerData.Power;
                int index = Random.Range(0, initPosLen);
                GameGlobalData.CurBallOffsetZ = GameGlobalData.BALL_OFFSET_Z * i;
                // Random.Range(0, 100) yields 0 to 99, so 1 comes up for 51 to 99, 49 times in
                // 100; the chosen InitPos value becomes the x, mirrored by this sign.
                var dir = Random.Range(0, 100) > 50 ? 1 : -1;
                data.InitPos = new Vector3((float)level.InitPos[index] * dir, GameGlobalData.BALL_INIT_Y, GameGlobalData.CurBallOffsetZ);

                ParachuteBoxVO vo;
                vo = new ParachuteBoxVO();
                // BallID is a 1-based index into the parachute box table.
                var boxConfig = boxJson[data.BallID - 1];
                vo.BoxAngle = (float)boxConfig.BoxAngle;
                vo.BoxSpeed = (float)boxConfig.BoxSpeed;
                vo.ParachuteAngle = (float)boxConfig.ParachuteAngle;
                vo.ParachuteSpeed = (float)boxConfig.ParachuteSpeed;
                vo.FlashTime = (float)boxConfig.FlashTime;
                data.ParachuteBox = vo;
                // A box has a single split: one ShowValue, a fixed gravity scale of 0.2, and all
                // its coins on one path.
                data.ShowValues = new int[] { boxConfig.ShowValue };
                data.GravityScale = new float[] { 0.2f };
                GameGlobalData.CurTotalCoin += combine.Coin[i];
                data.CoinDatas = GetCoinVO(combine.Coin[i], 1);
                list.Add(data);
            }
            // One hit per box is needed; EndTime is multiplied by 1000 before it is stored.
            GameGlobalData.NeedHitCount = len;
            GameGlobalData.GameEndTime = combine.EndTime * 1000;
            return list;
        }
    }
}
