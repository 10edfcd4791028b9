using System;
using System.Net.NetworkInformation;

namespace NetworkManager
{
    public delegate void NetworkConnectionStatusChangedHandler(object sender, NetworkConnectionStatusChangedArgs e);

    /// <summary>
    /// Arguments of a change in the machine's network availability.
    /// </summary>
    public class NetworkConnectionStatusChangedArgs : EventArgs
    {
    }

    /// <summary>
    /// Tells whether the machine has a usable network and raises AvailabilityChanged when that
    /// changes.
    /// </summary>
    public static class NetworkManager
    {
        private static NetworkConnectionStatusChangedHandler availabilityChanged;
        private static bool listening = false;
        private static object lockobj = new object();

        /// <summary>
        /// True when at least one network interface is up.
        /// </summary>
        public static bool IsAvailable
        {
            get
            {
                try
                {
                    return NetworkInterface.GetIsNetworkAvailable();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Raised when the network goes up or down.
        /// </summary>
        public static event NetworkConnectionStatusChangedHandler AvailabilityChanged
        {
            add
            {
                lock (lockobj)
                {
                    availabilityChanged += value;
                    if (!listening)
                    {
                        try
                        {
                            NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
                            listening = true;
                        }
                        catch (Exception)
                        {
                            // Without change notifications the handlers are simply never raised.
                        }
                    }
                }
            }
            remove
            {
                lock (lockobj)
                {
                    availabilityChanged -= value;
                }
            }
        }

        private static void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            NetworkConnectionStatusChangedHandler handler = availabilityChanged;
            if (handler != null)
            {
                handler(null, new NetworkConnectionStatusChangedArgs());
            }
        }
    }
}
