/*
 * Sets up the game's PureMVC facade as a lazily created singleton. It registers the game and main
 * proxies and routes ten game notifications to the single GameCommand type. The base facade's
 * setup calls the model and controller overrides, so both proxies are registered when the facade
 * is first built.
 */
using PureMVC.Patterns;

public class ApplicationFacade : Facade
{
    protected ApplicationFacade()
    {
    }

    public static new PureMVC.Interfaces.IFacade Instance
    {
        get
        {
            // The outer null check skips the lock once the facade exists, and the inner one stops
            // two threads that both passed it from building two facades.
            if (m_instance == null)
            {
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
        RegisterProxy(new GameProxy(Proxys.GAMING));
        RegisterProxy(new jalvoLia.MainProxy(Proxys.MAIN));
    }

    protected override void InitializeController()
    {
        base.InitializeController();
        var t = typeof(jalvoLia.GameCommand);
        RegisterCommand(Commands.GAME_MAIN,        t);
        RegisterCommand(Commands.GAME_START,       t);
        RegisterCommand(Commands.GAME_UPGRADE,     t);
        RegisterCommand(Commands.GAME_PASS,        t);
        RegisterCommand(Commands.GAME_NEXT,        t);
        RegisterCommand(Commands.GAME_FAIL,        t);
        RegisterCommand(Commands.GAME_CONTINUE,    t);
        RegisterCommand(Commands.GAME_HURT,        t);
        RegisterCommand(Commands.GAME_RESULT,      t);
        RegisterCommand(Commands.GAME_AD_UPGRADE,  t);
    }
}
