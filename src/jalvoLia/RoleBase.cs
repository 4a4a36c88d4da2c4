using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// 角色基类
    /// </summary>
    public class RoleBase : MonoBehaviour
    {
        /// <summary>
        /// 本体Tran
        /// </summary>
        protected Transform _tran;

        /// <summary>
        /// 武器对象
        /// </summary>
        protected Shooter _shooter;

        /// <summary>
        /// 枪口开火点
        /// </summary>
        protected Transform _shooterTran;

        /// <summary>
        /// 所有渲染器
        /// </summary>
        protected SpriteRenderer[] _renderers;

        /// <summary>
        /// 对象
        /// </summary>
        protected GameObject _objFire;

        /// <summary>
        /// The parent layer's z last added to the renderers' sorting order.
        /// </summary>
        private int _order;

        public Transform tran {
            get {
                return _tran;
            }
        }

        protected void Awake() {
            _tran = transform;
            // The prefab must have children named "ShooterPos" and "ShootFire"; a missing
            // "ShootFire" throws here.
            _shooterTran = _tran.Find("ShooterPos");
            _objFire = _tran.Find("ShootFire").gameObject;
            // Captured once in Awake, so renderers added later are not shifted by SetParent.
            _renderers = GetComponentsInChildren<SpriteRenderer>();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init(PlayerVO vo, Transform parent) {
            name = vo.Name;
            SetParent(parent);
        }

        /// <summary>
        /// 设置子弹类型
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="isChange">是否是转换</param>
        public virtual void SetShooter(ShooterVO vo, bool isChange = false) {
        }

        protected virtual void SetParent(Transform parent) {
            // A null parent keeps the current parent and the offset already added.
            if (parent != null) {
                _tran.SetParent(parent);
            }
            int order = parent != null ? (int)parent.localPosition.z : _order;
            for(int i = 0; i < _renderers.Length; ++i) {
                // Renderers are shifted by the parent layer's local z; only the change from the
                // offset added before is applied, so respawns from the cache keep their order.
                _renderers[i].sortingOrder += order - _order;
            }
            _order = order;
        }
    }
}
