/*
 * Picks the background for the current level when BG_INIT arrives. It reads the level's background
 * id from the level table, shows only the matching child of the view and sets the global bullet
 * colour to suit it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class BackgroundViewMediator : Mediator, IMediator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="viewComponent"></param>
        public BackgroundViewMediator(string name, BackgroundView viewComponent) : base(name, viewComponent) {
        }

        //View组件
        private BackgroundView View {
            get {
                return (BackgroundView)ViewComponent;
            }
        }

        public override void OnRegister() {
            base.OnRegister();
        }

        public override void OnRemove() {
            base.OnRemove();
        }

        /// <summary>
        /// 监听消息列表
        /// </summary>
        /// <returns></returns>
        public override IList<string> ListNotificationInterests() {
            IList<string> list = new List<string>();
            list.Add(Mediators.BG_INIT);
            return list;
        }

        /// <summary>
        /// 接收消息操作
        /// </summary>
        /// <param name="notification"></param>
        public override void HandleNotification(INotification notification) {
            switch (notification.Name) {
                case Mediators.BG_INIT:
                    SetBg();
                    break;
            }
        }

        /// <summary>
        /// 设置背景
        /// </summary>
        public void SetBg() {
            // GameGlobalData.CurLevel is used directly as the key into LevelJson, so the level
            // must already be set before BG_INIT is sent.
            LevelStruct vo = Singleton<GameJson>.Instance.LevelJson[GameGlobalData.CurLevel];
            this.SetActive(vo.BgID);
            // Ids 1 and 2 give a dark grey bullet and id 3 gives white; any other id leaves the
            // previous bullet colour in place.
            switch (vo.BgID) {
                case 1:
                    GameGlobalData.CurBulletColor = new Color(0.2f, 0.2f, 0.2f);
                    break;
                case 2:
                    GameGlobalData.CurBulletColor = new Color(0.2f, 0.2f, 0.2f);
                    break;
                case 3:
                    GameGlobalData.CurBulletColor = Color.white;
                    break;
            }
        }

        /// <summary>
        /// 设置背景激活
        /// </summary>
        /// <param name="id"></param>
        private void SetActive(int id) {
            // Ids are one-based: BgID 3 gives index 2, so only TranBg2 stays active, and an id
            // outside 1 to 3 hides all three.
            int index = id - 1;
            for (int i = 0; i < View.TranBgs.Length; i++) {
                View.TranBgs[i].gameObject.SetActive(i == index);
            }
        }
    }
}
