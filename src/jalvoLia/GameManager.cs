using UnityEngine;

namespace jalvoLia
{
	public class GameManager : MonoBehaviour
	{
    private float _time;

    public GameManager() { }

    void Awake ()
		{
      _time = Time.time;
      // Caps rendering at 30 frames per second for the whole app.
      Application.targetFrameRate = 30;
      gameObject.AddComponent<CoroutineWrap>();

      // Player prefs and JSON config load first, because the SDK flags and views set up below may
      // read them.
      GameGlobalData.InitPlayerPrefs();      

      GameJson.Instance.Init();
      GameJson.Instance.InitABTest();

      AnalyzeSdk.Instance.IsTestUm = SdkUtils.Instance.GetUmTest();      
      AnalyzeSdk.Instance.SetUmDebug(SdkUtils.Instance.GetUmDebug());

      AdManager adManager = AdManager.Instance;
      adManager.isDebug = SdkUtils.Instance.GetAdDebug();
      adManager.isTest = SdkUtils.Instance.GetAdTest();

      // Ad SDK setup and preloading run only outside test mode; in test mode no ad units are
      // registered at all.
      if (adManager.isTest == false)
      {
        adManager.InitSdk("YOUR_AD_APP_ID", "YOUR_AD_APP_KEY", "releaseAndoird", string.Empty);
        /*插页式*/
        adManager.InitInterstitial<AdInterAction>(new string[] { GameGlobalData.AD_INTER });
        /*视频*/
        adManager.InitVideo<AdVideoAction>(new string[] { GameGlobalData.AD_VEDIO });

        adManager.CreateSDK(GdtSdkConstDefine.SdkType.TencentGDT);
        adManager.LoadInterstitial(GameGlobalData.AD_INTER);
        adManager.LoadVideo(GameGlobalData.AD_VEDIO);
      }

      UIViewManager ui = UIViewManager.Instance;
      ui.Init();
      ui.RegisterView("MAIN_VIEW", new MainView());
      ui.RegisterView("RESULT_VIEW", new ResultView());
      ui.RegisterView("BATTLE_VIEW", new BattleView());
      ui.RegisterView("BACKGROUND_VIEW", new BackgroundView());
      ui.RegisterView("PROPERTY_VIEW", new PropertyView());
      ui.RegisterView("GRADE_VIEW", new GradeView());
      ui.RegisterView("ITEMTUTORIAL_VIEW", new ItemTutorialView());

      // Only these sound names are registered with AudioManager; other names passed to PlaySound
      // are outside this list.
      AudioManager.Instance.Init(new string[] {
        "bgm_1",
        "btnClick",
        "coin",
        "die",
        "levelGrade",
        "win"
      });

      ResLoadManager.Instance.PreLoad(new string[]
      {
        "Ball",
        "Coin",
        "BulletShell",
        "GameEffect/HitEffect_B"
      });
    }

    void Start ()
		{
      /*使用平台Code*/
      UrlController.Instance.LoginStart(GameGlobalData.PlayerType.ToString(), null);
      AnalyzeSdk.Instance.Init();
      UIViewManager.Instance.ShowView("BACKGROUND_VIEW", (System.Action)null);

      ApplicationFacade.Instance.SendNotification("BG_INIT");

      string key0 = "type@启动游戏";
      string key1 = "type@加载";

      // Seconds from Awake to Start, cut to whole seconds when sent as the event value.
      float loadTime = Time.time - _time;
      if (GameGlobalData.IsTutorial())
      {
        key0 = "type@新手启动游戏";
        key1 = "type@新手第一次加载";
      }

      AnalyzeSdk.Instance.OnEventByArgs("GameBaseLoad", new string[] { key0 });
      AnalyzeSdk.Instance.OnEventValue("GameBaseLoadTime", new string[] { key1 }, (int)loadTime);

      ApplicationFacade.Instance.SendNotification("GAME_MAIN");

      AudioManager.Instance.PlayBgm("bgm_1");
      // Background music starts first and is then muted when music is turned off, so re-enabling
      // it only needs a volume change.
      if (!GameGlobalData.IsMusice)
      {
        AudioManager.Instance.SetAllVolume(0, 0);
      }
    }	
	}
}
