/*
 * Loads the current level's entry from the level table, sets the global level type and hands both
 * to the ball manager. Start then lets the ball manager run.
 */
using UnityEngine;
using PureMVC.Patterns;
using jalvoLia;

public class GameProxy : Proxy
{
    BallManger _ballMgr;
    public GameProxy(string NAME)
        : base(NAME)
    {
        _ballMgr = Singleton<BallManger>.Instance;
    }

    public void Start()
    {
        _ballMgr.Start();
    }

    public void SetLevelData()
    {
        Singleton<GameJson>.Instance.InitABTest();
        int curLevel = GameGlobalData.CurLevel;
        LevelStruct[] importLevelData = Singleton<GameJson>.Instance.LevelJson;
        // An index past the end of the table logs an error and returns, which leaves LevelType and
        // the balls unchanged.
        if (importLevelData.Length <= curLevel)
        {
            Debug.LogError("levelJson is null:" + curLevel);
            return;
        }
        LevelStruct levelData = importLevelData[curLevel];
        GameGlobalData.LevelType = (LevelType)levelData.Type;
        _ballMgr.Init(curLevel, levelData);

    }
}
