/*
 * Carries one traffic record: its device, user, time, identification mode, in/out and event codes,
 * counts, an optional image and message, and two flags.
 */
using System;

namespace Minolin.Sdk.Welnebex
{
    internal class Traffic : ITraffic
    {
        /// <summary>
        /// Defaults to the current local time and the FaceAndPasswordOrCard mode, with no device,
        /// image or message.
        /// </summary>
        public Traffic()
        {
            this.Device = null;
            UserID = 0;
            Date = DateTime.Now;
            Mode = IdentificationMode.FaceAndPasswordOrCard;
            InOut = 0;
            Event = 0;
            MaxCount = 0;
            Count = 0;
            Image = null;
            Message = null;
        }
        public Traffic(IDevice device, long userID, DateTime date, int mode, int inOut, int @event, byte[] image, int maxCount, int count)
        {
            this.Device = device;
            UserID = userID;
            Date = date;
            // Any int is accepted here, and a value with no matching IdentificationMode member is
            // kept as it is.
            Mode = (IdentificationMode)mode;
            InOut = inOut;
            Event = @event;
            MaxCount = maxCount;
            Count = count;
            Image = image;
            Message = null;
        }

        public IDevice Device { get; set; }
        public long UserID { get; set; }
        public DateTime Date { get; set; }
        public IdentificationMode Mode { get; set; }
        public int InOut { get; set; }
        public int Event { get; set; }
        public int MaxCount { get; set; }
        public int Count { get; set; }
        public byte[] Image { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Neither constructor sets these two flags, so they start as false.
        /// </summary>
        public bool Access { get; set; }
        public bool Mark { get; set; }
    }
}
