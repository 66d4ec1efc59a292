/*
 * Keeps an in-memory map from card code strings to device IDs and answers lookups against it, with
 * every access to the map made under a lock on the instance. Adding splits one binary payload into
 * several codes through a shared utility. Find and Compare instead decode the queried bytes as a
 * single ASCII string, so a lookup matches one code at a time.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Minolin.DeviceConsole.PlugIn.CardSearchEngine
{
    public class CardSearchEngine : Solmevel.PlugInManagement.PlugIn, ISearchEngine
    {
        public CardSearchEngine()
        {
            lock (this)
            {
                prvCards = new Dictionary<string, int>();
            }
        }
        /// <summary>
        /// Keyed by card code. If two devices add the same code, the first ID added stays in the
        /// map.
        /// </summary>
        private Dictionary<string, int> prvCards;


        public void ClearIdentificationInfos()
        {
            lock (this)
            {
                prvCards.Clear();
            }
        }

        public void RemoveIdentificationInfo(int uniqueID)
        {
            lock (this)
            {
                // A device can own several codes, so every matching entry is removed per call.
                prvCards.RemoveBy(n => n.Value == uniqueID);
            }
        }

        public int? Find(byte[] identificationInfo)
        {
            lock (this)
            {
                // The whole payload is treated as one code, unlike AddIdentificationInfo, which
                // splits its payload.
                string devCode = ASCIIEncoding.ASCII.GetString(identificationInfo);
                if (prvCards.ContainsKey(devCode))
                    return prvCards[devCode];
            }
            return null;
        }

        public void AddIdentificationInfo(byte[] identificationInfo, int uniqueID)
        {
            lock (this)
            {
                // A code that is already present keeps its existing ID, and the new one is skipped
                // without any error.
                foreach(string devCode in CommonUtility.ConvertCardsFromBinaryStrings(identificationInfo))
                    if (!(prvCards.ContainsKey(devCode)))
                        prvCards.Add(devCode, uniqueID);
            }
        }

        public int SupportedCategoryID => 1;

        public DeviceIdentificationType SupportedIdentificationType => DeviceIdentificationType.RawString;

        public bool Compare(byte[] identificationInfo1, byte[] identificationInfo2)
        {
            foreach (string devCode1 in CommonUtility.ConvertCardsFromBinaryStrings(identificationInfo1))
            {
                // Compare reads no shared state, so it takes no lock.
                if (devCode1.Equals(ASCIIEncoding.ASCII.GetString(identificationInfo2)))
                    return true;
            }
            return false;
        }

        public override Version Version => new Version(1, 0, 0, 0);

        public override string UniqueKey => GetType().FullName;

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            // No parameters are checked, so the result list is always empty.
            checkResults = new List<ParameterCheckResult>();
        }

    }
}
