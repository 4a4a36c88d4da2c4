/*
 * Drives the player character from pointer input: pressing starts shooting at normal time scale,
 * holding pulls the character toward the pointer's x within ±4.5, and releasing stops shooting and
 * slows time. Shooting runs as a coroutine that fires the current shooter at the interval cached
 * from its fire speed and drops a bullet shell now and then. The class also handles the hurt
 * flash, a timed protective shield, run and stand animations and resets between rounds. Much of
 * its state is read from and written to GameGlobalData, such as game state, pause and hurt flags
 * and moved distance.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    public class Player : RoleBase
    {
        /// <summary>
        /// Half-width of the horizontal range the target x is clamped to.
        /// </summary>
        const float BORDER = 4.5f;
        public bool isTouch
        {
            get
            {
                return _isTouch;
            }
        }
        Transform _shellTran;
        SpriteRenderer _protectRenderer;
        Vector3 _touchPrePos;
        WaitForSeconds _waitForSeconds;
        Camera _camera;
        Collider2D _collider2D;
        Animator _anim;
        Vector3 _pressPrePos;
        bool _isTouch;
        PlayerVO _playerVO;
        UpGradeEffect _upGradeEff;
        float _shellTime;
        float _time;
        public Player()
        {
        }

        void Awake()
        {
            base.Awake();
            _shellTran = _tran.Find("ShellPos");
            _protectRenderer = _tran.Find("Protect").GetComponent<SpriteRenderer>();
            _camera = Singleton<UIViewManager>.Instance.MainCamera;
            _collider2D = GetComponent<BoxCollider2D>();
            _anim = GetComponent<Animator>();
            _isTouch = false;
            _upGradeEff = new UpGradeEffect();
        }

        void Update()
        {
            // Input is ignored while paused or after a defeat.
            if (GameGlobalData.IsGamePause || GameGlobalData.GameState == GameState.Defeat)
                return;
            if (Input.GetMouseButtonDown(0))
            {
                Time.timeScale = GameGlobalData.GAME_TIMESCALE;
                _touchPrePos = GetTouchPrePos(Input.mousePosition);
                _pressPrePos = _touchPrePos;
                _isTouch = true;
                SetShooting(_isTouch);
                PlayAnim(GameGlobalData.PLAYER_RUN);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                Time.timeScale = GameGlobalData.GAME_TIMESCALE_SLOW;
                _isTouch = false;
                SetShooting(_isTouch);
                PlayAnim(GameGlobalData.PLAYER_STAND);
                // Releasing after the level is passed pauses the game.
                if (GameGlobalData.GameState == GameState.Pass)
                {
                    GameGlobalData.IsGamePause = true;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                _touchPrePos = GetTouchPrePos(Input.mousePosition);
                _time += Time.deltaTime;
                // Roughly once a second of holding, it adds to MoveDistance the x gap between the
                // previous frame's target and the current one, so each sample counts one frame's
                // movement.
                if (_time > 1f)
                {
                    _time = 0;
                    float xOffset = Vector2.Distance(new Vector2(_pressPrePos.x, 0), new Vector2(_touchPrePos.x, 0));
                    GameGlobalData.MoveDistance += xOffset;
                }
            }

            if (_isTouch)
            {
                Moving();
            }
        }

        public override void Init(PlayerVO vo, Transform parent)
        {
            base.Init(vo, parent);
            _shellTime = 0;
            _time = 0;
            _playerVO = vo;
            _tran.localPosition = GameGlobalData.Player_InitPos;
        }

        public override void SetShooter(ShooterVO vo, bool isChange = false)
        {
            _playerVO.shooter = vo;
            // A new shooter is spawned only when none exists or isChange is set; otherwise the
            // existing one is reset with the new data.
            if (_shooter == null || isChange)
            {
                _shooter = Singleton<ShooterManager>.Instance.Spawn(vo, _shooterTran);
            }
            else
            {
                _shooter.Reset(vo);
            }
            // The cached wait follows the shooter's fireSpeed, so this must run before shooting
            // starts.
            _waitForSeconds = new WaitForSeconds(_shooter.fireSpeed);
        }

        public void ResetShoot()
        {
            _touchPrePos = GetTouchPrePos(GameGlobalData.ClickStartPos);
            SetShooting(true);
        }

        Vector3 GetTouchPrePos(Vector3 pos, bool isWorld = true)
        {
            // With isWorld false, pos is taken as already in world space. Example: a pointer at
            // world x 6.2 becomes 4.5, while y and z stay those of the character.
            float x = isWorld ? _camera.ScreenToWorldPoint(pos).x : pos.x;
            x = Mathf.Clamp(x, -BORDER, BORDER);
            return new Vector3(x, _tran.localPosition.y, _tran.localPosition.z);
        }

        void Dir(float cur, float pre)
        {
            // Faces right (positive scale) when moving right. It flips left only when the step
            // left exceeds 0.04, otherwise it keeps facing right. The checks compare the x scale
            // exactly with ±PLAYER_SIZE.
            if (cur > pre)
            {
                if (_tran.localScale.x == -GameGlobalData.PLAYER_SIZE)
                {
                    _tran.localScale = Vector3.one * GameGlobalData.PLAYER_SIZE;
                }
            }
            else if (cur < pre)
            {
                if (_tran.localScale.x == GameGlobalData.PLAYER_SIZE)
                {
                    float xOffset = pre - cur;
                    if (xOffset > 0.04f)
                    {
                        _tran.localScale = new Vector3(-GameGlobalData.PLAYER_SIZE, GameGlobalData.PLAYER_SIZE, GameGlobalData.PLAYER_SIZE);
                    }
                    else
                    {
                        _tran.localScale = new Vector3(GameGlobalData.PLAYER_SIZE, GameGlobalData.PLAYER_SIZE, GameGlobalData.PLAYER_SIZE);
                    }
                }
            }
        }

        public void Moving()
        {
            Dir(_touchPrePos.x, _pressPrePos.x);
            // The character closes 10·deltaTime of the gap each frame. At 0.02 s that is 20%;
            // from 0.1 s on it reaches the touch at once.
            _tran.localPosition = Vector3.Lerp(_tran.localPosition, _touchPrePos, 10f * Time.deltaTime);
            // Saved so the next frame's Dir call compares against this frame's target.
            _pressPrePos = _touchPrePos;
        }

        public void Moving(Vector3 pos)
        {
            // pos is already in world space, so only the clamp applies.
            _touchPrePos = GetTouchPrePos(pos, false);
            Moving();
        }

        public void Hurt()
        {
            // It flashes red for 20 loops of 0.2 s (4 s), then goes back to white and clears
            // IsHurt.
            _renderers[0].DOColor(Color.red, 0.2f).SetEase(Ease.Linear).SetAutoKill(true).SetLoops(20, LoopType.Restart).OnComplete(() =>
            {
                _renderers[0].color = Color.white;
                GameGlobalData.IsHurt = false;
            });
        }

        // 开始射击
        public void SetShooting(bool isPlay)
        {
            if (isPlay)
            {
                // No shooting once the level is passed or lost.
                if (GameGlobalData.GameState != GameState.Pass && GameGlobalData.GameState != GameState.Defeat)
                {
                    _objFire.SetActive(true);
                    StartCoroutine(ShootCoroutines());
                }
            }
            else
            {
                _objFire.SetActive(false);
                // Stops every coroutine on this component, which ends ShootCoroutines.
                StopAllCoroutines();
            }
        }



        public void Reset(bool isTouch)
        {
            _tran.localPosition = GameGlobalData.Player_InitPos;
            _touchPrePos = Vector3.zero;
            // Disabling the component stops Update, so no input is read until it is enabled again.
            enabled = false;
            _time = 0;
            _isTouch = isTouch;
            _collider2D.enabled = true;
            _objFire.SetActive(false);
        }

        public void StopFade()
        {
            // Killing the tween does not run its OnComplete, so a Hurt flash stopped here leaves
            // IsHurt as it is.
            _renderers[0].DOKill();
            _renderers[0].color = Color.white;
        }

        public void SetCollider2DEnable(bool enable)
        {
            _collider2D.enabled = enable;
        }

        IEnumerator ShootCoroutines()
        {
            while (true)
            {
                _shooter.Fire();
                CreateBulletShell();
                yield return _waitForSeconds;
            }
        }

        public void PlayAnim(string name)
        {
            _anim.Play(name);
        }

        public void ShowEffectForPickUp()
        {
            _upGradeEff.Spawn(new Vector2(_tran.position.x + 0.5f, _tran.position.y), false);
        }

        // 射击弹壳
        void CreateBulletShell()
        {
            // The frame time is added once per shot, not per frame, so a shell drops once the
            // shots' frame times sum to 0.03; at 0.016 s frames that is every second shot.
            _shellTime += Time.deltaTime;
            if (_shellTime >= 0.03f)
            {
                _shellTime = 0;
                BulletShell shell = Singleton<GameItemManager>.Instance.Spawn<BulletShell>(ResPath.BULLESHEEL, ResPath.BULLESHEEL);
                shell.DropOut(_shellTran.position, _tran.localScale.x);
            }
        }

        public void SetProtectActive(bool isActive)
        {
            if (isActive)
            {
                _protectRenderer.gameObject.SetActive(true);
                // A shield taken again while one runs starts over, so the earlier blink cannot
                // hide it early.
                _protectRenderer.DOKill();
                _protectRenderer.color = Color.white;
                // The shield stays solid for totalTime seconds, then blinks 24 times (6 / 0.25)
                // over another 6 s before hiding itself.
                var time = 0.25f;
                var totalTime = 6;
                var loopCount = (int)(totalTime / time);
                _protectRenderer.DOFade(0.1f, time).SetDelay(totalTime).SetEase(Ease.Linear).SetLoops(loopCount, LoopType.Restart).OnComplete(() =>
                {
                    SetProtectActive(false);
                });
            }
            else
            {
                _protectRenderer.DOKill();
                _protectRenderer.color = Color.white;
                _protectRenderer.gameObject.SetActive(false);
            }
        }
    }
}
