/*
 * Builds the in-battle HUD: the score and level progress bar, a countdown timer, coin and heart
 * counters, pause and continue buttons, and a freeze overlay. OnLoad creates the view under the
 * middle UI layer. OnInit looks up each widget by child path and registers BattleViewMediator,
 * which fills the widgets from notifications. OnRemove unregisters that mediator again. OnShow and
 * OnHide slide the progress, coin, heart and pause panels in and out with DOTween sequences, and
 * each runs its callback only when its tween ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace jalvoLia
{
    public class BattleView : UIView
    {
        public Text TxtScore;
        public Text TxtCoin;
        public Text TxtHeart;
        public Image ImgProgress;
        public Text TxtTimer;
        public GameObject ObjProgress;
        public Text TxtPreLevel;
        public Text TxtNextLevel;
        public Button BtnPause;
        public Button BtnContinue;
        public Image ImgIce;
        public CustomEventHandler EventPause;

        public RectTransform TranProgress;
        public RectTransform TranCoin;
        public RectTransform TranHeart;

        public override void OnLoad()
        {
            base.OnLoad();

            Transform tranParent = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_MID);
            CreateView(ResPath.BALLTE_VIEW, tranParent);
        }

        public override void OnInit()
        {
            base.OnInit();

            Transform viewTran = Root.transform;

            // These child paths have to match the loaded prefab, because a missing child makes
            // Find return null and the lookups below fail.
            TranProgress = viewTran.Find("TranProgress") as RectTransform;
            TranCoin = viewTran.Find("TranCoin") as RectTransform;
            TranHeart = viewTran.Find("TranHeart") as RectTransform;

            // ObjProgress is the inner TranProgress, which holds the level labels and the bar.
            // TxtTimer sits one level up, so hiding ObjProgress for timed levels leaves the timer
            // visible.
            ObjProgress = viewTran.Find("TranProgress/TranProgress").gameObject;
            TxtScore = TranProgress.Find("TranProgress/TxtScore").GetComponent<Text>();
            TxtPreLevel = TranProgress.Find("TranProgress/ImgPreLevel/TxtPreLevel").GetComponent<Text>();
            TxtNextLevel = TranProgress.Find("TranProgress/ImgNextLevel/TxtNextLevel").GetComponent<Text>();
            ImgProgress = TranProgress.Find("TranProgress/ImgProgress").GetComponent<Image>();
            TxtTimer = TranProgress.Find("TxtTime").GetComponent<Text>();
            TxtCoin = TranCoin.Find("TxtCoin").GetComponent<Text>();
            TxtHeart = TranHeart.Find("TxtHeart").GetComponent<Text>();
            BtnPause = viewTran.Find("BtnPause").GetComponent<Button>();
            EventPause = BtnPause.GetComponent<CustomEventHandler>();
            BtnContinue = viewTran.Find("BtnContinue").GetComponent<Button>();

            ImgIce = viewTran.Find("ImgIce").GetComponent<Image>();
            // The mediator gets registered only here. Notifications such as BATTLE_VIEW_INIT reach
            // it only after this view has been initialised.
            ApplicationFacade.Instance.RegisterMediator(new BattleViewMediator(Mediators.BATTLE, this));
        }

        public override void OnRegister()
        {
            base.OnRegister();

        }

        public override void OnRemove()
        {
            base.OnRemove();
            ApplicationFacade.Instance.RemoveMediator(Mediators.BATTLE);
        }

        Sequence _sequenceIn;
        System.Action _callbackIn;
        public override void OnShow(System.Action callback = null)
        {
            // The base class gets no callback, so the caller's callback waits until the slide-in
            // finishes.
            base.OnShow(null);
            _callbackIn = callback;

            // The sequence is built once and kept alive with SetAutoKill(false), so later shows
            // only Restart it. The onComplete closure runs the callback of the latest show.
            if (_sequenceIn == null)
            {
                _sequenceIn = DOTween.Sequence();
                float duration = 0.3f;
                // All four tweens are inserted at time 0, so they play together and the whole
                // sequence lasts 0.3 s.
                _sequenceIn.Insert(0, GameUtils.SetDOAnchorPosIn(TranProgress, 0, 800, duration, 0));
                _sequenceIn.Insert(0, GameUtils.SetDOAnchorPosIn(TranCoin, 0, 800, duration, 0));
                _sequenceIn.Insert(0, GameUtils.SetDOAnchorPosIn(TranHeart, 0, 800, duration, 0));
                _sequenceIn.Insert(0, GameUtils.SetDOAnchorPosIn(BtnPause.transform as RectTransform, 0, 800, duration, 0));
                _sequenceIn.onComplete = () =>
                {
                    if (_callbackIn != null)
                    {
                        _callbackIn();
                    }
                };
                _sequenceIn.SetAutoKill(false);
                _sequenceIn.Play();
            }
            else
            {
                _sequenceIn.Restart();
            }
        }

        Sequence _sequenceOut;
        public override void OnHide(System.Action callback = null)
        {
            // A new sequence is built on each hide. The progress panel is tweened with 1500
            // instead of 800, and every panel takes 1 s.
            Sequence _sequenceOut = DOTween.Sequence();
            float duration = 1f;
            _sequenceOut.Insert(0, GameUtils.SetDOAnchorPosOut(TranProgress, 0, 1500, duration, 0));
            _sequenceOut.Insert(0, GameUtils.SetDOAnchorPosOut(TranCoin, 0, 800, duration, 0));
            _sequenceOut.Insert(0, GameUtils.SetDOAnchorPosOut(TranHeart, 0, 800, duration, 0));
            _sequenceOut.Insert(0, GameUtils.SetDOAnchorPosOut(BtnPause.transform as RectTransform, 0, 800, duration, 0));
            _sequenceOut.onComplete = () =>
            {
                if (callback != null)
                {
                    base.OnHide(null);
                    callback();
                }
            };
            _sequenceOut.Play();
        }
    }
}
