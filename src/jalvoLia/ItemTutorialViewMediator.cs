/*
 * Handles the tutorial's confirm button: closing the popup resumes play with a weapon drop marked
 * and a coin spawned.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace jalvoLia
{
    public class ItemTutorialViewMediator : Mediator, IMediator
    {
        public ItemTutorialViewMediator(string name, ItemTutorialView viewComponent) : base(name, viewComponent)
        {

        }
        ItemTutorialView View
        {
            get { return (ItemTutorialView)ViewComponent; }
        }

        public override void OnRegister()
        {
            base.OnRegister();
            View.btnConfirm.onClick.AddListener(OnClickConfirm);
        }
        private void OnClickConfirm()
        {
            // Order: hide the popup, mark that a weapon was dropped, spawn a Shot-type coin at the
            // origin, then send GAME_CONTINUE with body 1.
            Singleton<UIViewManager>.Instance.HideView(Views.ITEMTUTORIAL_VIEW, (System.Action)null);
            GameGlobalData.HasDropWeapon = true;
            Singleton<CoinManager>.Instance.Sqawn(Vector2.zero, CoinManager.Type.Shot);
            ApplicationFacade.Instance.SendNotification(Commands.GAME_CONTINUE, 1);
        }
    }
}
