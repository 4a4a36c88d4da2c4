/*
 * Drives a slide-in panel for upgrading four properties. OnLoad builds the panel under the
 * LAYER_SHORTEST layer. OnInit finds the widgets by child name and registers a
 * PropertyViewMediator, which then reads these public fields to handle clicks and refresh the
 * panel. OnShow and OnHide slide TranProperty with DOTween sequences that are made on first use
 * and replayed afterwards. Hiding first kills the wobble loops that the mediator started, and the
 * base hide waits until the slide-out finishes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
	//属性界面
    public class PropertyView : UIView
    {
		public RectTransform TranProperty;//属性界面根节点
		public Button[] BtnPropertys;//按钮列表（发射 威力...）
		public Button BtnUpgrade;//升级按钮
		public RectTransform TranUpGradeTip;//升级手指
		public Button BtnAd;//看广告按钮（免费升级）

		public Image[] ImgPropertys;//属性图标列表（高亮）
		public Text TxtPropertyTitle;//属性标题
		public Text TxtPropertyValue;//属性值
		public Text TxtUpgradeCoin;//属性升级价格
		public Image[] ImgTips;//小红点列表（发射 威力...）
		public Image[] ImgGrays;//灰色遮罩列表
		
		/// <summary>
		/// Sets both the array sizes and the child names searched in OnInit (BtnProperty0 to
		/// BtnProperty3, and the same for ImgProperty, ImgTip and ImgGray); the prefab needs all
		/// four of each, or GetComponent is called on a null Find result.
		/// </summary>
		private int PropsLength = 4;
		private Sequence _sequenceIn;
		private Sequence _sequenceOut;
		private Action _callbackIn;
		private Action _callbackOut;

        public PropertyView()
        {
			
		}
        
        //加载界面
        public override void OnLoad()
        {
            base.OnLoad();
            // Picks the layer transform that becomes the parent of the created panel.
            Transform parent = UIViewManager.Instance.GetLayerTran(UIViewManager.LAYER_SHORTEST);
			this.CreateView(ResPath.PROPERTY_VIEW, parent);
		}

        //初始化界面
        public override void OnInit()
        {
            base.OnInit();
            Transform root = this.Root.transform;

            TranProperty = root.Find("TranProperty") as RectTransform;
            BtnPropertys = new Button[PropsLength];
            ImgPropertys = new Image[PropsLength];
            ImgTips = new Image[PropsLength];
            ImgGrays = new Image[PropsLength];
            for (int i = 0; i < PropsLength; i++)
            {
                // The same index i ties a tab button, its highlight image, its red dot and its
                // grey mask together, and the mediator relies on that pairing.
                BtnPropertys[i] = TranProperty.Find(string.Format("BtnProperty{0}", i)).GetComponent<Button>();
                ImgPropertys[i] = TranProperty.Find(string.Format("ImgProperty{0}", i)).GetComponent<Image>();
                ImgTips[i] = TranProperty.Find(string.Format("ImgTip{0}", i)).GetComponent<Image>();
                ImgGrays[i] = TranProperty.Find(string.Format("ImgGray{0}", i)).GetComponent<Image>();
            }
            BtnUpgrade = TranProperty.Find("BtnUpgrade").GetComponent<Button>();
            TranUpGradeTip = TranProperty.Find("ImgHand") as RectTransform;
            BtnAd = TranProperty.Find("BtnAd").GetComponent<Button>();
            TxtPropertyTitle = TranProperty.Find("TxtPropertyTitle").GetComponent<Text>();
            TxtPropertyValue = TranProperty.Find("TxtPropertyValue").GetComponent<Text>();
            // Every lookup finishes before the mediator is registered below, because PureMVC calls
            // the mediator's OnRegister during registration and that reads BtnPropertys,
            // BtnUpgrade, BtnAd and TxtPropertyValue.
            TxtUpgradeCoin = TranProperty.Find("BtnUpgrade/TxtCoin").GetComponent<Text>();

            //注册 Mediator 类
            ApplicationFacade.Instance.RegisterMediator(new PropertyViewMediator(Mediators.PROPERTY, this));
        }
        
        //注册界面
        public override void OnRegister()
        {
            base.OnRegister();
        }

        //移除界面
        public override void OnRemove()
        {
            // The mediator is removed after the base removal, so it stops receiving PROPERTY_INIT.
            base.OnRemove();
            //移除 Mediator 类
            ApplicationFacade.Instance.RemoveMediator(Mediators.PROPERTY);
        }

        //显示界面
        public override void OnShow(Action callback = null)
        {
            // The caller's callback is not passed to the base; it is kept so it runs when the
            // slide-in ends.
            base.OnShow(null);
            // This is kept in a field, not captured, so the lambda of the reused sequence always
            // sees the callback of the latest show.
            _callbackIn = callback;

            // The slide-in sequence is built once and kept alive with SetAutoKill(false), so later
            // shows only Restart it. The onComplete lambda runs the callback of the latest show.
            if (_sequenceIn == null)
            {
                _sequenceIn = DOTween.Sequence();
                _sequenceIn.Insert(0,
                    GameUtils.SetDOAnchorPosIn(TranProperty, 0, -300, 0.7f, 0f));

                _sequenceIn.onComplete = () =>
                {
                    if (_callbackIn != null) _callbackIn();
                };

                _sequenceIn.SetAutoKill(false);
                _sequenceIn.Play();
            }
            else
            {
                // Restart replays the slide from its start and fires onComplete again, which calls
                // the callback just stored.
                _sequenceIn.Restart();
            }
        }

        //隐藏界面
        public override void OnHide(Action callback = null)
        {
            // Stops the upgrade-button and red-dot loops that the mediator started, so they do not
            // keep running while the panel slides away.
            BtnUpgrade.transform.DOKill();
            for (int i = 0; i < ImgTips.Length; i++)
            {
                ImgTips[i].transform.DOKill();
            }

            // Built once and restarted later, like the slide-in sequence. The base hide runs at its
            // end, then the callback of the latest hide.
            _callbackOut = callback;
            // Stored before the sequence is built or restarted, so its onComplete picks up this
            // call's callback.
            if (_sequenceOut == null)
            {
                _sequenceOut = DOTween.Sequence();
                _sequenceOut.Insert(0,
                    GameUtils.SetDOAnchorPosOut(TranProperty, 0, -300, 0.6f, 0f));

                _sequenceOut.onComplete = () =>
                {
                    base.OnHide(null);
                    if (_callbackOut != null)
                    {
                        _callbackOut();
                    }
                };

                _sequenceOut.SetAutoKill(false);
                _sequenceOut.Play();
            }
            else
            {
                _sequenceOut.Restart();
            }
        }
    }
}
