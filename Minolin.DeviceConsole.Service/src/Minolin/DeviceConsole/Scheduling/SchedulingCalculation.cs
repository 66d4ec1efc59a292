/*
 * Keeps a set of groups arranged as a parent tree and raises SchedulingEvent with each group's ID
 * at the times its schedule yields. Initialize builds the tree, where groups whose schedule type
 * has the Deactive flag take their parent's schedule. It then fills a sorted map from millisecond
 * offsets after a start time to the IDs due at each offset, with key 0 holding groups that have no
 * schedule. A one-shot System.Threading.Timer is armed for the first key after 0; its callback
 * runs the handlers for that key, drops the key, rebuilds the map from a new start time when fewer
 * than two keys remain, and re-arms. AddGroup, DeleteGroup and EditGroup update the list, tree and
 * map in place, merge offsets closer than MaxDelayTime and re-arm the timer that Initialize
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Minolin.DeviceConsole.Scheduling
{
    using Minolin.DeviceConsole.ClientSocket;

    public class SchedulingCalculation
    {

        /// <summary>
        /// Root groups (ParentID null or 0), each linked to its children through SubGroups by
        /// CreateGroupTree.
        /// </summary>
        List<Group> prvTreeGroup;
        /// <summary>
        /// Flat list of every group; it is the source whenever the map is rebuilt and for looking
        /// groups up by ID.
        /// </summary>
        List<Group> prvListGroup;
        /// <summary>
        /// Maps a millisecond offset from prvStartTime to the sorted IDs due then; key 0 holds
        /// unscheduled groups and is never chosen by SetTimer, so those IDs are not dispatched.
        /// </summary>
        SortedList<long, List<int>> prvTickTimerGroup;

        Timer prvTimer;
        /// <summary>
        /// Key the timer is currently armed for; TimerCallback dispatches exactly this key when it
        /// fires.
        /// </summary>
        long prvLastDueTimer = 0;
        /// <summary>
        /// Start time in DateTime ticks of 100 ns; elapsed milliseconds are (now - start) / 10000.
        /// </summary>
        long prvStartTime = 0;
        bool prvCallingEvent = false;

        /// <summary>
        /// Combined handler delegate behind SchedulingEvent; null while nobody is subscribed, which
        /// TimerCallback checks.
        /// </summary>
        SchedulingCallback prvSchedulingEvent;

        public SchedulingCalculation()
        {
            prvListGroup = new List<Group>();
            prvTreeGroup = new List<Group>();
            prvTickTimerGroup = new SortedList<long, List<int>>();
        }

        /// <summary>
        /// Must run before AddGroup, DeleteGroup or EditGroup, since it creates the timer they
        /// re-arm. The tree is built first so Deactive groups already carry their parent's schedule
        /// when groups are bucketed by schedule; GroupBy uses the Scheduling objects' own equality,
        /// and the null bucket goes under key 0.
        /// </summary>
        public void Initialize(List<Group> groups)
        {

            CreateGroupTree(groups);
            // Group By Scheduling
            var resultScheduling = groups.GroupBy(n => n.Scheduling);
            
            prvListGroup = groups;
            prvStartTime = DateTime.Now.Ticks;

            // Calculate Group Scheduling Time Period in Plus
            foreach (var item in resultScheduling)
                SetScheduling(item.Key, item.Select(n => n.ID).ToList());

            // MaxDelayTime is read here, so a value set after Initialize only affects later
            // merges; at its default of zero no keys merge.
            DeleteSchedulingTimeLowerWhenDelay();

            // The Timer(callback) constructor leaves the timer unarmed; SetTimer(0) arms it
            // because no time has passed since prvStartTime, and with no key besides 0 it stays
            // unarmed.
            prvTimer = new Timer(TimerCallback);
            SetTimer(0);
        }

        /// <summary>
        /// Iterative pre-order walk from the roots using two parallel stacks: the index of the node
        /// entered and the parent group of that level. Parents are visited before children, so a
        /// Deactive child copies a schedule its parent has already resolved, and a chain of
        /// Deactive groups ends up with the nearest scheduled ancestor's schedule, or null at the
        /// root.
        /// </summary>
        private void CreateGroupTree(List<Group> groups)
        {
            // A null ParentID maps to 0, so key 0 collects the roots; a group whose parent ID
            // matches no group is not reached by the walk.
            var listParent = groups.GroupBy(n => n.ParentID.GetValueOrDefault()).ToDictionary(n => n.Key);

            Stack<int> stack = new Stack<int>();
            Stack<Group> stackGroup = new Stack<Group>();

            if (listParent.ContainsKey(0))
            {
                var tempGroup = listParent[0].ToList();

                prvTreeGroup = tempGroup;

                int countGroup = tempGroup.Count;
                Group group = null;
                for (int i = 0; i < countGroup; i++)
                {
                    // The SubGroups == null test keeps a node from being entered twice: after
                    // unwinding the loop may revisit it, and by then its SubGroups is set.
                    if (listParent.ContainsKey(tempGroup[i].ID) && tempGroup[i].SubGroups == null)
                    {
                        // A node with children counts as having its own schedule unless the
                        // Deactive flag makes it inherit.
                        tempGroup[i].HasAccess = false;
                        if ((tempGroup[i].Scheduling?.Type & ScheduleType.Deactive) == ScheduleType.Deactive)
                        {
                            tempGroup[i].HasAccess = true;
                            if (group != null)
                                tempGroup[i].Scheduling = group.Scheduling;
                            else
                                tempGroup[i].Scheduling = null;
                        }
                        stackGroup.Push(group);
                        group = tempGroup[i];
                        tempGroup = listParent[tempGroup[i].ID].ToList();

                        // SubGroups gets its own list of the children, separate from the tempGroup
                        // list used for iterating.
                        group.SubGroups = tempGroup.Select(n => n).ToList();
                        stack.Push(i);
                        countGroup = tempGroup.Count;
                        // Setting -1 lets the loop's increment start the child level at index 0.
                        i = -1;
                    }
                    else
                    {
                        if ((tempGroup[i].Scheduling?.Type & ScheduleType.Deactive) == ScheduleType.Deactive)
                        {
                            tempGroup[i].HasAccess = true;
                            // Set Scheduling parent
                            if (group != null)
                                tempGroup[i].Scheduling = group.Scheduling;
                            else
                                tempGroup[i].Scheduling = null;
                        }

                        // After the last node of a level, the parent level and the index of the
                        // node that was entered are restored; the increment then moves to that
                        // node's next sibling.
                        if (i == countGroup - 1 && stackGroup.Count != 0)
                        {
                            // for pop in sub
                            group = stackGroup.Pop();

                            // A popped null means the parent level is the root level, stored under
                            // key 0.
                            tempGroup = listParent[group?.ID ?? 0].ToList();
                            i = stack.Pop();
                            countGroup = tempGroup.Count;
                            // If the restored node was last in its level, i-- makes the loop
                            // revisit it; it now has SubGroups, so it takes this else branch and
                            // unwinds one more level. Example: roots [A], A's children [B], B's
                            // children [C]: after C, i returns to 0 at B's level, B is revisited,
                            // and the walk pops to the root level and ends.
                            if (i == countGroup - 1 && stack.Count > 0)
                                i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Minimum spacing in milliseconds between non-zero keys; a key closer than this to the one
        /// before it is folded into that one.
        /// </summary>
        public TimeSpan MaxDelayTime { get; set; }

        /// <summary>
        /// Adds the IDs under every offset the schedule yields from prvStartTime, or under key 0
        /// when the schedule is null; each touched list ends sorted and without duplicates.
        /// </summary>
        private void SetScheduling(Scheduling scheduling, List<int> groupIDs)
        {
            if (prvTickTimerGroup == null)
            {
                prvTickTimerGroup = new SortedList<long, List<int>>();
            }

            if (scheduling != null)
            {
                // The returned values are used directly as keys, that is as millisecond offsets
                // that SetTimer compares with elapsed milliseconds.
                var timePeriod = scheduling.GetTimePeriods(new DateTime(prvStartTime), 7);

                foreach (var item in timePeriod)
                {
                    if (!prvTickTimerGroup.ContainsKey(item))
                    {
                        // A new key stores the groupIDs list itself, so within this loop several
                        // keys can hold the same list; the Distinct().ToList() below gives each
                        // key its own copy, so a later AddRange on one key leaves the others
                        // unchanged.
                        prvTickTimerGroup.Add(item, groupIDs);
                    }
                    else
                    {
                        prvTickTimerGroup[item].AddRange(groupIDs);
                    }
                    prvTickTimerGroup[item].Sort();
                    prvTickTimerGroup[item] = prvTickTimerGroup[item].Distinct().ToList();
                }
            }
            else
            {
                // Sorted before storing because, when key 0 is new, this list itself becomes key
                // 0's list.
                groupIDs.Sort();
                if (prvTickTimerGroup.ContainsKey(0))
                {
                    prvTickTimerGroup[0].AddRange(groupIDs);
                    prvTickTimerGroup[0] = prvTickTimerGroup[0].Distinct().ToList();
                }
                else
                    prvTickTimerGroup.Add(0, groupIDs);
            }
        }

        /// <summary>
        /// Walks the keys in order and folds each key's successor into it when key + MaxDelayTime
        /// exceeds the successor, then checks the same key again against its new neighbour through
        /// i--. Example with MaxDelayTime 5 s and keys 0, 1000, 3000, 9000: 3000 folds into 1000
        /// because 6000 &gt; 3000, then 6000 &lt; 9000 keeps 9000. Keys.Count is read again on each
        /// pass as removals shrink it.
        /// </summary>
        private void DeleteSchedulingTimeLowerWhenDelay()
        {
            for (int i = 0; i < (prvTickTimerGroup.Keys.Count - 1); i++)
            {
                // A key of 0 is skipped, so its unscheduled IDs are not joined to the next timed
                // key.
                if (prvTickTimerGroup.Keys[i] != 0 && (prvTickTimerGroup.Keys[i] + MaxDelayTime.TotalMilliseconds) > prvTickTimerGroup.Keys[i + 1])
                {
                    long firstItemKey = prvTickTimerGroup.Keys[i];
                    long secondItemKey = prvTickTimerGroup.Keys[i + 1];

                    prvTickTimerGroup[firstItemKey].AddRange(prvTickTimerGroup[secondItemKey]);
                    prvTickTimerGroup[firstItemKey].Sort();
                    prvTickTimerGroup[firstItemKey] = prvTickTimerGroup[firstItemKey].Distinct().ToList();
                    prvTickTimerGroup.Remove(secondItemKey);
                    i--;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when the one-shot timer fires: dispatches the IDs under
        /// prvLastDueTimer, then re-arms through SetTimer, logging any exception instead of letting
        /// it leave the timer thread.
        /// </summary>
        private void TimerCallback(object timer)
        {
            try
            {
                // Calling event if exist time period
                if (prvTickTimerGroup.ContainsKey(prvLastDueTimer))
                {
                    // A copy is iterated, so a handler that edits the map does not change the list
                    // being walked.
                    var groupIDs = prvTickTimerGroup[prvLastDueTimer].ToList();
                    // Reading the delegate once keeps one fixed handler set for the whole batch
                    // even if subscribers change meanwhile.
                    var groups = prvSchedulingEvent;

                    prvCallingEvent = true;
                    // Handlers run one after another on the timer thread. A handler that throws
                    // is logged and the rest of this batch still runs.
                    Service.Program.Logger.AddLog(string.Format("schedulingEvent Start For {0} groups", groupIDs?.Count), Solmevel.LoggingLevel.Verbose);
                    foreach (var group in groupIDs)
                    {
                        if (groups != null)
                        {
                            Service.Program.Logger.AddLog(string.Format("schedulingEvent Date and Time : {0} Group = {1}", DateTime.Now, prvListGroup.FirstOrDefault(n => n.ID == group)?.Name ?? ""), Solmevel.LoggingLevel.Verbose);
                            try
                            {
                                groups(group);
                            }
                            catch (Exception ex)
                            {
                                Service.Program.Logger.AddLog("schedulingEvent Handler Exception", ex, Solmevel.LoggingLevel.Verbose);
                            }
                        }
                    }
                    prvCallingEvent = false;

                    // Remove Group Schedult That exist run Event
                    prvTickTimerGroup.Remove(prvLastDueTimer);
                }


                // NowTime Calculation
                var nowTick = (DateTime.Now.Ticks - prvStartTime) / 10000;
                

                // if count tickTimerGroup is less than two record calc again
                if (prvTickTimerGroup.Count < 2)
                {
                    // Group By Scheduling
                    var resultScheduling = prvListGroup.GroupBy(n => n.Scheduling);

                    // The new keys are offsets from the new start, so the elapsed time restarts at
                    // 0.
                    prvStartTime = DateTime.Now.Ticks;
                    nowTick = 0;
                    // Calculate Group Scheduling Time Period in Plus
                    foreach (var item in resultScheduling)
                        SetScheduling(item.Key, item.Select(n => n.ID).ToList());
                }

                // Set Timer
                SetTimer(nowTick);
            }
            catch (Exception ex)
            {
                Service.Program.Logger.AddLog("schedulingEvent Timer Callback Exception", ex, Solmevel.LoggingLevel.Verbose);
            }

        }

        /// <summary>
        /// Adds one group to the list, its parent's SubGroups and the map, then merges close keys
        /// and re-arms; First throws InvalidOperationException when ParentID names no group in the
        /// list.
        /// </summary>
        public void AddGroup(Group group)
        {
            prvListGroup.Add(group);

            /// Set To SubGroup in Parent
            Group groupparent = null;
            if (group.ParentID.HasValue)
            {
                groupparent = prvListGroup.First(n => n.ID == group.ParentID.Value);
                if (groupparent.SubGroups == null)
                    groupparent.SubGroups = new List<Group>();
                groupparent.SubGroups.Add(group);
            }

            // Set TickTimerGroup
            if (group.Scheduling != null)
            {
                // A Deactive group takes its parent's schedule and is added to every key already
                // listing the parent, without computing periods again; with no parent the ID is
                // compared with null, so no key matches and it joins none.
                if ((group.Scheduling?.Type & ScheduleType.Deactive) == ScheduleType.Deactive)
                {
                    group.Scheduling = groupparent?.Scheduling;
                    foreach (var item in prvTickTimerGroup.Where(n => n.Value.Any(s => s == groupparent?.ID)))
                    {
                        item.Value.Add(group.ID);
                    }
                }
                else if ((group.Scheduling?.Type & ScheduleType.ForceActive) == ScheduleType.ForceActive)
                {
                    // A ForceActive schedule gets its own periods; any other non-null schedule
                    // type adds no keys in this method.
                    SetScheduling(group.Scheduling, new List<int>() { group.ID });

                    DeleteSchedulingTimeLowerWhenDelay();

                    int index = prvTickTimerGroup.IndexOfKey(0) + 1;
                    if (prvTickTimerGroup.Keys.Count > index)
                    {
                        prvLastDueTimer = prvTickTimerGroup.Keys[index];
                        prvTimer.Change(prvLastDueTimer, -1);
                    }
                }
            }
            else
            {
                // Unscheduled groups go under key 0, which SetTimer never selects.
                if (!prvTickTimerGroup.ContainsKey(0))
                    prvTickTimerGroup.Add(0, new List<int>());
                prvTickTimerGroup[0].Add(group.ID);
            }

            DeleteSchedulingTimeLowerWhenDelay();

            // NowTime Calculation
            var nowTick = (DateTime.Now.Ticks - prvStartTime) / 10000;

            SetTimer(nowTick);
        }

        /// <summary>
        /// Removes the stored group with the same ID from its parent's SubGroups and the list, then
        /// takes the ID out of every key holding it; children are left in place.
        /// </summary>
        public void DeleteGroup(Group group)
        {
            var groupS = prvListGroup.FirstOrDefault(n => n.ID == group.ID);

            // Remove From prvListGroup
            if (groupS.ParentID.HasValue)
            {
                var groupp = prvListGroup.FirstOrDefault(n => n.ID == group.ParentID.Value);
                groupp.SubGroups.Remove(groupS);
                prvListGroup.Remove(groupS);
            }
            else
                prvListGroup.Remove(groupS);


            if (groupS.Scheduling != null)
            {
                // ToList takes a snapshot because removing a key while enumerating the SortedList
                // through Where would throw.
                var timerExist = prvTickTimerGroup.Where(n => n.Value.Any(s => s == groupS.ID)).ToList();
                foreach (var item in timerExist)
                {
                    item.Value.Remove(group.ID);
                    if (item.Value.Count == 0)
                        prvTickTimerGroup.Remove(item.Key);
                    if (prvLastDueTimer == item.Key)
                    {
                        int index = prvTickTimerGroup.IndexOfKey(0) + 1;
                        if (prvTickTimerGroup.Keys.Count > index)
                        {
                            prvLastDueTimer = prvTickTimerGroup.Keys[index];
                            prvTimer.Change(prvLastDueTimer, -1);
                        }
                    }
                }
            }

            DeleteSchedulingTimeLowerWhenDelay();

            // NowTime Calculation
            var nowTick = (DateTime.Now.Ticks - prvStartTime) / 10000;

            SetTimer(nowTick);
        }

        /// <summary>
        /// Applies an edited copy to the stored group with the same ID. From the old and new
        /// schedules and parents it sets four flags: scheduleDelete and scheduleAdd take the group
        /// and its inheriting descendants out of or into key 0, parentDelete removes them from
        /// every key holding the group's ID, and parentAdd files them under the new effective
        /// schedule's periods. It then moves the group in the tree, applies the flags in that
        /// order, copies the edited fields, merges keys and re-arms.
        /// </summary>
        public void EditGroup(Group group)
        {
            var groupS = prvListGroup.First(n => n.ID == group.ID);
            Group groupParentS = null;
            Group groupParent = null;
            bool parentAdd = false;
            bool scheduleAdd = false;
            // 0 For Delete parent
            // after 0 For Add Timer
            bool parentDelete = false;
            bool scheduleDelete = false;
            List<int> childIDs = new List<int>();

            if (groupS.ParentID.HasValue)
            {
                groupParentS = prvListGroup.FirstOrDefault(n => n.ID == groupS.ParentID.Value);
            }

            if (group.ParentID.HasValue)
            {
                // if change parent
                if (group.ParentID == groupS.ParentID)
                {
                    groupParent = groupParentS;
                }
                else
                {
                    groupParent = prvListGroup.FirstOrDefault(n => n.ID == group.ParentID.Value);
                }
            }

            // The group inherited before and still does, so only a change of parent matters.
            // Example: old parent unscheduled and new parent scheduled sets parentAdd and also
            // scheduleAdd.
            if ((group.Scheduling?.Type & ScheduleType.Deactive) == ScheduleType.Deactive && groupS.HasAccess)
            {
                // if parent was changed
                if (group.ParentID != groupS.ParentID)
                {
                    if (groupParentS?.Scheduling?.Type != null)
                    {
                        parentDelete = true;
                    }
                    if (groupParent?.Scheduling?.Type != null)
                    {
                        parentAdd = true; 
                    }

                    if (!parentDelete && parentAdd)
                    {
                        scheduleAdd = true;
                    }
                    else if(!parentAdd)
                    {
                        scheduleAdd = true;
                    }
                }
            }
            else
            {
                if (groupS.Scheduling?.Type != null && group.Scheduling?.Type == null)
                {
                    parentDelete = true;
                    scheduleAdd = true;
                }
                else if (groupS.Scheduling?.Type != null && group.Scheduling?.Type != null)
                {
                    // Equals decides whether a changed schedule needs new periods; an equal
                    // schedule leaves the map untouched.
                    if (!groupS.Scheduling.Equals(group.Scheduling))
                    {
                        parentDelete = true;
                        parentAdd = true;
                    }
                }
                else if ((group.Scheduling?.Type & ScheduleType.Deactive) == ScheduleType.Deactive && groupS.Scheduling?.Type != null)
                {
                    if (groupParent.Scheduling?.Type == null)
                    {
                        parentDelete = true;
                        scheduleAdd = true;
                    }
                    else if (!groupS.Scheduling.Equals(groupParent.Scheduling))
                    {
                        parentDelete = true;
                        parentAdd = true;
                    }
                }
                else if ((group.Scheduling?.Type & ScheduleType.Deactive) == ScheduleType.Deactive && groupS.Scheduling?.Type == null)
                {
                    // An unscheduled group that now inherits leaves key 0 only when the new parent
                    // has a schedule to give it.
                    if (groupParent != null && groupParent.Scheduling?.Type != null)
                    {
                        parentAdd = true;
                        scheduleDelete = true;
                    }
                }
                else if (group.Scheduling?.Type != null && groupS.Scheduling?.Type == null)
                {
                    parentAdd = true;
                    scheduleDelete = true;
                }
            }

            // The Deactive schedule is replaced with the new parent's before parentAdd runs, so
            // SetScheduling computes periods from the parent's schedule; at the root it becomes
            // null.
            if ((group.Scheduling?.Type & ScheduleType.Deactive) == ScheduleType.Deactive)
            {
                group.Scheduling = groupParent?.Scheduling;
                group.HasAccess = true;
            }
            else
                group.HasAccess = false;

            // The stored instance moves in the tree; a new parent whose SubGroups is still null is
            // not given the group.
            if (groupParent?.ID != groupParentS?.ID)
            {
                if (groupParentS == null)
                    prvTreeGroup.Remove(groupS);
                else
                {
                    var subGroups = groupParentS.SubGroups;
                    if(subGroups != null)
                        subGroups.Remove(groupS);
                }

                if (groupParent == null)
                    prvTreeGroup.Add(groupS);
                else
                {
                    var subGroups = groupParent.SubGroups;
                    if (subGroups != null)
                        subGroups.Add(groupS);
                }
            }
            
            if (parentDelete || parentAdd || scheduleDelete || scheduleAdd)
            {


                // Collects descendants that inherit (HasAccess), going down only through them,
                // since they share this group's timing. Example: children B, which inherits and
                // has an inheriting child D, and C, with its own schedule, give childIDs [B, D];
                // C's subtree is skipped.
                ScanTheTree(groupS, n => 
                {
                    if (n.HasAccess)
                    {
                        childIDs.Add(n.ID);
                        return true;
                    }
                    else
                        return false;
                });
            }

            if (scheduleDelete)
            {
                if(prvTickTimerGroup.ContainsKey(0))
                {
                    prvTickTimerGroup[0].Remove(group.ID);
                    foreach (var item in childIDs)
                    {
                        prvTickTimerGroup[0].Remove(item);
                    }
                }
            }

            if (scheduleAdd)
            {
                if (!prvTickTimerGroup.ContainsKey(0))
                {
                    prvTickTimerGroup.Add(0, new List<int>());
                }

                prvTickTimerGroup[0].Add(group.ID);
                prvTickTimerGroup[0].AddRange(childIDs);
            }

            // After 0 for Parent Set
            // This Condition worked when change Parent Group For Cancellation Schedules
            if (parentDelete)
            {
                // Where is lazy over the SortedList, so emptied keys are gathered in removeKey and
                // removed after the loop; removing them during enumeration would throw.
                var smallerTime = prvTickTimerGroup.Where(n => n.Value.Any(s => s == group.ID));
                // Create List Event
                List<long> removeKey = new List<long>();
                foreach (var item in smallerTime)
                {
                    item.Value.Remove(group.ID);

                    foreach (var child in childIDs)
                    {
                        item.Value.Remove(child);
                    }

                    if (item.Value.Count == 0)
                    {
                        removeKey.Add(item.Key);
                    }
                }
                // Remove key event in TickGroups
                foreach (var item in removeKey)
                {
                    prvTickTimerGroup.Remove(item);
                }
            }

            if (parentAdd)
            {
                // The group's own ID joins its descendants so all get the same new periods.
                childIDs.Add(group.ID);

                SetScheduling(group.Scheduling, childIDs);
            }

            // The stored instance is updated rather than replaced because the list, the tree and
            // SubGroups all reference it.
            groupS.Scheduling = group.Scheduling;
            groupS.Name = group.Name;
            groupS.ParentID = group.ParentID;
            groupS.HasAccess = group.HasAccess;


            DeleteSchedulingTimeLowerWhenDelay();

            // NowTime Calculation
            var nowTick = (DateTime.Now.Ticks - prvStartTime) / 10000;

            SetTimer(nowTick);

        }

        /// <summary>
        /// Subscribers get one call per group ID when that group's offset is reached, in sequence
        /// on the timer thread.
        /// </summary>
        public event SchedulingCallback SchedulingEvent
        {
            add
            {
                prvSchedulingEvent += value;
            }
            remove
            {
                prvSchedulingEvent -= value;
            }
        }

        /// <summary>
        /// For Each To Tree 
        /// When Return False Break
        /// </summary>
        /// <param name="group"></param>
        /// <param name="func"></param>
        private void ScanTheTree(Group group, Func<Group, bool> func)
        {
            // Iterative pre-order walk over the descendants of group; group itself is not passed
            // to func. One stack holds the parent of each level entered, the other the index of
            // the child entered there.
            Stack<int> stack = new Stack<int>();
            Stack<Group> stackGroup = new Stack<Group>();

            Group tempGroup = group;

            // A null group or null SubGroups gives a count of 0, so nothing is visited.
            int countGroup = (tempGroup?.SubGroups?.Count).GetValueOrDefault();
            for (int i = 0; i < countGroup; i++)
            {
                // func runs once for every node; the walk goes down into a node only when it has
                // subgroups and func returned true for it.
                bool hasSubGroups = (tempGroup.SubGroups[i].SubGroups?.Count).GetValueOrDefault() > 0;
                if (func(tempGroup.SubGroups[i]) && hasSubGroups)
                {
                    /// Push in Upper Level
                    stackGroup.Push(tempGroup);

                    tempGroup = tempGroup.SubGroups[i];
                    stack.Push(i);
                    countGroup = (tempGroup?.SubGroups?.Count).GetValueOrDefault();
                    i = -1;
                }
                else
                {
                    // A while rather than an if unwinds several levels at once when the entered
                    // child was also last in its own level; after each pop the increment resumes
                    // at that child's next sibling.
                    while (i == countGroup - 1 && stackGroup.Count != 0)
                    {
                        tempGroup = stackGroup.Pop();
                        i = stack.Pop();
                        countGroup = (tempGroup?.SubGroups?.Count).GetValueOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// ticks is elapsed milliseconds since prvStartTime. IndexOfKey returns -1 when key 0 is
        /// absent, making index 0 so the first key is chosen; otherwise the key after 0 is chosen.
        /// With no such key the timer is left unchanged.
        /// </summary>
        private void SetTimer(long ticks)
        {

            int index = prvTickTimerGroup.IndexOfKey(0) + 1;
            if (prvTickTimerGroup.Keys.Count > index)
            {
                prvLastDueTimer = prvTickTimerGroup.Keys[index];
                // More than 10000 ms ahead arms for the remaining time; 10000 ms or less, or
                // already past, fires after 1000 ms. Example: key 25000 with 5000 elapsed arms
                // 20000 ms; key 12000 with 5000 elapsed arms 1000 ms.
                if ((prvLastDueTimer - ticks) > 10000)
                {
                    // A period of -1 (Timeout.Infinite) makes each arming fire only once.
                    prvTimer.Change(prvLastDueTimer - ticks, -1);
                }
                else
                {
                    prvTimer.Change(1000, -1);
                }
            }
        }
    }
}
