/*
 * Carries one punch read from a terminal: the user, the time, the traffic type, how the user
 * authenticated, and the raw card, fingerprint, password and image bytes. Most values are fixed by
 * the constructor. Image, AuthenticationResult, UserFullNameNeeded and UserFullName stay writable
 * so that code receiving the log can fill them in.
 */
using System;

namespace Minolin.Time.Device.Service.PlugIn
{
    public class TrafficLog
    {

        /// <summary>
        /// The byte arrays are stored as given, not copied, so later changes to the caller's arrays
        /// show through this object. The nullable indexes may be left null.
        /// </summary>
        public TrafficLog(long userID, DateTime trafficDateTime, TrafficType trafficType, AuthenticatedType authenticatedType, byte[] cardData, byte[] fingerprintData, byte[] password, byte[] imageLog, byte? cardIndex, FingerIndex? fingerIndex, byte? passwordIndex, bool authenticationResultNeeded, bool userImageNeeded, bool userFullNameNeeded)
        {
            UserID = userID;
            TrafficDateTime = trafficDateTime;
            TrafficType = trafficType;
            AuthenticationType = authenticatedType;
            CardData = cardData;
            FingerprintData = fingerprintData;
            Password = password;
            Image = imageLog;
            CardIndex = cardIndex;
            FingerIndex = fingerIndex;
            PasswordIndex = passwordIndex;
            AuthenticationResultNeeded = authenticationResultNeeded;
            UserImageNeeded = userImageNeeded;
            UserFullNameNeeded = userFullNameNeeded;
        }

        public long UserID { get; private set; }
        public DateTime TrafficDateTime { get; private set; }
        public TrafficType TrafficType { get; private set; }
        public int TrafficTypeCode { get; private set; }
        public AuthenticatedType AuthenticationType { get; private set; }
        public byte[] CardData { get; private set; }
        public byte[] FingerprintData { get; private set; }
        public byte[] Password { get; private set; }
        public bool UserImageNeeded { get; private set; }
        public byte[] Image { get; set; }
        public byte? CardIndex { get; private set; }
        public FingerIndex? FingerIndex { get; private set; }
        public byte? PasswordIndex { get; private set; }
        public bool AuthenticationResultNeeded { get; private set; }
        /// <summary>
        /// Not set by the constructor, so it stays false until some code assigns it.
        /// </summary>
        public bool AuthenticationResult { get; set; }
        public bool UserFullNameNeeded { get; set; }
        public string UserFullName { get; set; }
    }
}
