/*
 * Boots the game. Awake records the start time, caps the frame rate at 30, loads saved prefs and
 * JSON config, sets analytics and ad flags, starts ads unless in test mode, and registers views,
 * audio clips and preloaded prefabs. Start then logs in, shows the background view, sends the
 * setup notifications, reports the load kind and duration, opens the main game and starts the
 * music, muting it when music is off.
 */
using UnityEngine;

namespace jalvoLia
{
	public class GameManager : MonoBehaviour
	{
    private float _time;

    public GameManager() { }

    void Awake ()
		{
      // Taken before any setup, so the load time computed in Start spans all of Awake.
      _time = Time.time;
      Application.targetFrameRate = 30;
      gameObject.AddComponent<CoroutineWrap>();

      GameGlobalData.InitPlayerPrefs();      

      GameJson.Instance.Init();
      GameJson.Instance.InitABTest();

      AnalyzeSdk.Instance.IsTestUm = SdkUtils.Instance.GetUmTest();      
      AnalyzeSdk.Instance.SetUmDebug(SdkUtils.Instance.GetUmDebug());

      AdManager adManager = AdManager.Instance;
      adManager.isDebug = SdkUtils.Instance.GetAdDebug();
      adManager.isTest = SdkUtils.Instance.GetAdTest();

      if (adManager.isTest == false)
      {
        adManager.InitSdk("YOUR_AD_APP_ID", "YOUR_AD_APP_KEY", GameGlobalData.AD_CHANNEL, string.Empty);
        /*插页式*/
        adManager.InitInterstitial<AdInterAction>(new string[] { GameGlobalData.AD_INTER });
        /*视频*/
        adManager.InitVideo<AdVideoAction>(new string[] { GameGlobalData.AD_VEDIO });

        // The SDK is created only after the interstitial and video slots are registered, and the
        // two ads are loaded only after that.
        adManager.CreateSDK(GdtSdkConstDefine.SdkType.TencentGDT);
        adManager.LoadInterstitial(GameGlobalData.AD_INTER);
        adManager.LoadVideo(GameGlobalData.AD_VEDIO);
      }

      UIViewManager ui = UIViewManager.Instance;
      ui.Init();
      ui.RegisterView(Views.MAIN_VIEW, new MainView());
      ui.RegisterView(Views.RESULT_VIEW, new ResultView());
      ui.RegisterView(Views.BATTLE_VIEW, new BattleView());
      ui.RegisterView(Views.BACKGROUND_VIEW, new BackgroundView());
      ui.RegisterView(Views.PROPERTY_VIEW, new PropertyView());
      ui.RegisterView(Views.GRADE_VIEW, new GradeView());
      ui.RegisterView(Views.ITEMTUTORIAL_VIEW, new ItemTutorialView());

      AudioManager.Instance.Init(new string[] {
        ResPath.BGM_MIAN,
        ResPath.SOUND_BTNCLICK,
        ResPath.SOUND_COIN,
        ResPath.SOUND_DIE,
        ResPath.SOUND_LEVELGRADE,
        ResPath.SOUND_WIN
      });

      ResLoadManager.Instance.PreLoad(new string[]
      {
        ResPath.BARRIER,
        ResPath.BATTLE_COIN,
        ResPath.BULLESHEEL,
        ResPath.UPGRADE_EFFECT
      });
    }

    void Start ()
		{
      /*使用平台Code*/
      UrlController.Instance.LoginStart(GameGlobalData.PlayerType.ToString(), null);
      AnalyzeSdk.Instance.Init();
      UIViewManager.Instance.ShowView(Views.BACKGROUND_VIEW, (System.Action)null);

      ApplicationFacade.Instance.SendNotification(Mediators.BG_INIT);

      string loadType = UmConfig.GAMEBASELOAD_NOT_FIRST;
      string loadTimeType = UmConfig.GAMEBASELOADTIME_NOT_FIRST;

      // Seconds since Awake, truncated when sent, so 2.8 seconds is reported as 2.
      float loadTime = Time.time - _time;
      // When IsTutorial is true, both events are tagged as a first load.
      if (GameGlobalData.IsTutorial())
      {
        loadType = UmConfig.GAMEBASELOAD_FIRST;
        loadTimeType = UmConfig.GAMEBASELOADTIME_FIRST;
      }

      AnalyzeSdk.Instance.OnEventByArgs(UmConfig.GAMEBASELOAD, new string[] { loadType });
      AnalyzeSdk.Instance.OnEventValue(UmConfig.GAMEBASELOADTIME, new string[] { loadTimeType }, (int)loadTime);

      ApplicationFacade.Instance.SendNotification(Commands.GAME_MAIN);

      AudioManager.Instance.PlayBgm(ResPath.BGM_MIAN);
      if (!GameGlobalData.IsMusice)
      {
        AudioManager.Instance.SetAllVolume(0, 0);
      }
    }	
	}
}
