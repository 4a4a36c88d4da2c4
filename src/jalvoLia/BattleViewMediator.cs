/*
 * Drives the battle HUD from PureMVC notifications. Score, heart, coin and progress values come
 * from GameGlobalData, and the notification body is read only for the ice and timer switches.
 * Pause saves Time.timeScale and sets it to zero, and Continue restores the saved value. On timed
 * (Reward) levels a looping Timer counts GameGlobalData.GameEndTime down in milliseconds and shows
 * it. The freeze overlay stays on for a fixed time and then blinks before it hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace jalvoLia
{
    public class BattleViewMediator : Mediator
    {
        /// <summary>
        /// Holds the time scale from before the last pause, so that Continue can restore it.
        /// </summary>
        float _curTimeScale;
        Timer _timer;
        public BattleViewMediator(string name, BattleView viewComponent)
            : base(name, viewComponent)
        {
        }

        protected BattleView View { get { return (BattleView)ViewComponent; } }

        public override void OnRegister()
        {
            base.OnRegister();

            View.BtnContinue.onClick.AddListener(OnClickContinue);
            // Pause reacts on pointer down through CustomEventHandler, while Continue uses the
            // button's normal click.
            View.EventPause.ActionPointerDown = OnClickPause;
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {

            List<string> notificationList = new List<string>();
            notificationList.Add(Mediators.BATTLE_VIEW_INIT);
            notificationList.Add(Mediators.BATTLE_SET_PROGRESS);
            notificationList.Add(Mediators.BATTLE_SET_PROGRESS_TIMER);
            notificationList.Add(Mediators.BATTLE_SET_ICE);
            notificationList.Add(Mediators.SET_SCORE);
            notificationList.Add(Mediators.SET_HEART);
            notificationList.Add(Mediators.SET_TEMPCOIN);
            return notificationList;
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case Mediators.BATTLE_VIEW_INIT:
                    SetScore(GameGlobalData.CurScore);
                    SetLevel(GameGlobalData.CurLevel);
                    SetCoin(GameGlobalData.CurCoin);
                    SetHreat(GameGlobalData.CurHeart);
                    SetProgressState();
                    break;
                case Mediators.SET_SCORE:
                    SetScore(GameGlobalData.CurScore);
                    break;
                case Mediators.SET_HEART:
                    SetHreat(GameGlobalData.CurHeart);
                    break;
                case Mediators.BATTLE_SET_PROGRESS:
                    // For example, HitCount 3 with NeedHitCount 12 gives 0.25, so the bar is a
                    // quarter full.
                    SetProgress((float)GameGlobalData.HitCount / GameGlobalData.NeedHitCount);
                    break;
                case Mediators.SET_TEMPCOIN:
                    SetCoin(GameGlobalData.TempCoin);
                    break;
                case Mediators.BATTLE_SET_ICE:
                    // For these two notifications the body has to be a boxed bool, otherwise the
                    // cast throws.
                    SetIceActive((bool)notification.Body);
                    break;
                case Mediators.BATTLE_SET_PROGRESS_TIMER:
                    SetProgressTimer((bool)notification.Body);
                    break;
            }
        }

        void SetIceActive(bool isActive)
        {
            if (isActive)
            {
                // A blink still running from an earlier freeze is killed, so its end cannot turn
                // this freeze's overlay off.
                View.ImgIce.DOKill(false);
                View.ImgIce.color = Color.white;
                View.ImgIce.gameObject.SetActive(true);
                float dura = 0.5f;
                float state_time = 6f;
                // With 0.5 s steps and a 6 s hold this gives 12 loops. The overlay stays solid for
                // 6 s, then blinks for 12 half-steps, that is 6 s. Twelve is an even count, so
                // yoyo ends back at full alpha before the overlay is hidden, 12 s after the freeze
                // starts.
                int loop = (int)(state_time / dura);
                View.ImgIce.DOFade(0.1f, dura).SetDelay(state_time).SetEase(Ease.Linear).SetLoops(loop, LoopType.Yoyo).OnComplete(() =>
                {
                    SetIceActive(false);
                });
            }
            else
            {
                View.ImgIce.DOKill(false);
                View.ImgIce.color = Color.white;
                View.ImgIce.gameObject.SetActive(false);
            }
        }

        void SetScore(int score)
        {
            View.TxtScore.text = score.ToString();
        }

        void SetHreat(int heart)
        {
            View.TxtHeart.text = heart.ToString();
        }

        void SetProgressState()
        {
            // Reads the LevelType that GameProxy.SetLevelData set, so that call has to come before
            // BATTLE_VIEW_INIT. Level types other than Common and Reward leave both widgets as
            // they were.
            switch (GameGlobalData.LevelType)
            {
                case LevelType.Common:
                    View.ObjProgress.SetActive(true);
                    View.TxtTimer.gameObject.SetActive(false);
                    SetProgress(0);
                    break;
                case LevelType.Reward:
                    View.ObjProgress.SetActive(false);
                    View.TxtTimer.gameObject.SetActive(true);
                    SetProgressTimer(false);
                    break;
                default:
                    break;
            }
        }

        void SetProgressTimer(bool isStart)
        {
            if (isStart)
            {
                // A running countdown is stopped first, so a second start adds no second timer.
                SetProgressTimer(false);
                // The timer ticks once a frame and takes off that frame's time in milliseconds, so
                // the countdown keeps the game's pace at any frame rate and stops while paused.
                _timer = Timer.Register(0.001f, () =>
                {
                    // For example, a frame of 0.0167 s rounds to 17 ms. At time scale 0 the delta
                    // is 0 and nothing is taken off.
                    GameGlobalData.GameEndTime -= (int)Mathf.Round(Time.deltaTime * 1000);
                    View.TxtTimer.text = GameUtils.ParseSecond(GameGlobalData.GameEndTime);
                }, null, true);
            }
            else
            {
                if (_timer != null && !_timer.isCancelled)
                {
                    _timer.Cancel();
                }
                // A stop always resets the label to zero, even when no timer was running.
                View.TxtTimer.text = "00:00";
            }
        }

        void SetProgress(float progress)
        {
            // Only the x scale changes, so the bar image has to be anchored or pivoted at its left
            // edge to fill from there.
            View.ImgProgress.transform.localScale = new Vector3(progress, 1, 1);
        }

        void SetCoin(int coin)
        {
            View.TxtCoin.text = GameUtils.CoinParse(coin);
        }

        void SetLevel(int level)
        {
            // CurLevel counts from 0, so level 0 shows "1" and "2".
            int curLevel = level + 1;
            View.TxtPreLevel.text = (curLevel).ToString();
            View.TxtNextLevel.text = (curLevel + 1).ToString();
        }


        void OnClickPause(PointerEventData eventData)
        {
            // A press while already paused would save the paused scale of zero for Continue.
            if (GameGlobalData.IsGamePause)
            {
                return;
            }
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.CLICK, UmConfig.CLICK_PAUSE);
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK);
            GameGlobalData.IsGamePause = true;
            _curTimeScale = Time.timeScale;
            Time.timeScale = 0f;
            View.BtnContinue.gameObject.SetActive(true);
        }

        void OnClickContinue()
        {
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK);
            GameGlobalData.IsGamePause = false;
            // Sets back the scale saved at pause time, so any slow-motion that was active before
            // the pause returns as well.
            Time.timeScale = _curTimeScale;
            View.BtnContinue.gameObject.SetActive(false);
        }
    }
}
