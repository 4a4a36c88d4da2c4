/*
 * Creates shooters by type and adds two more firing patterns. Spawn maps a ShooterType to a new
 * shooter initialised with the VO and shoot point. ShooterShot fires the same carried straight
 * volley as ShooterChange plus two bullets angled 30° to either side. ShooterSuper is
 * ShooterChange with 30 added to the fire speed before its stats are worked out.
 */
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// 射击者管理器
    /// </summary>
    public class ShooterManager : Singleton<ShooterManager>
    {
        /// <summary>
        /// 射击者生成工厂
        /// </summary>
        public Shooter Spawn(ShooterVO vo, Transform parent) {
            switch (vo.Type) {
                case ShooterType.Constant:
                    return Spawn<ShooterConstant>(vo, parent);
                case ShooterType.Change:
                    return Spawn<ShooterChange>(vo, parent);
                case ShooterType.Shot:
                    return Spawn<ShooterShot>(vo, parent);
                case ShooterType.Super:
                    return Spawn<ShooterSuper>(vo, parent);
                case ShooterType.Line:
                    return Spawn<ShooterLine>(vo, parent);
            }
            // Any type not listed above gives null.
            return null;
        }

        /// <summary>
        /// The new() constraint lets one method build every concrete shooter, and each call makes a
        /// fresh instance.
        /// </summary>
        private T Spawn<T>(ShooterVO vo, Transform parent) where T : Shooter, new() {
            T shooter = new T();
            shooter.Init(vo, parent);
            return shooter;
        }
    }

    /// <summary>
    /// 发射型
    /// </summary>
    public class ShooterShot : Shooter
    {
        /// <summary>
        /// 射击小数偏移量
        /// </summary>
        protected float _curFireOffset;

        /// <summary>
        /// 需要渲染多少颗子弹
        /// </summary>
        protected float _curfireCountFrame;

        /// <summary>
        /// 角度
        /// </summary>
        private const float ANGLE = 30;

        /// <summary>
        /// 开火
        /// </summary>
        public override void Fire() {
            _curFireOffset += _fireOffset;
            // Uses the same carry rule as ShooterChange: the running fraction adds one straight
            // bullet whenever it passes 1.
            if (_curFireOffset > 1) {
                _curFireOffset--;
                _curfireCountFrame = _fireCountFrame + 1;
            } else {
                _curfireCountFrame = _fireCountFrame;
            }
            _moveIndex = _curfireCountFrame - 1;
            for (float i = 0; i < _curfireCountFrame; i++) {
                MoveLine(i);
            }
            // Each volley also adds one bullet tilted +30° and one tilted -30°, however many
            // straight bullets were fired.
            MoveBias(1);
            MoveBias(-1);
        }

        /// <summary>
        /// 直线
        /// </summary>
        /// <param name="index"></param>
        private void MoveLine(float index) {
            Bullet buttle = BulletManager.Instance.Spawn();
            buttle.isDirty = false;
            Vector2 pos = _shootPoint.position;
            buttle.tran.localPosition = pos;
            buttle.tran.localRotation = Quaternion.identity;
            float difference = index * buttle.wide;
            float halfSpread = _moveIndex * buttle.wideHalf;
            Vector2 target = new Vector2(pos.x - halfSpread + difference, pos.y + 1.5f);
            buttle.tran.DOMove(target, 0.1f).SetEase(Ease.Linear).OnComplete(()=> {
                // The climb to y 11 takes 1 s here, against 0.8 s in ShooterChange.
                buttle.tran.DOMove(new Vector2(buttle.tran.localPosition.x, 11), 1.0f).SetEase(Ease.InSine).OnComplete(()=> {
                    buttle.tran.DOKill();
                    buttle.isDirty = true;
                });                
            });
        }

        /// <summary>
        /// 偏向
        /// </summary>
        private void MoveBias(float dir) {
            Bullet buttle = BulletManager.Instance.Spawn();
            buttle.isDirty = false;
            Vector2 pos = _shootPoint.position;
            buttle.tran.localPosition = pos;
            buttle.tran.localRotation = Quaternion.Euler(0, 0, ANGLE * dir);
            // For +30° the rotated up vector is (-0.5, 0.866), so scaled by 12 the target is
            // (pos.x - 6, about 10.39). The target's y does not depend on the muzzle height.
            Vector2 target = buttle.tran.localRotation * Vector3.up * 12 + new Vector3(pos.x, 0, 0);
            buttle.tran.DOMove(target, 1.0f).SetEase(Ease.InSine).OnComplete(() => {
                buttle.tran.DOKill();
                buttle.isDirty = true;
            });
        }

        /// <summary>
        /// 处理参数
        /// </summary>
        /// <param name="vo"></param>
        protected override void Operation(ShooterVO vo) {
            //计算攻击速度
            _fireSpeed = 0.8f / vo.FireSpeed;
            //开始计算需要发射几颗子弹
            if (_fireSpeed >= vo.FireSpeedMax) {
                _fireCountFrame = 1;
                _fireOffset = 0;
            } else {
                // Splits the count the same way as ShooterChange; e.g. an interval of 0.02 against
                // a cap of 0.05 gives 2 straight bullets and offset 0.5.
                _fireCountFrame = vo.FireSpeedMax / _fireSpeed;
                float value = Mathf.Floor(_fireCountFrame);
                _fireOffset = _fireCountFrame - value;
                _fireCountFrame = value;
                _curFireOffset = 0;
                _fireSpeed = vo.FireSpeedMax;
            }
        }
    }

    /// <summary>
    /// 超级武器类型
    /// </summary>
    public class ShooterSuper : ShooterChange
    {
        /// <summary>
        /// 额外增加的攻速
        /// </summary>
        private const float ADDFIRESPEED = 30;
        /// <summary>
        /// 处理参数
        /// </summary>
        /// <param name="vo"></param>
        protected override void Operation(ShooterVO vo) {
            // Example: FireSpeed 40 becomes 70, giving an interval of 0.8/70 ≈ 0.0114. Against a
            // cap of 0.05 that is about 4.375, so 4 bullets with offset 0.375 instead of 2 and
            // 0.5.
            vo.FireSpeed += ADDFIRESPEED;
            base.Operation(vo);
        }
    }
}
