// Replacement for PureMVC's Notifier: the common base that lets proxies, mediators and commands
// reach the facade and send notifications through it.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notifier
    {
        /// <summary>
        /// The facade instance (the game's ApplicationFacade once it has been created).
        /// </summary>
        protected IFacade Facade
        {
            get { return PureMVC.Patterns.Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.SendNotification(notificationName, body, type);
        }
    }
}
