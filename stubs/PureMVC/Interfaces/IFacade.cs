// Replacement for PureMVC's IFacade: the members the game reaches through ApplicationFacade.Instance
// and a command's Facade property.
namespace PureMVC.Interfaces
{
    public interface IFacade
    {
        IProxy RetrieveProxy(string proxyName);

        void RegisterMediator(IMediator mediator);

        IMediator RemoveMediator(string mediatorName);

        void SendNotification(string notificationName, object body = null, string type = null);
    }
}
