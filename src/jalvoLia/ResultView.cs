/*
 * Holds the widgets of the end-of-game screen, which has four sub-panels: continue, score result,
 * level pass and the animated girl. OnLoad builds it under the LAYER_SHORT layer. OnInit looks up
 * each widget by a path relative to its sub-panel, then registers a ResultViewMediator under
 * Mediators.RESULT, and OnRemove removes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace jalvoLia
{
    //结算界面
    public class ResultView : UIView
    {
        #region 字段
        public Transform TranContinue;//继续复活界面根节点
        public Button BtnContinue;//继续按钮
        public Button BtnAgain;//再来一次按钮
        public CanvasGroup CGAgain;//再来一次按钮cg
        public Text TxtTime;//时间

        public Transform TranResult;//结算界面根节点
        public Button BtnExit;//退出按钮
        public Button BtnAdReward;//看广告奖励
        public Text TxtScore;//分数
        public Text TxtTopScore;//最高分
        public Text TxtReward;//奖励
        public Text TxtCurLevel;//当前关卡
        public Text TxtNextLevel;//下一级关卡
        public Image ImgProgress;//进度条
        public Transform TranIcon; // 动画终点的金币
        public Text TxtCoin;//金币

        /// <summary>打击金币动画 </summary>
        public Transform TranCoinAnim;
        /// <summary>
        /// Filled by GetComponentsInChildren, which also returns TranCoinAnim's own RectTransform
        /// and leaves out children that are inactive at OnInit.
        /// </summary>
        public RectTransform[] RectTranCoins;

        public Transform TranPass;//关卡结算界面根节点
        public Text TxtLevel;//通关信息
        public Button BtnNextLevel;//下一级关卡按钮
        public Text TxtPassCurLevel;//当前关卡
        public Text TxtPassNextLevel;//下一级关卡
        /// <summary>
        /// Despite sitting with the pass fields, OnInit takes it from the child TxtCotent of
        /// BtnExit, inside the result panel.
        /// </summary>
        public Text TxtExit;//退出按钮描述
        public Image ImgPassProgress;//进度条

        public Transform TranWomman;//女孩动画
        public AnimatorWidget AnimWidget;//女孩动画widget
        public Text TxtWommanTitle;//女孩动画标题
        public Text TxtWommanLevel;//女孩动画关卡
        public Button BtnWommanNextLevel;//下一关按钮
        public Text TxtWommanCoin;//女孩动画升级占用金币
        public Text TxtWommanHeart;//女孩动画生命
        #endregion

        #region 方法
        public ResultView()
        {
            
        }

        //加载界面
        public override void OnLoad()
        {
            base.OnLoad();
            // Uses a different layer from the property panel, LAYER_SHORT rather than
            // LAYER_SHORTEST.
            Transform parent = UIViewManager.Instance.GetLayerTran(UIViewManager.LAYER_SHORT);
			this.CreateView(ResPath.RESULT_VIEW, parent);
        }

        //初始化界面
        public override void OnInit()
        {
            base.OnInit();
            Transform root = Root.transform;
            
            // Each sub-panel root must exist; a missing child below makes GetComponent run on
            // null.
            TranContinue = root.Find("TranContinue");
            TxtTime = TranContinue.Find("BtnContinue/TxtTime").GetComponent<Text>();
            BtnContinue = TranContinue.Find("BtnContinue").GetComponent<Button>();
            BtnAgain = TranContinue.Find("BtnAgain").GetComponent<Button>();
            // Read from the BtnAgain object itself, so it is null when that object has no
            // CanvasGroup.
            CGAgain = BtnAgain.GetComponent<CanvasGroup>();
            
            TranResult = root.Find("TranResult");
            BtnExit = TranResult.Find("BtnExit").GetComponent<Button>();
            BtnAdReward = TranResult.Find("BtnAdReward").GetComponent<Button>();
            TxtScore = TranResult.Find("TxtScore").GetComponent<Text>();
            TxtTopScore = TranResult.Find("TxtTopScore").GetComponent<Text>();
            TxtReward = TranResult.Find("BtnAdReward/TxtReward").GetComponent<Text>();
            // The result and pass panels use the same relative paths, but each lookup is rooted at
            // its own panel, so each gets its own Text and Image components.
            TxtCurLevel = TranResult.Find("ImgProgressBg/ImgCurLevel/TxtCurLevel").GetComponent<Text>();
            TxtNextLevel = TranResult.Find("ImgProgressBg/ImgNextLevel/TxtNextLevel").GetComponent<Text>();
            ImgProgress = TranResult.Find("ImgProgressBg/ImgProgress").GetComponent<Image>();
            TxtExit = BtnExit.transform.Find("TxtCotent").GetComponent<Text>();
            TranIcon = TranResult.Find("TranCoin/ImgIcon");
            TxtCoin = TranResult.Find("TranCoin/TxtCoin").GetComponent<Text>();
            TranCoinAnim = TranResult.Find("TranCoinAnim");
            // Runs once here, so coins activated later are not in the array.
            RectTranCoins = TranCoinAnim.GetComponentsInChildren<RectTransform>();
            
            TranPass = root.Find("TranPass");
            TxtLevel = TranPass.Find("TxtLevel").GetComponent<Text>();
            TxtPassCurLevel = TranPass.Find("ImgProgressBg/ImgCurLevel/TxtCurLevel").GetComponent<Text>();
            TxtPassNextLevel = TranPass.Find("ImgProgressBg/ImgNextLevel/TxtNextLevel").GetComponent<Text>();
            ImgPassProgress = TranPass.Find("ImgProgressBg/ImgProgress").GetComponent<Image>();
            BtnNextLevel = TranPass.Find("BtnNextLevel").GetComponent<Button>();

            TranWomman = root.Find("TranWomman");
            // Taken from the TranWomman root, not from a child.
            AnimWidget = TranWomman.GetComponent<AnimatorWidget>();
            TxtWommanTitle = TranWomman.Find("TxtTitle").GetComponent<Text>();
            TxtWommanLevel = TranWomman.Find("TxtLevel").GetComponent<Text>();
            BtnWommanNextLevel = TranWomman.Find("BtnNextLevel").GetComponent<Button>();
            TxtWommanCoin = TranWomman.Find("TranCoin/TxtCoin").GetComponent<Text>();
            // Every lookup finishes before the mediator is registered, since PureMVC calls its
            // OnRegister during registration.
            TxtWommanHeart = TranWomman.Find("TranHeart/TxtHeart").GetComponent<Text>();

            //注册 Mediator 类
            ApplicationFacade.Instance.RegisterMediator(new ResultViewMediator(Mediators.RESULT, this));
        }
        
        //注册界面
        public override void OnRegister()
        {
            base.OnRegister();
        }

        //移除界面
        public override void OnRemove()
        {
            // The Mediators.RESULT mediator is removed right after the base removal.
            base.OnRemove();
            // 移除 Mediator 类
            ApplicationFacade.Instance.RemoveMediator(Mediators.RESULT);
        }
		#endregion
	}
}
