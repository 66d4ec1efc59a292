/*
 * Backs a request search screen. On construction it picks the request categories and the four
 * sortable columns for the current user, and it exposes search criteria and button-enabled flags
 * as named values read and written through GetValue and SetValue. The Ordering items form a
 * multi-column sort choice. OnSubPropertyChanged reacts when an item is selected, deselected or
 * given a new Sequence: it renumbers the selected items to close gaps and resolve shared numbers,
 * and it sets each item's Max to the selected count. The public prvOverride flag marks Sequence
 * changes made by the handler itself so they are not handled again.
 */
using System.Linq;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Request
{
    public class SearchViewModel : VerifyViewModel
    {
        /// <summary>
        /// Set only while OnSubPropertyChanged assigns Sequence values itself; while it is true,
        /// Sequence changes skip the duplicate handling.
        /// </summary>
        public bool prvOverride;

        public SearchViewModel() : base(true)
        {
            // A user counts as a parent when any authorized position has the user's position as
            // its parent, or when the user's RoleID is 4.
            IsParent = General.GlobalData.AuthorizedPositions.Any(n => n.ParentID == General.GlobalData.CurrentUser.PositionID) ||
                        General.GlobalData.CurrentUser.RoleID == 4;

            // Since RoleID 4 already makes IsParent true, this branch runs exactly for
            // non-parents: it replaces whatever RequestCategories holds with IDs 10–12, while
            // parents keep the existing entries and get 10–13 appended.
            if (!IsParent && General.GlobalData.CurrentUser.RoleID != 4)
            {
                RequestCategories.Clear();
                RequestCategories.Add(new Solmevel.Silverlight.Markup.NameIDPair(10, TextResource.Resources.MyApproved));
                RequestCategories.Add(new Solmevel.Silverlight.Markup.NameIDPair(11, TextResource.Resources.MyRejcted));
                RequestCategories.Add(new Solmevel.Silverlight.Markup.NameIDPair(12, TextResource.Resources.PendingVerification));
            }
            else
            {
                RequestCategories.Add(new Solmevel.Silverlight.Markup.NameIDPair(10, TextResource.Resources.MyApproved));
                RequestCategories.Add(new Solmevel.Silverlight.Markup.NameIDPair(11, TextResource.Resources.MyRejcted));
                RequestCategories.Add(new Solmevel.Silverlight.Markup.NameIDPair(12, TextResource.Resources.PendingVerification));
                RequestCategories.Add(new Solmevel.Silverlight.Markup.NameIDPair(13, TextResource.Resources.Unapproved));
            }

            RevokeContent = TextResource.Resources.Revoke;
            // Defaults to the first entry, which for non-parents is ID 10 and for parents is
            // whatever the list already held first.
            SelectedRequestCategory = RequestCategories[0];
            Ordering = new NotifyCollection<Ordering>();
            // The second argument becomes the item's ID (1–4); every item starts with Sequence 1
            // and Max 1.
            Ordering.Add(new Ordering(TextResource.Resources.RequestType, 1));
            Ordering.Add(new Ordering(TextResource.Resources.RegisterDate, 2));
            Ordering.Add(new Ordering(TextResource.Resources.RequestDate, 3));
            Ordering.Add(new Ordering(TextResource.Resources.RequestTarget, 4));

        }

        public bool IsParent
        {
            get { return GetValue<bool>("IsParent"); }
            set { SetValue<bool>("IsParent", value); }
        }

        public string TargetPersonelCode
        {
            get { return GetValue<string>("TargetPersonelCode"); }
            set { SetValue<string>("TargetPersonelCode", value); }
        }

        public string RequesterPersonelCode
        {
            get { return GetValue<string>("RequesterPersonelCode"); }
            set { SetValue<string>("RequesterPersonelCode", value); }
        }

        public General.WorkGroupServiceReference.WorkGroupInfo SelectedTargetWorkGroup
        {
            get { return GetValue<General.WorkGroupServiceReference.WorkGroupInfo>("SelectedTargetWorkGroup"); }
            set { SetValue<General.WorkGroupServiceReference.WorkGroupInfo>("SelectedTargetWorkGroup", value); }
        }

        public General.OrganizationServiceReference.Office SelectedTargetOffice
        {
            get { return GetValue<General.OrganizationServiceReference.Office>("SelectedTargetOffice"); }
            set { SetValue<General.OrganizationServiceReference.Office>("SelectedTargetOffice", value); }
        }

        public System.DateTime? StartDate
        {
            get { return GetValue<System.DateTime?>("StartDate"); }
            set { SetValue<System.DateTime?>("StartDate", value); }
        }

        public System.DateTime? EndDate
        {
            get { return GetValue<System.DateTime?>("EndDate"); }
            set { SetValue("EndDate", value); }
        }

        public bool RevokeEnable
        {
            get { return GetValue<bool>("RevokeEnable"); }
            set { SetValue<bool>("RevokeEnable", value); }
        }

        public bool ApproveEnable
        {
            get { return GetValue<bool>("ApproveEnable"); }
            set { SetValue<bool>("ApproveEnable", value); }
        }

        public bool RecoverEnable
        {
            get { return GetValue<bool>("RecoverEnable"); }
            set { SetValue<bool>("RecoverEnable", value); }
        }

        public bool EditEnable
        {
            get { return GetValue<bool>("EditEnable"); }
            set { SetValue<bool>("EditEnable", value); }
        }

        /// <summary>
        /// A plain auto property, so unlike its neighbours it is not stored through
        /// GetValue/SetValue.
        /// </summary>
        public byte RevokeState
        {
            get;
            set;
        }
        public bool PrintEnable
        {
            get { return GetValue<bool>("PrintEnable"); }
            set { SetValue<bool>("PrintEnable", value); }
        }

        public string RevokeContent
        {
            get { return GetValue<string>("RevokeContent"); }
            set { SetValue("RevokeContent", value); }
        }

        public string OrderText
        {
            get { return GetValue<string>("OrderText"); }
            set { SetValue<string>("OrderText", value); }
        }

        public bool HasAllChild
        {
            get { return GetValue<bool>("HasAllChild"); }
            set { SetValue<bool>("HasAllChild", value); }
        }

        public bool CopyEnable
        {
            get { return GetValue<bool>("CopyEnable"); }
            set { SetValue<bool>("CopyEnable", value); }
        }

        public NotifyCollection<Ordering> Ordering
        {
            get { return GetValue<NotifyCollection<Ordering>>("Ordering"); }
            set { SetValue<NotifyCollection<Ordering>>("Ordering", value); }
        }

        /// <summary>
        /// Handles Sequence and IsSelected changes on an Ordering item, taken as the parent of the
        /// first entry in the event, then always forwards the event to the base class.
        /// </summary>
        protected override void OnSubPropertyChanged(SubPropertyChangedEventArgs arg)
        {
            var notifyItem = arg[0];
            var item = notifyItem.Parent as Ordering;

            if (notifyItem.PropertyName == "Sequence")
            {
                if (!prvOverride)
                {
                    if (item.IsSelected)
                    {
                        // Null when no other selected item shares the sequence; then nothing is
                        // moved.
                        var dublicate = Ordering.FirstOrDefault(n => n.Sequence == item.Sequence && n.IsSelected && n != item);
                        // Finds the smallest sequence from 1 upward that no selected item uses by
                        // walking the distinct selected sequences in ascending order; e.g.
                        // selected sequences 1, 2, 2 (one item just set to 2) give 1, 2, so
                        // missingSequence ends at 3 and the other item at 2 moves there.
                        byte missingSequence = 1;
                        foreach (var sequence in Ordering.Where(n => n.IsSelected).Select(n => n.Sequence).Distinct().OrderBy(n => n))
                        {
                            if (sequence == missingSequence)
                                missingSequence++;
                            else
                                break;
                        }

                        // The flag stops the duplicate's own Sequence change, if it re-enters this
                        // handler, from being treated as another edit.
                        prvOverride = true;
                        if (dublicate != null)
                            dublicate.Sequence = missingSequence;
                        prvOverride = false;
                    }
                }
            }
            else if (notifyItem.PropertyName == "IsSelected")
            {
                prvOverride = true;

                // Counted after the change, so it includes an item just selected and leaves out an
                // item just deselected.
                var count = Ordering.Count(n => n.IsSelected == true);

                if (item.IsSelected)
                {
                    if (count > 1)
                    {
                        // A newly selected item is placed after the others; e.g. with the others
                        // at 1 and 2 and the new item at 1, the max is 2 and it gets 3. When it is
                        // the only selected item, its Sequence stays as it was.
                        item.Sequence = (byte)(Ordering.Where(n => n.IsSelected == true).Max(n => n.Sequence) + 1);
                    }
                    
                }
                else
                {
                    // A deselected item is reset to 1 and every selected item numbered above it
                    // moves down by one; e.g. with selected 1, 2, 3, deselecting the item at 2
                    // turns the 3 into 2.
                    var decreasingSequence = item.Sequence;
                    item.Sequence = 1;
                    foreach (var row in Ordering.Where(n => n.IsSelected == true && n.Sequence > decreasingSequence))
                    {
                        row.Sequence--;
                    }
                }

                prvOverride = false;

                // Max on every item follows the selected count only when two or more are selected;
                // with one or none, it keeps its previous value.
                if (count > 1)
                {
                    foreach (var item2 in Ordering)
                    {
                        item2.Max = (byte)count;
                    }
                }
            }
            base.OnSubPropertyChanged(arg);
        }
    }

    public class Ordering : NotifyPropertyChanged
    {
        /// <summary>
        /// The sequence parameter is stored as ID, not as Sequence; Sequence always starts at 1.
        /// </summary>
        public Ordering(string content,byte sequence)
        {
            TextContent = content;
            Sequence = 1;
            ID = sequence;
            Max = 1;
        }
        public string TextContent
        {
            get { return GetValue<string>("TextContent"); }
            set { SetValue<string>("TextContent", value); }
        }

        public bool IsSelected
        {
            get { return GetValue<bool>("IsSelected"); }
            set { SetValue<bool>("IsSelected", value); }
        }
        
        public byte Sequence
        {
            get { return GetValue<byte>("Sequence"); }
            set { SetValue<byte>("Sequence", value); }
        }

        /// <summary>
        /// Set by the view model to the number of selected items whenever two or more are selected.
        /// </summary>
        public byte Max
        {
            get { return GetValue<byte>("Max"); }
            set { SetValue<byte>("Max", value); }
        }

        public byte ID
        {
            get;
            set;
        }
    }
}
