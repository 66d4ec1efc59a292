/*
 * Configures a Syrilin device reached over UDP on port 1000, accepting only firmware whose major
 * version is 5 and minor version is 3 or higher, and keeps cards in the user record's sRFID field.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Linq;
using VelteVia;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    [PlugIn("SyrilinUDPCyleria")]
    [PluginID("9Prg/fOe+OPGs7HJYxxpWEFJHYzAqRB+rUCzzat6/Lkfr81OUrWNbzrhYpY7L7ipvDync1XmhohbsDF2sGWuODk1YZ6zJ6qzy6XUncEOZfwMT0SQN5hyWT5T1vtntSklzFWN6QZ5Kz5sHm6qahtNsKdfqXo0JYSL")]
    public sealed class SyrilinUDPCyleria : SyrilinUdpBase
    {
        [ResourceBound("Syrilin UDP Cyleria")]
        private string prvDescription = "";

        public override string Description
        {
            get
            {
                return prvDescription;
            }
        }

        public override ushort PortConnection
        {
            get
            {
                return 1000;
            }
        }

        public override bool IsCorrectFirmware(Version version)
        {
            // Every firmware check also logs the reported major and minor version as a warning
            // message.
            SendMessage($"Show version Major: {version.Major} Minor: {version.Minor}", Solmevel.PlugInManagement.MessageType.Warning);
            // For example, 5.3 and 5.9 pass, 5.2 fails, and 6.0 fails because the major version
            // must be exactly 5.
            return version.Major == 5 && version.Minor >= 3;
        }

        #region Operation

        /// <summary>
        /// Copies the first card converted from the employee's Card entry into sRFID. It returns
        /// true whenever a Card entry exists, even if the conversion produces no card, and false
        /// otherwise.
        /// </summary>
        public override bool SetCard(ref clsUserInfo userInfo, ref DeviceIdentificationType typeI, Employee employee)
        {
            var data = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
            if (data != null)
            {
                string card = CommonUtility.ConvertCardsFromBinaryStrings(data.IdentificationData).FirstOrDefault();
                if (card != null)
                {
                    userInfo.sRFID = card;
                }

                return true;
            }
            else
                return false;
        }
        public override string GetCard(ref clsUserInfo userInfo)
        {
            return userInfo.sRFID;
        }
        #endregion

    }
}
