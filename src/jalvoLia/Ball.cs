/*
 * Drives one numbered ball from spawn to destruction. SpawnDoMove or Divide fills the ball from a
 * BallVO through InitBall. A DOTween slide and then the Rigidbody2D move it, the collision
 * callbacks bounce it off tagged walls, and bullet triggers lower its hit counter through Hit.
 * When the counter reaches zero the ball either asks BallManger for two smaller halves or pays out
 * coins. FixedUpdate keeps a separate shadow in step and applies the global ice freeze, which
 * Stopping enforces and undoes, while Pause and Continue save and restore the body's velocity and
 * kinematic state.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// Ball obstacle whose inherited hit counter is the number it shows; _divideCount selects which
    /// entry of each per-split BallVO array (Force, Shake, Scales, HitEffect, GravityScale,
    /// ShowValues) applies.
    /// </summary>
    public class Ball : BarrierBase
    {
        /// <summary>
        /// 当前分裂次数
        /// </summary>
        int _divideCount;
        /// <summary>
        /// 碰撞圆半径
        /// </summary>
        private float _radius;
        /// <summary>
        /// 是否开启阴影
        /// </summary>
        private bool _isShadow;
        /// <summary>
        /// 弹力
        /// </summary>
        private float _force;
        /// <summary>
        /// 震动UI
        /// </summary>
        private float _shake;

        /// <summary>
        /// SpriteRenderer
        /// </summary>
        private SpriteRenderer _renderer;
        /// <summary>
        /// 文字
        /// </summary>
        private TextMeshPro _textMesh;
        /// <summary>
        /// 文字MeshRenderer
        /// </summary>
        private MeshRenderer _textRenderer;

        /// <summary>
        /// 原始
        /// </summary>
        private Vector3 _originScale;
        /// <summary>
        /// 受击时缩放比例
        /// </summary>
        private Vector3 _hitEffectZoomIn;
        /// <summary>
        /// 当前速度缓存
        /// </summary>
        private Vector3 _curVelocity;
        /// <summary>
        /// 当前刚体状态
        /// </summary>
        private bool _curKinematic;
        /// <summary>
        /// 阴影组件
        /// </summary>
        protected ShadowBehaviour _shadow;
        /// <summary>
        /// 是否处于冰冻状态
        /// </summary>
        private bool _isIce;

        /// <summary>
        /// 活动Tweem
        /// </summary>
        private Tween _tweem;

        #region ---------------------生命周期---------------------
        void Awake()
        {
            // AwakeInit caches _tran and _rig2D and creates the effect helpers, and every other
            // method of this class relies on those.
            AwakeInit();
            // The number's MeshRenderer is kept so SetParent can give the text the same sorting
            // order as the sprite.
            _textMesh = GetComponentInChildren<TextMeshPro>();
            _renderer = GetComponent<SpriteRenderer>();
            _textRenderer = _textMesh.GetComponent<MeshRenderer>();
            _isShadow = false;
            _isIce = false;
            _isDie = false;
            // Each ball gets its own shadow instance, created from the Resources prefab without a
            // parent; SetParent later places it, and Clean and Hit stop it explicitly.
            _shadow = GameObject.Instantiate(Resources.Load<ShadowBehaviour>("Shadow"));
        }

        private void FixedUpdate()
        {
            // Below a local y of -1 the shadow follows the ball's x on every physics step and
            // takes an alpha derived from height and radius; _isShadow records that it is showing.
            if (_tran.localPosition.y < -1f)
            {
                _shadow.SetPos(_tran.localPosition.x);
                _shadow.SetAlpha(_tran.localPosition.y, _radius);
                if (_isShadow == false)
                {
                    _isShadow = true;
                }
            }

            // On the first step back at or above -1 the shadow is faded to zero and the flag is
            // cleared, so the fade runs once rather than on every step.
            if (_tran.localPosition.y >= -1f && _isShadow == true)
            {
                _isShadow = false;
                _shadow.SetAlpha(0f);
            }

            // While the global ice effect is on, a ball freezes the first time it is above
            // ICE_BALL_POS; _isIce limits this to once per life, and InitBall resets it.
            if (GameGlobalData.IsIce == true && _isIce == false)
            {
                if (_tran.localPosition.y > GameGlobalData.ICE_BALL_POS)
                {
                    _isIce = true;
                    Stopping(true);
                }
            }
        }

        public override void Clean()
        {
            // Killing the transform tweens also ends the endless spin loop, and dropping _tweem
            // makes HurtEffect start a fresh pulse in the next life.
            _tran.DOKill(false);
            _tweem = null;
            // The body is made kinematic before the object is disabled and its shadow stopped.
            _rig2D.isKinematic = true;
            _tran.gameObject.SetActive(false);
            _shadow.Stop();
        }
        #endregion

        #region ---------------------公开方法---------------------

        /// <summary>
        /// 绑定父节点
        /// </summary>
        /// <param name="parent"></param>
        public override void SetParent(Transform parent)
        {
            base.SetParent(parent);
            // The parent's local z is added to the sprite's current sorting order, so calling this
            // twice adds the offset twice.
            _renderer.sortingOrder += (int)parent.localPosition.z;
            // The text and the shadow get the sprite's order so that the three stay layered
            // together.
            _textRenderer.sortingOrder = _renderer.sortingOrder;
            _shadow.SetParent(parent, _renderer.sortingOrder);
        }

        /// <summary>
        /// 初始下落
        /// </summary>
        /// <param name="ballVO"></param>
        public void SpawnDoMove(BallVO ballVO)
        {
            // InitBall leaves the body kinematic, so the slide below moves the ball without
            // gravity until Fall takes over.
            InitBall(ballVO);
            // The global ShowValue grows by this split level's ShowValues entry, and Hit takes one
            // back for each final piece destroyed.
            GameGlobalData.ShowValue += _ballVO.ShowValues[_divideCount];
            // The slide to FallX on the world x axis takes ShowSpeed seconds, and on completion
            // Fall hands the ball to physics.
            _tran.DOMoveX(_ballVO.FallX, _ballVO.ShowSpeed).OnComplete(Fall).SetAutoKill(true);
        }

        /// <summary>
        /// 暂停不能移动
        /// </summary>
        /// <param name="active"></param>
        public override void Stopping(bool active)
        {
            // Freezing happens only when ice is active and the ball is above ICE_BALL_POS; in any
            // other case Stopping(true) changes nothing.
            if (active == true)
            {
                if (GameGlobalData.IsIce == true)
                {
                    if (_tran.localPosition.y > GameGlobalData.ICE_BALL_POS)
                    {
                        // Only a dynamic body saves its velocity and loses its tweens (the spin);
                        // a kinematic ball keeps its entry slide and its saved velocity.
                        if (_rig2D.isKinematic == false)
                        {
                            _curVelocity = _rig2D.velocity;
                            _tran.DOKill(false);
                        }
                        // FreezeAll holds position and rotation even though the velocity field is
                        // not cleared.
                        _rig2D.constraints = RigidbodyConstraints2D.FreezeAll;
                    }
                }
            }
            else
            {
                // Unfreezing restores rotation-only constraints and whatever velocity was last
                // saved by freezing, Fall or Pause.
                _rig2D.constraints = RigidbodyConstraints2D.FreezeRotation;
                _rig2D.velocity = _curVelocity;
            }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public override void Pause()
        {
            // Tweens are paused, and the kinematic flag and velocity are saved before the body is
            // stopped and made kinematic; Continue depends on both saved values.
            _tran.DOPause();
            _curKinematic = _rig2D.isKinematic;
            _curVelocity = _rig2D.velocity;
            _rig2D.velocity = Vector3.zero;
            _rig2D.isKinematic = true;
        }

        /// <summary>
        /// 继续
        /// </summary>
        public override void Continue()
        {
            _tran.DOPlay();

            // Only a body that was dynamic at Pause becomes dynamic again with its velocity; a
            // kinematic one stays kinematic and is moved by its resumed slide.
            if (_curKinematic == false)
            {
                _rig2D.isKinematic = false;
                _rig2D.velocity = _curVelocity;
            }
        }

        public void TextFlash()
        {
            // Six yoyo loops of 0.3 seconds fade the number to red and back three times, 1.8
            // seconds in all, ending on the starting colour.
            _textMesh.DOColor(Color.red, 0.3f).SetEase(Ease.Linear).SetAutoKill(true).SetLoops(6, LoopType.Yoyo);
        }
        #endregion

        #region ---------------------私有方法---------------------
        /// <summary>
        /// 下落
        /// </summary>
        private void Fall()
        {
            // The body becomes dynamic with a purely horizontal start speed of SideForce against
            // Dir; for example, Dir 1 with SideForce 3 gives -3 along x.
            _rig2D.isKinematic = false;
            // This speed is also stored in _curVelocity, so a later Stopping(false) restores it if
            // no other speed has been saved since.
            _curVelocity = new Vector2(_ballVO.SideForce * -_ballVO.Dir, 0f);
            _rig2D.velocity = _curVelocity;

            // Under ice the spin is not started.
            if (GameGlobalData.IsIce == false)
            {
                StartRotate();
            }
        }

        /// <summary>
        /// 分开
        /// dir大于0为右边，小于0为左边
        /// </summary>
        /// <param name="dir"></param>
        public void Divide(int index, BallVO vo, float dir)
        {
            // At or beyond x = ±9.6 the direction is forced to point back toward the centre, so
            // both pieces move away from that side.
            if (vo.InitPos.x <= -9.6f)
            {
                if (dir < 0f)
                {
                    dir = dir * -1;
                }
            }
            else if (vo.InitPos.x >= 9.6f)
            {
                if (dir > 0f)
                {
                    dir = dir * -1;
                }
            }

            // The piece starts 0.5 units toward its side of the split point, and InitBall is told
            // to make the body dynamic at once.
            vo.InitPos += new Vector3(0.5f * dir, 0f, 0f);
            InitBall(vo, false);
            // The split velocity is dir × (DivideSideForce + 1) horizontally and DivideUpForce
            // vertically; for example, DivideSideForce 2 gives ±3 along x.
            _rig2D.velocity = new Vector2(dir * (_ballVO.DivideSideForce + 1f), _ballVO.DivideUpForce);
            StartRotate();
            // Setting _isShadow when the piece starts at or above -1 lets the next FixedUpdate
            // fade the shadow to zero.
            _isShadow = _tran.localPosition.y >= -1f;
            // DivideValue becomes index plus twice its current value, which acts as a path number
            // through the splits: 1 becomes 2 for the left piece (index 0) and 3 for the right,
            // and Hit uses the final value to pick from CoinDatas.
            _ballVO.DivideValue = index + _ballVO.DivideValue * 2;

            // Under ice, a piece already above ICE_BALL_POS is marked frozen so FixedUpdate skips
            // it, and after 0.2 seconds Stopping(true) freezes it if it is then above that line
            // and ice is still on.
            if (GameGlobalData.IsIce == true)
            {
                if (_tran.localPosition.y > GameGlobalData.ICE_BALL_POS)
                {
                    _isIce = true;
                }

                Timer.Register(0.2f, () =>
                {
                    Stopping(true);
                    return;
                });
            }
        }

        /// <summary>
        /// 开始旋转
        /// </summary>
        private void StartRotate()
        {
            // The ball spins -270 degrees every RatateSpeed seconds in endless incremental loops,
            // giving a steady clockwise turn; because the tween is blendable, it adds to the
            // random start angle instead of replacing it.
            _tran.DOBlendableLocalRotateBy(new Vector3(0f, 0f, -270f), _ballVO.RatateSpeed).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        }

        /// <summary>
        /// 初始化球数据
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="isKinematic"></param>
        private void InitBall(BallVO vo, bool isKinematic = true)
        {
            // Resets all per-life state for both a fresh spawn and a split piece; the order
            // matters because later steps read values set by earlier ones.
            _ballVO = vo;
            _isDie = false;
            _isIce = false;
            _rig2D.isKinematic = isKinematic;
            _rig2D.velocity = Vector3.zero;

            // _divideCount must be set before any per-split array below is indexed.
            _divideCount = _ballVO.CurDivideCount;
            _force = _ballVO.Force[_divideCount];
            _shake = _ballVO.Shake[_divideCount];
            _shadow.SetAlpha(0f);
            _shadow.SetActive(true);
            // The hit counter starts from the VO's HitCount, which BallManger.Divide has already
            // halved for split pieces.
            _hitCount = _ballVO.HitCount;
            _tran.localScale = Vector3.one * _ballVO.Scales[_divideCount];
            // Random.Range with int arguments excludes the upper bound, so the start angle is a
            // whole degree from 0 to 359.
            _tran.localRotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
            _tran.localPosition = _ballVO.InitPos;
            // The scale just applied is kept as the rest scale, and the shadow width is the
            // sprite's texture width times that scale.
            _originScale = _tran.localScale;
            _shadow.SetSize(_renderer.sprite.textureRect.width * _originScale.x);
            // HitEffect enlarges only x and y: with scale 1 and HitEffect 0.2 the pulse target is
            // (1.2, 1.2, 1).
            float hitEffect = 1f + vo.HitEffect[_divideCount];
            _hitEffectZoomIn = new Vector3(_originScale.x * hitEffect, _originScale.y * hitEffect, _originScale.z);
            _radius = _radius * _tran.localScale.x;
            _rig2D.gravityScale = _ballVO.GravityScale[_divideCount];
            _rig2D.constraints = RigidbodyConstraints2D.FreezeRotation;
            // Text and colour come last because both read the hit counter set above.
            SetText();
            SetSprite();
        }

        /// <summary>
        /// 赋值文字
        /// </summary>
        private void SetText()
        {
            // The shown number is the parsed integer hit count formatted by GameUtils.UnitParse.
            _textMesh.text = GameUtils.UnitParse(_hitIntCount);
        }

        /// <summary>
        /// 赋值图片
        /// </summary>
        private void SetSprite()
        {
            _renderer.color = GetBallColor(_hitIntCount);
        }

        /// <summary>
        /// Maps a hit count onto five colours using four equal bands of BallRedValue and blends
        /// within a band; with BallRedValue 100, a value of 60 gives ratio 0.6, which lands (0.6 -
        /// 0.5) × 4 = 0.4 of the way from BallColor_2 to BallColor_3.
        /// </summary>
        public Color GetBallColor(int value)
        {
            // Clamping makes zero or negative values give BallColor_0 and anything at or above
            // BallRedValue give BallColor_4.
            float ratio = Mathf.Clamp01(value * 1f / GameGlobalData.BallRedValue);

            if (ratio >= 1f)
            {
                return GameGlobalData.BallColor_4;
            }
            if (ratio >= 0.75f)
            {
                ratio = (ratio - 0.75f) * 4f;
                return Color.Lerp(GameGlobalData.BallColor_3, GameGlobalData.BallColor_4, ratio);
            }
            if (ratio >= 0.5)
            {
                ratio = (ratio - 0.5f) * 4f;
                return Color.Lerp(GameGlobalData.BallColor_2, GameGlobalData.BallColor_3, ratio);
            }
            if (ratio >= 0.25)
            {
                ratio = (ratio - 0.25f) * 4f;
                return Color.Lerp(GameGlobalData.BallColor_1, GameGlobalData.BallColor_2, ratio);
            }

            ratio = ratio * 4f;
            return Color.Lerp(GameGlobalData.BallColor_0, GameGlobalData.BallColor_1, ratio);
        }
        #endregion

        #region ---------------------碰撞---------------------
        /// <summary>
        /// 触发碰撞
        /// </summary>
        /// <param name="other"></param>
        private void OnCollisionEnter2D(Collision2D other)
        {
            // No bounce handling runs while the global death flag is set.
            if (GameGlobalData.IsDie == true)
            {
                return;
            }

            if (other.gameObject.tag == "WallButtom")
            {
                // IsLayerShake allows only one layer shake at a time, and ShakeCallback clears it
                // when the shake ends.
                if (GameGlobalData.IsLayerShake == false)
                {
                    GameGlobalData.IsLayerShake = true;
                    Singleton<UIViewManager>.Instance.LayerShake(UIViewManager.LAYER_LONG, 0.4f, Vector2.up * _shake, 10, 10f, false, false, ShakeCallback);
                }

                // The vertical speed is replaced by _force rather than reflected, so a ball of a
                // given split level always leaves the floor at the same speed, whatever its fall
                // speed.
                _rig2D.velocity = new Vector2(_rig2D.velocity.x, _force);
            }
            else if (other.gameObject.tag == "WallLeft")
            {
                // The side walls set the horizontal speed to SideForce pointing away from the wall
                // and keep the vertical speed.
                _rig2D.velocity = new Vector2(_ballVO.SideForce, _rig2D.velocity.y);
            }
            else if (other.gameObject.tag == "WallRight")
            {
                _rig2D.velocity = new Vector2(-_ballVO.SideForce, _rig2D.velocity.y);
            }
        }

        /// <summary>
        /// 触发碰撞
        /// </summary>
        /// <param name="col"></param>
        void OnTriggerEnter2D(Collider2D col)
        {
            // Player contact counts only while the player is unprotected, not already dead, and in
            // the Gaming state.
            if (col.gameObject.tag == "Player")
            {
                if (GameGlobalData.IsProtect == false
                    && GameGlobalData.IsDie == false
                    && GameGlobalData.GameState == GameState.Gaming)
                {
                    // IsDie is raised first so that further contacts are ignored; it stays set
                    // only on the path that ends the game.
                    GameGlobalData.IsDie = true;
                    // On the last heart with IsHurt still clear, the game vibrates, flashes the
                    // number and sends GAME_FAIL.
                    if (GameGlobalData.CurHeart == 1 && GameGlobalData.IsHurt == false)
                    {
                        GameGlobalData.IsHurt = true;
                        Handheld.Vibrate();
                        TextFlash();
                        ApplicationFacade.Instance.SendNotification(Commands.GAME_FAIL);
                    }
                    else
                    {
                        // Otherwise IsDie is cleared again, and GAME_HURT is sent only if IsHurt
                        // is not already set, so repeated contacts report a single hurt until
                        // IsHurt is cleared.
                        GameGlobalData.IsDie = false;
                        if (GameGlobalData.IsHurt == false)
                        {
                            Handheld.Vibrate();
                            GameGlobalData.IsHurt = true;
                            ApplicationFacade.Instance.SendNotification(Commands.GAME_HURT);
                        }
                    }
                }
            }
            else
            {
                // Every other trigger is treated as a bullet: it damages the ball at the bullet's
                // local position and is then recycled.
                Hit(col.transform.localPosition);
                col.GetComponent<Bullet>().Clean();
            }
        }

        /// <summary>
        /// 震动结束回调
        /// </summary>
        private void ShakeCallback()
        {
            GameGlobalData.IsLayerShake = false;
        }

        /// <summary>
        /// 球碰撞
        /// </summary>
        /// <param name="pos"></param>
        private void Hit(Vector2 pos)
        {
            // Hits are ignored once this ball or the player is dead.
            if (_isDie == false
                && GameGlobalData.IsDie == false)
            {
                // Atk is subtracted from the float counter, and death is judged on _hitIntCount,
                // the parsed integer form of that counter.
                _hitCount -= _ballVO.Atk;

                if (_isDie == false
                && _hitIntCount == 0)
                {
                    // The ball is marked dead before anything else, so later hits on it are
                    // ignored.
                    _isDie = true;
                    _tran.DOKill(false);
                    _shadow.Stop();
                    // The split level rises; if more levels remain the ball divides, and otherwise
                    // this was a final piece.
                    _divideCount++;

                    if (_divideCount < _ballVO.DivideCount)
                    {
                        // Balls with BallID 3 or higher add a short, light shake of their own,
                        // again only when no shake is running.
                        if (GameGlobalData.IsLayerShake == false
                            && _ballVO.BallID >= 3)
                        {
                            GameGlobalData.IsLayerShake = true;
                            Singleton<UIViewManager>.Instance.LayerShake(UIViewManager.LAYER_LONG, 0.08f, Vector2.up * 30f, 10, 10f, false, false, ShakeCallback);
                        }

                        // CurDivideCount is written to the VO so that both halves built by
                        // BallManger.Divide start at the next split level.
                        _ballVO.CurDivideCount = _divideCount;
                        Singleton<BallManger>.Instance.Divide(_tran.localPosition, _ballVO);
                    }
                    else
                    {
                        // A final piece counts toward NeedHitCount, lowers ShowValue by one,
                        // updates the progress display and drops the coins chosen by its
                        // DivideValue path.
                        GameGlobalData.HitCount++;
                        GameGlobalData.ShowValue--;
                        ApplicationFacade.Instance.SendNotification(Mediators.BATTLE_SET_PROGRESS);
                        Singleton<CoinManager>.Instance.Spawn(_ballVO.CoinDatas[_ballVO.DivideValue], _tran.localPosition);
                    }

                    // The burst effect and deactivation apply to split and final pieces alike.
                    _bombEffect.Spawn(_tran.localPosition, true);
                    _tran.gameObject.SetActive(false);

                    // GAME_PASS is sent when the destroyed-piece count reaches NeedHitCount
                    // exactly.
                    if (GameGlobalData.HitCount == GameGlobalData.NeedHitCount)
                    {
                        ApplicationFacade.Instance.SendNotification(Commands.GAME_PASS);
                    }
                    // Every lethal hit scores one point, as does every non-lethal hit below.
                    GameGlobalData.SetCurScore(1);
                }
                else if (_hitIntCount > 0)
                {
                    // A surviving ball pulses, shows a hit effect at the bullet position and
                    // refreshes its number and colour.
                    HurtEffect();
                    _hitEffect.Spawn(pos, true);
                    SetText();
                    SetSprite();
                    GameGlobalData.SetCurScore(1);
                }
            }

        }

        /// <summary>
        /// 被击效果
        /// </summary>
        private void HurtEffect()
        {
            // A new scale pulse starts only when none is playing, so rapid hits do not stack; its
            // two yoyo loops of 0.025 seconds grow to _hitEffectZoomIn and return to the rest
            // scale.
            if (_tweem != null)
            {
                if (_tweem.IsPlaying() != true)
                {
                    _tweem = _tran.DOScale(_hitEffectZoomIn, 0.025f).SetAutoKill(true).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
                }
            }
            else
            {
                _tweem = _tran.DOScale(_hitEffectZoomIn, 0.025f).SetAutoKill(true).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
            }
        }
        #endregion
    }
}
