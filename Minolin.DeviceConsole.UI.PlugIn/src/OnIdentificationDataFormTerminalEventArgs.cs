/*
 * Carries what a terminal reports for one identification event. The type, finger number and state
 * bytes are set at construction, and the type cannot change afterwards. The info, image and
 * quality have public setters, so they can be filled in after construction.
 */
using System;

namespace Minolin.DeviceConsole.UI.PlugIn
{
    public class OnIdentificationDataFormTerminalEventArgs : EventArgs
    {
        public OnIdentificationDataFormTerminalEventArgs(byte fingerID, IdentificationType identificationType, byte[] stateData)
        {
            this.IdentificationType = identificationType;
            this.StateData = stateData;
            this.FingerID = fingerID;
        }
        public IdentificationType IdentificationType { get; private set; }
        public IdentificationInfo IdentificationInfo { get; set; }
        public byte[] StateData { get; set; }
        public byte[] Image { get; set; }
        public byte Quality { get; set; }
        public byte FingerID { get; set; }
    }
}
