// Replacement for PureMVC's SimpleCommand: a command created anew for each notification it is
// registered for.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
