/*
 * Wraps one callback endpoint and forwards traffic to it while counting consecutive failures. The
 * endpoint is chosen at construction: an HTTP API client, or a WCF client with 3.5-second timeouts
 * and enlarged message limits. TrafficReceived swallows any exception from the endpoint and
 * increments CounterFail. Once the count passes MaxCounterFail it stamps LastFail, and a
 * successful send resets the count. Status reads that state and turns false after repeated
 * failures, then true again once the configured wait has passed since the latest stamped failure.
 */
using System;

using Service = Minolin.DeviceConsole.ClientSocket;
using ServerTrafficClasses = Minolin.DeviceConsole.ClientSocket;
using APP = Minolin.DeviceConsole.Service;
using ClientSocket = Minolin.DeviceConsole.ClientSocket;
using System.Xml;
using Solmevel.ServiceModel;
using ServiceModel = System.ServiceModel;
using Minolin.DeviceConsole.Service.Properties;

namespace Minolin.DeviceConsole.Service
{
    public class ApplicationCallbackEx
    {
        /// <summary>
        /// Because it is compared with &gt;, three consecutive failures are tolerated and the
        /// fourth trips Status.
        /// </summary>
        private  const int MaxCounterFail = 3;
        private ClientSocket.IApplicationCallback prvCallback;
        /// <summary>
        /// The 60-second initializer is replaced at the end of the constructor by the configured
        /// CallBackFailWait in milliseconds.
        /// </summary>
        private double prvWaitFail = 60 * 1000;
        public ApplicationCallbackEx(string address, bool httpapi = false)
        {
            Address = address;
            if (httpapi)
            {
                prvCallback = new WebApiCallback(address);
                Program.Logger.AddLog("ApplicationCallbackEx " + address + " Http API");
            }
            else
            {
                Program.Logger.AddLog("ApplicationCallbackEx " + address + " WCF");
                Solmevel.ServiceModel.BindingOptionsClass Options = new BindingOptionsClass();
                // TimeSpan(0,0,0,3,500) is 3 seconds 500 milliseconds, and the same limit is used
                // for send, close and receive.
                Options.SendTimeout = new TimeSpan(0, 0, 0, 3, 500);
                Options.CloseTimeout = new TimeSpan(0, 0, 0, 3, 500);
                Options.ReceiveTimeout = new TimeSpan(0, 0, 0, 3, 500);
                Options.MaxBufferPoolSize = int.MaxValue;
                Options.MaxBufferSize = int.MaxValue;
                Options.MaxReceivedMessageSize = int.MaxValue;
                Options.ReaderQuotas = new XmlDictionaryReaderQuotas();

                Options.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                // This is the one reader quota left below Int32.MaxValue.
                Options.ReaderQuotas.MaxArrayLength = 480000;
                Options.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                Options.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;

                Options.MaxItemsInObjectGraph = Int32.MaxValue;
                prvCallback = new ApplicationCallback(address, Options);
            }




            prvWaitFail = APP.Properties.Settings.Default.CallBackFailWait.TotalMilliseconds;
        }


        /// <summary>
        /// وضعیت مکانیزم ری استارت
        /// </summary>
        public bool Status
        {
            get
            {
                // Example with a one-minute CallBackFailWait: after the fourth failure at time t,
                // Status is false until just past t + 60 s. A fifth failure in between restamps
                // LastFail and restarts the minute.
                if (this.CounterFail > MaxCounterFail)
                {
                    if ((DateTime.Now - this.LastFail).TotalMilliseconds > prvWaitFail)
                        return true;
                    else
                        return false;
                }
                else
                    return true;
            }
        }
        /// <summary>
        /// آخرین زمان ارور
        /// </summary>
        public DateTime LastFail
        {
            get;
            private set;
        }
        /// <summary>
        /// تعداد دفعات فاز
        /// </summary>
        public int CounterFail
        {
            get;
            private set;
        }
        public string Address { get; }

        /// <summary>
        /// تابع برای فرخوانی 
        /// </summary>
        public ClientSocket.IApplicationCallback Callback
        {
            get
            {
                return prvCallback;
            }
        }
        /// <summary>
        /// ارسال ترافیک به سرویس
        /// </summary>
        /// <param name="traffic">ترافیک</param>
        public void TrafficReceived(ServerTrafficClasses.Traffic traffic)
        {
            try
            {
                // With a null callback nothing is sent, and the count still resets.
                this.prvCallback?.TrafficReceived(traffic);
                this.CounterFail = 0;
            }
            catch (Exception)
            {
                this.CounterFail++;
            }
            // This is checked after both paths, so every failure beyond the threshold moves
            // LastFail forward and extends the wait seen by Status.
            if (this.CounterFail > MaxCounterFail)
            {
                this.LastFail = DateTime.Now;
            }

        }

    }
}
