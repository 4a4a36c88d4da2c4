/*
 * Builds the rating dialog on the short UI layer: five star buttons, an exit button and a confirm
 * button with a text label. OnInit finds these by child name and registers GradeViewMediator, and
 * OnRemove removes it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
    public class GradeView : UIView
    {
        public Button[] btnStars;
        public Button btnExit;
        public Button btnConfirm;
        public Text txtContent;
        public override void OnLoad()
        {
            base.OnLoad();

            Transform tranParent = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER_SHORT);
            CreateView(ResPath.GRADE_VIEW, tranParent);
        }

        public override void OnInit()
        {
            base.OnInit();

            Transform viewTran = Root.transform;
            // The star buttons are found as BtnStar0 to BtnStar4, so the prefab needs exactly
            // these names for indices 0 to 4.
            btnStars = new Button[5];
            for (int i = 0; i < 5; i++)
            {
                btnStars[i] = viewTran.Find("BtnStar" + i).GetComponent<Button>();
            }

            btnExit = viewTran.Find("BtnExit").GetComponent<Button>();
            btnConfirm = viewTran.Find("BtnConfirm").GetComponent<Button>();

            // The label is looked up under the confirm button, not under the view root.
            txtContent = btnConfirm.transform.Find("TxtContent").GetComponent<Text>();
            ApplicationFacade.Instance.RegisterMediator(new GradeViewMediator(Mediators.GRADE, this));
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ApplicationFacade.Instance.RemoveMediator(Mediators.GRADE);
        }
    }
}
