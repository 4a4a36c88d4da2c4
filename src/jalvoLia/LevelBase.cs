/*
 * Holds the state every level type shares: the spawn data list, a pool of spawned barrier objects,
 * a spawn timer and a count of items spawned so far. Subclasses fill _dataList in SetLevelData and
 * set _resPath in their constructors. They drive spawning from the timer they create in SetTimer,
 * and GetBall then reuses or instantiates pooled objects from _resPath. Pause, Continue, OnIce and
 * CleanBallList pass game-wide state on to the timer and the pooled objects. The protected coin
 * helpers split a coin total across a barrier's paths and then into counts per coin type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class LevelBase
    {
        /// <summary>
        /// Spawn descriptions in spawn order; _levelProgress indexes the next one to spawn.
        /// </summary>
        protected List<BallVO> _dataList;
        /// <summary>
        /// Every object this level has instantiated; the list only grows, and an inactive entry is
        /// free for reuse.
        /// </summary>
        protected List<BarrierBase> _objList;
        protected Timer _timer;
        protected int _levelProgress;
        /// <summary>
        /// Resources path GetBall loads from; subclasses set it in their constructors before any
        /// spawn.
        /// </summary>
        protected string _resPath;
        public int LevelProgress
        {
            get
            {
                return _levelProgress;
            }
        }
        public LevelBase()
        {
            _objList = new List<BarrierBase>();
        }

        public virtual void SetLevelData(int curLevel, LevelStruct level)
        {
            if (_dataList == null)
            {
                _dataList = new List<BallVO>();
            }
            else
            {
                _dataList.Clear();
            }
        }

        public virtual void SetTimer()
        {
        }

        public virtual void StopTimer()
        {
            if (_timer != null && !_timer.isCancelled)
            {
                _timer.Cancel();
            }
        }

        public virtual void PauseTimer()
        {
            // Pausing only a running timer and resuming only a paused one lets these be called
            // repeatedly without effect.
            if (_timer != null && !_timer.isPaused && !_timer.isCancelled)
            {
                _timer.Pause();
            }
        }

        public virtual void ResumeTimer()
        {
            if (_timer != null && _timer.isPaused && !_timer.isCancelled)
            {
                _timer.Resume();
            }
        }

        public virtual float GetCurProgress()
        {
            return 0f;
        }

        public void CleanBallList()
        {
            // The timer is stopped first so no new object spawns while the active ones are being
            // cleaned.
            StopTimer();
            for (int i = 0; i < _objList.Count; i++)
            {
                if (_objList[i].gameObject.activeSelf)
                {
                    _objList[i].Clean();
                }
            }
        }

        public void Pause()
        {
            PauseTimer();
            for (int i = 0; i < _objList.Count; i++)
            {
                _objList[i].Pause();
            }
        }

        /// <summary>
        /// With isCoroutine false the spawn timer is cancelled instead of resumed, so active
        /// objects carry on but nothing more spawns.
        /// </summary>
        public void Continue(bool isCoroutine = true)
        {
            if (isCoroutine)
            {
                ResumeTimer();
            }
            else
            {
                StopTimer();
            }

            for (int i = 0; i < _objList.Count; i++)
            {
                if (_objList[i].gameObject.activeSelf)
                {
                    _objList[i].Continue();
                }
            }
        }

        public void OnIce(bool isActive)
        {
            for (int i = 0; i < _objList.Count; i++)
            {
                if (_objList[i].gameObject.activeSelf)
                {
                    _objList[i].Stopping(isActive);
                }
            }
        }

        /// <summary>
        /// Activates and returns the first inactive pooled object. If there is none, it
        /// instantiates one from _resPath, parents it to the sprite layer and adds it to the pool.
        /// </summary>
        public T GetBall<T>() where T : BarrierBase
        {
            for (int i = 0; i < _objList.Count; i++)
            {
                if (!_objList[i].gameObject.activeSelf)
                {
                    _objList[i].gameObject.SetActive(true);
                    return _objList[i] as T;
                }
            }

            var ball = GameObject.Instantiate<T>(Resources.Load<T>(_resPath));
            ball.SetParent(Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_SPRITE));

            _objList.Add(ball);
            return ball;
        }

        //将金币数量分入各条路上
        protected CoinVO[][] GetCoinVO(int jsonCost, int divideCount)
        {
            var coinJson = Singleton<GameJson>.Instance.CoinJson;
            // A barrier that splits DivideCount times ends in 2^(DivideCount-1) paths, one coin
            // array per path; e.g. DivideCount 3 gives 4 paths, DivideCount 1 gives 1.
            var forkCount = (int)Mathf.Pow(2, divideCount - 1);
            CoinVO[][] forkData = new CoinVO[forkCount][];
            int[] allForkCost = new int[forkCount];
            if (divideCount == 1)
            {
                allForkCost[0] = jsonCost;
            }
            else if (jsonCost < forkCount)
            {
                // With fewer coins than paths, the first jsonCost paths get 1 each and the rest 0;
                // e.g. 2 coins over 4 paths gives [1,1,0,0].
                for (int i = 0; i < jsonCost; i++)
                {
                    allForkCost[i] = 1;
                }
                for (int i = jsonCost; i < forkCount; i++)
                {
                    allForkCost[i] = 0;
                }
            }
            else
            {
                // Otherwise each path but the last takes a random share and the last takes what
                // remains; Random.Range with ints excludes its upper bound.
                allForkCost[0] = Random.Range(1, jsonCost - forkCount);
                jsonCost -= allForkCost[0];
                var last = forkCount - 1;
                for (int i = 1; i < last; i++)
                {
                    allForkCost[i] = Random.Range(1, jsonCost - last + i);
                    jsonCost -= allForkCost[i];
                }
                allForkCost[last] = jsonCost;
            }


            // Each path's total is broken into counts per coin type; entry j pairs with
            // coinJson[j], and types with a count of 0 are kept.
            for (int i = 0; i < forkData.Length; i++)
            {
                var eachForkCost = GetCoinCost(coinJson, allForkCost[i]);
                List<CoinVO> datas = new List<CoinVO>();
                for (int j = 0; j < eachForkCost.Length; j++)
                {
                    CoinVO data;
                    data = new CoinVO();
                    data.Cost = coinJson[j].Cost;
                    data.DisappearSpeed = (float)coinJson[j].DisappearSpeed;
                    data.RotateSpeed = (float)coinJson[j].RotateSpeed;
                    data.Count = eachForkCost[j];
                    data.ItemType = coinJson[j].ItemType;
                    datas.Add(data);
                }
                forkData[i] = datas.ToArray();
            }
            return forkData;
        }

        //将总数量拆分为各个数值
        protected int[] GetCoinCost(CoinStruct[] coinJson, int jsonCost)
        {
            // Greedy split: walks coinJson from the last entry to the first, taking as many of
            // each Cost as fit and carrying the remainder. With Costs [1,5,10] and 27: 2×10 leaves
            // 7, 1×5 leaves 2, 2×1 leaves 0, giving [2,1,2].
            int[] each = new int[coinJson.Length];
            for (int i = 0; i < each.Length; i++)
            {
                each[i] = 0;
            }
            var yu = jsonCost;
            for (int i = coinJson.Length - 1; i >= 0; i--)
            {
                var newYu = yu % coinJson[i].Cost;
                // A zero remainder returns at once, leaving earlier entries at 0; e.g. 20 with
                // [1,5,10] gives [0,0,2].
                if (newYu == 0)
                {
                    each[i] = yu / coinJson[i].Cost;
                    return each;
                }
                each[i] = yu / coinJson[i].Cost;
                yu = newYu;
            }
            return each;
        }
    }

}
