// Replacement for PureMVC's Controller: maps notification names to command types and runs a new
// command instance for each such notification.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Controller
    {
        private readonly View m_view;
        private readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();

        public Controller(View view)
        {
            m_view = view;
        }

        /// <summary>
        /// Registering a name again replaces its command type; the command still runs once per
        /// notification.
        /// </summary>
        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!typeof(ICommand).IsAssignableFrom(commandType))
            {
                throw new ArgumentException(commandType + " does not implement ICommand", "commandType");
            }
            if (!m_commandMap.ContainsKey(notificationName))
            {
                m_view.RegisterObserver(notificationName, ExecuteCommand, this);
            }
            m_commandMap[notificationName] = commandType;
        }

        public void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (!m_commandMap.TryGetValue(notification.Name, out commandType))
            {
                return;
            }
            ICommand command = (ICommand)Activator.CreateInstance(commandType, true);
            command.Execute(notification);
        }
    }
}
