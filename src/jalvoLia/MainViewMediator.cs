/*
 * Binds the main menu's controls and keeps its texts in step with GameGlobalData. Buttons toggle
 * music and start the game. Notifications refresh the coin, heart, top score and tip texts and
 * switch the tutorial figure on or off. They also start or stop a looping hand tween that moves
 * the player with the hand once it passes world x = 0. _handPos and _isSetPlayer persist between
 * inits.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace jalvoLia
{
    public class MainViewMediator : Mediator, IMediator
    {
        /// <summary>
        /// Hand start position; an x of 0 counts as not yet recorded.
        /// </summary>
        private Vector2 _handPos;
        /// <summary>
        /// Set once the hand first reaches world x &gt;= 0; from then on the player follows the
        /// hand.
        /// </summary>
        private bool _isSetPlayer;
        public MainViewMediator(string name, MainView viewComponent) : base(name, viewComponent)
        {

        }
        MainView View
        {
            get { return (MainView)ViewComponent; }
        }
        public override void OnRegister()
        {
            base.OnRegister();
            // Assignment replaces any earlier pointer-down handler instead of adding one.
            View.EventStart.ActionPointerDown = OnClickStart;
            View.BtnSound.onClick.AddListener(OnClickSound);
            View.BtnNotSound.onClick.AddListener(OnClickNotSound);
            View.BtnBg.onClick.AddListener(OnClickBg);
        }
        public override void OnRemove()
        {
            base.OnRemove();
        }
        public override System.Collections.Generic.IList<string> ListNotificationInterests()
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            list.Add(Mediators.MAIN_INIT);
            list.Add(Mediators.SET_COIN);
            list.Add(Mediators.SET_HEART);
            list.Add(Mediators.MAIN_HIDE);
            list.Add(Mediators.MAIN_HANDTWEEN);
            list.Add(Mediators.MAIN_TUTORIAL_SET_ACTIVE);
            return list;
        }
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case Mediators.MAIN_INIT:
                    {
                        // Resetting this makes the next hand tween wait for x >= 0 again before
                        // driving the player.
                        _isSetPlayer = false;
                        // The first init records the hand's position, and later inits move it back
                        // there, undoing where the looping tween left it; a hand at real x 0 is
                        // re-read each time.
                        if (_handPos.x == 0)
                        {
                            _handPos = View.TranHand.localPosition;
                        }
                        else
                        {
                            View.TranHand.localPosition = _handPos;
                        }
                        SetSoundActive();
                        SetTopScore();
                        SetTip();
                        SetCoin();
                        SetHeart();
                    }
                    break;
                case Mediators.SET_COIN:
                    {
                        SetCoin();
                    }
                    break;
                case Mediators.SET_HEART:
                    {
                        SetHeart();
                    }
                    break;
                case Mediators.MAIN_HIDE:
                    {
                        // Stops the looping hand tween, which otherwise runs forever.
                        View.TranHand.DOKill();
                    }
                    break;
                case Mediators.MAIN_HANDTWEEN:
                    {
                        SetHandTween();
                    }
                    break;
                case Mediators.MAIN_TUTORIAL_SET_ACTIVE:
                    // The body must be a bool; any other body makes the cast throw.
                    SetWommanActive((bool)notification.Body);
                    break;
                default:
                    break;
            }
        }
        private void OnClickSound()
        {
            // The click sound plays before volume drops to 0, so it is still heard.
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);
            // BtnSound shows while music is on, so clicking it turns music off and swaps in
            // BtnNotSound.
            GameGlobalData.SetIsMusice(false);
            SetSoundActive();
            Singleton<AudioManager>.Instance.SetAllVolume(0, 0);
        }
        private void OnClickNotSound()
        {
            GameGlobalData.SetIsMusice(true);
            SetSoundActive();
            Singleton<AudioManager>.Instance.SetAllVolume(1, 1);
        }
        private void OnClickBg()
        {
            Singleton<AudioManager>.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);
        }
        private void OnClickStart(PointerEventData data)
        {
            // The pointer's screen position is stored before GAME_START is sent, so that
            // notification's handlers can read it.
            GameGlobalData.ClickStartPos = data.pointerCurrentRaycast.screenPosition;
            ApplicationFacade.Instance.SendNotification(Commands.GAME_START);
        }
        private void SetWommanActive(bool isActive)
        {
            if (isActive)
            {
                View.TranTip.gameObject.SetActive(false);
                View.TranTitle.gameObject.SetActive(false);
                View.TranWomman.gameObject.SetActive(true);
                View.AnimWidget.Play("WommenAnim");
                View.TxtWommanTitle.text = LanguageConfig.MAIN_WOMMAN;
            }
            else
            {
                // Restores tip and title only if the figure was showing, so a false while it is
                // hidden changes nothing.
                if (View.TranWomman.gameObject.activeSelf)
                {
                    View.TranTip.gameObject.SetActive(true);
                    View.TranTitle.gameObject.SetActive(true);
                    View.TranWomman.gameObject.SetActive(false);
                }
            }
        }
        private void SetSoundActive()
        {
            View.BtnSound.gameObject.SetActive(GameGlobalData.IsMusice);
            View.BtnNotSound.gameObject.SetActive(!GameGlobalData.IsMusice);
        }
        private void SetTopScore()
        {
            View.TxtTopScore.text = GameGlobalData.TopScore.ToString();
        }
        private void SetTip()
        {
            View.TxtTip.text = LanguageConfig.CTRL_TIP;
        }
        private void SetCoin()
        {
            View.TxtCoin.text = GameUtils.CoinParse(GameGlobalData.CurCoin);
        }
        private void SetHeart()
        {
            View.TxtHeart.text = GameGlobalData.CurHeart.ToString();
        }
        /// <summary>
        /// The target x mirrors the current local x and adds 45: from -200 it tweens to 245 over 1
        /// s, linear, yoyo forever until MAIN_HIDE kills it.
        /// </summary>
        private void SetHandTween()
        {
            (View.TranHand as RectTransform).DOAnchorPosX((0 - View.TranHand.localPosition.x) + 45f, 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).OnUpdate(() =>
            {
                if (!_isSetPlayer)
                {
                    if (View.TranHand.position.x >= 0)
                    {
                        _isSetPlayer = true;
                        Singleton<PlayerManager>.Instance.PlayAnim(GameGlobalData.PLAYER_RUN);
                    }
                }
                if (_isSetPlayer)
                {
                    // Every update after the flag is set moves the player to the hand's world
                    // position.
                    Singleton<PlayerManager>.Instance.SetMove(View.TranHand.position);
                }
            });
        }
    }
}
