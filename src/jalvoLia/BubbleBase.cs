/*
 * Base for pooled floating text bubbles. isDirty is the pool flag: Bubbling clears it while a
 * bubble plays, and Bubbled sets it once the bubble may be handed out again.
 */
using UnityEngine;

namespace jalvoLia
{
    public class BubbleBase : MonoBehaviour
    {
        /// <summary>
        /// 是否可以复用
        /// </summary>
        public bool isDirty;

        protected Transform _tran;

        /// <summary>
        /// A subclass that declares its own Awake must call this one so that _tran is set.
        /// </summary>
        protected void Awake()
        {
            _tran = transform;
        }

        /// <summary>
        /// 绑定父节点
        /// </summary>
        /// <param name="parent"></param>
        public virtual void SetParent(Transform parent)
        {
            _tran.SetParent(parent);
        }

        /// <summary>
        /// 开始气泡
        /// </summary>
        /// <param name="value">气泡文字</param>
        /// <param name="start">开始位置</param>
        public virtual void Bubbling(string value, Vector2 start)
        {
            isDirty = false;
        }

        /// <summary>
        /// 回收事件
        /// </summary>
        public virtual void Bubbled()
        {
            isDirty = true;
        }

        public virtual void Clean()
        {

        }
    }
}
