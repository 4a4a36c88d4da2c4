/*
 * Drives a star-rating dialog, with _litCount shared by the star and confirm handlers. Star clicks
 * light a run of stars from the first one, and the rating locks once all are lit. Exit records the
 * grade state and hides the view. Confirm does the same and also opens an external page, but only
 * at full rating.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace jalvoLia
{
    public class GradeViewMediator : Mediator, IMediator
    {
        private int _litCount;
        /// <summary>
        /// Light gray from 0–255 channel values scaled to the 0–1 range, fully opaque.
        /// </summary>
        private Color _colorGray = new Color(219f / 255, 220f / 255, 220f / 255, 255f / 255);
        private Color _colorYellow = Color.yellow;
        private Color _colorGreen = Color.green;
        public GradeViewMediator(string name, GradeView viewComponent) : base(name, viewComponent)
        {

        }
        GradeView View
        {
            get { return (GradeView)ViewComponent; }
        }
        public override void OnRegister()
        {
            base.OnRegister();
            View.btnConfirm.onClick.AddListener(OnClickConfirm);
            View.btnExit.onClick.AddListener(OnClickExit);
            for (int i = 0; i < View.btnStars.Length; i++)
            {
                // Copy the loop index so each lambda keeps its own star; capturing i directly
                // would hand every star the final loop value.
                int starIndex = i;
                View.btnStars[i].onClick.AddListener(() => { OnClickStar(starIndex); });
            }
        }
        /// <summary>
        /// 点击第几颗星/
        /// </summary>
        private void OnClickStar(int index)
        {
            int length = View.btnStars.Length;
            // Stars up to and including the clicked one are lit: with 5 stars, clicking index 2
            // gives count 3, so stars 0–2 turn yellow and 3–4 gray.
            int count = index + 1;
            // Once every star is lit, later clicks are ignored, so a full rating can't be lowered.
            if (_litCount == length)
            {
                return;
            }
            //亮度设置
            for (int i = 0; i < count; i++)
            {
                View.btnStars[i].image.color = _colorYellow;
            }
            //灰度设置
            for (int j = count; j < length; j++)
            {
                View.btnStars[j].image.color = _colorGray;
            }
            _litCount = count;
            // The text turns green only at full rating and gray otherwise.
            if (_litCount == length)
            {
                View.txtContent.color = _colorGreen;
            }
            else
            {
                View.txtContent.color = _colorGray;
            }
        }
        private void OnClickExit()
        {
            GameGlobalData.SetGradeState(GameGlobalData.YES);
            Singleton<UIViewManager>.Instance.HideView(Views.GRADE_VIEW, (System.Action)null);
        }
        private void OnClickConfirm()
        {
            OnClickExit();
            // Exit runs first, so the grade state is saved and the view hidden whatever the
            // rating; the external page opens only when every star is lit.
            if (_litCount == View.btnStars.Length)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
            }
        }

    }
}
