using System.Collections.Generic;
using System.Linq;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight.Shift
{
    /// <summary>
    /// A roster day as the irregular employee and group windows list it: its Shamsi date, its turn
    /// (one of the turn laws) and its Status (true on call, false duty), as 085's irregular engine
    /// reads them.
    /// </summary>
    public class IrregularRow
    {
        /// <summary>
        /// Work groups of this shift type are rostered day by day.
        /// </summary>
        public const byte IrregularShiftTypeID = 3;

        public Irregular Irregular { get; private set; }
        public string Date { get; private set; }
        public string Turn { get; private set; }
        public bool? Status { get { return Irregular.Status; } }

        /// <summary>
        /// The turns a day can take: the four turn laws the irregular engine processes.
        /// </summary>
        public static List<NameIDPair> GetTurns()
        {
            return GlobalData.DefaultLaws.Where(n => new[] { 800, 820, 840, 860 }.Contains(n.LawID))
                .Select(n => new NameIDPair(n.LawID, GlobalData.XmlConverter.Convert(n.LawName))).ToList();
        }

        public static List<IrregularRow> ToRows(IEnumerable<Irregular> irregulars, List<NameIDPair> turns)
        {
            return irregulars.OrderBy(n => n.Date).Select(n => new IrregularRow
            {
                Irregular = n,
                Date = ShamsiDate.FromGregorian(n.Date).ToString(),
                Turn = turns.Where(t => t.ID == n.LawID).Select(t => t.Name).FirstOrDefault() ?? n.LawID.ToString()
            }).ToList();
        }
    }
}
