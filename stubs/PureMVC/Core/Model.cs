// Replacement for PureMVC's Model: keeps the registered proxies by name.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    public class Model
    {
        private readonly Dictionary<string, IProxy> m_proxyMap = new Dictionary<string, IProxy>();

        /// <summary>
        /// A proxy registered under a name already in use replaces the earlier one.
        /// </summary>
        public void RegisterProxy(IProxy proxy)
        {
            m_proxyMap[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            return m_proxyMap.TryGetValue(proxyName, out proxy) ? proxy : null;
        }
    }
}
