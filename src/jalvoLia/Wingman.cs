/*
 * A follower ship that eases toward the leader's local position every frame. While shooting is on,
 * it fires its shooter from a coroutine at the shooter's interval.
 */
using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// 跟随僚机
    /// </summary>
    public class Wingman : RoleBase
    {
        //主角
        private Transform _leader;
        /// <summary>
        /// Rebuilt whenever the shooter changes; the running coroutine reads this field on every
        /// loop, so a new interval applies from the next wait.
        /// </summary>
        private WaitForSeconds _waitForSeconds;

        private void Awake() {
            base.Awake();
        }

        private void Update() {
            if(_leader != null) {
                // Moves 10% of the remaining gap per frame, e.g. a gap of 1.0 shrinks to 0.9 and
                // then 0.81, so the catch-up speed depends on frame rate.
                _tran.localPosition = Vector2.Lerp(_tran.localPosition, _leader.localPosition, 0.1f);
            }
        }

        /// <summary>
        /// Skips RoleBase.Init, so only the parent is set; the leader must already be spawned for
        /// GetLeader to work.
        /// </summary>
        public override void Init(PlayerVO vo, Transform parent) {
            SetParent(parent);
            _leader = PlayerManager.Instance.GetLeader();
        }

        public override void SetShooter(ShooterVO vo, bool isChange = false) {
            if (_shooter == null) {
                _shooter = ShooterManager.Instance.Spawn(vo, _shooterTran);
            } else {
                _shooter.Reset(vo);
            }
            _waitForSeconds = new WaitForSeconds(_shooter.fireSpeed);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop() {
            this.SetShooting(false);
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置是否开始射击
        /// </summary>
        /// <param name="isPlay"></param>
        public void SetShooting(bool isPlay) {
            if (isPlay) {
                if (GameGlobalData.GameState != GameState.Pass && GameGlobalData.GameState != GameState.Defeat ) {
                    _objFire.SetActive(true);
                    StartCoroutine(ShootCoroutines());
                }
            } else {
                _objFire.SetActive(false);
                StopAllCoroutines();
            }
        }

        /// <summary>
        /// 子弹射击协程
        /// </summary>
        /// <returns></returns>
        private System.Collections.IEnumerator ShootCoroutines() {
            // Fires first and then waits, so a volley goes out as soon as shooting starts; the
            // loop ends only through StopAllCoroutines.
            while (true) {
                _shooter.Fire();
                yield return _waitForSeconds;
            }
        }
    }
}
