/*
 * Holds the license records shown in the license window; the list is read and written through the
 * base entity's GetValue/SetValue storage.
 */
using System.Collections.Generic;
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    public class LicenseInfoViewModel : PresentationEntity
    {
        #region Properties

        public List<LicenseInfo> LicenseInfos
        {
            get { return GetValue<List<LicenseInfo>>(); }
            set { SetValue(value); }
        }

        #endregion Properties
    }
}
