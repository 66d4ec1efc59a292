/*
 * Compares IdentificationInfo values only by CategoryID and IdentificationTypeID, so two instances
 * that match on both count as duplicates.
 */
using Minolin.DeviceConsole.ClientSocket;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.UI
{

    public class IdentificationInfoComper : IEqualityComparer<IdentificationInfo>
    {
        public bool Equals(IdentificationInfo x, IdentificationInfo y)
        {
            return x.CategoryID == y.CategoryID && x.IdentificationTypeID == y.IdentificationTypeID;
        }

        public int GetHashCode(IdentificationInfo obj)
        {
            // The hash is the same for every instance, so it can never disagree with Equals.
            return 1;
        }
    }
}
