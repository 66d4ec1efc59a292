/*
 * Hosts either an LShiftItem block or an LWorkItem inside a shift row, and turns mouse input into
 * selection, moving and resizing of those items. All instances share static drag state. A press
 * records which part was hit, taken from the source element's Tag, and the pointer position. Move
 * events on a common root element apply the change to the view items step by step. The release on
 * that root writes the result back to the underlying ShiftItem or WorkItem and restructures the
 * row's blocks. A press starts a drag only on the control that was clicked last, so an item is
 * selected first and dragged on a second press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// Instances hosting a shift register themselves in Borders. Instances hosting a work item keep
    /// the Borders entry of their parent shift in prvParent, which the drag clamping reads.
    /// </summary>
    public class ContentControlEx : ContentControl
    {
        /// <summary>
        /// Raised from the root handlers with State true before the model is changed and false
        /// after it. Those handlers belong to the instance that first hooked the root, so that
        /// instance's subscribers are the ones notified.
        /// </summary>
        public event EventHandler<ShiftItemChangedEcentargs> ShiftItemChanged;
        /// <summary>
        /// Shared ancestor that receives MouseMove and MouseLeftButtonUp for every instance. It is
        /// set once by the first control given an item and cleared by Dispose.
        /// </summary>
        private static UIElement RootElement;
        /// <summary>
        /// True from a press on the already-clicked control until the next release; move events are
        /// ignored while it is false.
        /// </summary>
        private static bool ResizeAction;
        /// <summary>
        /// Control that received the last press; the drag and release logic act on its content.
        /// </summary>
        private static ContentControlEx DownSelected;
        /// <summary>
        /// Control that received the last completed click; a press on the same control starts a
        /// drag.
        /// </summary>
        private static ContentControlEx UpSelected;
        /// <summary>
        /// Pointer position relative to RootElement at the press or at the previous move event.
        /// Only X is used, so each move applies just the distance since the last one.
        /// </summary>
        private static Point LastPosition;
        /// <summary>
        /// Which part of the control was pressed, converted from the source element's Tag.
        /// </summary>
        private static ControlSelected ControlSelectedItem;
        /// <summary>
        /// Set by any move during a drag. The release writes model changes only when it is set, so
        /// a press and release without movement changes nothing.
        /// </summary>
        private static bool IsMoving;
        /// <summary>
        /// For a work-item control, the shift control whose content is the work item's Parent,
        /// found when the content is assigned.
        /// </summary>
        private ContentControlEx prvParent;
        /// <summary>
        /// Controls hosting shift blocks, added when such a block is first assigned; DeselectAll
        /// and the release handler's block removal work on this list.
        /// </summary>
        public static List<ContentControlEx> Borders = new List<ContentControlEx>();
        private static List<LShiftItem> ShiftItems = new List<LShiftItem>();

        public ContentControlEx()
        {
            DefaultStyleKey = typeof(ContentControlEx);
            VerticalContentAlignment = VerticalAlignment.Stretch;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // The root is hooked only once: the first control that gets a shift or work item finds
            // its root ancestor and attaches the shared move and release handlers. That control
            // must already sit under such an ancestor, since a null root cannot take the
            // subscriptions.
            if (RootElement == null)
            {
                if (newContent is LShiftItem || newContent is LWorkItem)
                {
                    RootElement = GetRootControl();
                    RootElement.MouseLeftButtonUp += RootElement_MouseLeftButtonUp;
                    RootElement.MouseMove += RootElement_MouseMove;
                }
            }

            base.OnContentChanged(oldContent, newContent);
            // Only a first assignment, with old content null, registers the control; replacing
            // content does not add it again.
            if (oldContent == null && newContent is LShiftItem)
                Borders.Add(this);
            else if (oldContent == null && newContent is LWorkItem)
            {
                // Links a work item to the control showing its parent shift. That shift control
                // must already be in Borders, otherwise prvParent stays null for the drag branches
                // that read it.
                var s = (newContent as LWorkItem).Parent;
                foreach (var item in Borders)
                {
                    var shiftItem = item.Content as LShiftItem;
                    if (shiftItem == s)
                    {
                        prvParent = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the drag to the view items while ResizeAction is set. The pixel movement since
        /// the last event becomes a duration, and the branch is chosen by content type and pressed
        /// part. Each branch checks neighbouring blocks or work items before changing anything, so
        /// a move that would collide is dropped, and the change actually stored, not the requested
        /// one, is passed on to neighbours.
        /// </summary>
        private void RootElement_MouseMove(object sender, MouseEventArgs e)
        {
            if (ResizeAction)
            {
                var position = e.GetPosition(RootElement);
                IsMoving = true;
                // Anchors show the resize cursor; dragging a whole item keeps its cursor.
                if (ControlSelectedItem != ControlSelected.ShiftItem && ControlSelectedItem != ControlSelected.WorkItem)
                    DownSelected.Cursor = Cursors.SizeWE;
                // The sign of diff gives the direction; diffValue is the non-negative size of the
                // step.
                var diff = (position.X - LastPosition.X);
                // The row width minus 94 pixels spans 24 hours. At ControlAcutalWidth 1534 that is
                // 1440 pixels over 1440 minutes, 1 pixel per minute, so 30 pixels give 30 minutes;
                // at width 814 it is 0.5 pixels per minute and 30 pixels give 60 minutes.
                var diffValue = TimeSpan.FromMinutes(Math.Abs(diff) / ((ShiftControlEx.ControlAcutalWidth - 94) / 24.0 / 60.0));
                if (DownSelected.Content is LShiftItem)
                {
                    var content = (DownSelected.Content as LShiftItem);
                    // For a shift block, AnchorLeft moves the block's end: its Length changes and
                    // the following block's Start moves with it.
                    if (ControlSelectedItem == ControlSelected.AnchorLeft)
                    {
                        if (diff < 0)
                        {
                            // Shrinking is refused when any work item, whose Start is relative to
                            // the block, would end at or past the new length.
                            if (!content.WorkItems.Any(n => n.Length + n.Start >= content.Length + -diffValue))
                            {
                                TimeSpan prv;
                                prv = content.Length;
                                content.Length = content.Length.Add(-diffValue);
                                // Re-derived from the length actually stored, so the neighbour
                                // gets exactly the same amount.
                                diffValue = prv - content.Length;
                                if (content.Next != null)
                                {
                                    // Only a following block in the same day row shares the
                                    // boundary; a Next in another row is left alone.
                                    if (content.Next.Parent == content.Parent)
                                    {
                                        // Next starts earlier and grows by the same amount, so its
                                        // end stays put.
                                        content.Next.Start = content.Next.Start.Add(-diffValue);
                                        content.Next.Length = content.Next.Length.Add(diffValue);

                                        // Next's work items are relative to its Start, so they are
                                        // pushed later by the same amount to keep their place in
                                        // time. For example, if Next.Start moves from 600 to 570
                                        // minutes, an item at 60 becomes 90 and stays at 660
                                        // overall.
                                        if (content.Next.Start > TimeSpan.Zero && content.Next.Start.TotalMinutes < 1440)
                                            foreach (var item in content.Next.WorkItems)
                                                item.Start = item.Start.Add(diffValue);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Growing is refused when it would push any work item of the following
                            // block to or before that block's start.
                            if (content.Next == null || (!content.Next.WorkItems.Any(n => n.Start.Add(-diffValue) <= TimeSpan.Zero)))
                            {
                                TimeSpan prv;
                                prv = content.Length;
                                content.Length = content.Length.Add(diffValue);
                                if (content.Next != null)
                                {
                                    // Measured from the stored length, as in the shrinking case.
                                    diffValue = content.Length - prv;
                                    if (content.Next.Parent == content.Parent)
                                    {
                                        // Next starts later and shrinks, and its work items move
                                        // earlier to stay fixed in time.
                                        content.Next.Start = content.Next.Start.Add(diffValue);
                                        content.Next.Length = content.Next.Length.Add(-diffValue);

                                        if (content.Next.Start > TimeSpan.Zero && content.Next.Start.TotalMinutes < 1440)
                                            foreach (var item in content.Next.WorkItems)
                                                item.Start = item.Start.Add(-diffValue);
                                    }
                                }
                            }
                        }
                    }
                    else if (ControlSelectedItem == ControlSelected.AnchorRight)
                    {
                        // AnchorRight moves the block's start; the length changes the opposite
                        // way, so the end stays put.
                        if (diff < 0)
                        {
                            // Moving the start earlier is refused when a work item of the
                            // preceding block, placed by adding Pre.Start, would end at or after
                            // the new start.
                            if ((content.Pre == null || (!content.Pre.WorkItems.Any(n => (n.Start + n.Length + content.Pre.Start) >= content.Start - diffValue))))
                            {
                                TimeSpan prv;
                                prv = content.Start;
                                content.Start = content.Start.Add(-diffValue);
                                diffValue = prv - content.Start;
                                content.Length = content.Length.Add(diffValue);
                                // The block's own work items are relative to its Start, so they
                                // move by the amount the start moved to keep their time. Nothing
                                // moves when the start did not change.
                                if (prv != content.Start && content.Start.TotalMinutes < 1440)
                                    foreach (var item in content.WorkItems)
                                        item.Start = item.Start.Add(diffValue);
                                if (content.Pre != null)
                                {
                                    if (content.Pre.Parent == content.Parent)
                                    {
                                        // The preceding block in the same row gives up the time
                                        // this block took.
                                        content.Pre.Length = content.Pre.Length.Add(-diffValue);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Moving the start later is refused when any own work item would land
                            // at or before the new start.
                            if (!content.WorkItems.Any(n => n.Start.Add(-diffValue) <= TimeSpan.Zero))
                            {
                                TimeSpan prv;
                                prv = content.Start;
                                content.Start = content.Start.Add(diffValue);
                                diffValue = content.Start - prv;
                                content.Length = content.Length.Add(-diffValue);
                                if (prv != content.Start && content.Start.TotalMinutes < 1440)
                                    foreach (var item in content.WorkItems)
                                        item.Start = item.Start.Add(-diffValue);
                                if (content.Pre != null)
                                {
                                    if (content.Pre.Parent == content.Parent)
                                    {
                                        // The preceding block in the same row takes back the time
                                        // this block released.
                                        content.Pre.Length = content.Pre.Length.Add(diffValue);
                                    }
                                }
                            }
                        }
                    }
                }

                else if (DownSelected.Content is LWorkItem)
                {
                    // For a work item, DiffValue accumulates the net change during the drag; the
                    // release adds it to the underlying WorkItem and resets it.
                    var content = (DownSelected.Content as LWorkItem);

                    // AnchorLeft changes only the end of the work item.
                    if (ControlSelectedItem == ControlSelected.AnchorLeft)
                    {
                        if (diff < 0)
                        {
                            // Shrinking has no lower bound here; the change actually stored is
                            // subtracted from DiffValue.
                            var prv = content.Length;
                            content.Length = content.Length.Add(-diffValue);
                            diffValue = prv - content.Length;
                            content.DiffValue -= diffValue;
                        }
                        else
                        {
                            var shift = (DownSelected.prvParent.Content as LShiftItem);
                            // The first item in list order starting later than this one; it is the
                            // nearest only when WorkItems is ordered by Start.
                            var _next = shift.WorkItems.FirstOrDefault(n => n.Start > content.Start);
                            if (_next == null)
                            {
                                // Room left before the end of the shift. Example: a shift of 480
                                // minutes with this item from 360 lasting 60 leaves a gap of 60,
                                // so a 90-minute step is cut to 60; a negative gap blocks growth.
                                var _diff = (shift.Length - (content.Start + content.Length));
                                if (_diff >= TimeSpan.Zero)
                                {
                                    if (_diff < diffValue)
                                        diffValue = _diff;
                                    content.Length = content.Length.Add(diffValue);
                                    content.DiffValue += diffValue;
                                }
                            }
                            else
                            {
                                // Room before the next work item, clamped the same way.
                                var _diff = (_next.Start - (content.Start + content.Length));
                                if (_diff >= TimeSpan.Zero)
                                {
                                    if (_diff < diffValue)
                                        diffValue = _diff;
                                    content.Length = content.Length.Add(diffValue);
                                    content.DiffValue += diffValue;
                                }
                            }
                        }
                    }
                    else if (ControlSelectedItem == ControlSelected.AnchorRight)
                    {
                        // AnchorRight moves the start of the work item and keeps its end.
                        if (diff < 0)
                        {
                            var shift = (DownSelected.prvParent.Content as LShiftItem);
                            // The latest item in list order that starts earlier bounds how far the
                            // start may move back.
                            var _pre = shift.WorkItems.LastOrDefault(n => n.Start < content.Start);
                            if (_pre == null)
                            {
                                // With no earlier item the step is not limited here; the amount
                                // actually stored is used for Length and DiffValue.
                                var prv = content.Start;
                                content.Start = content.Start.Add(-diffValue);
                                diffValue = prv - content.Start;
                                content.Length = content.Length.Add(diffValue);
                                content.DiffValue -= diffValue;
                            }
                            else
                            {
                                // Gap after the previous item's end. The step is cut to it, so the
                                // two items can touch but not overlap.
                                var _diff = (content.Start - (_pre.Start + _pre.Length));
                                if (_diff >= TimeSpan.Zero)
                                {
                                    if (_diff < diffValue)
                                        diffValue = _diff;
                                    content.Start = content.Start.Add(-diffValue);
                                    content.Length = content.Length.Add(diffValue);
                                    content.DiffValue -= diffValue;
                                }
                            }
                        }
                        else
                        {
                            // Moving the start later is allowed only while the item is longer than
                            // 30 minutes at the time of the move event.
                            if (content.Length.TotalMinutes > 30)
                            {
                                content.Start = content.Start.Add(diffValue);
                                content.Length = content.Length.Add(-diffValue);
                                content.DiffValue += diffValue;
                            }
                        }
                    }

                    else if (ControlSelectedItem == ControlSelected.WorkItem && content.Type == LimitType.Full)
                    {
                        // Whole-item moves apply only to items of type Full: Start changes and
                        // Length is kept.
                        var shift = (DownSelected.prvParent.Content as LShiftItem);
                        if (diff < 0)
                        {
                            var _pre = shift.WorkItems.LastOrDefault(n => n.Start < content.Start);
                            if (_pre == null)
                            {
                                // With no earlier item, the move back is allowed while Start is
                                // not negative.
                                if (content.Start >= TimeSpan.Zero)
                                {
                                    var prv = content.Start;
                                    content.Start = content.Start.Add(-diffValue);
                                    diffValue = prv - content.Start;
                                    content.DiffValue -= diffValue;
                                }
                            }
                            else
                            {
                                var _diff = (content.Start - (_pre.Start + _pre.Length));
                                // Here the gap must be strictly positive, so an item already
                                // touching its neighbour does not move.
                                if (_diff > TimeSpan.Zero)
                                {
                                    if (_diff < diffValue)
                                        diffValue = _diff;

                                    var prv = content.Start;
                                    content.Start = content.Start.Add(-diffValue);
                                    diffValue = prv - content.Start;
                                    content.DiffValue -= diffValue;
                                }
                            }
                        }
                        else
                        {
                            var _next = shift.WorkItems.FirstOrDefault(n => n.Start > content.Start);
                            if (_next == null)
                            {
                                // Room before the shift's end; the step is cut to it, so the item
                                // ends at most at the shift's length.
                                var _diff = (shift.Length - (content.Start + content.Length));
                                if (_diff > TimeSpan.Zero)
                                {
                                    if (_diff < diffValue)
                                        diffValue = _diff;
                                    content.Start = content.Start.Add(diffValue);
                                    content.DiffValue += diffValue;
                                }
                            }
                            else
                            {
                                // Room before the next item, clamped the same way.
                                var _diff = (_next.Start - (content.Start + content.Length));
                                if (_diff > TimeSpan.Zero)
                                {
                                    if (_diff < diffValue)
                                        diffValue = _diff;
                                    content.Start = content.Start.Add(diffValue);
                                    content.DiffValue += diffValue;
                                }
                            }
                        }
                    }
                }

                // Stored after every move, even a refused one, so a blocked step is not retried on
                // the next event.
                LastPosition.X = position.X;
            }
        }

        /// <summary>
        /// Ends any drag on a release anywhere under the root. When the pointer moved, the dragged
        /// shift block is reconciled with its row and its underlying ShiftItem. A dragged work item
        /// instead has its accumulated DiffValue written to its WorkItem.
        /// </summary>
        private void RootElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ResizeAction = false;

            if (IsMoving)
            {
                IsMoving = false;
                if (DownSelected.Content is LShiftItem)
                {
                    if (ShiftItemChanged != null)
                        ShiftItemChanged(this, new ShiftItemChangedEcentargs(true));
                    var _shift = (DownSelected.Content as LShiftItem);
                    // The block's position in its row decides which restructuring below applies.
                    var index = _shift.Parent.ShiftItems.IndexOf(_shift);
                    // The first block of a row no longer starts at 0 but continues from a previous
                    // block, so a new block of the previous block's ShiftItem fills the row from 0
                    // up to the start. Example: a start moved to 90 minutes gives a new block from
                    // 0 lasting 90.
                    if (_shift.Start > TimeSpan.Zero && index == 0 && _shift.Pre != null)
                    {
                        var _new = new LShiftItem(ShiftControlEx.ControlAcutalWidth, _shift.Parent, _shift.IsGap)
                         {
                             Start = new TimeSpan(0, 0, 0),
                             Type = LimitType.Left,
                             Length = _shift.Start,
                             BorderThickness = new Thickness(0, 0, 0, 0),
                             IsWeekly = _shift.IsWeekly,
                             ShiftItem = _shift.Pre.ShiftItem,
                         };

                        // Inserts the new block into the Pre/Next chain between the old Pre and
                        // this block.
                        _new.Next = _shift;
                        _new.Pre = _shift.Pre;
                        _shift.Pre = _new;
                        _new.Pre.Next = _new;
                        _shift.Parent.ShiftItems.Insert(index, _new);

                        // The walks in SelectPreShiftItems and SelectNextShiftItems show what the
                        // types mean: Left continues from Pre, Right continues into Next, NoLimit
                        // does both, Full neither. The previous block now continues into the new
                        // one, so it gains the Right side and its right border is removed.
                        if (_new.Pre.Type == LimitType.Left)
                            _new.Pre.Type = LimitType.NoLimit;
                        else if (_new.Pre.Type == LimitType.Full)
                            _new.Pre.Type = LimitType.Right;
                        _new.Pre.BorderThickness = new Thickness(_new.Pre.BorderThickness.Left, 0, 0, 0);
                    }
                    else if ((_shift.Start + _shift.Length).TotalMinutes < 1440 && _shift.Parent.ShiftItems.Count == (index + 1)
                        && _shift.Next != null)
                    {
                        // The last block of a row now ends before 1440 minutes and a Next exists,
                        // so a new block of Next's ShiftItem fills the rest of the row. Example: a
                        // block ending at 1320 gives a new one starting at 1320 and lasting 120.
                        var _new = new LShiftItem(ShiftControlEx.ControlAcutalWidth, _shift.Parent, _shift.IsGap)
                         {
                             Start = _shift.Start + _shift.Length,
                             Type = LimitType.Right,
                             Length = TimeSpan.FromMinutes(1440 - (_shift.Start + _shift.Length).TotalMinutes),
                             BorderThickness = new Thickness(0, 0, 0, 0),
                             IsWeekly = _shift.IsWeekly,
                             ShiftItem = _shift.Next.ShiftItem,
                         };
                        // Links the new block between this block and the old Next.
                        _new.Next = _shift.Next;
                        _new.Pre = _shift;
                        _shift.Next.Pre = _new;
                        _shift.Next = _new;
                        _shift.Parent.ShiftItems.Add(_new);

                        // The old Next now continues from the new block, so it gains the Left side
                        // and loses its left border.
                        if (_new.Next.Type == LimitType.Right)
                            _new.Next.Type = LimitType.NoLimit;
                        else if (_new.Next.Type == LimitType.Full)
                            _new.Next.Type = LimitType.Left;
                        _new.Next.BorderThickness = new Thickness(0, 0, _new.Next.BorderThickness.Right, 0);
                    }
                    else
                    {
                        // The start was dragged to 0 on a block that is not first. Every earlier
                        // block of the row is dropped from the row and from Borders, working from
                        // the back so the indexes stay valid.
                        if (_shift.Start == TimeSpan.Zero && index > 0)
                        {
                            // Kept to reach the block that came before the removed ones.
                            var f = _shift.Parent.ShiftItems[0];
                            for (int i = index - 1; i >= 0; i--)
                            {
                                // Borders is cleaned first because its predicate reads
                                // ShiftItems[i], which RemoveAt would change.
                                Borders.RemoveBy(n => n.Content == _shift.Parent.ShiftItems[i]);
                                _shift.Parent.ShiftItems.RemoveAt(i);
                            }
                            // Relinks to what the first removed block pointed back to; on the first
                            // row there is none.
                            _shift.Pre = f.Pre;
                            if (_shift.Pre != null)
                            {
                                // That block no longer continues into the next one, so it loses
                                // its Right side and gets a right border of 2.
                                f.Pre.Next = _shift;
                                if (_shift.Pre.Type == LimitType.Right)
                                    _shift.Pre.Type = LimitType.Full;
                                else if (_shift.Pre.Type == LimitType.NoLimit)
                                    _shift.Pre.Type = LimitType.Left;
                                _shift.Pre.BorderThickness = new Thickness(_shift.Pre.BorderThickness.Left, 0, 2, 0);
                            }

                        }
                        else if (_shift.Length == TimeSpan.Zero)
                        {
                            // A block dragged to zero length is taken out of the chain and the
                            // row; its Pre no longer continues and gets a right border.
                            if (_shift.Pre != null)
                                _shift.Pre.Next = _shift.Next;
                            if (_shift.Next != null)
                                _shift.Next.Pre = _shift.Pre;
                            if (_shift.Pre != null)
                            {
                                if (_shift.Pre.Type == LimitType.Right)
                                    _shift.Pre.Type = LimitType.Full;
                                else if (_shift.Pre.Type == LimitType.NoLimit)
                                    _shift.Pre.Type = LimitType.Left;
                            }
                            // The predicate reads ShiftItems[index], so it must run before
                            // RemoveAt.
                            Borders.RemoveBy(n => n.Content == _shift.Parent.ShiftItems[index]);
                            _shift.Parent.ShiftItems.RemoveAt(index);
                            if (_shift.Pre != null)
                                _shift.Pre.BorderThickness = new Thickness(_shift.Pre.BorderThickness.Left, 0, 2, 0);


                        }

                        else if ((_shift.Start + _shift.Length).TotalMinutes == 1440 && _shift.Parent.ShiftItems.Count > index + 1)
                        {
                            // The end reached 1440 while later blocks remain in the row. Those
                            // blocks are removed from the back, and this block is relinked to
                            // whatever followed the last of them.
                            var f = _shift.Parent.ShiftItems.Last();
                            for (int i = _shift.Parent.ShiftItems.Count - 1; i > index; i--)
                            {
                                Borders.RemoveBy(n => n.Content == _shift.Parent.ShiftItems[i]);
                                _shift.Parent.ShiftItems.RemoveAt(i);
                            }
                            // On the last row nothing follows.
                            _shift.Next = f.Next;
                            if (_shift.Next != null)
                            {
                                // That next block no longer continues from a previous one, so it
                                // loses its Left side and gets a left border of 2.
                                f.Next.Pre = _shift;
                                if (_shift.Next.Type == LimitType.NoLimit)
                                    _shift.Next.Type = LimitType.Right;
                                else if (_shift.Next.Type == LimitType.Left)
                                    _shift.Next.Type = LimitType.Full;
                                _shift.Next.BorderThickness = new Thickness(2, 0, _shift.Next.BorderThickness.Right, 0);
                            }
                        }


                    }

                    // Next the underlying ShiftItem is adjusted. AnchorRight moved the start, and
                    // the difference is rounded to whole minutes, up when its seconds part is 50
                    // or more: 12 min 50 s gives 13, while 12 min 49 s gives 12.
                    if (ControlSelectedItem == ControlSelected.AnchorRight)
                    {
                        if (_shift.Pre == null)
                        {
                            // With no previous block, the block's Start is compared with the full
                            // ShiftItem.Start. The ShiftItem starts earlier and grows by that
                            // amount, and its work items move the other way to stay put.
                            var diff = _shift.ShiftItem.Start - _shift.Start;
                            if (diff.Seconds >= 50)
                                diff = TimeSpan.FromMinutes((long)diff.TotalMinutes + 1);
                            else
                                diff = TimeSpan.FromMinutes((long)diff.TotalMinutes);
                            _shift.ShiftItem.Start = _shift.ShiftItem.Start - diff;
                            _shift.ShiftItem.Length = _shift.ShiftItem.Length + diff;

                            foreach (var item in _shift.ShiftItem.WorkItems)
                                item.Start = item.Start.Add(diff);
                        }
                        else
                        {
                            // With a previous block, only the time of day of ShiftItem.Start is
                            // compared, found by subtracting its whole days. The previous block's
                            // ShiftItem shrinks by what this one grows.
                            var difff = (_shift.ShiftItem.Start - new TimeSpan(_shift.ShiftItem.Start.Days, 0, 0, 0)) - _shift.Start;
                            if (difff.Seconds >= 50)
                                difff = TimeSpan.FromMinutes((long)difff.TotalMinutes + 1);
                            else
                                difff = TimeSpan.FromMinutes((long)difff.TotalMinutes);

                            _shift.ShiftItem.Start = _shift.ShiftItem.Start - difff;
                            _shift.ShiftItem.Length = _shift.ShiftItem.Length + difff;

                            _shift.Pre.ShiftItem.Length = _shift.Pre.ShiftItem.Length - difff;

                            foreach (var item in _shift.ShiftItem.WorkItems)
                                item.Start = item.Start.Add(difff);
                        }
                    }
                    else
                    {
                        // Otherwise the end moved, which shows as a change in the following
                        // block's start. This ShiftItem loses what the next one gains, and the
                        // next one's work items shift to stay put.
                        if (_shift.Next != null)
                        {
                            var difff = (_shift.Next.ShiftItem.Start - new TimeSpan(_shift.Next.ShiftItem.Start.Days, 0, 0, 0)) - _shift.Next.Start;
                            if (difff.Seconds >= 50)
                                difff = TimeSpan.FromMinutes((long)difff.TotalMinutes + 1);
                            else
                                difff = TimeSpan.FromMinutes((long)difff.TotalMinutes);

                            // A next shift starting exactly at 00:00 has a time of day of 0, so
                            // 1440 minutes are added; a difference of -30 minutes becomes 1410.
                            if (_shift.Next.ShiftItem.Start.Hours == 0 && _shift.Next.ShiftItem.Start.Minutes == 0)
                                difff = TimeSpan.FromMinutes(1440 + difff.TotalMinutes);

                            _shift.ShiftItem.Length = _shift.ShiftItem.Length - difff;

                            _shift.Next.ShiftItem.Start = _shift.Next.ShiftItem.Start - difff;
                            _shift.Next.ShiftItem.Length = _shift.Next.ShiftItem.Length + difff;
                            foreach (var item in _shift.Next.ShiftItem.WorkItems)
                                item.Start = item.Start.Add(difff);
                        }
                        else
                        {
                            // With no following block, the ShiftItem's length is the sum of this
                            // block and the blocks before it that belong to the same ShiftItem;
                            // blocks of 120 and 480 minutes give 600.
                            var r = _shift;
                            var rr = TimeSpan.Zero;
                            do
                            {
                                rr += r.Length;
                                r = r.Pre;
                            } while (r != null && r.ShiftItem == _shift.ShiftItem);
                            _shift.ShiftItem.Length = rr;
                        }
                    }
                    if(ShiftItemChanged != null)
                        ShiftItemChanged(this, new ShiftItemChangedEcentargs(false));
                    _shift.OnShiftItemChanged();
                }
                else if (DownSelected.Content is LWorkItem)
                {
                    if (ShiftItemChanged != null)
                        ShiftItemChanged(this, new ShiftItemChangedEcentargs(true));
                    var _work = (DownSelected.Content as LWorkItem);
                    // Whole-item move: the start shifts by the net change and the length is taken
                    // from the view.
                    if (ControlSelectedItem == ControlSelected.WorkItem)
                    {
                        _work.WorkItem.Start += _work.DiffValue;
                        _work.WorkItem.Length = _work.Length;
                    }
                    else if (ControlSelectedItem == ControlSelected.AnchorRight)
                    {
                        // Start moved and end kept: a DiffValue of -15 minutes makes the WorkItem
                        // start 15 minutes earlier and last 15 minutes longer.
                        _work.WorkItem.Start += _work.DiffValue;
                        _work.WorkItem.Length -= _work.DiffValue;
                    }
                    else
                    {
                        // End moved: a Full item takes the view length and a Left item adds
                        // DiffValue; other types are not written.
                        if (_work.Type == LimitType.Full)
                        {
                            _work.WorkItem.Length = _work.Length;
                        }
                        else if (_work.Type == LimitType.Left)
                        {
                            _work.WorkItem.Length += _work.DiffValue;
                        }
                    }
                    if(ShiftItemChanged != null)
                        ShiftItemChanged(this, new ShiftItemChangedEcentargs(false));
                    // Reset so the next drag accumulates from zero.
                    _work.DiffValue = TimeSpan.Zero;
                    _work.OnWorkItemChanged();

                }
            }
        }

        /// <summary>
        /// Completes a click on this control. Releases from elements whose DataContext type differs
        /// from the content's type are ignored, so a nested item of the other kind is not handled
        /// here. A release while ResizeAction is still set only clears it and leaves UpSelected
        /// unchanged. Otherwise a press and release on the same control selects its item, after
        /// clearing every other selection, unless it is already selected.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            var source = (e.OriginalSource) as FrameworkElement;
            if (Content.GetType() == source.DataContext.GetType())
            {
                Cursor = Cursors.Hand;
                if (ResizeAction)
                {
                    ResizeAction = false;
                    return;
                }
                
                UpSelected = this;
                if (UpSelected == DownSelected)
                {
                    if (Content is LShiftItem)
                    {
                        var _shift = Content as LShiftItem;
                        if (!_shift.IsSelected)
                        {
                           DeselectAll();
                        _shift.IsSelected = true;

                        // The selection spreads along the chain in the directions this block
                        // continues: Left backwards, Right forwards, NoLimit both ways.
                        if (_shift.Type == LimitType.Left)
                        {
                            SelectPreShiftItems();
                        }
                        else if (_shift.Type == LimitType.Right)
                        {
                            SelectNextShiftItems();
                        }
                        else if (_shift.Type == LimitType.NoLimit)
                        {
                            SelectPreShiftItems();
                            SelectNextShiftItems();
                        }
                        }
                    }
                    else
                    {
                        var _work = Content as LWorkItem;
                        if (!_work.IsSelected)
                        {
                             DeselectAll();
                        _work.IsSelected = true;

                        // The same spreading, over the work items of neighbouring blocks.
                        if (_work.Type == LimitType.Left)
                        {
                            SelectPreWorkItems();
                        }
                        else if (_work.Type == LimitType.Right)
                        {
                            SelectNextWorkItems();
                        }
                        else if (_work.Type == LimitType.NoLimit)
                        {
                            SelectPreWorkItems();
                            SelectNextWorkItems();
                        }
                        }
                       
                    }
                }
            }
        }
        /// <summary>
        /// Shows the resize cursor over an anchor during a drag and the hand cursor otherwise.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (ResizeAction)
            {
                if (ControlSelectedItem != ControlSelected.ShiftItem && ControlSelectedItem != ControlSelected.WorkItem)
                    Cursor = Cursors.SizeWE;
                else
                    Cursor = Cursors.Hand;
            }
            else
                Cursor = Cursors.Hand;
        }
        /// <summary>
        /// Values are read from the pressed element's Tag as integers, so the order fixes the
        /// meaning: 0 AnchorRight, 1 AnchorLeft, 2 WorkItem, 3 ShiftItem.
        /// </summary>
        private enum ControlSelected : byte
        {
            AnchorRight,
            AnchorLeft,
            WorkItem,
            ShiftItem
        }

        /// <summary>
        /// Records a press: the pressed part, the position relative to RootElement, and this
        /// control as DownSelected. Marking the event handled keeps it from reaching enclosing
        /// elements.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;

            var source = (e.OriginalSource) as FrameworkElement;
            ControlSelectedItem = (ControlSelected)Convert.ToInt32(source.Tag);
            LastPosition = e.GetPosition(RootElement);
            DownSelected = this;
            // A drag starts only when this control was the last one clicked; a first press only
            // prepares the click that selects it.
            if (DownSelected == UpSelected)
            {
                ResizeAction = true;
            }
        }

        /// <summary>
        /// Clears the selection on every registered shift block and on each of its work items. The
        /// code adds to Borders only controls whose content is a shift.
        /// </summary>
        private static void DeselectAll()
        {
            foreach (var item3 in ContentControlEx.Borders)
            {
                var l = item3.Content as LShiftItem;
                l.IsSelected = false;
                if (l.WorkItems != null)
                {
                    foreach (var item in l.WorkItems)
                    {
                        item.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Walks back from this block, selecting blocks until the chain stops continuing. A Full
        /// block is left unselected and ends the walk, a Right block is selected and ends it, and
        /// Left and NoLimit blocks are selected and the walk goes on.
        /// </summary>
        private void SelectPreShiftItems()
        {
            var current = (Content as LShiftItem).Pre;
            while (current != null)
            {
                if (current.Type == LimitType.Full)
                    return;
                else if (current.Type == LimitType.Right)
                {
                    current.IsSelected = true;
                    return;
                }
                else
                    current.IsSelected = true;

                current = current.Pre;
            }
        }
        /// <summary>
        /// The mirror walk forward, stopping at Full, or at Left after selecting it.
        /// </summary>
        private void SelectNextShiftItems()
        {
            var current = (Content as LShiftItem).Next;
            while (current != null)
            {
                if (current.Type == LimitType.Full)
                    return;
                else if (current.Type == LimitType.Left)
                {
                    current.IsSelected = true;
                    return;
                }
                else
                    current.IsSelected = true;

                current = current.Next;
            }
        }
        /// <summary>
        /// Walks the previous blocks taking the last work item of each, with the same stop rules;
        /// Last() throws on a block with no work items.
        /// </summary>
        private void SelectPreWorkItems()
        {
            var current = (Content as LWorkItem).Parent.Pre;
            while (current != null)
            {
                var item = current.WorkItems.Last();
                if (item.Type == LimitType.Full)
                    return;
                else if (item.Type == LimitType.Right)
                {
                    item.IsSelected = true;
                    return;
                }
                else
                    item.IsSelected = true;

                current = current.Pre;
            }
        }
        /// <summary>
        /// Forward walk over the first work item of each following block; First() requires each
        /// visited block to have one.
        /// </summary>
        private void SelectNextWorkItems()
        {
            var current = (Content as LWorkItem).Parent.Next;
            while (current != null)
            {
                var item = current.WorkItems.First();
                if (item.Type == LimitType.Full)
                    return;
                else if (item.Type == LimitType.Left)
                {
                    item.IsSelected = true;
                    return;
                }
                else
                    item.IsSelected = true;

                current = current.Next;
            }
        }
        /// <summary>
        /// Searches the ancestors starting at the grandparent, since the parent is stepped over
        /// before the first test. It returns the first ChildWindow or UserControl that is not a
        /// ShiftControlEx, or null.
        /// </summary>
        private UIElement GetRootControl()
        {
            UIElement root = null;
            var parent = VisualTreeHelper.GetParent(this);
            while (parent != null)
            {
                parent = VisualTreeHelper.GetParent(parent);

                if ((parent is ChildWindow || parent is UserControl) && !(parent is ShiftControlEx))
                {
                    root = parent as UIElement;
                    break;
                }
            }
            return root;
        }

        /// <summary>
        /// Clears the shared root, so the next control given an item looks one up again and
        /// attaches the handlers there.
        /// </summary>
        public static void Dispose()
        {
            RootElement = null;
        }

    }
    /// <summary>
    /// State is true when raised before a change is written and false after it.
    /// </summary>
    public class ShiftItemChangedEcentargs : EventArgs
    {
        public ShiftItemChangedEcentargs(bool state)
        {
            this.State = state;
        }

        public bool State { get; private set; }
    }
}
