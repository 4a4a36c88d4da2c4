/*
 * Keeps one list of bubbles per bubble type and hands them out on request. Bubbling takes a free
 * bubble from that type's pool, or creates one, and starts it. The shown code only ever adds to
 * the pools, and Clean recycles every bubble in them.
 */
using System.Collections.Generic;

namespace jalvoLia
{
    public class BubbleManager : Singleton<BubbleManager>
    {
        public enum Type
        {
            /// <summary>
            /// 提示
            /// </summary>
            Tip,
            /// <summary>
            /// 通过获取金币
            /// </summary>
            CoinText,
        }

        private Dictionary<Type, List<BubbleBase>> _dicPool;
        private BubbleManager()
        {
            _dicPool = new Dictionary<Type, List<BubbleBase>>();
        }

        public void Bubbling(Type type, string value, UnityEngine.Vector3 start)
        {
            BubbleBase bubble = Spawn(type);
            bubble.Bubbling(value, start);
        }

        public void Clean()
        {
            foreach (List<BubbleBase> list in _dicPool.Values)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Clean();
                }
            }
        }

        private BubbleBase Spawn(Type type)
        {
            switch (type)
            {
                case Type.Tip:
                    return Spawn<BubbleTip>(type, ResPath.BULLETIP, UIViewManager.LAYER_SPRITE);
                case Type.CoinText:
                    return Spawn<BubbleCoin>(type, ResPath.BULLECOIN, UIViewManager.LAYER_SPRITE);
                default:
                    // Unknown types fall back to a coin bubble, pooled under the type passed in.
                    return Spawn<BubbleCoin>(type, ResPath.BULLECOIN, UIViewManager.LAYER_SPRITE);
            }
        }

        private BubbleBase Spawn<T>(Type type, string resPath, int parent) where T : BubbleBase, new()
        {
            List<BubbleBase> list = GetList(type);

            // The first bubble flagged reusable is returned, and Bubbling then clears its flag.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].isDirty)
                {
                    return list[i];
                }
            }
            // Otherwise a new bubble is loaded from Resources, placed under the given UI layer and
            // added to the pool.
            BubbleBase bubble = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<T>(resPath));
            bubble.SetParent(Singleton<UIViewManager>.Instance.GetLayerTran(parent));
            list.Add(bubble);
            return bubble;
        }

        private List<BubbleBase> GetList(Type type)
        {
            // A pool list is created on the first request for its type.
            if (_dicPool.ContainsKey(type) == true)
            {
                return _dicPool[type];
            }
            List<BubbleBase> list = new List<BubbleBase>();
            _dicPool.Add(type, list);
            return list;
        }
    }
}
