using System.Collections.Generic;
using System.Linq;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;

namespace Minolin.CreditManagement.Service
{
    /// <summary>
    /// The incomplete traffic: every card that has entered through a gate item (its entry time is
    /// set) and has not yet left, with the item's relay and name.
    /// </summary>
    internal static class IncompleteTrafficManager
    {
        public static List<IncompleteTrafficDataModel> GetIncompleteTraffic()
        {
            var itemAdapter = new ItemTableAdapter();
            return new CardTableAdapter().GetCardsWithEntryDateTime().Select(n =>
            {
                var item = n.IsItemIDNull() ? null : itemAdapter.GetItem(n.ItemID).FirstOrDefault();
                return new IncompleteTrafficDataModel
                {
                    CardData = new Card { ID = n.ID, SerialNumber = n.SerialNumber, Status = n.Status, EntryDatetime = n.EntryDatetime, ItemID = n.IsItemIDNull() ? (int?)null : n.ItemID },
                    RelayId = item == null || item.IsRelayIDNull() ? 0 : item.RelayID,
                    RelayIndex = item == null || item.IsRelayIndexNull() ? (byte)0 : item.RelayIndex,
                    ItemName = item == null ? null : item.Name,
                };
            }).ToList();
        }

        /// <summary>The ids as the report queries take them: comma-separated, or null for all.</summary>
        public static string Nullable(this List<int> ids)
        {
            return ids == null || ids.Count == 0 ? null : string.Join(",", ids);
        }
    }
}
