using Solmevel.PlugInManagement;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public  interface IRelayPlugIn : IAdvancedPlugIn
    {
        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>The device identifier.</value>
        int DeviceID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        int Port
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        string IPAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the relay count.
        /// </summary>
        /// <value>The relay count.</value>
        byte RelayCount
        {
            get;
        }

        /// <summary>
        /// Gets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        int Timeout
        {
            get;
        }

        void SetRelayState(byte index, bool state);
        /// <summary>
        /// Note the order here is interval then startDelay, the reverse of RelayIndex.Start.
        /// </summary>
        bool StartRelay(byte index,System.TimeSpan interval, System.TimeSpan startDelay);
        void StopRelay(byte index);

        bool IsAlive();
    }
}
