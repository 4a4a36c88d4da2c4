/*
 * Defines the weapon base class and three firing patterns. Each pattern's Operation turns a
 * ShooterVO into a shot interval (_fireSpeed) and a bullet count per volley. Fire takes bullets
 * from BulletManager and tweens them upward with DOTween, setting isDirty to false on launch and
 * to true when the flight ends. Init must run before Fire because it stores the shoot point, while
 * Reset recomputes the stats and keeps that point.
 */
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// 射击者
    /// </summary>
    public abstract class Shooter
    {
        /// <summary>
        /// 射击间隔
        /// </summary>
        protected float _fireSpeed;

        /// <summary>
        /// 需要渲染多少颗子弹
        /// </summary>
        protected float _fireCountFrame;

        /// <summary>
        /// 射击小数偏移量
        /// </summary>
        protected float _fireOffset;

        /// <summary>
        /// Bullet count of the current volley minus one, used to centre the spread on the shoot
        /// point.
        /// </summary>
        protected float _moveIndex;

        /// <summary>
        /// 射击点
        /// </summary>
        protected Transform _shootPoint;

        /// <summary>
        /// 射击间隔
        /// </summary>
        public float fireSpeed {
            get {
                return _fireSpeed;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(ShooterVO vo,Transform parent) {
            Reset(vo);
            _shootPoint = parent;
        }

        public void Reset(ShooterVO vo) {
            Operation(vo);
        }

        /// <summary>
        /// 开火
        /// </summary>
        public abstract void Fire();

        /// <summary>
        /// 处理参数
        /// </summary>
        protected abstract void Operation(ShooterVO vo);
    }

    /// <summary>
    /// 变化类型
    /// </summary>
    public class ShooterChange : Shooter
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
        /// 开火
        /// </summary>
        public override void Fire() {
            // Carries the fractional part from one volley to the next, firing one extra bullet
            // whenever the running sum passes 1. With 2 bullets and offset 0.4 the volleys go 2,
            // 2, 3, 2, 2, 3, because a sum of exactly 1.0 does not count.
            _curFireOffset += _fireOffset;
            if (_curFireOffset > 1) {
                _curFireOffset--;
                _curfireCountFrame = _fireCountFrame + 1;
            } else {
                _curfireCountFrame = _fireCountFrame;
            }
            _moveIndex = _curfireCountFrame - 1;
            for (float i = 0; i < _curfireCountFrame; i++) {
                Move(i);
            }
        }

        private void Move(float index) {
            Bullet buttle = BulletManager.Instance.Spawn();
            buttle.isDirty = false;
            Vector2 pos = _shootPoint.position;
            buttle.tran.localPosition = pos;
            buttle.tran.localRotation = Quaternion.identity;
            float difference = index * buttle.wide;
            // Targets sit at pos.x - (n-1)·wideHalf + i·wide; with three bullets, wide 0.2 and
            // wideHalf 0.1, the offsets are -0.2, 0 and 0.2.
            float halfSpread = _moveIndex * buttle.wideHalf;
            Vector2 target = new Vector2(pos.x - halfSpread + difference, pos.y + 1.5f);
            // Flies in two stages: 0.1 s to the spread point 1.5 units above the muzzle, then 0.8
            // s accelerating straight up to y 11, after which the bullet is marked dirty.
            buttle.tran.DOMove(target, 0.1f).SetEase(Ease.Linear).OnComplete(() => {
                buttle.tran.DOMove(new Vector2(buttle.tran.localPosition.x, 11), 0.8f).SetEase(Ease.InSine).OnComplete(() => {
                    buttle.tran.DOKill();
                    buttle.isDirty = true;
                });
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
                // At or above the cap, one bullet per interval and no fraction left to add up.
                _fireCountFrame = 1;
                _fireOffset = 0;
            } else {
                // Example: FireSpeed 40 gives an interval of 0.02, and against a FireSpeedMax of
                // 0.05 that is 2.5. The volley is then 2 bullets with offset 0.5, and the interval
                // is raised to 0.05.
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
    /// 固定类型
    /// </summary>
    public class ShooterConstant : Shooter
    {
        public override void Fire() {
            // The count is fixed by Operation, so every volley has the same number of bullets and
            // nothing is carried over.
            for (float i = 0; i < _fireCountFrame; i++) {
                Move(i);
            }
        }

        private void Move(float index) {
            Bullet buttle = BulletManager.Instance.Spawn();
            buttle.isDirty = false;
            Vector2 pos = _shootPoint.position;
            buttle.tran.localPosition = pos;
            float difference = index * buttle.wide;
            float halfSpread = _moveIndex * buttle.wideHalf;
            Vector2 target = new Vector2(pos.x - halfSpread + difference, pos.y + 1.0f);
            // The spread stage is shorter and lower than in ShooterChange: 0.05 s to 1 unit above
            // the muzzle, then 1 s up to y 11.
            buttle.tran.DOMove(target, 0.05f).SetEase(Ease.Linear).OnComplete(() => {
                buttle.tran.DOMove(new Vector2(buttle.tran.localPosition.x, 11), 1.0f).SetEase(Ease.InSine).OnComplete(() => {
                    buttle.isDirty = true;
                });
            });
        }
        /// <summary>
        /// 处理参数
        /// </summary>
        /// <param name="vo"></param>
        protected override void Operation(ShooterVO vo) {
            //计算攻击速度
            _fireSpeed = 1.0f / vo.FireSpeed;
            //开始计算需要发射几颗子弹
            if (_fireSpeed >= vo.FireSpeedMax) {
                _fireCountFrame = 1;
            } else {
                // Rounds instead of flooring and drops the fraction; e.g. an interval of 1/40 =
                // 0.025 against a cap of 0.05 gives 2 bullets every 0.05 s.
                _fireCountFrame = Mathf.Round(vo.FireSpeedMax / _fireSpeed);
                _fireSpeed = vo.FireSpeedMax;
            }
            // Set once here because the volley size never changes between shots.
            _moveIndex = _fireCountFrame - 1;
        }
    }

    /// <summary>
    /// 直线类型
    /// </summary>
    public class ShooterLine : Shooter
    {
        public override void Fire() {
            Move();
        }

        private void Move() {
            Bullet buttle = BulletManager.Instance.Spawn();
            buttle.isDirty = false;
            Vector2 pos = _shootPoint.position;
            buttle.tran.localPosition = pos;
            // Flies straight up at the muzzle's x to y 11 over 1 s.
            buttle.tran.DOMove(new Vector2(buttle.tran.localPosition.x, 11), 1.0f).SetEase(Ease.InSine).OnComplete(() => {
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
            _fireCountFrame = 1.0f;
            // Always fires a single bullet; the interval is only raised to the cap and never split
            // into extra bullets.
            if (_fireSpeed < vo.FireSpeedMax) {
                _fireSpeed = vo.FireSpeedMax;
            }
        }
    }
}
