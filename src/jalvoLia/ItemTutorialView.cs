/*
 * Item tutorial popup. OnLoad builds it under the short-lived UI layer, and OnInit finds the tip
 * panel and its confirm button and registers the mediator that handles them. OnRemove unregisters
 * that mediator by the same name, and show and hide animate the tip panel.
 */
using UnityEngine;
using UnityEngine.UI;


namespace jalvoLia
{
    public class ItemTutorialView : UIView
    {
        public Button btnConfirm;
        public Transform tranTip;
        public ItemTutorialView() : base()
        {
        }

        public override void OnLoad()
        {
            base.OnLoad();
            Transform tranParent = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_SHORT);
            CreateView(ResPath.ITEMTUTORIAL_VIEW, tranParent);
        }
        public override void OnInit()
        {
            base.OnInit();
            Transform transform = Root.transform;
            tranTip = transform.Find("TranTip");
            // The button is looked up under TranTip, so the tip panel must be found first.
            btnConfirm = tranTip.Find("BtnConfirm").GetComponent<Button>();
            ApplicationFacade.Instance.RegisterMediator(new ItemTutorialViewMediator(Mediators.ITEM_TUTORIAL, this));
        }
        public override void OnRegister()
        {
            base.OnRegister();
        }
        public override void OnRemove()
        {
            base.OnRemove();
            ApplicationFacade.Instance.RemoveMediator(Mediators.ITEM_TUTORIAL);
        }
        public override void OnShow(System.Action callback = null)
        {
            base.OnShow(callback);
            // Showing calls the base first and then shows the tip panel at unit scale.
            Show(tranTip, Vector3.one);
        }
        public override void OnHide(System.Action callback = null)
        {
            // The caller's callback is handed to Hide together with the tip panel rather than to
            // the base implementation.
            Hide(tranTip, callback);
        }
    }
}
