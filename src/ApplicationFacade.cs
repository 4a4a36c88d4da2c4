using PureMVC.Patterns;

public class ApplicationFacade : Facade
{
    protected ApplicationFacade()
    {
    }

    /// <summary>
    /// Hides the base Instance so the first access creates this subclass, which registers the game
    /// proxies and commands.
    /// </summary>
    public static new PureMVC.Interfaces.IFacade Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Double-checked locking, so only one facade is created even under concurrent
                // first access.
                lock (m_staticSyncRoot)
                {
                    if (m_instance == null)
                        m_instance = new ApplicationFacade();
                }
            }
            return m_instance;
        }
    }

    protected override void InitializeFacade()
    {
        base.InitializeFacade();
    }

    protected override void InitializeModel()
    {
        base.InitializeModel();
        RegisterProxy(new GameProxy("GAMING"));
        RegisterProxy(new jalvoLia.MainProxy("MAIN"));
    }

    protected override void InitializeController()
    {
        base.InitializeController();
        // All game notifications go to one command type, which must switch on the notification
        // name.
        var t = typeof(jalvoLia.GameCommand);
        RegisterCommand("GAME_MAIN",        t);
        RegisterCommand("GAME_START",       t);
        RegisterCommand("GAME_UPGRADE",     t);
        RegisterCommand("GAME_PASS",        t);
        RegisterCommand("GAME_NEXT",        t);
        RegisterCommand("GAME_FAIL",        t);
        RegisterCommand("GAME_CONTINUE",    t);
        RegisterCommand("GAME_HURT",        t);
        RegisterCommand("GAME_RESULT",      t);
        RegisterCommand("GAME_AD_UPGRADE",  t);
    }
}
