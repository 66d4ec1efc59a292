/*
 * Plug-in contract that stores identification byte arrays under integer IDs and compares two
 * samples, for one category ID and one identification type.
 */
using Solmevel.PlugInManagement;
using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    public interface ISearchEngine : IAdvancedPlugIn, IDisposable
    {
        void AddIdentificationInfo(byte[] identificationInfo, int uniqueID);
        void RemoveIdentificationInfo(int uniqueID);
        void ClearIdentificationInfos();
        /// <summary>
        /// The nullable return lets Find report that no stored entry matched.
        /// </summary>
        int? Find(byte[] identificationInfo);
        bool Compare(byte[] identificationInfo1, byte[] identificationInfo2);
        int SupportedCategoryID { get; }
        DeviceIdentificationType SupportedIdentificationType { get; }
    }
}
