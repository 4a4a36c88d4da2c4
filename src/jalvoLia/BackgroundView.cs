/*
 * A UI view that loads the background prefab into the game layer and collects its background
 * children. It registers a BackgroundViewMediator under Mediators.BACKGROUND and removes that same
 * mediator when the view is removed.
 */
using UnityEngine;
namespace jalvoLia
{
    public class BackgroundView : UIView
    {
        public Transform[] TranBgs;//背景

        public override void OnLoad() {
            base.OnLoad();
            Transform parent = UIViewManager.Instance.GetLayerTran((int)UILayerType.Game);
            this.CreateView(ResPath.BACKGROUND_VIEW, parent);
        }

        public override void OnInit() {
            base.OnInit();
            Transform tranRoot = this.Root.transform;
            // Slot i holds the child TranBg{i}, so background id 1 lands in slot 0 when the
            // mediator picks one.
            this.TranBgs = new Transform[3];
            for (int i = 0; i < TranBgs.Length; i++) {
                this.TranBgs[i] = tranRoot.Find("TranBg" + i);
            }

            //注册订阅
            ApplicationFacade.Instance.RegisterMediator(new BackgroundViewMediator(Mediators.BACKGROUND, this));
        }

        public override void OnRegister() {
            base.OnRegister();
        }

        public override void OnRemove() {
            base.OnRemove();
            //移除订阅
            ApplicationFacade.Instance.RemoveMediator(Mediators.BACKGROUND);
        }
    }
}
