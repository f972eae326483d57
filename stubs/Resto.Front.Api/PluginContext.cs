// Stand-in for the POS front's plug-in API: what the front hands to a plug-in. Only what the plug-in calls.
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Orders;
using System;

namespace Resto.Front.Api
{
    /// <summary>
    /// Set by the front before it creates its plug-ins.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; set; }
        public static IButtonRegistry Buttons { get; set; }
    }

    public interface ILog
    {
        void Error(string message);
    }

    public interface IButtonRegistry
    {
        /// <summary>
        /// Adds a button to the closed-order screen; disposing the result removes it.
        /// </summary>
        IDisposable AddClosedOrderButton(string caption, Action<IOrder, ICashRegisterInfo> onClick);
    }

    /// <summary>
    /// The type of the class that the front creates; it is disposed when the front unloads it.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }
}

namespace Resto.Front.Api.Data.Device
{
    public interface ICashRegisterInfo
    {
        string FriendlyName { get; }
    }
}
