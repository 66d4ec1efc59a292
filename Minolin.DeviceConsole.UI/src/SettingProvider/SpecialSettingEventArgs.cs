/*
 * Event arguments for passing special settings: the sending form carries string key/value pairs,
 * and the receiving form carries a list of strings.
 */
using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.UI.SettingProvider
{
    public class EvenSendSpecialSettingArgs : EventArgs
    {
        public EvenSendSpecialSettingArgs()
        {
            // Created here so the property is never null; the private setter means handlers fill
            // this dictionary rather than replace it.
            this.SpecialSettings = new Dictionary<string, string>();
        }
        public Dictionary<string, string> SpecialSettings
        {
            get;
            private set;
        }
    }



    public class EvenReceiveSpecialSettingArgs : EventArgs
    {
        public EvenReceiveSpecialSettingArgs()
        {
            // Same rule as the sending form: the list starts empty and is never replaced from
            // outside.
            this.SpecialSettings = new List<string>();
        }
        public List<string> SpecialSettings
        {
            get;
            private set;
        }
    }



}
