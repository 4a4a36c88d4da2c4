/*
 * Singleton that builds and drives the player's leader ship and its wingman. Both are instantiated
 * from Resources prefabs and cached by prefab name, so a later spawn reactivates the same object
 * instead of creating a new one. Their weapon stats are rebuilt from GameGlobalData's current fire
 * speed and power on each spawn, reset or weapon change. Leader methods dereference _leader
 * without a check, so LeaderSpawn must run first; WingmanSpawn also needs it, because the wingman
 * looks up the leader's transform during Init.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace jalvoLia
{
    /// <summary>
    /// 玩家管理器(控制整体玩家移动,玩家的创建,玩家子弹释放控制)
    /// </summary>
    public class PlayerManager : Singleton<PlayerManager>
    {
        /// <summary>
        /// 角色字典(用于缓存玩家对象->避免反复创建)
        /// </summary>
        private Dictionary<string, RoleBase> _Dic;

        /// <summary>
        /// 主角对象
        /// </summary>
        private Player _leader;

        /// <summary>
        /// 跟随僚机对象
        /// </summary>
        private Wingman _wingman;

        /// <summary>
        /// 构造函数
        /// </summary>
        private PlayerManager() {
            // Keyed by prefab resource path (PlayerVO.Name); it holds at most one instance per
            // path, which Spawn reuses.
            _Dic = new Dictionary<string, RoleBase>();
        }

        #region 主角控制

        /// <summary>
        /// 玩家创建
        /// </summary>
        /// <returns></returns>
        public Player LeaderSpawn() {
            PlayerVO vo = CreatePlayerVO();
            Transform parent = UIViewManager.Instance.GetLayerTran((int)UILayerType.Player);
            _leader = Spawn(vo, parent) as Player;
            _leader.Init(vo, parent);
            _leader.SetShooter(vo.shooter);
            return _leader;
        }

        /// <summary>
        /// 主角复位
        /// </summary>
        public void LeaderRest() {
            // Reads fresh stats, so any change in the global fire data since the last spawn
            // applies, then resumes the leader without the hurt effect.
            PlayerVO vo = CreatePlayerVO();
            _leader.SetShooter(vo.shooter);
            ContinueLeader(false);
        }

        /// <summary>
        /// 玩家受伤
        /// </summary>
        public void LeaderHurt() {
            _leader.Hurt();
        }

        /// <summary>
        /// 换装武器
        /// </summary>
        /// <param name="type"></param>
        public void ChangeLeaderShooter(ShooterType type, bool isEffect = true, bool isRestShoot = true) {
            // Starts from the current global fire speed and power and only swaps the weapon type.
            // Shooting is switched off here, and afterwards only ResetShoot is called, when
            // isRestShoot is true.
            ShooterVO vo = CreateShooterVO();
            vo.Type = type;
            _leader.SetShooter(vo, true);
            _leader.SetShooting(false);
            if (isRestShoot) {
                _leader.ResetShoot();
            }
            //播放特效
            if (isEffect) {
                _leader.ShowEffectForPickUp();
            }
        }

        /// <summary>
        /// 得到主角
        /// </summary>
        /// <returns></returns>
        public Transform GetLeader() {
            return _leader.tran;
        }

        /// <summary>
        /// 暂停主角
        /// </summary>
        /// <param name="isMove">是否移动: 默认不给控制</param>
        /// <param name="isUnActiveCollider">是否销毁碰撞体: 默认不销毁</param>
        public void PauseLeader(bool isMove = false, bool isUnActiveCollider = false) {
            _leader.SetShooting(false);
            // With isMove false the leader component is disabled, so Unity stops calling its
            // per-frame methods until ContinueLeader enables it again.
            _leader.enabled = isMove;
            _leader.StopFade();
            if (isUnActiveCollider) {
                _leader.SetCollider2DEnable(false);
            }
        }

        /// <summary>
        /// 继续主角
        /// </summary>
        public void ContinueLeader(bool isHurt = true) {
            // isMove records whether the leader was enabled before this call. With isHurt false,
            // ResetShoot runs only if the leader had been disabled, e.g. after PauseLeader() with
            // its defaults. With isHurt true, Hurt runs either way.
            bool isMove = _leader.enabled;
            if (!_leader.enabled) {
                _leader.enabled = true;
            }
            if (isHurt) {
                _leader.Hurt();
            } else if(!isMove){
                _leader.ResetShoot();
            }
        }

        /// <summary>
        /// 设置玩家是否保护状态
        /// </summary>
        public void SetLeaderProtectActive(bool isActive) {
            _leader.SetProtectActive(isActive);
        }

        /// <summary>
        /// 获取按下状态
        /// </summary>
        /// <returns></returns>
        public bool IsLeaderTouch() {
            return _leader.isTouch;
        }

        #endregion

        #region 僚机控制

        /// <summary>
        /// 僚机创建
        /// </summary>
        /// <returns></returns>
        public Wingman WingmanSpawn() {
            PlayerVO vo = CreatePlayerVO();
            Transform parent = UIViewManager.Instance.GetLayerTran((int)UILayerType.Player);
            vo.Name = ResPath.WINGMAN;
            // The wingman uses the leader's stats but gets 30% of the fire power, e.g. 100 becomes
            // 30. It also gets the Line weapon, which fires one bullet per interval.
            vo.shooter.FirePower = vo.shooter.FirePower * 0.3f;
            vo.shooter.Type = ShooterType.Line;
            _wingman = Spawn(vo, parent) as Wingman;
            _wingman.Init(vo, parent);
            _wingman.SetShooter(vo.shooter);
            // Shooting starts right away unless the game state is Pass or Defeat, which
            // Wingman.SetShooting checks.
            _wingman.SetShooting(true);
            return _wingman;
        }

        /// <summary>
        /// 停止僚机(破碎)
        /// </summary>
        public void StopWingman() {
            // Does nothing when no wingman has been spawned yet.
            if(_wingman != null) {
                _wingman.Stop();
            }
        }

        /// <summary>
        /// 暂停僚机
        /// </summary>
        public void PauseWingman() {
            _wingman.SetShooting(false);
        }

        /// <summary>
        /// 继续僚机
        /// </summary>
        public void ContinueWingman() {
            _wingman.SetShooting(true);
        }

        #endregion

        /// <summary>
        /// 玩家创建
        /// </summary>
        /// <returns></returns>
        private RoleBase Spawn(PlayerVO vo, Transform parent) {
            RoleBase role = null;
            // The first request for a name loads and instantiates the prefab. Later requests
            // reactivate the cached object, which keeps whatever state it had when it was hidden.
            if (!_Dic.ContainsKey(vo.Name)) {
                role = Object.Instantiate(Resources.Load<RoleBase>(vo.Name));
                _Dic.Add(vo.Name, role);
            } else {
                role = _Dic[vo.Name];
                role.gameObject.SetActive(true);
            }
            return role;
        }

        /// <summary>
        /// 子弹设置
        /// </summary>
        /// <param name="vo"></param>
        public void SetShooter(PlayerVO vo) {
            // Only roles already spawned under vo.Name can be updated; an unknown name logs an
            // error and changes nothing.
            if (_Dic.ContainsKey(vo.Name)) {
                _Dic[vo.Name].SetShooter(vo.shooter);
            } else {
                Debug.LogError("Player is Null");
            }
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="name"></param>
        public void PlayAnim(string name) {
            _leader.PlayAnim(name);
        }

        /// <summary>
        /// 重置玩家
        /// </summary>
        public void Reset(bool isTouch) {
            _leader.Reset(isTouch);
        }

        /// <summary>
        /// 设置移动
        /// </summary>
        /// <param name="pos"></param>
        public void SetMove(Vector3 pos) {
            _leader.Moving(pos);
        }

        #region private

        /// <summary>
        /// 创建VO(玩家)
        /// </summary>
        /// <returns></returns>
        private PlayerVO CreatePlayerVO() {
            return new PlayerVO { Name = ResPath.PLAYER, shooter = CreateShooterVO() };
        }

        /// <summary>
        /// 创建VO(子弹)
        /// </summary>
        /// <returns></returns>
        private ShooterVO CreateShooterVO() {
            //计算攻速得到子弹发射间隔
            FireSpeedStruct fireSpeed = GameGlobalData.GetFireSpeedData();
            //计算攻击力
            FirePowerStruct firePower = GameGlobalData.GetFirePowerData();
            ShooterVO vo = new ShooterVO();
            vo.FireSpeed = fireSpeed.Count;
            vo.FirePower = (float)firePower.Power;
            // Fire speed counts of 70 or more use FIRE_SPEED_MAX1 as the floor on the shot
            // interval, and lower counts use FIRE_SPEED_MAX2; e.g. a count of 69 gets the second
            // one.
            vo.FireSpeedMax = vo.FireSpeed >= 70 ? GameGlobalData.FIRE_SPEED_MAX1 : GameGlobalData.FIRE_SPEED_MAX2;
            // New shooters default to the Change weapon, and callers that need another type
            // overwrite it.
            vo.Type = ShooterType.Change;
            return vo;
        }

        #endregion

        public double GetOutputFire() {
            FireSpeedStruct fireSpeed = GameGlobalData.GetFireSpeedData();
            FirePowerStruct firePower = GameGlobalData.GetFirePowerData();
            // Product of the current fire speed count and fire power, e.g. 50 × 20 = 1000.
            return fireSpeed.Count * firePower.Power;
        }
    }
}
