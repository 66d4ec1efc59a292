/*
 * Tracks one device's connection as a watchdog: Reset marks it Connected and arms a one-shot
 * timer, and if Reset isn't called again within the period, the callback sets it back to
 * Connecting.
 */
using Solmevel;
using System.Threading;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;

namespace Minolin.ZK.DeviceManager.Server.Service
{
    public class DeviceProfile
    {
		private Timer prvTimer;
		private int prvPeriod;
		public DeviceProfile(int deviceID, int period)
		{
			this.DeviceID = deviceID;
			this.prvPeriod = period;
			// Created without a due time, so the timer stays idle until the first Reset.
			this.prvTimer = new Timer(this.TimerCallback);
			this.Event = new ManualResetEvent(true);
			this.ConnectionState = ConnectionState.Connecting;
		}

		private void TimerCallback(object state)
		{
			this.ConnectionState = ConnectionState.Connecting;
		}

		public void Reset()
		{
			this.ConnectionState = ConnectionState.Connected;
			// A period of -1 makes it fire once; each call restarts the countdown.
			this.prvTimer.Change(this.prvPeriod, -1);
		}
		public int DeviceID { get; private set; }
		public DeviceCommand Command { get; set; }
		public ConnectionState ConnectionState { get; set; }
		public bool? WaitForResult { get; set; }
		public ManualResetEvent Event { get; private set; }
		public IPv4? IPAddress { get; set; }
	}
}
