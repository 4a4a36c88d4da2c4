/*
 * Keeps pools of EffectBehaviour objects grouped by an order string. Effects add themselves on
 * Awake. GetEffect hands out the first inactive member of a group, while Pause, Play, Stop and
 * Clean act on the active members only. Unknown keys are ignored, and GetEffect returns null for
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class EffectManager : Singleton<EffectManager>
    {
        #region properties

        /// <summary>
        /// Maps each group key to its effects in insertion order. Add does not check for
        /// duplicates, so an effect added twice appears twice.
        /// </summary>
        private Dictionary<string, List<EffectBehaviour>> _poolDic;

        #endregion properties

        #region constructors

        private EffectManager()
        {
            _poolDic = new Dictionary<string, List<EffectBehaviour>>();
        }

        #endregion constructors

        #region public method

        public void Add(string order, EffectBehaviour effect)
        {
            if (_poolDic.ContainsKey(order))
            {
                _poolDic[order].Add(effect);
            }
            else
            {
                List<EffectBehaviour> list = new List<EffectBehaviour>();
                list.Add(effect);
                _poolDic.Add(order, list);
            }
        }

        /// <summary>
        /// Drops the whole group from the pool; the effects' GameObjects stay in the scene.
        /// </summary>
        public void Remove(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                _poolDic[order].Clear();
                _poolDic.Remove(order);
            }
        }

        public void Pause(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    // activeSelf reads only the object's own flag, so an effect under an inactive
                    // parent still counts as active here and in the other loops.
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Pause();
                    }
                }
            }
        }

        public void Play(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Play();
                    }
                }
            }
        }

        public void Stop(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the earliest inactive effect, for example index 1 for [active, inactive,
        /// inactive]. The caller has to activate it, or the next call returns the same one. Returns
        /// null when the group is missing or all members are active.
        /// </summary>
        public EffectBehaviour GetEffect(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (!list[i].gameObject.activeSelf)
                    {
                        return list[i];
                    }
                }
                return null;
            }
            return null;
        }

        public void Clean(string order)
        {
            if (_poolDic.ContainsKey(order))
            {
                List<EffectBehaviour> list = _poolDic[order];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].gameObject.activeSelf)
                    {
                        list[i].Clean();
                    }
                }
            }
        }

        #endregion public method
    }
}
