using System;

namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    /// <summary>
    /// Bit flags, so several events can be combined with bitwise OR; every named value except None
    /// and ALL is a single distinct bit.
    /// </summary>
    [Flags]
    public enum EventType
    {
        /// <summary>
        /// No events selected.
        /// </summary>
        None = 0,
        /// <summary>
        /// Extended attendance with details (Card, Password, Fingerprint, etc). 
        /// This event triggers every time when the terminal verifies a personnel 
        /// successfully, which is equal to that the function return value is 
        /// over 0.
        /// </summary>
        OnAttTransactionEx = 1,
        /// <summary>
        /// This event triggers every time when user place a finger onto the terminal 
        /// sensor or press space key on the terminal keypad.
        /// </summary>
        OnFinger = 2,
        /// <summary>
        /// This event triggers every time when user puts his finger on terminal, and 
        /// match the template successfully.
        /// </summary>
        OnNewUser = 4,
        /// <summary>
        /// Fingerprint enrolment event; bit 3.
        /// </summary>
        OnEnrollFinger = 8,
        /// <summary>
        /// This event triggers every time when user press any key(Contain Power-Off key).
        /// <para>
        /// The key values(0~21 and 0xFF) correspond to key 0~9, *, #, Esc, Enter, up, 
        /// down, Menu, Main and power.
        /// </para>
        /// <para>
        /// When the terminal power is off or there is no key touched, the "KeyCode" = 
        /// -1. If disconnect the device, it will quickly trigger once with the "KeyCode" = 
        /// -2.
        /// </para>
        /// </summary>
        OnKeyPress = 16,
        /// <summary>
        /// Verification event; values jump from 16 to 256, leaving bits 5 to 7 unused.
        /// </summary>
        OnVerify = 256,
        /// <summary>
        /// This event triggers every time when an user passes the fingerprint 
        /// authentication successfully (1:1 or 1:N). Using this event, you can get 
        /// the fingerprint template which buffered when verified, ID, and verify 
        /// method.
        /// </summary>
        OnFingerFeature = 512,
        /// <summary>
        /// Door sensor or alarm event; bit 10.
        /// </summary>
        OnDoorOrAlarm = 1024,
        /// <summary>
        /// This event is generated when a card reader is connected to the device. 
        /// Each time a card passes through the card reader, the card number will be 
        /// sent. If the card reader is not connected, the card number will be sent 
        /// only when a card is successfully verified.
        /// </summary>
        OnHIDNum = 2048,
        /// <summary>
        /// Card write event; bit 12.
        /// </summary>
        OnWriteCard = 4096,
        OnEmptyCard = 8192,
        OnDeleteTemplate = 16384,
        /// <summary>
        /// ALL sets the low 16 bits (0xFFFF), which covers every flag above including the unused
        /// bits.
        /// </summary>
        ALL = 65535
    }
}
