// Replacement for PureMVC's Facade: the single entry point that owns the model, view and
// controller and forwards to them.
using System;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        protected static IFacade m_instance;
        protected static readonly object m_staticSyncRoot = new object();

        protected Model m_model;
        protected View m_view;
        protected Controller m_controller;

        /// <summary>
        /// The instance is published before the model, controller and view are set up, so code run
        /// during that setup that reaches for the facade gets this one rather than a second one.
        /// </summary>
        protected Facade()
        {
            if (m_instance == null)
            {
                m_instance = this;
            }
            InitializeFacade();
        }

        public static IFacade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_staticSyncRoot)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new Facade();
                        }
                    }
                }
                return m_instance;
            }
        }

        protected virtual void InitializeFacade()
        {
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        protected virtual void InitializeModel()
        {
            if (m_model == null)
            {
                m_model = new Model();
            }
        }

        protected virtual void InitializeController()
        {
            if (m_view == null)
            {
                m_view = new View();
            }
            if (m_controller == null)
            {
                m_controller = new Controller(m_view);
            }
        }

        protected virtual void InitializeView()
        {
            if (m_view == null)
            {
                m_view = new View();
            }
        }

        public void RegisterProxy(IProxy proxy)
        {
            m_model.RegisterProxy(proxy);
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            return m_model.RetrieveProxy(proxyName);
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            m_controller.RegisterCommand(notificationName, commandType);
        }

        public void RegisterMediator(IMediator mediator)
        {
            m_view.RegisterMediator(mediator);
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            return m_view.RemoveMediator(mediatorName);
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            m_view.NotifyObservers(new Notification(notificationName, body, type));
        }
    }
}
