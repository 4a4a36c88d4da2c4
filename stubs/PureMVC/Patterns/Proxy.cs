// Replacement for PureMVC's Proxy: a named data holder kept by the model.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Proxy : Notifier, IProxy
    {
        public Proxy(string proxyName, object data = null)
        {
            ProxyName = proxyName;
            Data = data;
        }

        public string ProxyName { get; private set; }

        public object Data { get; set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
