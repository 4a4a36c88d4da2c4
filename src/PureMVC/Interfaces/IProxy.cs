namespace PureMVC.Interfaces
{
    using System;

    /// <summary>
    /// The interface definition for a PureMVC Proxy.
    /// <para>
    /// In PureMVC, <c>IProxy</c> implementers assume these responsibilities:
    /// </para>
    /// <para>
    /// <list type="Bullet">
    /// <item>
    /// Implement a common method which returns the name of the Proxy.
    /// </item>
    /// <item>
    /// Provide methods for setting and getting the data object.
    /// </item>
    /// </list>
    /// </para>
    /// <para>
    /// Additionally, <c>IProxy</c>s typically:
    /// </para>
    /// <para>
    /// <list type="Bullet">
    /// <item>
    /// Maintain references to one or more pieces of model data.
    /// </item>
    /// <item>
    /// Provide methods for manipulating that data.
    /// </item>
    /// <item>
    /// Generate <c>INotifications</c> when their model data changes.
    /// </item>
    /// <item>
    /// Expose their name as a <code>const string</code> called <c>NAME</c>, if they are not instantiated multiple times.
    /// </item>
    /// <item>
    /// Encapsulate interaction with local or remote services used to gather/persist model data.
    /// </item>
    /// </list>
    /// </para>
    /// </summary>
    public interface IProxy
    {
        /// <summary>
        /// Get the Proxy name
        /// </summary>
        string ProxyName { get; }

        /// <summary>
        /// Set the data object
        /// </summary>
        /// <value>The data object.</value>
        Object Data { get; set; }

        /// <summary>
        /// Can perform action after registered.
        /// </summary>
        void OnRegister();
        
        /// <summary>
        /// Counterpart to OnRegister, called when the proxy is removed. Undo what OnRegister set up
        /// here, so a proxy that is removed and later registered again does not keep the old state.
        /// </summary>
        void OnRemove();
    }
}
