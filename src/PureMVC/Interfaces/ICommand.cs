namespace PureMVC.Interfaces
{
    /// <summary>
    /// A base <c>ICommand</c> interface.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Execute an
        /// <c>ICommand</c>.
        /// <returns>void</returns>
        /// </summary>
        void Execute(INotification notification);
    }
}
