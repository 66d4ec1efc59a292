/*
 * Drives one relay of an IRelayPlugIn through a single timed pulse with a one-shot timer. Start
 * stores the interval, sets the state to true and fires after startDelay. The callback switches
 * the relay on, sets the state to false and fires again after the interval, then switches it off
 * and sets the state to null. IsBusy therefore reads true before switch-on, false while the relay
 * is on, and null before Start and after switch-off.
 */
using System;
using System.Threading;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public class RelayIndex
    {
        Timer prvTimer;
        bool? prvIsBusy;
        private TimeSpan prvInterval;
        private IRelayPlugIn prvParent;
        private byte prvIndex;
        private readonly object prvLock = new object();
      
        public RelayIndex(byte index,IRelayPlugIn parent)
        {
            prvParent = parent;
            prvIndex = index;
            prvTimer = new Timer(new TimerCallback(TimerCallback));
        }

        /// <summary>
        /// While the parent is not alive, the switch-off is retried every 3000 ms; the switch-on
        /// step runs without this check.
        /// </summary>
        private void TimerCallback(object state)
        {
            lock (prvLock)
            if(!(prvIsBusy.Value)&&!(prvParent.IsAlive()))
            {
                prvTimer.Change(3000, -1);
                return;
            }
            else
            {
                prvParent.SetRelayState(prvIndex, prvIsBusy.Value);
                if (prvIsBusy.Value)
                {
                    this.prvIsBusy = false;
                    prvTimer.Change(prvInterval, TimeSpan.Zero);
                }
                else
                {
                    prvIsBusy = null;
                }
            }
        }

        public void Start(TimeSpan startDelay,TimeSpan interval)
        {
            lock (prvLock)
            {
                prvInterval = interval;
                prvIsBusy = true;
                prvTimer.Change(startDelay, TimeSpan.Zero);
            }
        }

        public bool? IsBusy
        {
            get { return prvIsBusy; }
        }

      }
}
