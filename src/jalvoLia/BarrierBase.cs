/*
 * Base class for the things bullets can destroy, used by Ball and Reward. It holds the transform,
 * rigidbody, BallVO, effect helpers, a dead flag and a float hit counter whose integer form comes
 * from GameUtils.HitCountParse. Subclasses call AwakeInit from their own Awake and then override
 * the lifecycle hooks, which are empty except for Dying.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace jalvoLia
{
    public class BarrierBase : MonoBehaviour
    {
        protected Transform _tran;

        /// <summary>
        /// 是否死亡
        /// </summary>
        protected bool _isDie;

        /// <summary>
        /// 受击效果
        /// </summary>
        protected HitEffect _hitEffect;
        /// <summary>
        /// 死亡效果
        /// </summary>
        protected BombEffect _bombEffect;

        /// <summary>
        /// 刚体
        /// </summary>
        protected Rigidbody2D _rig2D;
        /// <summary>
        /// 球数据
        /// </summary>
        protected BallVO _ballVO;

        protected float _hitCount;
        /// <summary>
        /// This integer hit count drives display and the death and damage checks, and it is parsed
        /// again on every read.
        /// </summary>
        protected int _hitIntCount
        {
            get
            {
                return GameUtils.HitCountParse(_hitCount);
            }
        }

        /// <summary>
        /// Must run in the subclass Awake before any other member is used, because the rest of the
        /// class reads _tran and _rig2D.
        /// </summary>
        protected void AwakeInit()
        {
            _tran = transform;
            _rig2D = GetComponent<Rigidbody2D>();
            _hitEffect = new HitEffect();
            _bombEffect = new BombEffect();
        }

        protected virtual void InitState(BallVO ballVO)
        {
            _ballVO = ballVO;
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
        /// 出现过程
        /// </summary>
        protected virtual void Showing()
        {

        }

        /// <summary>
        /// 下降过程
        /// </summary>
        protected virtual void Falling()
        {

        }

        /// <summary>
        /// 碰撞时
        /// </summary>
        protected virtual void Hitting(Vector2 pos)
        {

        }

        /// <summary>
        /// 死亡回调
        /// </summary>
        protected virtual void Dying()
        {
            // Marks the object dead and deactivates it; subclasses add scoring and effects around
            // this call.
            _isDie = true;
            _tran.gameObject.SetActive(false);
        }

        /// <summary>
        /// 销毁
        /// </summary>
        protected virtual void Destroying()
        {

        }

        /// <summary>
        /// 暂停不能移动
        /// </summary>
        /// <param name="active"></param>
        public virtual void Stopping(bool active)
        {

        }

        /// <summary>
        /// 清除
        /// </summary>
        public virtual void Clean()
        {
        }

        public virtual void Pause()
        {

        }
        public virtual void Continue()
        {

        }
    }
}
