using System;
using System.Windows.Forms;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    /// <summary>
    /// Hosts the clock COM object. BaseTalrilia creates it on its STA dispatcher thread, so every
    /// call reaches the object on the thread that created it.
    /// </summary>
    public class TalriliaHostForm : Form, ISDK
    {
        public FP_CLOCKLib.FP_CLOCK Instance { get; } = new FP_CLOCKLib.FP_CLOCK();

        public event EventHandler<Args> OnlineEvent;

        /// <summary>
        /// Only the online form listens for live logs; this one opens nothing and answers 0.
        /// </summary>
        public virtual int InstanceOnline(int port)
        {
            return 0;
        }

        protected void OnOnlineEvent(Args e)
        {
            OnlineEvent?.Invoke(this, e);
        }
    }
}
