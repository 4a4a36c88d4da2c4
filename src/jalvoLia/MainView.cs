/*
 * Main menu screen. OnLoad builds it under the long-lived layer, and OnInit caches its panels,
 * buttons and texts and registers MainViewMediator. Show and hide slide those panels in and out
 * with DOTween sequences built on first use, kept alive and restarted later. The caller's callback
 * is stored in a field so each sequence's single onComplete can run it. The start control stays
 * inactive from OnInit until the intro finishes and is switched off again as soon as a hide
 * begins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



namespace jalvoLia
{
    public class MainView : UIView
    {
        /// <summary>
        /// Start input is a pointer-down handler, not a Button; the mediator assigns its
        /// ActionPointerDown.
        /// </summary>
        public CustomEventHandler EventStart;
        public Button BtnSound;
        public Button BtnNotSound;
        public Button BtnBg;
        public Text TxtCoin;
        public Text TxtHeart;
        public Text TxtTip;
        public Transform TranHand;
        public Text TxtTopScore;
        public RectTransform TranHeart;
        public RectTransform TranCoin;
        public RectTransform TranTitle;
        public RectTransform TranSound;
        public RectTransform TranTip;
        public Transform TranWomman;
        public Text TxtWommanTitle;
        public AnimatorWidget AnimWidget;
        /// <summary>
        /// Built once and reused; null means the sequence has not been built yet.
        /// </summary>
        private Sequence _sequenceIn;
        private Sequence _sequenceOut;
        /// <summary>
        /// Hold the callbacks of the latest show and hide for the sequences' onComplete handlers.
        /// </summary>
        private System.Action _callbackIn;
        private System.Action _callbackOut;
        public MainView() : base() { }

        public override void OnLoad()
        {
            base.OnLoad();
            Transform tranParent = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_LONG);
            CreateView(ResPath.MAIN_VIEW, tranParent);
        }
        public override void OnInit()
        {
            base.OnInit();
            Transform transform = Root.transform;
            TranHeart = transform.Find("TranHeart") as RectTransform;
            TranCoin = transform.Find("TranCoin") as RectTransform;
            TranTitle = transform.Find("TranTitle") as RectTransform;
            TranSound = transform.Find("TranSound") as RectTransform;
            TranTip = transform.Find("TranTip") as RectTransform;
            EventStart = transform.Find("BtnStart").GetComponent<CustomEventHandler>();
            // Kept hidden until the intro completes, so start can't be pressed while panels slide
            // in.
            EventStart.gameObject.SetActive(false);
            BtnSound = TranSound.Find("BtnSound").GetComponent<Button>();
            BtnNotSound = TranSound.Find("BtnNotSound").GetComponent<Button>();
            BtnBg = TranSound.Find("BtnBg").GetComponent<Button>();
            TxtCoin = TranCoin.Find("TxtCoin").GetComponent<Text>();
            TxtHeart = TranHeart.Find("TxtHeart").GetComponent<Text>();
            TxtTip = TranTip.Find("TxtContent").GetComponent<Text>();
            TxtTopScore = TranTitle.Find("ImgBg/TxtTopScore").GetComponent<Text>();
            TranHand = TranTip.Find("ImgHand");
            TranWomman = transform.Find("TranWomman");
            AnimWidget = TranWomman.GetComponent<AnimatorWidget>();
            TxtWommanTitle = TranWomman.Find("TxtTitle").GetComponent<Text>();
            ApplicationFacade.Instance.RegisterMediator(new MainViewMediator(Mediators.MAIN, this));
        }
        public override void OnRegister()
        {
            base.OnRegister();
        }
        public override void OnShow(System.Action callback = null)
        {
            // The callback is not passed to the base; it is stored and run when the intro
            // completes.
            base.OnShow();
            _callbackIn = callback;
            if (_sequenceIn == null)
            {
                _sequenceIn = DOTween.Sequence();
                float duration = 0.7f;
                // Every tween is inserted at position 0; the title uses the full 0.7 s and a last
                // argument of 0.
                _sequenceIn.Insert(0f, GameUtils.SetDOAnchorPosIn(TranTitle, 0, 800, duration, 0));
                float durationR = 0.15f;
                // The last arguments derive from duration: 0.7 - 0.4 = 0.3 for sound, heart and
                // coin, and 0.7 + 0.15 - 0.4 = 0.45 for the tip, so changing duration shifts all
                // of them.
                _sequenceIn.Insert(0f, GameUtils.SetDOAnchorPosIn(TranSound, 0, 200, durationR, duration - 0.4f));
                _sequenceIn.Insert(0f, GameUtils.SetDOAnchorPosIn(TranHeart, 0, 200, durationR, duration - 0.4f));
                _sequenceIn.Insert(0f, GameUtils.SetDOAnchorPosIn(TranCoin, 0, 200, durationR, duration - 0.4f));
                _sequenceIn.Insert(0f, GameUtils.SetDOAnchorPosIn(TranTip, -1000, 0, 0.6f, duration + durationR - 0.4f));
                _sequenceIn.onComplete = () =>
                {
                    // Enable start input before the caller's callback runs, with or without one.
                    EventStart.gameObject.SetActive(true);
                    if (_callbackIn != null)
                    {
                        _callbackIn();
                    }
                };
                // Auto-kill is off so the sequence survives completion and can be restarted on
                // later shows instead of leaving a killed tween in the field.
                _sequenceIn.SetAutoKill(false);
                _sequenceIn.Play();
            }
            else
            {
                // The onComplete built on the first call runs the callback of this show.
                _sequenceIn.Restart(true);
            }

        }
        public override void OnHide(System.Action callback = null)
        {
            // Start input is disabled at once so it can't be pressed during the slide-out.
            EventStart.gameObject.SetActive(false);
            _callbackOut = callback;
            if (_sequenceOut == null)
            {
                _sequenceOut = DOTween.Sequence();
                float duration = 0.6f;
                // All five panels slide out together over 0.6 s with a last argument of 0.
                _sequenceOut.Insert(0f, GameUtils.SetDOAnchorPosOut(TranTitle, 0, 1600, duration, 0));
                _sequenceOut.Insert(0f, GameUtils.SetDOAnchorPosOut(TranSound, 0, 200, duration, 0));
                _sequenceOut.Insert(0f, GameUtils.SetDOAnchorPosOut(TranHeart, 0, 200, duration, 0));
                _sequenceOut.Insert(0f, GameUtils.SetDOAnchorPosOut(TranCoin, 0, 200, duration, 0));
                _sequenceOut.Insert(0f, GameUtils.SetDOAnchorPosOut(TranTip, 1000, 0, duration, 0));
                _sequenceOut.onComplete = () =>
                {
                    // The base hide runs only after the slide-out finishes.
                    base.OnHide();
                    if (_callbackOut != null)
                    {
                        _callbackOut();
                    }
                };
                // Kept alive for Restart, as with the intro.
                _sequenceOut.SetAutoKill(false);
                _sequenceOut.Play();
            }
            else
            {
                // As with the intro, the onComplete runs the callback of this hide.
                _sequenceOut.Restart();
            }

        }
        public override void OnRemove()
        {
            base.OnRemove();
            // Removes, under the same name, the mediator registered in OnInit.
            ApplicationFacade.Instance.RemoveMediator(Mediators.MAIN);
        }
    }
}
