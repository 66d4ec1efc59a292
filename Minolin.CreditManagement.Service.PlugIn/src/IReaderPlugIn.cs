/*
 * Contract for card reader plug-ins addressed by device ID, IP address and port; a reader raises
 * OnCardDrown with the serial and draw-type code, and lists its supported types.
 */
using Solmevel.PlugInManagement;
using System;
using System.Collections.Generic;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public delegate void CardDrownEventHandler(IReaderPlugIn sender, CardDrawnEventArgs serial);

    public  interface IReaderPlugIn : IRemoteDevicePlugIn
    {
        event CardDrownEventHandler OnCardDrown;

        int DeviceID
        {
            get;
            set;
        }

        int Port
        {
            get;
            set;
        }

        String IPAddress
        {
            get;
            set;
        }

        List<SupportedType> GetSupportedTypes();
    
    }
}
