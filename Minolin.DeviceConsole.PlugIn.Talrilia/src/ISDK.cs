/*
 * Declares the contract for an SDK wrapper: the FP_CLOCK COM object, a call that takes a port and
 * returns an int, and an event whose argument is Args. It also declares EnumDeviceInfo, a numbered
 * list of device setting names.
 */
using System;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    public interface ISDK
    {
        FP_CLOCKLib.FP_CLOCK Instance { get; }
        int InstanceOnline(int port);
        event EventHandler<Args> OnlineEvent;
    }

    /// <summary>
    /// Only TTS_VOICE has an explicit value. Each later member takes the previous value plus one,
    /// so WEAR_MASK is 26 and STRANGER__LOCK is 40, which matches the trailing notes. Inserting a
    /// member shifts every value after it.
    /// </summary>
    enum EnumDeviceInfo
    {
        TTS_VOICE = 20,
        MULTIFACES,// = 21;
        IDENTIFY_DISTANCE,// = 22;
        FCMATCH_LEVEL,// = 23;
        LIVE_DETECT,// = 24;
        LIVETreshold,// = 25;
        WEAR_MASK,// = 26;
        MASKTreshold,// = 27;
        STRANGER_LOCK,// = 28;
        SHOW_AVATAR,// = 29;
        USE_LOGPHOTO,// = 30;
        STRANGER_PHOTO,// = 31;
        SHOWRESULTTIME,// = 32;
        SCREENSAVERTIME,// = 33;
        SLEEPTIME,// = 34;
        SCREENSAVER_WAKEUP,// = 35;
        REVERIFYTIME,// = 36;
        TEMP_TEST,// = 37;
        TEMP_NOREG_TEST,// = 38;
        TEMP_VOICE,// = 39;
        STRANGER__LOCK,// = 40;
    }
}
