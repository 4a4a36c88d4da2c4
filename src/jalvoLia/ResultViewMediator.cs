/*
 * PureMVC mediator for the end-of-level screen, which shows one of four panels at a time.
 * CONTINUE_INIT opens the revive panel and starts a once-per-second countdown; on expiry or on the
 * Again button it falls through to the result panel, which fills in score, coins and progress and
 * sends GAME_RESULT. PASS_WOMMAN_INIT plays fireworks after two chained delays and then shows the
 * Womman panel, whose animation callback may show an interstitial. Rewarded videos drive revive
 * and the coin bonus, and _isPlayCoin blocks Exit and repeat bonus taps from the bonus click until
 * the coin animation ends.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace jalvoLia
{
    public class ResultViewMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator
    {
        /// <summary>
        /// Selects which of the four panel transforms SetTranActive leaves active.
        /// </summary>
        private enum Type
        {
            Continue,
            Result,
            Pass,
            Womman
        }

        /// <summary>
        /// Countdown start value, in seconds, for the revive panel.
        /// </summary>
        private const int _timeContinue = 8;

        /// <summary>
        /// Countdown value at which the Again button is enabled and faded in, one tick after the
        /// start value of 8.
        /// </summary>
        private const int _showAgainTime = 7;

        private int _time;

        /// <summary>
        /// True from an ad-bonus click until the coin sequence completes; while it is set, Exit and
        /// further bonus clicks return early.
        /// </summary>
        private bool _isPlayCoin;

        private FireWorksEffect _fireWorksEffect;

        /// <summary>
        /// Coin fly-in sequence, built on first use and kept alive so it can be restarted.
        /// </summary>
        private Sequence _sequence;

        /// <summary>
        /// Repeating countdown timer. OnClickContinue and OnClickAgain both use it, so
        /// CONTINUE_INIT must have run before either is called.
        /// </summary>
        private Timer _timer;

        public ResultViewMediator(string name, ResultView viewComponent) : base(name, viewComponent)
        {
        }

        private ResultView View
        {
            get { return (ResultView) ViewComponent; }
        }

        public override void OnRegister()
        {
            base.OnRegister();
            this.View.BtnContinue.onClick.AddListener(OnClickContinue);
            this.View.BtnAgain.onClick.AddListener(OnClickAgain);
            this.View.BtnExit.onClick.AddListener(OnClickExit);
            this.View.BtnAdReward.onClick.AddListener(OnClickAdReward);
            this.View.BtnNextLevel.onClick.AddListener(OnClickNextLevel);
            // Both next-level buttons share one handler.
            this.View.BtnWommanNextLevel.onClick.AddListener(OnClickNextLevel);

            // Runs when the Womman panel animation reports back. An interstitial is shown only if
            // one is loaded and CanShowADSScreen allows it; the next-level button appears either
            // way.
            this.View.AnimWidget.SetCallback(() =>
            {
                bool isLoad = Singleton<AdManager>.Instance.IsLoad(GameGlobalData.AD_INTER);
                bool canShow = GameGlobalData.CanShowADSScreen();
                if (isLoad && canShow)
                {
                    // The pass-level count is reset to 0 whenever an interstitial is shown.
                    GameGlobalData.SetPassLevelCount(0); 
                    // The analytics event is sent from the ad callback, not at request time.
                    Singleton<AdManager>.Instance.ShowInterstitial(GameGlobalData.AD_INTER, () =>
                    {
                        List<string> comParam = UmConfig.SetCommonParam();
                        comParam.Add(UmConfig.ADSVIDEOSCREEN_SUCCESS);
                        Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.ADSVIDEOSCREEN, comParam.ToArray());
                    });
                    
                    // The sixth argument is 0 here and 1 in the two rewarded-video paths below.
                    UrlController.Instance.ShowVedio(GameGlobalData.FailCount.ToString(), GameGlobalData.CurLevel.ToString(),
                        GameGlobalData.CurCoin.ToString(), GameGlobalData.FireSpeedLevel.ToString(), GameGlobalData.FirePowerLevel.ToString(),
                        0.ToString(), DataAnalysisConfig.VEDIO_TYPE_SUC, Singleton<PlayerManager>.Instance.GetOutputFire().ToString());
                }

                this.View.BtnWommanNextLevel.gameObject.SetActive(true);
            });


            _fireWorksEffect = new FireWorksEffect();
            // Starts unlocked so Exit and the bonus button respond.
            _isPlayCoin = false;
        }


        public override void OnRemove()
        {
            base.OnRemove();
        }


        public override IList<string> ListNotificationInterests()
        {
            // Only these six notifications reach HandleNotification.
            List<string> list = new List<string>();
            list.Add(Mediators.CONTINUE_INIT);
            list.Add(Mediators.RESULT_INIT);
            list.Add(Mediators.PASS_WOMMAN_INIT);
            list.Add(Mediators.SET_COIN);
            list.Add(Mediators.SET_HEART);
            list.Add(Mediators.SET_TEMPCOIN);
            return list;
        }


        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            switch (notification.Name)
            {
                case Mediators.CONTINUE_INIT:
                    SetTranActive(Type.Continue);
                    // The countdown restarts from 8 each time the panel opens.
                    _time = _timeContinue;
                    // Kills any fade left over from a previous countdown, then hides and disables
                    // Again until the countdown reaches 7.
                    this.View.CGAgain.DOKill();
                    this.View.BtnAgain.enabled = false;
                    this.View.CGAgain.alpha = 0;
                    // Shows 8 at once; the first tick lowers it one second later.
                    SetTime();
                    CountDownNew();
                    break;
                case Mediators.RESULT_INIT:
                    SetResultTran();
                    break;
                case Mediators.SET_COIN:
                    // SET_COIN and SET_TEMPCOIN write the same labels, from the saved and the
                    // temporary coin totals respectively.
                    SetCoin(GameGlobalData.CurCoin);
                    break;
                case Mediators.SET_TEMPCOIN:
                    SetCoin(GameGlobalData.TempCoin);
                    break;
                case Mediators.SET_HEART:
                    SetHeart();
                    break;
                case Mediators.PASS_WOMMAN_INIT:
                    // All four panels are hidden so nothing shows during the delays.
                    this.View.TranContinue.gameObject.SetActive(false);
                    this.View.TranResult.gameObject.SetActive(false);
                    this.View.TranPass.gameObject.SetActive(false);
                    this.View.TranWomman.gameObject.SetActive(false);
                    SetWommanTitle();
                    SetWommanLevel();
                    SetCoin(GameGlobalData.CurCoin);
                    SetHeart();
                    // Fireworks and the win sound wait PassDelayTime_1; the panel then waits a
                    // further PassDelayTime_2.
                    Timer.Register(GameGlobalData.PassDelayTime_1, () =>
                    {
                        SetFireWorks();
                        Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_WIN, true);
                        Timer.Register(GameGlobalData.PassDelayTime_2, () =>
                        {
                            SetTranActive(Type.Womman);
                            // Stays hidden until the AnimWidget callback set in OnRegister shows
                            // it.
                            this.View.BtnWommanNextLevel.gameObject.SetActive(false);
                            this.View.AnimWidget.Play("WommenAnim");
                        });
                    });
                    break;
            }
        }


        /// <summary>
        /// Leaves exactly the requested panel active and the other three inactive.
        /// </summary>
        private void SetTranActive(Type type)
        {
            switch (type)
            {
                case Type.Continue:
                    this.View.TranContinue.gameObject.SetActive(true);
                    this.View.TranResult.gameObject.SetActive(false);
                    this.View.TranPass.gameObject.SetActive(false);
                    this.View.TranWomman.gameObject.SetActive(false);
                    break;
                case Type.Pass:
                    this.View.TranContinue.gameObject.SetActive(false);
                    this.View.TranResult.gameObject.SetActive(false);
                    this.View.TranPass.gameObject.SetActive(true);
                    this.View.TranWomman.gameObject.SetActive(false);
                    break;
                case Type.Result:
                    this.View.TranContinue.gameObject.SetActive(false);
                    this.View.TranResult.gameObject.SetActive(true);
                    this.View.TranPass.gameObject.SetActive(false);
                    this.View.TranWomman.gameObject.SetActive(false);
                    break;
                case Type.Womman:
                    this.View.TranContinue.gameObject.SetActive(false);
                    this.View.TranResult.gameObject.SetActive(false);
                    this.View.TranPass.gameObject.SetActive(false);
                    this.View.TranWomman.gameObject.SetActive(true);
                    break;
            }
        }


        private void SetFireWorks()
        {
            _fireWorksEffect.Spawn(Vector3.zero, false);
        }


        private void SetWommanTitle()
        {
            this.View.TxtWommanTitle.text = LanguageConfig.RESULT_PASS;
        }


        private void SetWommanLevel()
        {
            // CurLevel is shown one-based, so 4 displays as level 5.
            this.View.TxtWommanLevel.text = string.Format(LanguageConfig.RESULT_LEVEL, (GameGlobalData.CurLevel + 1));
        }


        private void SetCoin(int value)
        {
            // The result panel and the Womman panel coin labels get the same text.
            string coinText = GameUtils.CoinParse(value);
            this.View.TxtCoin.text = coinText;
            this.View.TxtWommanCoin.text = coinText;
        }


        private void SetHeart()
        {
            this.View.TxtWommanHeart.text = GameGlobalData.CurHeart.ToString();
        }

        private void SetScore()
        {
            this.View.TxtScore.text = GameGlobalData.CurScore.ToString();
            this.View.TxtTopScore.text = string.Format(LanguageConfig.TOP_SCORE, GameGlobalData.GetTopScore());
        }


        private void SetProgress(float progress)
        {
            // Progress is applied as the x scale, so 0.5 draws the bar at half width.
            this.View.ImgProgress.transform.localScale = new Vector3(progress, 1.0f, 1.0f);
        }


        private void SetPassProgress(float progress)
        {
            this.View.ImgPassProgress.transform.localScale = new Vector3(progress, 1.0f, 1.0f);
        }


        private void SetPassLevel(int level)
        {
            // Level 0 displays 1 as current and 2 as next.
            int curLevel = level + 1;
            this.View.TxtPassCurLevel.text = curLevel.ToString();
            this.View.TxtPassNextLevel.text = (curLevel + 1).ToString();
        }


        private void SetLevel(int level)
        {
            // Same one-based display as the pass panel: level 0 shows 1 and 2.
            int curLevel = level + 1;
            this.View.TxtCurLevel.text = curLevel.ToString();
            this.View.TxtNextLevel.text = (curLevel + 1).ToString();
        }


        private void SetTime()
        {
            this.View.TxtTime.text = _time.ToString();
        }


        private void SetResultTran()
        {
            SetTranActive(Type.Result);
            // Checked once here, and the result decides both the bonus button and the ad-failure
            // analytics event.
            bool isLoad = Singleton<AdManager>.Instance.IsLoad(GameGlobalData.AD_VEDIO);
            // The click-again event is logged on every entry, including when the countdown runs
            // out.
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.CLICK, new string[] { UmConfig.CLICK_AGAIN });
            if (!isLoad)
            {
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.GETADSFAILED, new string[] { UmConfig.GETADSFAILED_VIDEO });
            }
            // The run's total coins become the amount the video bonus would grant.
            GameGlobalData.CurGetCoin = GameGlobalData.CurTotalCoin;
            // The bonus button shows only when a video is loaded and there is something to grant;
            // the Exit text switches to match.
            if (isLoad && GameGlobalData.CurGetCoin != 0)
            {
                this.View.BtnAdReward.gameObject.SetActive(true);
                this.View.TxtExit.text = LanguageConfig.RESULT_EXIT_AD;
            }
            else
            {
                this.View.BtnAdReward.gameObject.SetActive(false);
                this.View.TxtExit.text = LanguageConfig.RESULT_EXIT;
            }

            SetScore();
            SetCoin(GameGlobalData.CurCoin);
            this.View.TxtReward.text = "+" + GameUtils.CoinParse(GameGlobalData.CurGetCoin);
            // The cast before dividing stops integer division truncating to 0: 30 of 120 gives
            // 0.25.
            SetProgress(((float) GameGlobalData.HitCount / GameGlobalData.NeedHitCount));
            SetLevel(GameGlobalData.CurLevel);
            // Sent last, after the panel is filled.
            ApplicationFacade.Instance.SendNotification(Commands.GAME_RESULT);
        }


        private void PlayCoinAnim()
        {
            this.View.TranCoinAnim.gameObject.SetActive(true);
            if (this._sequence == null)
            {
                _sequence = DOTween.Sequence();
                // The loop starts at index 1, so the first coin rect is not animated. Each
                // remaining coin flies to (356, 850) in 0.1 s in turn, and the coin sound plays as
                // each lands.
                for (int i = 1; i < View.RectTranCoins.Length; i++)
                {
                    _sequence.Append(View.RectTranCoins[i].DOAnchorPos(new Vector2(356, 850), 0.1f)
                        .OnComplete(() => { Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_COIN, false); }));
                }

                // Coins are credited and the lock released only once every coin has flown, so Exit
                // stays blocked until then.
                _sequence.OnComplete(() =>
                {
                    GameGlobalData.AddCurCoin(GameGlobalData.CurGetCoin);
                    View.BtnAdReward.gameObject.SetActive(false);
                    View.TxtExit.text = LanguageConfig.RESULT_EXIT;
                    View.TranCoinAnim.gameObject.SetActive(false);
                    _isPlayCoin = false;
                });
                // Kept alive so later bonuses call Restart instead of rebuilding the sequence.
                _sequence.SetAutoKill(false);
                _sequence.Play();
            }
            else
            {
                this._sequence.Restart();
            }
        }


        private void CountDownNew()
        {
            // Registered with the looping flag, so the callback runs every second. From 8, the
            // first tick shows 7 and reveals Again, the eighth shows 0, and the ninth drops to -1,
            // cancels and falls through to OnClickAgain.
            _timer = Timer.Register(1f, () =>
            {
                this._time -= 1;
                if (this._time < 0)
                {
                    _timer.Cancel();
                    OnClickAgain();
                }
                else
                {
                    SetTime();
                    if (this._time == _showAgainTime)
                    {
                        this.View.BtnAgain.enabled = true;
                        this.View.CGAgain.DOFade(1, 0.8f);
                    }
                }
            }, null, true);
        }


        private void OnClickNextLevel()
        {
            // Fireworks spawned by PASS_WOMMAN_INIT are cleaned up before the views hide.
            _fireWorksEffect.Clean();
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);
            Singleton<UIViewManager>.Instance.HideView(Views.RESULT_VIEW, Views.PROPERTY_VIEW);
            ApplicationFacade.Instance.SendNotification(Commands.GAME_NEXT);
        }


        private void OnClickExit()
        {
            // Ignored while a bonus video or coin animation is pending.
            if (_isPlayCoin)
            {
                return;
            }

            _isPlayCoin = false;
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);
            // GAME_MAIN is sent before the battle and result views are hidden.
            ApplicationFacade.Instance.SendNotification(Commands.GAME_MAIN);
            Singleton<UIViewManager>.Instance.HideView(Views.BATTLE_VIEW, Views.RESULT_VIEW);
        }


        private void OnClickAdReward()
        {
            if (_isPlayCoin)
            {
                return;
            }

            // Locked before the video is requested so repeated taps are ignored; only the coin
            // sequence's completion unlocks it.
            _isPlayCoin = true;
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.CLICK, new string[] { UmConfig.CLICK_RESULT });
            UrlController.Instance.ShowVedio(GameGlobalData.FailCount.ToString(), GameGlobalData.CurLevel.ToString(),
                GameGlobalData.CurCoin.ToString(), GameGlobalData.FireSpeedLevel.ToString(), GameGlobalData.FirePowerLevel.ToString(),
                1.ToString(), DataAnalysisConfig.VEDIO_TYPE_GETGOLD, Singleton<PlayerManager>.Instance.GetOutputFire().ToString());
            // Coins are not credited here but when PlayCoinAnim's sequence completes.
            Singleton<AdManager>.Instance.ShowVideo(GameGlobalData.AD_VEDIO, () =>
            {
                List<string> comParam = UmConfig.SetCommonParam();
                comParam.Add(UmConfig.ADSVIDEOREWARD_RESULT);
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.ADSVIDEOREWARD, comParam.ToArray());
                PlayCoinAnim();
                GameGlobalData.UpdateADSTimestamp();
            });
        }


        private void OnClickContinue()
        {
            Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.CLICK, new string[] { UmConfig.CLICK_CONTINUE });
            UrlController.Instance.ShowVedio(GameGlobalData.FailCount.ToString(), GameGlobalData.CurLevel.ToString(),
                GameGlobalData.CurCoin.ToString(), GameGlobalData.FireSpeedLevel.ToString(), GameGlobalData.FirePowerLevel.ToString(),
                1.ToString(), DataAnalysisConfig.VEDIO_TYPE_RETRY, Singleton<PlayerManager>.Instance.GetOutputFire().ToString());
            // The countdown is stopped before the video so expiry cannot switch to the result
            // panel while it plays.
            _timer.Cancel();
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);
            Singleton<AdManager>.Instance.ShowVideo(GameGlobalData.AD_VEDIO, () =>
            {
                List<string> comParam = UmConfig.SetCommonParam();
                comParam.Add(UmConfig.ADSVIDEOREWARD_CONTINUE);
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs(UmConfig.ADSVIDEOREWARD, comParam.ToArray());
                // The view is hidden and GAME_CONTINUE sent with body 0 only from the video
                // callback.
                Singleton<UIViewManager>.Instance.HideView(Views.RESULT_VIEW);
                ApplicationFacade.Instance.SendNotification(Commands.GAME_CONTINUE, 0);
                GameGlobalData.UpdateADSTimestamp();
            });
        }


        private void OnClickAgain()
        {
            // The countdown path has already cancelled the timer before calling in, hence the
            // check.
            if (!_timer.isCancelled)
            {
                _timer.Cancel();
            }

            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);
            SetResultTran();
            // The grade view opens only for players who have not graded yet and have reached
            // GRADE_LEVEL.
            if (!GameGlobalData.IsGraded() && GameGlobalData.CurLevel >= GameGlobalData.GRADE_LEVEL)
            {
                Singleton<UIViewManager>.Instance.ShowView(Views.GRADE_VIEW);
            }
        }
    }
}
