// Replacement for PureMVC's View: keeps the mediators and the observers of each notification name,
// and delivers notifications to them in registration order.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class View
    {
        /// <summary>
        /// One interested party: a callback plus the object it belongs to (a mediator or the
        /// controller), so it can be removed with its owner.
        /// </summary>
        private sealed class Observer
        {
            public Action<INotification> Notify;
            public object Context;
            public bool Removed;
        }

        private readonly Dictionary<string, IMediator> m_mediatorMap = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<Observer>> m_observerMap = new Dictionary<string, List<Observer>>();

        public void RegisterObserver(string notificationName, Action<INotification> notify, object context)
        {
            List<Observer> list;
            if (!m_observerMap.TryGetValue(notificationName, out list))
            {
                list = new List<Observer>();
                m_observerMap.Add(notificationName, list);
            }
            list.Add(new Observer { Notify = notify, Context = context });
        }

        public void RemoveObserver(string notificationName, object context)
        {
            List<Observer> list;
            if (!m_observerMap.TryGetValue(notificationName, out list))
            {
                return;
            }
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(list[i].Context, context))
                {
                    list[i].Removed = true;
                    list.RemoveAt(i);
                }
            }
            if (list.Count == 0)
            {
                m_observerMap.Remove(notificationName);
            }
        }

        /// <summary>
        /// Observers registered while a notification is being delivered get the next one, not
        /// this one; observers removed meanwhile are skipped.
        /// </summary>
        public void NotifyObservers(INotification notification)
        {
            List<Observer> list;
            if (!m_observerMap.TryGetValue(notification.Name, out list))
            {
                return;
            }
            Observer[] snapshot = list.ToArray();
            foreach (Observer observer in snapshot)
            {
                if (!observer.Removed)
                {
                    observer.Notify(notification);
                }
            }
        }

        /// <summary>
        /// A second mediator under a name already registered is ignored.
        /// </summary>
        public void RegisterMediator(IMediator mediator)
        {
            if (m_mediatorMap.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            m_mediatorMap.Add(mediator.MediatorName, mediator);
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    RegisterObserver(name, mediator.HandleNotification, mediator);
                }
            }
            mediator.OnRegister();
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            if (!m_mediatorMap.TryGetValue(mediatorName, out mediator))
            {
                return null;
            }
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    RemoveObserver(name, mediator);
                }
            }
            m_mediatorMap.Remove(mediatorName);
            mediator.OnRemove();
            return mediator;
        }
    }
}
