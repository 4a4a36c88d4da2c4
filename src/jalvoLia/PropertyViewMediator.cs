/*
 * Holds the logic of the property panel, using _index as the selected tab (it starts at 0).
 * Clicking a tab changes _index and redraws the panel. The upgrade and ad buttons send
 * GAME_UPGRADE or GAME_AD_UPGRADE with _index. On PROPERTY_INIT it rebuilds the panel from
 * GameGlobalData: title, value and cost text, whether the upgrade or ad button shows, grey locks,
 * red dots and the upgrade-button wobble. FirePower stays grey until FireSpeedLevel is above zero,
 * and Heart until FirePowerLevel is.
 */
using jalvoLia;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace jalvoLia
{
	public class PropertyViewMediator : Mediator
    {
		private int _index;
		/// <summary>
		/// Entry i is the analytics key for tab i, so the order must match the tab buttons; the
		/// upgrade keys below follow the same order.
		/// </summary>
		private string[] _umTabKey = new string[]
				   {UmConfig.CLICK_FIRESPEED_TAB, UmConfig.CLICK_FIREPOWER_TAB, UmConfig.CLICK_HEART_TAB, UmConfig.CLICK_OFFLINE_TAB};
		private string[] _umUpdateGradeKey = new string[]
						{UmConfig.CLICK_FIRESPEED_UPDATEGRADE, UmConfig.CLICK_FIREPOWER_UPDATEGRADE, UmConfig.CLICK_HEART_UPDATEGRADE, UmConfig.CLICK_OFFLINE_UPDATEGRADE};

		private PropertyView View
        {
            get { return (PropertyView)ViewComponent; }
        }

        public PropertyViewMediator(string name, PropertyView viewComponent) : base(name, viewComponent)
        {
			
		}

        //注册物体点击事件
        public override void OnRegister()
        {
            base.OnRegister();

            for (int i = 0; i < View.BtnPropertys.Length; i++)
            {
                // Copies i for each pass; a lambda capturing i itself would see 4 after the loop
                // and index past the four-entry key array.
                int tabIndex = i;
                View.BtnPropertys[i].onClick.AddListener(() => OnClickTab(tabIndex));
            }

            View.BtnUpgrade.onClick.AddListener(OnClickUpgrade);
            View.BtnAd.onClick.AddListener(OnClickAd);

            // Written once at registration; the value text's world position is not updated later.
            GameGlobalData.UpdateGradeBtnPos = View.TxtPropertyValue.transform.position;
        }

        //移除界面
        public override void OnRemove()
        {
            base.OnRemove();
		}

        //该层接收的 Notification
        public override IList<string> ListNotificationInterests()
        {
            List<string> notifications = new List<string>();

			notifications.Add(Mediators.PROPERTY_INIT);

            return notifications;
        }

        //该层处理 Notification
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
				case Mediators.PROPERTY_INIT:
                    // Shows the tab kept in _index, so the panel comes back on the last tab
                    // chosen.
                    SetPropertyContent(_index);
                    SetAdBtnActive(_index);
                    CheckEnough2UpGrade();
                    SetUpGradeAnim();
                    break;
            }
        }

		#region 交互
		private void OnClickTab(int index)
		{
            // Logged and played before the same-tab check, so clicking the tab already open still
            // counts and clicks.
            AnalyzeSdk.Instance.OnEventByArgs(UmConfig.CLICK, new[] { _umTabKey[index] });

            // 按钮声
			AudioManager.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);

            if (_index == index) return;
            SetPropertyContent(index);
            // Gets the old _index before it is overwritten on the next line, so the previous tab
            // gets its button back.
            SetTabActive(index, _index);
			_index = index;
            // Runs after _index is updated, because SetPointTipActive hides the red dot of
            // whichever tab _index names.
            CheckEnough2UpGrade();
            SetUpGradeAnim();
		}

		private void OnClickUpgrade()
		{
            // The key comes from the tab open at the time of the click.
            AnalyzeSdk.Instance.OnEventByArgs(UmConfig.CLICK, new[] { _umUpdateGradeKey[_index] });

            // 按钮声
            AudioManager.Instance.PlaySound(ResPath.SOUND_BTNCLICK, true);

            SendNotification(Mediators.MAIN_TUTORIAL_SET_ACTIVE, false);
            SendNotification(Commands.GAME_UPGRADE, _index);
        }

        private void OnClickAd()
        {
            SendNotification(Commands.GAME_AD_UPGRADE, _index);
        }
		#endregion

		/// <summary>
		/// 设置属性内容
		/// </summary>
		/// <param name="index"></param>
		private void SetPropertyContent(int index)
		{
			string value = string.Empty;
			int cost = 0;
            string title = string.Empty;

			switch (index)
			{
				case (int)Property.FireSpeed:
                    var fireSpeedData = GameGlobalData.GetNextFireSpeedData();
                    // Shows the BPS label followed by the next level minus one; for example, next
                    // data of Level 5 shows the label with 4.
                    value = LanguageConfig.FIRE_SPEED_BPS + (fireSpeedData.Level - 1);
					cost = fireSpeedData.Cost;
                    title = LanguageConfig.FIRE_SPEED;
					break;
				case (int)Property.FirePower:
                    var firePowerData = GameGlobalData.GetNextFirePowerData();
                    // Power is shown as a percentage; for example, a Power of 0.25 gives "25%".
                    value = firePowerData.Power * 100d + "%";
                    cost = firePowerData.Cost;
                    title = LanguageConfig.FIRE_POWER;
                    break;
				case (int)Property.Heart:
                    var heartData = GameGlobalData.GetNextHeartData();
                    // The value is the current heart count, but the cost is still taken from the
                    // next heart data.
                    value = GameGlobalData.CurHeart.ToString();
                    cost = heartData.Cost;
                    title = LanguageConfig.HEART;
                    break;
				case (int)Property.Offline:
                    var offlineData = GameGlobalData.GetNextOfflinePowerData();
                    value = offlineData.Power * 100d + "%";
                    cost = offlineData.Cost;
                    title = LanguageConfig.OFFLINE;
                    break;
			}
			View.TxtPropertyTitle.text = title;
			View.TxtPropertyValue.text = value;
			View.TxtUpgradeCoin.text = GameUtils.CoinParse(cost);
		}

		/// <summary>
		/// 设置当前按钮对应的状态
		/// </summary>
		/// <param name="curIndex"></param>
		/// <param name="preIndex"></param>
		private void SetTabActive(int curIndex, int preIndex)
		{
			// The selected tab hides its button and shows its highlight image; the previous tab is
			// switched back below.
			View.BtnPropertys[curIndex].gameObject.SetActive(false);
			View.ImgPropertys[curIndex].gameObject.SetActive(true);

			View.BtnPropertys[preIndex].gameObject.SetActive(true);
			View.ImgPropertys[preIndex].gameObject.SetActive(false);

            SetAdBtnActive(curIndex);
        }

        //设置广告按钮
        private void SetAdBtnActive(int curIndex)
        {
            // Each refresh where the video is not loaded logs one failure event.
            bool isLoad = AdManager.Instance.IsLoad(GameGlobalData.AD_VEDIO);
			if (!isLoad)
            {
                AnalyzeSdk.Instance.OnEventByArgs(UmConfig.GETADSFAILED, new string[] { UmConfig.GETADSFAILED_VIDEO });
            }
			
            // Offline and any other index match no case, so state stays false: the upgrade button
            // hides and the ad button shows if a video is loaded.
            var state = false;
            switch ((Property)curIndex)
            {
                case Property.FireSpeed:
                    state = GameGlobalData.CurCoin >= GameGlobalData.GetNextFireSpeedData().Cost;
                    break;
                case Property.FirePower:
                    state = GameGlobalData.CurCoin >= GameGlobalData.GetNextFirePowerData().Cost;
                    break;
                case Property.Heart:
                    // Heart also needs FirstBuyHeartLevel to differ from CurLevel; with enough
                    // coins on that level, only the ad button is offered.
                    state = GameGlobalData.CurCoin >= GameGlobalData.GetNextHeartData().Cost && GameGlobalData.FirstBuyHeartLevel != GameGlobalData.CurLevel;
                    break;
	        }
			
			// The ad and upgrade buttons are never shown together; for example, with 100 coins and
			// a cost of 120, state is false and only the ad button can appear.
			View.BtnAd.gameObject.SetActive(!state && isLoad);
			View.BtnUpgrade.gameObject.SetActive(state);
        }

		/// <summary>
		/// 判断是否可以升级
		/// </summary>
        private void CheckEnough2UpGrade()
        {
            // 还没点击任何升级按钮
			if (GameGlobalData.FireSpeedLevel == 0)
			{
                View.ImgGrays[(int)Property.FirePower].gameObject.SetActive(true);

				var data = GameGlobalData.GetNextFireSpeedData();
				var enough = GameGlobalData.CurCoin >= data.Cost;
                
                // The pointing hand appears only after the first start and only when the next
                // fire-speed upgrade is affordable.
                if (!GameGlobalData.IsFirstStart && enough)
				{
					// The activeSelf check stops each refresh from adding another endless
					// DOAnchorPosY loop to the hand.
					if (!View.TranUpGradeTip.gameObject.activeSelf)
                    {
                        View.TranUpGradeTip.DOAnchorPosY(177f, 0.4f).SetLoops(-1, LoopType.Yoyo);
                        View.TranUpGradeTip.gameObject.SetActive(true);
                    }
                        
                    SendNotification(Mediators.MAIN_TUTORIAL_SET_ACTIVE, true);
				}
            }
			else
			{
                View.TranUpGradeTip.gameObject.SetActive(false);

                // 发射速度已经升级了
				View.ImgGrays[(int)Property.FirePower].gameObject.SetActive(false);

				var firePowerData = GameGlobalData.GetNextFirePowerData();
				var firePowerEnough = GameGlobalData.CurCoin >= firePowerData.Cost;
                // The FirePower red dot is only updated once fire speed has been upgraded; before
                // that its grey mask covers it.
                SetPointTipActive((int)Property.FirePower, firePowerEnough);
			}

			// 检查发射威力等级
			if (GameGlobalData.FirePowerLevel == 0)
			{
                View.ImgGrays[(int)Property.Heart].gameObject.SetActive(true);
            }
			else
			{
				View.ImgGrays[(int)Property.Heart].gameObject.SetActive(false);

				var data = GameGlobalData.GetNextHeartData();
                var enough = GameGlobalData.CurCoin >= data.Cost;
                SetPointTipActive((int)Property.Heart, enough);
			}

			// Fire speed is the only dot checked on every refresh; Offline gets no grey mask or
			// red dot here.
			var fireSpeedData = GameGlobalData.GetNextFireSpeedData();
			var fireSpeedEnough = GameGlobalData.CurCoin >= fireSpeedData.Cost;
            SetPointTipActive((int)Property.FireSpeed, fireSpeedEnough);
		}

        private void SetPointTipActive(int index, bool isActive)
        {
            // The open tab never shows a red dot, whatever isActive says.
            if (_index == index)
            {
                View.ImgTips[index].transform.DOKill();
                View.ImgTips[index].gameObject.SetActive(false);
            }
            else
            {
                View.ImgTips[index].gameObject.SetActive(isActive);
                // The wobble starts at +20 degrees and swings to -20 degrees, 0.5 seconds each
                // way. The loop of an earlier refresh is killed first, so loops do not pile up.
                View.ImgTips[index].transform.DOKill();
                View.ImgTips[index].transform.localRotation = Quaternion.Euler(0f, 0f, 20);
                if (isActive)
                    View.ImgTips[index].transform.DOLocalRotate(new Vector3(0, 0, -20), 0.5f).SetLoops(-1, LoopType.Yoyo);
                else 
                    View.ImgTips[index].transform.DOKill();
			}
        }

        /// <summary>
        /// 升级按钮抖动
        /// </summary>
        private void SetUpGradeAnim()
        {
            // Uses the same cost checks as SetAdBtnActive, except Heart has no FirstBuyHeartLevel
            // condition; Offline leaves enough false.
            var enough = false;
            switch ((Property)_index)
            {
                case Property.FireSpeed:
                    enough = GameGlobalData.CurCoin >= GameGlobalData.GetNextFireSpeedData().Cost;
                    break;
                case Property.FirePower:
                    enough = GameGlobalData.CurCoin >= GameGlobalData.GetNextFirePowerData().Cost;
                    break;
                case Property.Heart:
                    enough = GameGlobalData.CurCoin >= GameGlobalData.GetNextHeartData().Cost;
                    break;
            }

            if (enough)
            {
                // Kills any earlier loop first, so repeated refreshes do not stack rotations.
                View.BtnUpgrade.transform.DOKill();
                View.BtnUpgrade.transform.localRotation = Quaternion.Euler(0f, 0f, 5f);
                // Swings from +5 to -5 degrees and back, 0.5 seconds each way, at a linear pace
                // without end.
                View.BtnUpgrade.transform.DOLocalRotate(new Vector3(0, 0, -5), 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                View.BtnUpgrade.transform.DOKill();
                // Sets the button upright again after its loop is killed.
                View.BtnUpgrade.transform.localRotation = Quaternion.identity;
            }
        }  
    }
}
