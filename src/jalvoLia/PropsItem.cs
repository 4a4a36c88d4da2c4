/*
 * Implements a dropped power-up pickup. DropOut places and launches the item. When the type
 * differs from the last drop, it swaps the sprite and binds that type's pickup, timeout, pause and
 * continue actions. A trigger contact hides the item and runs the pickup action, which applies the
 * effect and starts a one-shot close timer; its timeout action undoes it, and Clean undoes it at
 * once. An item not picked up lands on the bottom wall, shows a shadow and blinks, then hides.
 * SetActive(false) parks the reused object at a hide position instead of disabling it.
 */
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    public class PropsItem : GameItem
    {
        public Sprite[] Sprs;
        Transform _shadow;

        public PropsItem()
        {

        }

        Timer _timer;
        /// <summary>
        /// Set on the first contact with the bottom wall so the landing timer starts only once per
        /// drop.
        /// </summary>
        bool _isTouchButtom;
        /// <summary>
        /// Type whose sprite and actions are bound; a later drop of the same type keeps them.
        /// </summary>
        CoinManager.Type _curType;
        /// <summary>
        /// One-shot timer that ends the running effect.
        /// </summary>
        Timer _closeTimer;
        SnowEffect _snowEff;
        System.Action _onTriggerEnter;
        System.Action _onTimeout;
        System.Action _onPause;
        System.Action _onContinue;

        void Awake()
        {
            base.Awake();
            _shadow = _renderers[1].transform;
        }

        void OnCollisionEnter2D(Collision2D other)
        {
            // Starts a looping timer one frame long that calls Wait until the item has settled.
            if (!_isTouchButtom && other.gameObject.tag == "WallButtom")
            {
                _isTouchButtom = true;
                _timer = Timer.Register(Time.deltaTime, Wait, null, true);
            }
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            // While the player is dead the item ignores contacts.
            if (!GameGlobalData.IsDie)
            {
                SetActive(false);
                _onTriggerEnter();
            }
        }

        #region 掉落道具
        public void DropOut(Vector3 pos, CoinManager.Type type)
        {
            SetActive(true);
            _tran.localPosition = pos;
            // Random.Range(0, 2) picks index 0 or 1 of PropsForceXs for the sideways push, with a
            // fixed upward force of 200.
            _rig2D.AddForce(new Vector2(GameGlobalData.PropsForceXs[Random.Range(0, 2)], 200));

            if (_curType != type)
            {
                _curType = type;
                // Sprs is indexed by type value minus one, so the first sprite belongs to the type
                // whose value is 1.
                _renderers[0].sprite = Sprs[(int)_curType - 1];
                switch (type)
                {
                    case CoinManager.Type.SBullet:
                        _onTriggerEnter = OnSBullet;
                        _onTimeout = OnTimeoutSBullet;
                        // Only the wingman has pause and continue actions; the other types clear
                        // them.
                        _onPause = null;
                        _onContinue = null;
                        break;
                    case CoinManager.Type.Shot:
                        _onTriggerEnter = OnShotBullet;
                        _onTimeout = OnTimeoutShotBullet;
                        _onPause = null;
                        _onContinue = null;
                        break;
                    case CoinManager.Type.Ice:
                        _onTriggerEnter = OnIce;
                        _onTimeout = OnTimeoutIce;
                        _onPause = null;
                        _onContinue = null;
                        break;
                    case CoinManager.Type.Wingman:
                        _onTriggerEnter = OnWingman;
                        _onTimeout = OnTimeoutWingman;
                        _onPause = OnWingmanPause;
                        _onContinue = OnWingmanContinue;
                        break;
                    case CoinManager.Type.Protect:
                        _onTriggerEnter = OnProtect;
                        _onTimeout = OnTimeoutProtect;
                        _onPause = null;
                        _onContinue = null;
                        break;
                }
            }
        }

        public override void SetActive(bool isActive)
        {
            if (isActive)
            {
                // Activation restores physics and look for a new drop. Hiding instead kills
                // tweens, freezes the body and parks it at GameItemHidePos.
                _isDirty = false;
                _rig2D.isKinematic = false;
                _isTouchButtom = false;
                _renderers[0].color = Color.white;
                SetShadowActive(false);
            }
            else
            {
                _renderers[0].DOKill();
                _rig2D.isKinematic = true;
                _rig2D.velocity = Vector3.zero;
                _tran.localPosition = GameGlobalData.GameItemHidePos;
            }
        }

        public override void Clean()
        {
            SetActive(false);
            StopTimeer();
            // Undoes the effect of the current type; ice is undone only while IsIce is still set.
            switch (_curType)
            {
                case CoinManager.Type.Ice:
                    if (GameGlobalData.IsIce)
                    {
                        GameGlobalData.IsIce = false;
                        if (_snowEff != null)
                        {
                            _snowEff.Clean();
                        }
                        ApplicationFacade.Instance.SendNotification(Mediators.BATTLE_SET_ICE, false);
                        Singleton<BallManger>.Instance.OnIce(false);
                    }
                    break;
                case CoinManager.Type.Wingman:
                    Singleton<PlayerManager>.Instance.StopWingman();
                    break;
                case CoinManager.Type.SBullet:
                case CoinManager.Type.Shot:
                    Singleton<PlayerManager>.Instance.ChangeLeaderShooter(ShooterType.Change, false, false);
                    break;
                case CoinManager.Type.Protect:
                    GameGlobalData.IsProtect = false;
                    Singleton<PlayerManager>.Instance.SetLeaderProtectActive(false);
                    break;
            }
        }

        public override void Pause()
        {
            base.Pause();
            PauseTimer();
            // The action runs only when the body is kinematic, which SetActive(false) sets, so
            // after the item was picked up or hidden.
            if (_rig2D.isKinematic && _onPause != null)
            {
                _onPause();
            }
        }

        public override void Continue()
        {
            base.Continue();
            ContinueTimer();
            if (_rig2D.isKinematic && _onContinue != null)
            {
                _onContinue();
            }
        }

        void OnSBullet()
        {
            // Each pickup restarts the close timer with ITEM_CD seconds.
            StartTimeer(GameGlobalData.ITEM_CD);
            Singleton<PlayerManager>.Instance.ChangeLeaderShooter(ShooterType.Super, true, true);
        }

        void OnTimeoutSBullet()
        {
            StopTimeer();
            bool isTouch = Singleton<PlayerManager>.Instance.IsLeaderTouch();
            Singleton<PlayerManager>.Instance.ChangeLeaderShooter(ShooterType.Change, false, isTouch);
        }

        void OnShotBullet()
        {
            StartTimeer(GameGlobalData.ITEM_CD);
            Singleton<PlayerManager>.Instance.ChangeLeaderShooter(ShooterType.Shot, true, true);
        }

        void OnTimeoutShotBullet()
        {
            StopTimeer();
            bool isTouch = Singleton<PlayerManager>.Instance.IsLeaderTouch();
            Singleton<PlayerManager>.Instance.ChangeLeaderShooter(ShooterType.Change, false, isTouch);
        }

        void OnProtect()
        {
            GameGlobalData.IsProtect = true;
            StartTimeer(GameGlobalData.ITEM_CD);
            Singleton<PlayerManager>.Instance.SetLeaderProtectActive(true);
        }

        void OnTimeoutProtect()
        {
            GameGlobalData.IsProtect = false;
            StopTimeer();
            Singleton<PlayerManager>.Instance.SetLeaderProtectActive(false);
        }

        void OnIce()
        {
            GameGlobalData.IsIce = true;
            StartTimeer(GameGlobalData.ITEM_CD);
            ApplicationFacade.Instance.SendNotification(Mediators.BATTLE_SET_ICE, true);
            Singleton<BallManger>.Instance.OnIce(true);
            if (_snowEff == null)
            {
                _snowEff = new SnowEffect();
            }
            // The snow effect object is created once and reused, spawned at the leader's position.
            _snowEff.Spawn(Singleton<PlayerManager>.Instance.GetLeader().transform.localPosition, false);
        }

        void OnTimeoutIce()
        {
            GameGlobalData.IsIce = false;
            StopTimeer();
            ApplicationFacade.Instance.SendNotification(Mediators.BATTLE_SET_ICE, false);
            Singleton<BallManger>.Instance.OnIce(false);
            if (_snowEff != null)
            {
                _snowEff.Clean();
            }
        }

        void OnWingman()
        {
            StartTimeer(GameGlobalData.ITEM_CD);
            Singleton<PlayerManager>.Instance.WingmanSpawn();
        }

        void OnTimeoutWingman()
        {
            StopTimeer();
            Singleton<PlayerManager>.Instance.StopWingman();
        }

        void OnWingmanPause()
        {
            Singleton<PlayerManager>.Instance.PauseWingman();
        }

        void OnWingmanContinue()
        {
            Singleton<PlayerManager>.Instance.ContinueWingman();
        }

        void Wait()
        {
            // Runs each frame until the vertical velocity is exactly 0. Then the item waits 3 s,
            // blinks 9 times for 0.5 s each (4.5 s) and hides.
            if (_rig2D.velocity.y == 0)
            {
                _timer.Cancel();

                SetShadowActive(true);
                _renderers[0].DOFade(0.1f, 0.5f).SetDelay(3f).SetEase(Ease.Linear).SetLoops(9, LoopType.Restart).OnComplete(() =>
                {
                    SetActive(false);
                    SetShadowActive(false);
                    _isDirty = true;
                });

            }
        }

        void StartTimeer(float time)
        {
            // Any running close timer is cancelled first, so a second pickup resets the time
            // instead of adding a second timeout.
            if (_closeTimer != null)
            {
                _closeTimer.Cancel();
            }
            _closeTimer = Timer.Register(time, _onTimeout);
        }

        void StopTimeer()
        {
            if (_closeTimer != null)
            {
                _closeTimer.Cancel();
            }
            // Sets _isDirty, as the blink's completion does; SetActive(true) clears it.
            _isDirty = true;
        }

        void PauseTimer()
        {
            if (_closeTimer != null && !_closeTimer.isCancelled)
            {
                Debug.Log("Pause");
                _closeTimer.Pause();
            }
        }

        void ContinueTimer()
        {
            if (_closeTimer != null && _closeTimer.isPaused)
            {
                Debug.Log("ContinueTimer");
                _closeTimer.Resume();
            }
        }

        void SetShadowActive(bool isActive)
        {
            if (isActive)
            {
                // The shadow is shown or hidden by scale rather than by deactivating its object.
                _shadow.localScale = GameGlobalData.PropsShadowScale;
            }
            else
            {
                _shadow.localScale = Vector3.zero;
            }
        }
        #endregion
    }
}
