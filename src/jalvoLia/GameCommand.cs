/*
 * Runs the game's state machine as one PureMVC command, switching on the notification name. Each
 * case updates the shared GameGlobalData, resets or pauses the manager singletons, and swaps the
 * main, property, battle and result views. It also sends the analytics events and the stage start
 * and end reports. The main flow is main menu, then start, then pass or fail. A pass is followed
 * by the next level; a fail leads to continue or to the result screen and back to main. Ad-related
 * helpers decide whether an interstitial is shown before DelayOpenResult opens the result or
 * tutorial screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace jalvoLia
{
    public class GameCommand : SimpleCommand
    {
        /// <summary>
        /// 数据流
        /// Proxy(存数据-model)不能调用Mediator(界面-view)；接口 SendNotification
        /// Mediator(界面-view)发起事件不断更新并且sendNotification给其他
        /// Command(逻辑-controller) 都可以用接口 SendNotification
        /// </summary>
        /// <param name="notification"></param>
        public override void Execute(INotification notification)
        {
            switch (notification.Name)
            {
                case Commands.GAME_MAIN:
                    // The old state is read first, because arriving from Result needs a full reset
                    // of the run, while any other entry is a fresh launch.
                    GameState oldState = GameGlobalData.GameState;

                    GameGlobalData.GameState = GameState.Main;
                    if (oldState == GameState.Result)
                    {
                        GameGlobalData.CurGetCoin = 0;
                        GameGlobalData.ShowValue=0;
                        GameGlobalData.CurScore = 0;
                        GameGlobalData.NeedHitCount = 0;
                        GameGlobalData.HitCount = 0;
                        GameGlobalData.CurTotalCoin = 0;
                        GameGlobalData.IsDie = false;
                        GameGlobalData.IsHurt = false;
                        Singleton<GameItemManager>.Instance.Clean(ResPath.SBULLETITEM);
                        GameGlobalData.IsIce = false;
                        GameGlobalData.IsProtect = false;
                        // A run ends at zero hearts, so the reset gives the player one heart again
                        // before the next battle.
                        GameGlobalData.SetCurHeartCount(1);
                        Singleton<GameItemManager>.Instance.Clean(ResPath.BATTLE_COIN);
                        Singleton<PlayerManager>.Instance.Reset(true);
                        Singleton<BallManger>.Instance.Clean();
                        Singleton<UIViewManager>.Instance.HideView(Views.BATTLE_VIEW, ()=> {
                        });
                    }
                    else
                    {
                        string type = UmConfig.GAMEBASELOADSUC_NOT_FIRST;
                        if(GameGlobalData.IsTutorial())
                        {
                            type = UmConfig.GAMEBASELOADSUC_FIRST;
                        }
                        Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GAMEBASELOADSUC, type);
                        UrlController.Instance.LoginEnd(GameGlobalData.PlayerType.ToString());
                        GameGlobalData.SetTutorial();
                        // A launch with zero saved hearts gets one, so a battle can start.
                        if (GameGlobalData.CurHeart == 0)
                        {
                            GameGlobalData.SetCurHeartCount(1);
                        }
                        Singleton<PlayerManager>.Instance.LeaderSpawn();
                    }
                    Singleton<PlayerManager>.Instance.PlayAnim(GameGlobalData.PLAYER_STAND);
                    Singleton<UIViewManager>.Instance.ShowView(Views.MAIN_VIEW, () =>
                    {
                        SendNotification(Mediators.MAIN_HANDTWEEN);
                    });
                    SendNotification(Mediators.MAIN_INIT);
                    Singleton<UIViewManager>.Instance.ShowView(Views.PROPERTY_VIEW, (System.Action)null);
                    SendNotification(Mediators.PROPERTY_INIT);
                    break;
                case Commands.GAME_START:
                    // The ad timestamp is set only for the first battle of the session.
                    if (!GameGlobalData.startGame)
                    {
                        GameGlobalData.UpdateADSTimestamp();
                        GameGlobalData.startGame = true;
                    }
                    if (GameGlobalData.IsFirstStart)
                    {
                        GameGlobalData.IsFirstStart = false;
                    }
                    string umString = UmConfig.GAMEBASEBATTLE_NOT_FIRST;
                    if (GameGlobalData.IsTutorial())
                    {
                        umString = UmConfig.GAMEBASEBATTLE_FIRST;
                    }
                    SetUmStart(umString);
                    Singleton<BulletManager>.Instance.UpdateBulletSprite();
                    GameGlobalData.HasDropWeapon = false;
                    GameGlobalData.GameState = GameState.Gaming;
                    GameGlobalData.CurBallOffsetZ = 0;
                    // TempCoin holds coins earned during the run. It is written back to CurCoin
                    // only on a pass or a fail.
                    GameGlobalData.TempCoin = GameGlobalData.CurCoin;
                    GameProxy proxy = Facade.RetrieveProxy(Proxys.GAMING) as GameProxy;
                    // SetLevelData has to run before BATTLE_VIEW_INIT, because the mediator reads
                    // the LevelType it sets to choose between the progress bar and the timer.
                    proxy.SetLevelData();
                    Singleton<PlayerManager>.Instance.LeaderRest();
                    Singleton<UIViewManager>.Instance.HideView(Views.MAIN_VIEW, () =>
                    {
                        //battle view 会播放动画 传递进去的话 主界面隐藏动画会被覆盖
                        Singleton<UIViewManager>.Instance.ShowView(Views.BATTLE_VIEW, () =>
                        {
                            // Balls start only after the battle view's slide-in callback, so play
                            // does not begin under a moving HUD.
                            proxy.Start();
                        });
                        // This is sent after ShowView, because BattleView registers its mediator
                        // in OnInit and the notification would find no listener before that.
                        SendNotification(Mediators.BATTLE_VIEW_INIT);
                    });
                    SendNotification(Mediators.MAIN_HIDE);
                    Singleton<UIViewManager>.Instance.HideView(Views.PROPERTY_VIEW, (System.Action)null);
                    break;
                case Commands.GAME_UPGRADE:
                    MainProxy mainProxy = Facade.RetrieveProxy(Proxys.MAIN) as MainProxy;
                    // The body goes unchanged to MainProxy.Upgrade, and the property view is
                    // refreshed after it.
                    mainProxy.Upgrade(notification.Body); SendNotification(Mediators.PROPERTY_INIT);
                    break;
                case Commands.GAME_PASS:
                    // The analytics run before AddCurLevel, so the success is reported for the
                    // level just finished, not the next one.
                    SetUmLevelSuccess();
                    Singleton<GameItemManager>.Instance.Clean(ResPath.SBULLETITEM);
                    GameGlobalData.GameState = GameState.Pass;
                    // Coins from the run are kept on a pass.
                    GameGlobalData.SetCurCoin(GameGlobalData.TempCoin);
                    Singleton<PlayerManager>.Instance.PauseLeader(true, false);
                    Singleton<UIViewManager>.Instance.HideView(Views.BATTLE_VIEW, (System.Action)null);
                    SetAdPassLevel();
                    // The level index goes up last; GAME_NEXT then loads this new index through
                    // SetLevelData.
                    GameGlobalData.AddCurLevel(1);
                    break;
                case Commands.GAME_NEXT:
                    // The reset of per-level state mirrors the reset on the way back to main, but
                    // it keeps hearts and the battle view and only replays the level setup.
                    GameGlobalData.TempCoin = GameGlobalData.CurCoin;

                    GameGlobalData.HasDropWeapon = false;
                    GameGlobalData.IsGamePause = false;
                    GameGlobalData.CurGetCoin = 0;
                    GameGlobalData.ShowValue = 0;
                    GameGlobalData.NeedHitCount = 0;
                    GameGlobalData.HitCount = 0;
                    GameGlobalData.CurTotalCoin = 0;
                    GameGlobalData.CurBallOffsetZ = 0;
                    GameGlobalData.IsHurt = false;
                    GameGlobalData.IsIce = false;
                    GameGlobalData.IsProtect = false;

                    SendNotification(Mediators.BG_INIT);
                    Singleton<PlayerManager>.Instance.Reset(false);
                    Singleton<GameItemManager>.Instance.Clean(ResPath.BATTLE_COIN);
                    Singleton<BubbleManager>.Instance.Clean();

                    GameProxy gameProxy = Facade.RetrieveProxy(Proxys.GAMING) as GameProxy;
                    gameProxy.SetLevelData();
                    Singleton<PlayerManager>.Instance.LeaderRest();
                    Singleton<BulletManager>.Instance.UpdateBulletSprite();
                    // Unlike GAME_START, the battle view is already loaded here, so init is sent
                    // before ShowView.
                    SendNotification(Mediators.BATTLE_VIEW_INIT);
                    Singleton<UIViewManager>.Instance.ShowView(Views.BATTLE_VIEW, () =>
                    {
                        gameProxy.Start();
                    });
                    GameGlobalData.GameState = GameState.Gaming;
                    SetUmStart(UmConfig.GAMEBASEBATTLE_NOT_FIRST);
                    break;
                case Commands.GAME_FAIL:
                    SetUmLevelFial();
                    // The normal time scale is set back first; DelayOpenResult's WaitForSeconds
                    // runs on scaled time and would not finish under a zero scale.
                    Time.timeScale = GameGlobalData.GAME_TIMESCALE;
                    // Coins collected before dying are kept, and one heart is taken.
                    GameGlobalData.SetCurCoin(GameGlobalData.TempCoin);
                    GameGlobalData.SetCurHeartCount(GameGlobalData.CurHeart - 1);
                    // The ad and result flow start only after the 0.8 s shake ends.
                    Singleton<UIViewManager>.Instance.LayerShake(UIViewManager.LAYER_LONG, 0.8f, Vector2.up * 10f, 15, 10f, false, false, () =>
                    {
                        SetAdFailLevel();
                    });
                    Singleton<PlayerManager>.Instance.PlayAnim(GameGlobalData.PLAYER_DIE);
                    Singleton<BulletManager>.Instance.Clean();
                    Singleton<GameItemManager>.Instance.Pause(ResPath.SBULLETITEM);
                    Singleton<BallManger>.Instance.Pause();
                    Singleton<PlayerManager>.Instance.PauseLeader(false, false);
                    Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_DIE, true);
                    break;
                case Commands.GAME_CONTINUE:
                    // The body has to be a boxed int. It is the item-use flag reported by
                    // SetUmContinue.
                    SetUmContinue((int)notification.Body);
                    Singleton<PlayerManager>.Instance.PlayAnim(GameGlobalData.PLAYER_RUN);
                    GameGlobalData.IsDie = false;
                    GameGlobalData.SetCurHeartCount(1);
                    Singleton<PlayerManager>.Instance.ContinueLeader(true);
                    Singleton<BallManger>.Instance.Continue(true);
                    Singleton<GameItemManager>.Instance.Continue(ResPath.SBULLETITEM);
                    break;
                case Commands.GAME_HURT:
                    // A hurt is reported the same way as a failed level: FailCount goes up by one
                    // and StageEnd is sent with result 0.
                    SetUmLevelFial();
                    GameGlobalData.SetCurHeartCount(GameGlobalData.CurHeart - 1);
                    Singleton<PlayerManager>.Instance.LeaderHurt();
                    break;
                case Commands.GAME_RESULT:
                    GameGlobalData.GameState = GameState.Result;
                    GameGlobalData.IsDie = false;
                    Singleton<UIViewManager>.Instance.HideView(Views.BATTLE_VIEW, (System.Action)null);
                    Singleton<PlayerManager>.Instance.PauseLeader(false, true);
                    // Passing false here, while GAME_CONTINUE passes true, is how the ball manager
                    // is resumed for the result state and not for live play.
                    Singleton<BallManger>.Instance.Continue(false);
                    break;
                case Commands.GAME_AD_UPGRADE:
                    SetAdUpgrade(notification.Body);

                    break;
                default:
                    break;
            }
        }

        IEnumerator DelayOpenResult()
        {
            // Waits one second of scaled time before opening a screen.
            yield return new WaitForSeconds(1);
            // The first death shows the item tutorial in place of the result screen.
            if(GameGlobalData.IsFirstDie())
            {
                Singleton<UIViewManager>.Instance.ShowView(Views.ITEMTUTORIAL_VIEW, (System.Action)null);
            }else
            {
                Singleton<UIViewManager>.Instance.ShowView(Views.RESULT_VIEW, (System.Action)null);
                bool isLoad = Singleton<AdManager>.Instance.IsLoad(GameGlobalData.AD_VEDIO);
                int progress = Singleton<BallManger>.Instance.GetProgress();
                // A continue is offered only when a video ad is loaded and progress is at least 4.
                // For example, a loaded ad with progress 3 still goes to RESULT_INIT and also logs
                // the video-ad-failed event.
                if (isLoad && progress>=4)
                {
                    //继续闯关
                    SendNotification(Mediators.CONTINUE_INIT);
                }
                else
                {
                    Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GETADSFAILED, UmConfig.GETADSFAILED_VIDEO);
                    //失败
                    SendNotification(Mediators.RESULT_INIT);
                }
            }
        }

        void SetAdUpgrade(object type)
        {
            // The sound plays at once, while the free upgrade and the property refresh happen only
            // in the video's completion callback.
            Singleton<AdManager>.Instance.ShowVideo(GameGlobalData.AD_VEDIO, () =>
            {
                MainProxy mainProxy = Facade.RetrieveProxy(Proxys.MAIN) as MainProxy;
                mainProxy.UpGradeByFree(type);
                SendNotification(Mediators.PROPERTY_INIT);
                GameGlobalData.UpdateADSTimestamp();
            });
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_LEVELGRADE);
        }

        /// <summary>
        /// Only checks that an interstitial is loaded, to log a failure; no ad is shown on a pass.
        /// It then opens result and property views together.
        /// </summary>
        void SetAdPassLevel()
        {
            GameGlobalData.AddPassLevelCount(1);
            bool isLoad = Singleton<AdManager>.Instance.IsLoad(GameGlobalData.AD_INTER);
            if (!isLoad)
            {
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GETADSFAILED, UmConfig.GETADSFAILED_INTER);
            }
            Singleton<UIViewManager>.Instance.ShowView(new string[] { Views.RESULT_VIEW, Views.PROPERTY_VIEW });
            SendNotification(Mediators.PASS_WOMMAN_INIT);
            SendNotification(Mediators.PROPERTY_INIT);
        }

        void SetAdFailLevel()
        {
            // The fail counter rises on each failure and goes back to 0 only when an interstitial
            // is actually shown.
            GameGlobalData.AddAdFailCount(1);
            bool isLoad = Singleton<AdManager>.Instance.IsLoad(GameGlobalData.AD_INTER);
            if (!isLoad)
            {
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GETADSFAILED, UmConfig.GETADSFAILED_INTER);
            }
            bool isScreenAD = GameGlobalData.CanShowADSScreen();
            // An interstitial needs both a loaded ad and CanShowADSScreen. The result screen then
            // opens only after the ad closes; in the other branch it opens straight away.
            if (isLoad && isScreenAD)
            {
                GameGlobalData.SetAdFailCount(0);
                Singleton<AdManager>.Instance.ShowInterstitial(GameGlobalData.AD_INTER, () =>
                {
                    List<string> param = UmConfig.SetCommonParam();
                    param.Add(UmConfig.ADSVIDEOSCREEN_FAIL);
                    Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.ADSVIDEOSCREEN, param.ToArray());
                    CoroutineWrap.Singleton().Do2Coroutine(DelayOpenResult());
                    UrlController.Instance.ShowVedio(GameGlobalData.FailCount.ToString(), GameGlobalData.CurLevel.ToString(), GameGlobalData.CurCoin.ToString(), 
                        GameGlobalData.FireSpeedLevel.ToString(), GameGlobalData.FirePowerLevel.ToString(),0.ToString(),DataAnalysisConfig.VEDIO_TYPE_FAILED,
                        Singleton<PlayerManager>.Instance.GetOutputFire().ToString());
                });
            }
            else
            {
                //打开结算 
                CoroutineWrap.Singleton().Do2Coroutine(DelayOpenResult());
            }
        }

        void SetUmContinue(int type)
        {
            List<string> param = UmConfig.SetCommonParam();

            int progress = Singleton<BallManger>.Instance.GetProgress();
            // Progress comes from the ball manager and is written into the formatted parameter
            // string.
            param.Add(string.Format(UmConfig.BATTLERETRY_PROGRESS, progress));
            //使用道具：0无，1使用
            param.Add(string.Format(UmConfig.BATTLERETRY_USEITEM, type));
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.BATTLERETRY, param.ToArray());
        }

        void SetUmStart(string type)
        {
            // Analytics levels count from 1, while CurLevel counts from 0.
            int level = GameGlobalData.CurLevel + 1;
            Singleton<AnalyzeSdk>.Instance.StartLevel(level.ToString());
            List<string> param = UmConfig.SetCommonParam();
            param.Add(type);
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.START_BATTLE, param.ToArray());
            // The first tutorial battle also sends a separate GAMEBASEBATTLE event.
            if (type.Equals(UmConfig.GAMEBASEBATTLE_FIRST))
            {
                List<string> tutorialParam = new List<string>();
                tutorialParam.Add(type);
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GAMEBASEBATTLE, tutorialParam.ToArray());
            }
            //流水接口关卡开始
            UrlController.Instance.StageStart(
                GameGlobalData.CurCoin.ToString(),
                GameGlobalData.FailCount.ToString(),
                GameGlobalData.FireSpeedLevel.ToString(),
                GameGlobalData.FirePowerLevel.ToString(),
                GameGlobalData.CurLevel.ToString(),
                Singleton<PlayerManager>.Instance.GetOutputFire().ToString()
                );
        }

        void SetUmLevelSuccess()
        {
            int level = GameGlobalData.CurLevel + 1;
            Singleton<AnalyzeSdk>.Instance.FinishLevel(level.ToString());
            List<string> param = UmConfig.SetCommonParam();
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.BATTLESUC, param.ToArray());

            //流水接口关卡结束
            UrlController.Instance.StageEnd(
                GameGlobalData.CurCoin.ToString(),
                GameGlobalData.FailCount.ToString(),
                GameGlobalData.FireSpeedLevel.ToString(),
                GameGlobalData.FirePowerLevel.ToString(),
                GameGlobalData.CurLevel.ToString(),
                1.ToString(),
                GameGlobalData.MoveDistance.ToString(),
                Singleton<PlayerManager>.Instance.GetOutputFire().ToString()
                );
            // FailCount is cleared after StageEnd, so a pass reports the failures before it.
            GameGlobalData.SetFailCount(0);
            // MoveDistance is cleared after each stage report, so the next report counts only the
            // distance since then.
            GameGlobalData.MoveDistance = 0;
        }

        void SetUmLevelFial()
        {
            int level = GameGlobalData.CurLevel + 1;
            Singleton<AnalyzeSdk>.Instance.FailLevel(level.ToString());
            // FailCount goes up before StageEnd, so the report includes this failure.
            GameGlobalData.AddFailCount(1);
            List<string> param = UmConfig.SetCommonParam();
            int progress = Singleton<BallManger>.Instance.GetProgress();
            param.Add(string.Format(UmConfig.BATTLEFAILED_PROGRESS, progress));
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.BATTLEFAILED, param.ToArray());

            //流水接口关卡结束
            UrlController.Instance.StageEnd(
                GameGlobalData.CurCoin.ToString(),
                GameGlobalData.FailCount.ToString(),
                GameGlobalData.FireSpeedLevel.ToString(),
                GameGlobalData.FirePowerLevel.ToString(),
                GameGlobalData.CurLevel.ToString(),
                0.ToString(),
                GameGlobalData.MoveDistance.ToString(),
                Singleton<PlayerManager>.Instance.GetOutputFire().ToString()
                );
            // Unlike a pass, a failure leaves FailCount growing across attempts.
            GameGlobalData.MoveDistance = 0;
        }
    }
}
