/*
 * Splits a time window into consecutive pieces, each either covered by a stored row or a gap, and
 * builds a user's schedule on top of that. ProcessShifts takes the user's own shift rows first and
 * fills the gaps from work-group shifts, with temporary rows winning over permanent ones at each
 * level. The GetProcessedShiftItems overloads unfold each shift's repeating item table across its
 * processed range, and the list overload joins neighbouring shifts by precedence. ProcessShifItems
 * then walks the resulting items in time order, keeping several enumerators (law profiles,
 * calendar days, requests) whose positions carry over from item to item. The inputs are expected
 * in chronological order, because every enumerator only moves forward.
 */
using Minolin.Time.Process.ProcessDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Walks an enumerator of rows with StartDate and a nullable EndDate, assumed sorted by
        /// time, and reports the window start..end as consecutive pieces through itemReady. The
        /// flag is true for a gap piece, built from instanceCreator(null), and false for a piece
        /// backed by the current row. hasItem is by ref and must say whether enumerator.Current is
        /// valid, so several calls on successive windows can share one enumerator position.
        /// Example: window 08:00–17:00 with rows 06:00–10:00 and 12:00–20:00 gives row 08:00–10:00,
        /// gap 10:00–12:00 and row 12:00–17:00, leaving the enumerator on the second row.
        /// </summary>
        public static void ProcessIntervals<Tout, Tin>(this IEnumerator<Tin> enumerator,
            ref bool hasItem,
            DateTime start, DateTime end,
            Func<Tin, Tout> instanceCreator,
            Action<Tout, bool> itemReady)
            where Tout : ProcessedIntervalItem
            where Tin : DataRow
        {
            // A null EndDate means the row is open-ended, so it is treated as reaching the window
            // end.
            DateTime currentEnd = hasItem && !enumerator.Current.IsNull("EndDate") ?
                (DateTime)enumerator.Current["EndDate"] : end;
            DateTime currentStart = hasItem ? (DateTime)enumerator.Current["StartDate"] : start;

            if (hasItem)
            {
                // Rows that finish at or before the window start cannot contribute, so they are
                // skipped. MoveIntervalEnumToNext refreshes currentStart/currentEnd from the new
                // row.
                while (hasItem && start >= currentEnd)
                {
                    MoveIntervalEnumToNext<Tin>(enumerator, ref hasItem,
                        ref currentStart, ref currentEnd, end);
                }
            }

            // With no usable row the whole range becomes one gap. When there was no row from the
            // outset, currentStart and currentEnd are still start and end.
            if (!hasItem)
            {
                var result = instanceCreator(null);
                result.ProcessedStart = currentStart;
                result.ProcessedEnd = currentEnd;
                itemReady(result, true);
            }
            else
            {
                while (hasItem && end > currentStart)
                {
                    // The row begins after the uncovered point, so the hole is reported as a gap
                    // before the row piece.
                    if (start < currentStart)
                    {
                        var result = instanceCreator(null);
                        result.ProcessedStart = start;
                        result.ProcessedEnd = currentStart;
                        itemReady(result, true);
                        start = currentStart;
                    }

                    var sItem = instanceCreator(enumerator.Current);

                    sItem.ProcessedStart = start;
                    // A row that starts before the window is clipped by using start, and a row
                    // running past the window is clipped to end.
                    sItem.ProcessedEnd = currentEnd > end ? end : currentEnd;

                    itemReady(sItem, false);
                    start = sItem.ProcessedEnd;

                    // The enumerator only advances when the row ends inside the window. A row that
                    // runs past end stays current for the caller's next window, which is how the
                    // temporary/permanent merge in the table overload reuses it.
                    if (currentEnd <= end)
                    {
                        MoveIntervalEnumToNext<Tin>(enumerator, ref hasItem,
                            ref currentStart, ref currentEnd, end);
                    }
                    else
                    {
                        break;
                    }
                }
                // Covers the tail between the last row and the window end, for example after the
                // last row ended early or the enumerator ran out.
                if (start < end)
                {
                    var result = instanceCreator(null);
                    result.ProcessedStart = start;
                    result.ProcessedEnd = end;
                    itemReady(result, true);
                }
            }
        }

        /// <summary>
        /// Builds the ordered list of pieces for a table over start..end. When the table has an
        /// IsTemporary column, temporary rows take precedence: the window is walked over temporary
        /// rows, and each gap they leave is filled by walking the permanent rows over just that
        /// gap. The permanent enumerator and its flag are shared locals, so its position carries
        /// from one gap to the next.
        /// </summary>
        public static List<Tout> ProcessIntervals<Tout,Tin>(this TypedTableBase<Tin> table,
            DateTime start,DateTime end,Func<Tin,Tout> instanceCreator)
            where Tout:ProcessedIntervalItem
            where Tin:DataRow
        {
            List<Tout> tList = new List<Tout>();
            var containsIT = table.Columns.Contains("IsTemporary");
            bool tEnumHasItem = false;
            bool pHasItem = false;
            IEnumerator<Tin> pEnum;
            IEnumerator<Tin> tEnum;
            if (containsIT)
            {
                // Where keeps table order, so each filtered sequence stays as sorted as the table
                // itself.
                tEnum = table.Where(n => (bool)n["IsTemporary"]).GetEnumerator();
                tEnumHasItem = tEnum.MoveNext();
                pEnum = table.Where(n => !(bool)n["IsTemporary"]).GetEnumerator();
                pHasItem = pEnum.MoveNext();
            }
            else
            {
                tEnum = null;
                pEnum = table.GetEnumerator();
                pHasItem = pEnum.MoveNext();
            }
            if (tEnumHasItem)
            {
                tEnum.ProcessIntervals<Tout, Tin>(ref tEnumHasItem, start, end, instanceCreator,
                 (n, b) =>
                 {
                     // A temporary row piece is kept as is, while a gap between temporary rows is
                     // resolved against the permanent rows, whose pieces and remaining gaps are
                     // all added.
                     if (!b)
                     {
                         tList.Add(n);
                     }
                     else
                     {
                         pEnum.ProcessIntervals<Tout, Tin>(ref pHasItem,
                         n.ProcessedStart, n.ProcessedEnd, instanceCreator,
                         (nn, bb) => tList.Add(nn));
                     }
                 });
            }
            else
            {
                pEnum.ProcessIntervals<Tout, Tin>(ref pHasItem,
                    start, end, instanceCreator, (nn, bb) => tList.Add(nn));
            }
            return tList;
        }

        /// <summary>
        /// Builds the user's shifts for start..end. The user's own shift rows get precedence 6 when
        /// temporary and 5 otherwise. Every gap they leave is split by work group, and the group's
        /// shift rows fill it with precedence 4, 3, 2 or 1, depending on whether the group
        /// assignment and the row are temporary. Gap pieces keep a null ShiftID and precedence 0.
        /// With checkOverlap, start and end may be widened by a day, and the ref parameters return
        /// the widened window.
        /// </summary>
        public static List<ProcessedShift> ProcessShifts(int userID, ref DateTime start, ref DateTime end
            , byte shiftTypeID, bool startBoundary, bool endBoundary, bool checkOverlap)
        {
            List<ProcessedShift> shifts = new List<ProcessedShift>();
            var wgTableAdapter = new ProcessedWorkGroupShiftTableAdapter();
            // The one work-group table is refilled for every work group, so clearing first keeps
            // rows of the previous group out of the next ProcessIntervals call.
            wgTableAdapter.ClearBeforeFill = true;
            var userTableAdapter = new ProcessedUserShiftTableAdapter();
            var tempShiftTableAdapter = new UserTempShiftTableAdapter();
            var wgTempShiftTableAdapter = new WorkGroupTempShiftTableAdapter();
            ProcessDataSet.ProcessedWorkGroupShiftDataTable tempWgTable =
                new ProcessDataSet.ProcessedWorkGroupShiftDataTable();

            // The adapter query receives end before start, and its rows feed the interval walk
            // below.
            ProcessDataSet.ProcessedUserShiftDataTable tempUserTable =
                userTableAdapter.GetProcessedShifts(userID, end, start);

            foreach (var uShift in tempUserTable.ProcessIntervals(start, end,
                n => new ProcessedShift()
                {
                    ShiftTypeID = shiftTypeID,
                    ShiftID = n?.ShiftID,
                    Start = n?.StartDate,
                    End = n?.EndDate,
                    Offset = n == null ? 0 : n.Offset,
                    Precedence = (byte)(n == null ?
                        0 : n.IsTemporary ? 6 : 5)
                }))
            {
                // A piece with a ShiftID is covered by a user shift. A gap is instead resolved
                // through the work groups active in that gap.
                if (uShift.ShiftID.HasValue)
                {
                    shifts.Add(uShift);
                }
                else
                {
                    var wgList = ProcessWorkGroups(userID,
                        uShift.ProcessedStart,
                        uShift.ProcessedEnd);
                    foreach (var wg in wgList)
                    {
                        if (wg.WorkGroupID.HasValue)
                        {
                            wgTableAdapter.FillProcessedShift(
                                tempWgTable, wg.ProcessedStart,
                                wg.ProcessedEnd,
                                (int)wg.WorkGroupID);

                            foreach (var wgShift in tempWgTable.ProcessIntervals(
                                wg.ProcessedStart, wg.ProcessedEnd,
                                n => new ProcessedShift()
                                {
                                    ShiftTypeID = shiftTypeID,
                                    ShiftID = n?.ShiftID,
                                    Start = n?.StartDate,
                                    End = n?.EndDate,
                                    Offset = n == null ? 0 : n.Offset,
                                    Precedence = (byte)(n == null ? 0 :
                                        wg.IsTemporary ? (n.IsTemporary ? 4 : 3) : (n.IsTemporary ? 2 : 1))
                                }))
                            {
                                shifts.Add(wgShift);
                            }
                        }
                        else
                        {
                            // Every gap in the user's shifts must fall in some work group; a
                            // stretch without one aborts the whole calculation.
                            throw new InvalidOperationException("No workgroup");
                        }
                    }
                }
            }

            bool has0000 = false;
            if (checkOverlap)
            {
                // The first shift starts exactly at the window start, so the window is pushed one
                // day earlier to take in whatever precedes it.
                if (!startBoundary && shifts[0].ShiftID.HasValue &&
                    shifts[0].ProcessedStart ==
                    shifts[0].Start)
                {
                    has0000 = true;
                    start = start.AddDays(-1);
                }
                ProcessedShift lastShift = shifts[shifts.Count - 1];
                if (!endBoundary && lastShift.ShiftID.HasValue &&
                    lastShift.ProcessedEnd == lastShift.End)
                {
                    ShiftItemTableAdapter siAdapter =
                        new ShiftItemTableAdapter();
                    var siTable = siAdapter.GetShiftItemsByShiftID((int)lastShift.ShiftID);
                    // Cycle length in minutes, rounded to whole days by GetShiftLength from the
                    // last item of the shift.
                    var length = GetShiftLength(siTable[siTable.Count - 1].StartTime,
                        siTable[siTable.Count - 1].Length);
                    // Day index counted from the shift's own day zero: Offset plus the whole days
                    // between Start and ProcessedEnd, truncated.
                    int currentTime = (int)
                        (lastShift.Offset +
                        (lastShift.ProcessedEnd - (DateTime)lastShift.Start).TotalDays);
                    // Position inside the cycle. For example, with a length of three days and
                    // currentTime 7, the day is 1, giving MinutesOfDay minutes. Day 0 means the
                    // piece ends on a cycle boundary, so the full length is used instead.
                    int modulo = currentTime % (length / MinutesOfDay);
                    if (modulo == 0)
                    {
                        modulo = length;
                    }
                    else
                    {
                        modulo *= MinutesOfDay;
                    }
                    // If an item straddles that minute, the shift runs on past the window end, so
                    // the window grows one day to include the rest.
                    if (siTable.Any(n => n.StartTime < modulo
                        && n.StartTime + n.Length > modulo))
                    {
                        has0000 = true;
                        end = end.AddDays(1);
                    }
                }
            }
            // The recursive call passes checkOverlap false, so the window is widened at most once
            // and the query runs again over it.
            return has0000 ? ProcessShifts(userID, ref start, ref end,
                shiftTypeID, startBoundary, endBoundary, false) : shifts;
        }

        /// <summary>
        /// Lazily expands one processed shift into consecutive items over its
        /// ProcessedStart..ProcessedEnd. Positions are minutes from shiftDateStart, the start of
        /// the cycle day that ProcessedStart falls in. An item that straddles the start is pulled
        /// back to its own start, and the last item may run past ProcessedEnd, so neighbours can
        /// overlap; CheckShiftItems resolves that. A gap shift, or a shift whose table yields no
        /// rows, becomes a single item without ShiftItemID.
        /// </summary>
        public static IEnumerable<ProcessedShiftItem> GetProcessedShiftItems(this ProcessedShift processedShift)
        {
            // Never assigned, so every item from this method has IsTemporary null.
            bool? isTemporary = null;
            if (processedShift.ShiftID.HasValue)
            {
                ShiftItemTableAdapter shiftItemAdapter =
                    new ShiftItemTableAdapter();
                ProcessDataSet.ShiftItemDataTable ps = new ProcessDataSet.ShiftItemDataTable();
                ps = shiftItemAdapter.GetShiftItemsByShiftID(processedShift.ShiftID.Value);

                var length = GetShiftLength(ps[ps.Count - 1].StartTime,
                    ps[ps.Count - 1].Length);

                IEnumerator<ProcessDataSet.ShiftItemRow> psEnum = ps.GetEnumerator();

                if (psEnum.MoveNext())
                {
                    int currentTime = (int)
                        (processedShift.Offset +
                        (processedShift.ProcessedStart - (DateTime)processedShift.Start).TotalDays);

                    // Day of the cycle on which ProcessedStart falls, from Offset plus the whole
                    // days elapsed since Start.
                    var modulo = currentTime % (length / MinutesOfDay);

                    var offset = 0;
                    // Moves the enumerator forward by modulo rows, going back to the first row
                    // whenever the table runs out.
                    for (int i = 0; i < modulo; i++)
                    {
                        if (!psEnum.MoveNext())
                        {
                            psEnum = ps.GetEnumerator();
                            psEnum.MoveNext();
                        }
                    }
                    var shiftItem = psEnum.Current;
                    // Going back modulo days gives the cycle-day origin that all minute values
                    // below are measured from.
                    DateTime shiftDateStart = processedShift.ProcessedStart.AddDays(-modulo);
                    modulo = modulo * MinutesOfDay;
                    // end is the minute of ProcessedEnd on the same scale. For example, day 1 of
                    // the cycle with an eight-hour piece gives modulo = MinutesOfDay and end =
                    // MinutesOfDay + 480.
                    int end = modulo +
                        (int)(processedShift.ProcessedEnd - processedShift.ProcessedStart).TotalMinutes;

                    bool cont = false;
                    // Skips items that end at or before the start minute. If none remains in this
                    // pass of the table, nothing at all is produced.
                    while (shiftItem.StartTime + shiftItem.Length <= modulo)
                    {
                        if (!psEnum.MoveNext())
                        {
                            cont = true;
                            break;
                        }
                        shiftItem = psEnum.Current;
                    }
                    if (cont)
                    {
                        yield break;
                    }

                    // The first item overlaps the start, so output begins at the item's own start
                    // rather than partway through it.
                    if (shiftItem.StartTime < modulo)
                    {
                        modulo = shiftItem.StartTime;
                    }
                    while (modulo < end)
                    {
                        // offset adds one cycle length per wrap of the table. The loop stops at an
                        // item starting at or after end, or one ending more than a day past end.
                        if (shiftItem.StartTime + offset >= end ||
                            shiftItem.StartTime + shiftItem.Length + offset > end + MinutesOfDay)
                        {
                            break;
                        }
                        // Time between the current minute and the next item becomes an item
                        // without ShiftItemID.
                        if (shiftItem.StartTime + offset > modulo)
                        {
                            ProcessedShiftItem psi = new ProcessedShiftItem()
                            {
                                ShiftTypeID = processedShift.ShiftTypeID,
                                ProcessedStart = shiftDateStart.AddMinutes(modulo),
                                ProcessedEnd = shiftDateStart.AddMinutes(shiftItem.StartTime + offset),
                                IsTemporary = isTemporary
                            };
                            yield return psi;
                            modulo = shiftItem.StartTime + offset;
                        }
                        {
                            // The shift item itself, always emitted with its full Length even when
                            // that runs past end.
                            ProcessedShiftItem psi = new ProcessedShiftItem()
                            {
                                ShiftTypeID = processedShift.ShiftTypeID,
                                ShiftItemID = shiftItem.ShiftItemID,
                                ProcessedStart = shiftDateStart.AddMinutes(modulo),
                                ProcessedEnd = shiftDateStart.AddMinutes(modulo + shiftItem.Length),
                                IsTemporary = isTemporary
                            };
                            modulo += shiftItem.Length;
                            yield return psi;
                        }
                        // Wrapping to the first row starts the next cycle, so later StartTime
                        // values are shifted by one more cycle length.
                        if (!psEnum.MoveNext())
                        {
                            psEnum = ps.GetEnumerator();
                            psEnum.MoveNext();
                            offset += length;
                        }
                        shiftItem = psEnum.Current;
                    }
                    // The remainder up to ProcessedEnd is emitted as an item without ShiftItemID.
                    if (modulo < end)
                    {
                        ProcessedShiftItem psi = new ProcessedShiftItem()
                        {
                            ShiftTypeID = processedShift.ShiftTypeID,
                            ProcessedEnd = processedShift.ProcessedEnd,
                            ProcessedStart = shiftDateStart.AddMinutes(modulo),
                            IsTemporary = isTemporary
                        };
                        yield return psi;
                    }
                }
                else
                {
                    ProcessedShiftItem psi = new ProcessedShiftItem()
                    {
                        ShiftTypeID = processedShift.ShiftTypeID,
                        ProcessedStart = processedShift.ProcessedStart,
                        ProcessedEnd = processedShift.ProcessedEnd,
                        IsTemporary = isTemporary
                    };
                    yield return psi;
                }
            }
            else
            {
                ProcessedShiftItem psi = new ProcessedShiftItem()
                {
                    ShiftTypeID = processedShift.ShiftTypeID,
                    ProcessedStart = processedShift.ProcessedStart,
                    ProcessedEnd = processedShift.ProcessedEnd,
                    IsTemporary = isTemporary
                };
                yield return psi;
            }
        }

        /// <summary>
        /// Expands each shift and then resolves the overlap between the last item of the previous
        /// shift and the first items of the current one, editing the items in place. A real item of
        /// the current shift wins over the previous last item, either trimming it to a gap or
        /// removing it. Gap items and pulled-back items of the current shift give way instead. A
        /// remaining hole between the two shifts is filled with a gap item carrying the previous
        /// item's ShiftTypeID.
        /// </summary>
        public static List<ProcessedShiftItem> CheckShiftItems(List<ProcessedShift> shifts)
        {
            List<ProcessedShiftItem> result = new List<ProcessedShiftItem>();
            List<ProcessedShiftItem> lip = null;
            foreach (var ps in shifts)
            {
                var lip2 = GetProcessedShiftItems(ps).ToList();
                if (lip != null)
                {
                    var lip0 = lip[lip.Count - 1];
                    // Repeats until the previous shift's last item no longer ends after the
                    // current shift's first item starts.
                    while (lip0.ProcessedEnd > lip2[0].ProcessedStart)
                    {
                        // The current shift starts with a gap item, which always gives way to the
                        // previous shift.
                        if (lip2[0].ShiftItemID == null)
                        {
                            if (lip0.ProcessedEnd >= lip2[0].ProcessedEnd)
                            {
                                // The gap ends within the previous item and is dropped. If the
                                // previous item also extends past the next item, it is cut at that
                                // item's start and becomes a gap.
                                lip2.RemoveAt(0);
                                if (lip0.ProcessedEnd > lip2[0].ProcessedEnd)
                                {
                                    lip0.ShiftItemID = null;
                                    lip0.ProcessedEnd = lip2[0].ProcessedStart;
                                }
                            }
                            else
                            {
                                // Only the gap's start overlaps, so it is moved to the previous
                                // item's end.
                                lip2[0].ProcessedStart = lip0.ProcessedEnd;
                            }
                        }
                        else
                        {
                            // The current real item starts inside the previous item, so the
                            // previous item is cut at that point and becomes a gap.
                            if (lip2[0].ProcessedStart > lip0.ProcessedStart)
                            {
                                lip0.ProcessedEnd = lip2[0].ProcessedStart;
                                lip0.ShiftItemID = null;
                            }
                            else if (lip2[0].ProcessedStart >= ps.ProcessedStart)
                            {
                                // The current item lies within its own shift's range and starts no
                                // later than the previous item, so the previous item is removed
                                // entirely and the one before it is checked next.
                                lip.Remove(lip0);
                                if (lip.Count == 0)
                                {
                                    break;
                                }
                                lip0 = lip[lip.Count - 1];
                            }
                            else if (lip2[0].ProcessedEnd <= lip0.ProcessedEnd)
                            {
                                // The current item was pulled back before its shift's start and
                                // ends within the previous item, so it is discarded.
                                lip2.RemoveAt(0);
                            }
                            else
                            {
                                // A pulled-back item that extends past the previous item keeps
                                // only the part after it, as a gap.
                                lip2[0].ShiftItemID = null;
                                lip2[0].ProcessedStart = lip0.ProcessedEnd;
                            }

                        }
                    }
                    if (lip0.ProcessedEnd < lip2[0].ProcessedStart)
                    {
                        lip.Add(new ProcessedShiftItem()
                        {
                            ProcessedStart = lip0.ProcessedEnd,
                            ProcessedEnd = lip2[0].ProcessedStart,
                            ShiftTypeID = lip0.ShiftTypeID
                        });
                    }
                    result.AddRange(lip);
                }
                // The current list is held back so the next shift can still trim or remove its
                // last items.
                lip = lip2;
            }

            result.AddRange(lip);
            return result;
        }

        /// <summary>
        /// Rounds the end of a shift's last item to a whole day, giving the cycle length in
        /// minutes. If the end's time of day is later than the start's, it rounds up to the next
        /// day boundary. Otherwise, as for an item that wraps past midnight, it rounds down.
        /// Example: StartTime 2*MinutesOfDay+600 with Length 300 ends at 2*MinutesOfDay+900, so the
        /// result is 3*MinutesOfDay. An end exactly on a day boundary is left unchanged.
        /// </summary>
        public static int GetShiftLength(int startTime, int length)
        {
            length = startTime + length;
            int modulo = length % MinutesOfDay;
            int startMinuteOfDay = startTime % MinutesOfDay;
            if (modulo <= startMinuteOfDay)
            {
                length -= modulo;
            }
            else
            {
                length += MinutesOfDay - modulo;
            }
            return length;
        }

        /// <summary>
        /// Expands an ordered list of shifts into one continuous list of items, then filters it by
        /// startDate..endDate. dayStart tracks where the next item must begin, so neighbouring
        /// shifts join without overlap. When a later shift's first item starts before dayStart,
        /// shift precedence decides: the previous shift keeps its time if its precedence is higher,
        /// otherwise its trailing items are removed. Shifts without a ShiftID add nothing
        /// themselves.
        /// </summary>
        public static List<ProcessedShiftItem> GetProcessedShiftItems(this List<ProcessedShift> processedShifts, DateTime startDate, DateTime endDate
            , bool startBoundary, bool endBoundary)
        {
            List<ProcessedShiftItem> result = new List<ProcessedShiftItem>();
            // Caches each ShiftID's cycle length and item table, so repeated shifts query the
            // adapter only once.
            Dictionary<int, Tuple<int, ProcessDataSet.ShiftItemDataTable>> ltd = new Dictionary<int, Tuple<int, ProcessDataSet.ShiftItemDataTable>>();
            Tuple<int, ProcessDataSet.ShiftItemDataTable> pair = null;
            bool? isTemporary = null;
            ProcessedShiftItem rshift = null;
            IEnumerator<ProcessDataSet.ShiftItemRow> psn;
            ProcessDataSet.ShiftItemRow pst = null;
            int currentTime;
            DateTime dayStart = processedShifts[0].ProcessedStart;
            int startMinutes, endMinutes;
            for (int i = 0; i < processedShifts.Count; i++)
            {
                var shift = processedShifts[i];
                if (shift.ShiftID.HasValue)
                {
                    if (ltd.ContainsKey(shift.ShiftID.Value))
                    {
                        pair = ltd[shift.ShiftID.Value];
                    }
                    else
                    {
                        ShiftItemTableAdapter siAdapter = new ShiftItemTableAdapter();
                        ProcessDataSet.ShiftItemDataTable ps = new ProcessDataSet.ShiftItemDataTable();
                        ps = siAdapter.GetShiftItemsByShiftID(shift.ShiftID.Value);
                        pair = Tuple.Create(GetShiftLength(ps[ps.Count - 1].StartTime,
                        ps[ps.Count - 1].Length), ps);
                        ltd.Add(shift.ShiftID.Value, pair);
                    }

                    // A new enumerator per shift always starts from the first item row of the
                    // cached table.
                    psn = pair.Item2.GetEnumerator();
                    if (psn.MoveNext())
                    {
                        pst = psn.Current;
                        currentTime = (int)
                        (shift.Offset + (shift.ProcessedStart - (DateTime)shift.Start).TotalDays);

                        // Cycle day of ProcessedStart, computed the same way as in the
                        // single-shift overload; startMinutes counts the cycle lengths added on
                        // each wrap.
                        var modulo = currentTime % (pair.Item1 / MinutesOfDay);

                        startMinutes = 0;
                        DateTime dayStart0 = shift.ProcessedStart
                            .AddDays(-modulo);
                        modulo = modulo * MinutesOfDay;
                        endMinutes = modulo +
                            (int)(shift.ProcessedEnd - shift.ProcessedStart).TotalMinutes;

                        bool cont = false;
                        // The first shift skips items that end at or before the start minute,
                        // keeping one that straddles it. Later shifts skip every item that starts
                        // before the start minute, so a straddling item is dropped there.
                        while ((i == 0 && !(pst.StartTime + pst.Length > modulo)) ||
                            (i > 0 && pst.StartTime < modulo))
                        {
                            if (!psn.MoveNext())
                            {
                                cont = true;
                                break;
                            }
                            pst = psn.Current;
                        }
                        // No item is left in this pass of the table, so the shift adds nothing and
                        // the next one starts at its ProcessedEnd.
                        if (cont)
                        {
                            dayStart = shift.ProcessedEnd;
                            continue;
                        }

                        if (pst.StartTime < modulo)
                        {
                            modulo = pst.StartTime;
                        }
                        // Only when the output so far ends with a real item can this shift's first
                        // item clash with it.
                        if (i > 0 && result[result.Count - 1].ShiftItemID != null)
                        {
                            if ((dayStart0.AddMinutes(pst.StartTime) < dayStart))
                            {
                                // The previous shift has higher precedence, so this shift's
                                // overlapping first item is skipped, wrapping to the next cycle if
                                // needed.
                                if (processedShifts[i - 1].Precedence > shift.Precedence)
                                {
                                    if (!psn.MoveNext())
                                    {
                                        psn = pair.Item2.GetEnumerator();
                                        psn.MoveNext();
                                        startMinutes += pair.Item1;
                                    }
                                    pst = psn.Current;
                                }
                                else
                                {
                                    // This shift wins, so the last item and any gaps before it are
                                    // removed, and dayStart moves back to the earliest removed
                                    // start. An empty result falls back to this shift's
                                    // ProcessedStart.
                                    dayStart = result[result.Count - 1].ProcessedStart;
                                    result.RemoveAt(result.Count - 1);
                                    while (result.Count > 0 && result[result.Count - 1].ShiftItemID == null)
                                    {
                                        dayStart = result[result.Count - 1].ProcessedStart;
                                        result.RemoveAt(result.Count - 1);
                                    }
                                    if (result.Count == 0)
                                    {
                                        dayStart = shift.ProcessedStart;
                                    }
                                }
                            }
                            // Any time between dayStart and this shift's first item becomes a gap
                            // item, and modulo jumps to that item.
                            var endDateTime = dayStart0.AddMinutes(pst.StartTime + startMinutes);
                            if (endDateTime > dayStart)
                            {
                                rshift = new ProcessedShiftItem()
                                {
                                    ShiftTypeID = shift.ShiftTypeID,
                                    ProcessedStart = dayStart,
                                    ProcessedEnd = endDateTime,
                                    IsTemporary = isTemporary
                                };
                                result.Add(rshift);
                                modulo = pst.StartTime + startMinutes;
                            }
                        }
                        while (modulo < endMinutes)
                        {
                            // Same stop rules as in the single-shift overload, with endMinutes
                            // reduced by startMinutes to match StartTime, which does not include
                            // the wraps.
                            if (pst.StartTime >= endMinutes - startMinutes ||
                                pst.StartTime + pst.Length > endMinutes - startMinutes + MinutesOfDay)
                            {
                                break;
                            }
                            if (pst.StartTime + startMinutes > modulo)
                            {
                                rshift = new ProcessedShiftItem()
                                {
                                    ShiftTypeID = shift.ShiftTypeID,
                                    ProcessedStart = dayStart0.AddMinutes(modulo),
                                    ProcessedEnd = dayStart0.AddMinutes(pst.StartTime + startMinutes),
                                    IsTemporary = isTemporary
                                };
                                result.Add(rshift);
                                modulo = pst.StartTime + startMinutes;
                            }
                            {
                                rshift = new ProcessedShiftItem()
                                {
                                    ShiftTypeID = shift.ShiftTypeID,
                                    ShiftItemID = pst.ShiftItemID,
                                    ProcessedStart = dayStart0.AddMinutes(modulo),
                                    ProcessedEnd = dayStart0.AddMinutes(modulo + pst.Length),
                                    IsTemporary = isTemporary
                                };
                                modulo += pst.Length;
                                result.Add(rshift);
                            }
                            if (!psn.MoveNext())
                            {
                                psn = pair.Item2.GetEnumerator();
                                psn.MoveNext();
                                startMinutes += pair.Item1;
                            }
                            pst = psn.Current;
                        }
                        // Only the final shift is closed by a trailing gap up to its ProcessedEnd.
                        // The test is <=, so that gap can have zero length.
                        if (i == (processedShifts.Count - 1) && modulo <= endMinutes)
                        {
                            rshift = new ProcessedShiftItem()
                            {
                                ShiftTypeID = shift.ShiftTypeID,
                                ProcessedEnd = shift.ProcessedEnd,
                                ProcessedStart = dayStart0.AddMinutes(modulo),
                                IsTemporary = isTemporary
                            };
                            result.Add(rshift);
                        }
                    }
                }
                // rshift holds the most recent item created for any shift, so dayStart continues
                // from there even after a shift that added nothing.
                if (rshift != null)
                {
                    dayStart = rshift.ProcessedEnd;
                }
            }

            // With no boundary, an item is kept when it overlaps the window at all.
            if (!startBoundary && !endBoundary)
            {
                result = result.Where(n =>
                   n.ProcessedStart < endDate &&
                   n.ProcessedEnd > startDate).ToList();
            }
            else if (startBoundary && !endBoundary)
            {
                // A start boundary keeps only items that start within [startDate, endDate).
                result = result.Where(n =>
                   n.ProcessedStart < endDate &&
                   n.ProcessedStart >= startDate).ToList();
            }
            else if (!startBoundary & endBoundary)
            {
                // An end boundary keeps only items that end within (startDate, endDate].
                result = result.Where(n =>
                   n.ProcessedEnd <= endDate &&
                   n.ProcessedEnd > startDate).ToList();
            }
            else
            {
                // Both boundaries keep only items lying fully inside the window.
                result = result.Where(n =>
                 n.ProcessedEnd <= endDate &&
                 n.ProcessedStart >= startDate).ToList();
            }

            return result;
        }

        /// <summary>
        /// Enriches each shift item in order: its law profile, its traffic records and their
        /// validity, its work items, and its processed traffic, which is collected into
        /// processedTraffics. Requests, law profiles and calendar days are optional. A null list
        /// disables the steps that need it, and flotation runs only when requests, lawUtility and
        /// calendarDays are all present.
        /// </summary>
        public static void ProcessShifItems(int userID, List<ProcessedShiftItem> listProcessedShiftItems
            , List<ProcessedRequest> requests, List<LawProfile> lawProfiles, List<CalendarDayItem> calendarDays
            , LawUtility lawUtility, Settings settings, out List<TrafficItem> processedTraffics)
        {
            var trafficAdapter = new TrafficTableAdapter();

            // Loads traffic for an item's span. Each Date is truncated to a whole minute, since
            // 600000000 ticks of 100 ns make 60 seconds; for example, 08:03:47 becomes 08:03:00.
            Func<DateTime, DateTime,
                List<Traffic>> getTraffics = (s, e) =>
                 (
                    from n in trafficAdapter.GetTraffic(e, s, userID)
                    select new Traffic()
                    {
                        TrafficID = n.TrafficID,
                        TrafficTypeID = (TrafficType)n.TrafficeTypeID,
                        TrafficDate = new DateTime(n.Date.Ticks - (n.Date.Ticks % 600000000))
                    }).Distinct().ToList();


            // lawEnum moves forward here to pick each item's profile, while pLaw is a separate
            // cursor over the same list that only ApplyFloatation moves.
            IEnumerator<LawProfile> lawEnum = null, pLaw = null;
            bool hasLaw = false;
            // A List enumerator is a struct, so it is passed by ref to ProcessWorkItems for its
            // position to carry across items.
            List<CalendarDayItem>.Enumerator dayEnum = default(List<CalendarDayItem>.Enumerator);
            IEnumerator<CalendarDayItem> cdEnum = null;
            IEnumerator<ProcessedRequest> reqEnum = null;
            if (lawProfiles != null)
            {
                lawEnum = lawProfiles.GetEnumerator();
                hasLaw = lawEnum.MoveNext();
                pLaw = lawProfiles.GetEnumerator();
                pLaw.MoveNext();
            }
            if (calendarDays != null)
            {
                dayEnum = calendarDays.GetEnumerator();
                dayEnum.MoveNext();
                cdEnum = calendarDays.GetEnumerator();
                cdEnum.MoveNext();
            }
            // reqEnum is only needed by ApplyFloatation, which has the same null guards plus a
            // calendarDays check.
            if (requests != null && lawUtility != null)
            {
                reqEnum = requests.GetEnumerator();
                reqEnum.MoveNext();
            }

            processedTraffics = new List<TrafficItem>();
            List<DateTime> listTestEnd = null;

            // Items are expected in time order, because the law, day and request cursors are never
            // rewound.
            foreach (var psi in listProcessedShiftItems)
            {
                if (lawProfiles != null)
                {
                    // Assign LawProfile
                    while (hasLaw && psi.ProcessedStart >= lawEnum.Current.ProcessedEnd)
                    {
                        // Skips profiles that end at or before the item's start, so the current
                        // profile is the first one still in force.
                        hasLaw = lawEnum.MoveNext();
                    }
                    psi.LawProfile = lawEnum.Current;
                }

                psi.Traffics = getTraffics(psi.ProcessedStart, psi.ProcessedEnd);

                CheckTrafficValidity(psi, settings);

                if (calendarDays != null)
                {
                    // Process Work Items

                    if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                    {
                        // The day whose range [start, end) contains the item's start. First throws
                        // if no calendar day matches.
                        psi.DayItem = calendarDays.First(n =>
                            n.ProcessedStart <= psi.ProcessedStart &&
                            n.ProcessedEnd > psi.ProcessedStart);
                        psi.WorkItems = ProcessWorkItems1(psi, psi.DayItem);
                    }
                    else if (settings.DailyProcessType == DailyProcessType.MathcShiftItemEnd)
                    {
                        // The day whose range (start, end] contains the item's end.
                        psi.DayItem = calendarDays.First(n =>
                            n.ProcessedStart < psi.ProcessedEnd &&
                            n.ProcessedEnd >= psi.ProcessedEnd);
                        psi.WorkItems = ProcessWorkItems1(psi, psi.DayItem);
                    }
                    else
                    {
                        // Any other setting assigns work items through the shared day cursor.
                        // listTestEnd starts as null and is passed by ref, so its state persists
                        // across items.
                        psi.WorkItems = ProcessWorkItems(psi, ref dayEnum, ref listTestEnd);
                    }
                }

                var traffics =
                    ProcessTraffics(psi).ToList();

                if (requests != null && lawUtility != null && calendarDays != null)
                {
                    ApplyFloatation(psi, traffics, ref reqEnum, ref cdEnum, ref pLaw, lawUtility);
                }

                processedTraffics.AddRange(traffics);
            }
        }

    }
}
