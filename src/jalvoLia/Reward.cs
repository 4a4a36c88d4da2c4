/*
 * Parachute crate reward. Spawn resets it from a BallVO and moves it to world y 8 in 0.2 seconds,
 * after which Falling lets gravity take it and makes it hittable. Bullets lower its hit counter
 * through OnTriggerHit, and reaching zero calls Dying, which drops the first CoinDatas entry.
 * Touching the bottom wall schedules Destroying, which removes the crate without coins. Both paths
 * count toward NeedHitCount and may send GAME_PASS.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace jalvoLia
{
    public class Reward : BarrierBase
    {
        public Transform tranBox;

        public Transform tranParachute;

        private SpriteRenderer _sprBox;

        /// <summary>
        /// 颜色动画
        /// </summary>
        private Tween _colorTweem;

        /// <summary>
        /// 可以受击
        /// </summary>
        private bool _isCanHit;

        /// <summary>
        /// 掉落倒计时
        /// </summary>
        private Timer _time;

        #region ---------------------生命周期---------------------
        void Awake()
        {
            // AwakeInit must run first; the box sprite is cached for the hit flash and the colour
            // reset.
            AwakeInit();
            _sprBox = tranBox.GetComponent<SpriteRenderer>();
        }

        public void Spawn(BallVO ballVO)
        {
            InitState(ballVO);
            // Only the first ShowValues entry is used, because crates do not split.
            GameGlobalData.ShowValue += ballVO.ShowValues[0];
            Showing();
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            // The floor is recognised here by object name rather than by tag, and the crate is
            // removed 0.1 seconds later.
            if (col.gameObject.name == "WallButtom")
            {
                _time = Timer.Register(0.1f, Destroying);
            }
            else
            {
                // Bullets touching the crate during its rise are ignored and not recycled.
                if (_isCanHit == true)
                {
                    OnTriggerHit(col.transform.localPosition);
                    col.GetComponent<Bullet>().Clean();
                }
            }
        }
        #endregion

        #region ---------------------私有方法---------------------
        /// <summary>
        /// 出现过程
        /// </summary>
        protected override void Showing()
        {
            base.Showing();
            // The rise moves world y to 8, and Falling runs when it completes.
            _tran.DOMoveY(8f, 0.2f).OnComplete(Falling).SetAutoKill(true);
        }

        /// <summary>
        /// 下降过程
        /// </summary>
        protected override void Falling()
        {
            base.Falling();
            _rig2D.isKinematic = false;
            _isCanHit = true;
        }

        protected override void InitState(BallVO ballVO)
        {
            base.InitState(ballVO);
            _isDie = false;
            // A reused crate cannot be hit again until its next rise ends.
            _isCanHit = false;
            tranBox.localRotation = Quaternion.identity;
            tranParachute.localRotation = Quaternion.identity;

            ParachuteBoxVO pbVO = ballVO.ParachuteBox;
            // Box and parachute swing endlessly between their start and configured angles at
            // separate speeds; SetTweenState(Stop) ends these loops.
            tranBox.DORotate(new Vector3(0f, 0f, pbVO.BoxAngle), pbVO.BoxSpeed).SetLoops(-1, LoopType.Yoyo);
            tranParachute.DORotate(new Vector3(0f, 0f, pbVO.ParachuteAngle), pbVO.ParachuteSpeed).SetLoops(-1, LoopType.Yoyo);
            // The body stays kinematic until Falling, so gravity does not act during the rise.
            _rig2D.isKinematic = true;
            _rig2D.gravityScale = ballVO.GravityScale[0];
            _tran.localPosition = ballVO.InitPos;
            _hitCount = ballVO.HitCount;
            // Resetting the box colour clears any tint left by a hit flash.
            _sprBox.color = Color.white;
        }

        /// <summary>
        /// 死亡回调
        /// </summary>
        protected override void Dying()
        {
            // Sway and flash tweens stop before the crate is hidden.
            SetTweenState(TweenState.Stop);
            // A crate shot dead just after touching the floor must not be removed a second time.
            if (_time != null)
            {
                _time.Cancel();
            }
            base.Dying();
            GameGlobalData.HitCount += 1;
            GameGlobalData.ShowValue--;
            // A crate that is shot down drops coins from CoinDatas[0], while Destroying below
            // gives none.
            Singleton<CoinManager>.Instance.Spawn(_ballVO.CoinDatas[0], this._tran.localPosition);
            _bombEffect.Spawn(_tran.localPosition, true);

            if (GameGlobalData.HitCount == GameGlobalData.NeedHitCount)
            {
                ApplicationFacade.Instance.SendNotification(Commands.GAME_PASS);
            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        protected override void Destroying()
        {
            // Landing without being shot down still counts toward NeedHitCount and lowers
            // ShowValue.
            SetTweenState(TweenState.Stop);
            _time.Cancel();
            base.Dying();
            GameGlobalData.HitCount += 1;
            GameGlobalData.ShowValue--;

            if (GameGlobalData.HitCount == GameGlobalData.NeedHitCount)
            {
                ApplicationFacade.Instance.SendNotification(Commands.GAME_PASS);
            }
        }

        /// <summary>
        /// 碰撞时
        /// </summary>
        protected override void Hitting(Vector2 pos)
        {
            base.Hitting(pos);

            if (_colorTweem == null)
            {
                // A red flash lasting FlashTime each way starts only if none is playing, so rapid
                // hits do not stack colour tweens.
                _colorTweem = _sprBox.DOColor(Color.red, _ballVO.ParachuteBox.FlashTime).SetLoops(2, LoopType.Yoyo).SetAutoKill(true);
            }
            else
            {
                if (_colorTweem.IsPlaying() != true)
                {
                    _colorTweem = _sprBox.DOColor(Color.red, _ballVO.ParachuteBox.FlashTime).SetLoops(2, LoopType.Yoyo).SetAutoKill(true);
                }
            }

            _hitEffect.Spawn(pos, true);
        }

        private void OnTriggerHit(Vector2 pos)
        {
            if (_isDie == false
                && GameGlobalData.IsDie == false)
            {
                // Follows the same damage rule as Ball.Hit: Atk comes off the float counter and
                // the parsed integer decides between death and a hit flash.
                _hitCount -= _ballVO.Atk;

                if (_isDie == false
                && _hitIntCount == 0)
                {
                    Dying();
                }
                else if (_hitIntCount > 0)
                {
                    Hitting(pos);
                }
            }
        }
        #endregion

        private void SetTweenState(TweenState state)
        {
            // Only Stop does anything here; Pause and Continue fall through to the default case.
            switch (state)
            {
                case TweenState.Stop:
                    tranBox.DOKill(false);
                    tranParachute.DOKill(false);
                    _sprBox.DOKill(false);
                    break;
                default:
                    break;
            }
        }

        enum TweenState
        {
            Stop,
            Pause,
            Continue,
        }
    }
}
