/*
 * Lets a user edit an organization in a child window: its name, its work-year start, its position
 * tree and its cycles, each of which groups users under a chosen root position. The constructor
 * wires every completion event of one shared service client, copies the organization and builds
 * two position trees from GlobalData.AuthorizedPositions. Each server call shows uxBusyIndicator
 * first, and its completion handler hides it again after checking e.Error and then the result. The
 * CycleCommand that started a cycle call is passed as the user state, so its handler updates that
 * same command. Cycles load only when the second tab is first selected, and OK saves the
 * organization together with the whole tree and closes the window on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Organization
{
    public partial class OrganizationChartWindow : ChildWindow
    {
        /// <summary>
        /// The editable position tree bound to uxPositionTreeView; element 0 is treated as the root
        /// by validation and by Apply.
        /// </summary>
        private ObservableCollection<PositionTree> prvPositions;
        /// <summary>
        /// A second tree built from the same authorized positions with names passed through
        /// GlobalData.XmlConverter.Convert; every CycleCommand receives it as FilteredPositions.
        /// </summary>
        private ObservableCollection<PositionTree> prvMultiPositions;
        /// <summary>
        /// One client serves every call in the window, so each completion handler is attached once
        /// in the constructor and tells its callers apart by e.UserState.
        /// </summary>
        private OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();
        /// <summary>
        /// The working copy bound as DataContext, so the form edits this copy and never the
        /// organization passed in.
        /// </summary>
        private Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization prvOrganization;
        /// <summary>
        /// The organization as passed in, kept unchanged so uxOKButton_Click can tell whether the
        /// work-year start was edited.
        /// </summary>
        private General.OrganizationServiceReference.Organization prvOldOrganization;
        /// <summary>
        /// Null until GetCyclesCompleted builds it; uxTabControl_SelectionChanged reads null as
        /// "not loaded yet" and asks the server again.
        /// </summary>
        private ObservableCollection<CycleCommand> prvCycles;

        /// <summary>
        /// Takes the organization to edit and copies its fields into a new instance, so Cancel
        /// leaves the caller's object as it was.
        /// </summary>
        public OrganizationChartWindow(General.OrganizationServiceReference.Organization organization)
        {          
            InitializeComponent();
            // All handlers are attached before any async call can be made, so no completion event
            // can be missed.
            prvOrganizationClient.EditOrganizationCompleted += new EventHandler<EditOrganizationCompletedEventArgs>(prvOrganizationClient_EditOrganizationCompleted);
            prvOrganizationClient.GetCyclesCompleted += new EventHandler<GetCyclesCompletedEventArgs>(prvOrganizationClient_GetCyclesCompleted);
            prvOrganizationClient.AddCycleCompleted += new EventHandler<AddCycleCompletedEventArgs>(prvOrganizationClient_AddCycleCompleted);
            prvOrganizationClient.EditCycleCompleted += new EventHandler<EditCycleCompletedEventArgs>(prvOrganizationClient_EditCycleCompleted);
            prvOrganizationClient.RemoveCylceCompleted += new EventHandler<RemoveCylceCompletedEventArgs>(prvOrganizationClient_RemoveCylceCompleted);
            prvOrganizationClient.GetCycleUsersCompleted +=new EventHandler<GetCycleUsersCompletedEventArgs>(prvOrganizationClient_GetCycleUsersCompleted);
            prvOrganizationClient.GetCycleUserCompleted += new EventHandler<GetCycleUserCompletedEventArgs>(PrvOrganizationClient_GetCycleUserCompleted);

            prvOldOrganization = organization;
                             // Only the listed fields are copied; anything else on the
                             // organization is not part of the edited copy or of what Apply sends.
                             prvOrganization = new General.OrganizationServiceReference.Organization()
                {
                    OrganizationID = organization.OrganizationID,
                    OrganizationName = organization.OrganizationName,
                    PositionID = organization.PositionID,
                     WorkYearStartDay = organization.WorkYearStartDay,
                      WorkYearStartMonth = organization.WorkYearStartMonth,
                       ArchiveMonth=organization.ArchiveMonth,
                };
              // Both trees are built for the current organization's ID, and only the first one is
              // shown and edited in the tree view.
              prvPositions = PositionTree.GetPositionTree(GlobalData.AuthorizedPositions, organization.OrganizationID);
              // Each position is projected into a new Position so the converted name does not
              // overwrite the name in GlobalData.AuthorizedPositions.
              prvMultiPositions = PositionTree.GetPositionTree(
                  GlobalData.AuthorizedPositions.Select(n =>
                    new General.OrganizationServiceReference.Position()
                    {
                        Level = n.Level,
                        ParentID = n.ParentID,
                        PositionID = n.PositionID,
                        PositionName = GlobalData.XmlConverter.Convert(n.PositionName),
                    }).ToObservableCollection(), organization.OrganizationID);
            // The form fields bind to the copy, and the tree view gets its items directly.
            DataContext = prvOrganization;
            uxPositionTreeView.ItemsSource = prvPositions;
        }

        /// <summary>
        /// Completes the "add" command: the CycleCommand passed as user state receives the user the
        /// server found for the selected position.
        /// </summary>
        private void PrvOrganizationClient_GetCycleUserCompleted(object sender, GetCycleUserCompletedEventArgs e)
        {
           if (e.Error == null)
            {
                // A result whose PositionID is -1 is the server's marker for a failed fetch, not a
                // real user.
                if (e.Result != null && e.Result.PositionID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else if(e.Result!=null)
                {
                    CycleCommand cycleCommand = e.UserState as CycleCommand;
                    cycleCommand.Users.Add(new CycleUserExtend(e.Result));
                }
                else
                {
                 // A null result without an error means no user was found for the position, and
                 // nothing is added.
                 SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.UserNameNotFound);
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }
        
        /// <summary>
        /// Handles the GetCycleUsers completion by checking for the one-element result with
        /// PositionID -1 that marks a failed fetch.
        /// </summary>
        private void prvOrganizationClient_GetCycleUsersCompleted(object sender, GetCycleUsersCompletedEventArgs e)
        {
             if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].PositionID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                     CycleCommand cycle = e.UserState as CycleCommand;
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// On success drops the CycleCommand that requested the removal from prvCycles, which
        /// removes it from uxCycleItemsControl.
        /// </summary>
        private void prvOrganizationClient_RemoveCylceCompleted(object sender, RemoveCylceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if(e.Result.IsSucceeded)
                {
                    prvCycles.Remove(e.UserState as CycleCommand);
                }
                else
                {
                    // The error type's name is used as a resource key, so every ErrorType value
                    // needs a string of the same name in Resources.
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A successful edit clears IsExtended on the command that was saved; a failure leaves it
        /// set and shows the localized error.
        /// </summary>
        private void prvOrganizationClient_EditCycleCompleted(object sender, EditCycleCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    CycleCommand cycleCommand = e.UserState as CycleCommand;
                    cycleCommand.IsExtended = false;
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A successful add stores the new ID from Result.Value on the command, so later saves of
        /// it go to EditCycleAsync and a remove goes to the server.
        /// </summary>
        private void prvOrganizationClient_AddCycleCompleted(object sender, AddCycleCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    CycleCommand cycleCommand = e.UserState as CycleCommand;
                    // Value is expected to hold an integer; a non-numeric value makes int.Parse
                    // throw here.
                    cycleCommand.CycleID = int.Parse(e.Result.Value);

                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Builds prvCycles from the server's cycles, wraps each in a CycleCommand and hooks its
        /// events, then shows them in uxCycleItemsControl.
        /// </summary>
        private void prvOrganizationClient_GetCyclesCompleted(object sender, GetCyclesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single cycle with CycleID -1 marks a failed load: the add button is disabled
                // and prvCycles stays null, so selecting the tab again retries.
                if (e.Result.Count == 1 && e.Result[0].CycleID == -1)
                {
                    uxAddCycleButton.IsEnabled = false;
                }
                else
                {
                    prvCycles = new ObservableCollection<CycleCommand>();
                    foreach (Cycle item in e.Result)
                    {
                        // Created with false for loaded cycles, while new, unsaved cycles in this
                        // file are created with true.
                        CycleCommand command = new CycleCommand(false)
                        {
                            CycleID = item.CycleID,
                            Header = item.Name,
                            Users = item.CycleUsers.Select(n => new CycleUserExtend(n)).ToObservableCollection<CycleUserExtend>(),
                            PositionID = item.RootPositionID,
                            FilteredPositions = prvMultiPositions
                        };
                        // The same two handlers are attached to every command, whether loaded,
                        // placeholder or added by the button, so all cycles behave alike.
                        command.ExecuteChanged += Cycle_ExecuteChanged;
                        command.PropertyChanged += Cycle_PropertyChanged;
                        prvCycles.Add(command);
                    }
                    uxAddCycleButton.IsEnabled = true;
                    uxCycleItemsControl.ItemsSource = prvCycles; 
                    // With no cycles on the server one new, empty command is added so the list
                    // starts with a blank form to fill in.
                    if (prvCycles.Count == 0)
                    {
                        CycleCommand command = new CycleCommand(true) { FilteredPositions = prvMultiPositions };
                        command.ExecuteChanged += Cycle_ExecuteChanged;
                        command.PropertyChanged += Cycle_PropertyChanged;
                        prvCycles.Add(command);
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Closes the window with DialogResult true when the first result succeeds; otherwise shows
        /// per-position errors or the first result's error type.
        /// </summary>
        private void prvOrganizationClient_EditOrganizationCompleted(object sender, EditOrganizationCompletedEventArgs e)
        {
            // The indicator is hidden first here, before DialogResult is set, because success
            // closes the window.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Only element 0 decides success, so at least one result is assumed to come back.
                if (e.Result[0].IsSucceeded)
                {
                    DialogResult = true;
                }
                else
                {
                  // A non-empty Value on any result means per-position errors; each Value is
                  // parsed as a PositionID that must exist in AuthorizedPositions, and one message
                  // is built per result that carries a Value.
                  if (e.Result.Any(n=>!string.IsNullOrEmpty(n.Value)))
                    {
                        List<string> errs = new List<string>(); 
                        foreach (var item in e.Result.Where(n => !string.IsNullOrEmpty(n.Value)))
                        {
                            // For example a result with Value "7" shows PositionHasMoreThanOneUser
                            // formatted with the name of authorized position 7.
                            errs.Add(string.Format(Minolin.Time.TextResource.Resources.PositionHasMoreThanOneUser, 
                                GlobalData.AuthorizedPositions.First(n => n.PositionID == int.Parse(item.Value)).PositionName));
                        }
                        uxValidationSummary.Show(errs.ToArray());                        
                    }
                    else
                    {
                        // With no Value anywhere, the first result's ErrorType name is the
                        // resource key of the message.
                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result[0].ErrorType.ToString()));
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }        

        /// <summary>
        /// Adds a blank child under the selected position, unless that position is marked Deleted.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            var item = uxPositionTreeView.SelectedItem as PositionTree;
            if (item != null)
            {

                if (item.StatusID != (byte)ItemStatusEnum.Deleted)
                {
                    // The child gets the parent's Level plus one and an empty Children collection;
                    // the empty collection matters because IsNullOrEmpty skips nodes whose
                    // Children is null.
                    item.Children.Add(new PositionTree(item)
                        {
                            Level = (byte)(item.Level + 1),
                            StatusID = (byte)ItemStatusEnum.Inserted,
                            Children = new ObservableCollection<PositionTree>()
                        });
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectPosition);
            }
        }

        /// <summary>
        /// Removes the selected position through PositionTree.Remove, refusing only the root.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var item = uxPositionTreeView.SelectedItem as PositionTree;
            if (item != null)
            {
                // A node is the root only when it has neither a stored ParentID nor an in-memory
                // Parent, so newly added children, which have a Parent, can be removed.
                if (item.ParentID == null && item.Parent == null)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.RootOfTreeCannotRemove);            
                }
                else
                {
                    item.Remove();
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectPosition);            
            }
        }     

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Collects every validation error first and shows them together; only when there are none
        /// does it save, asking for confirmation if the work-year start changed.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errors = new List<string>();
            // A blank or whitespace-only name is an error; a valid name is trimmed in place before
            // saving.
            if (prvOrganization.OrganizationName == null || prvOrganization.OrganizationName.Trim() == string.Empty)
            {
                errors.Add(Minolin.Time.TextResource.Resources.PleaseEnterOrganizationName);
            }
            else
            {
                prvOrganization.OrganizationName = prvOrganization.OrganizationName.Trim();            
            }
            // Rejects day 30 or more in month 12 and day 31 or more in months 7 to 12; for example
            // month 7 day 31 and month 12 day 30 fail, while month 3 day 31 passes.
            if ((prvOrganization.WorkYearStartMonth == 12 && prvOrganization.WorkYearStartDay > 29)||
                (prvOrganization.WorkYearStartMonth > 6 && prvOrganization.WorkYearStartDay >30))
            {
                errors.Add(Minolin.Time.TextResource.Resources.InvalidDayOfMonth);
            }

            // Checks the whole tree from its root for blank position names.
            if (IsNullOrEmpty(prvPositions[0]))
            {
                errors.Add(Minolin.Time.TextResource.Resources.PleaseEnterPositionName);
            }

            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
            }
            else
            {
                // Changing either the start day or the start month asks for confirmation, and the
                // save happens only when the user answers Yes.
                if (prvOldOrganization.WorkYearStartDay != prvOrganization.WorkYearStartDay ||
                    prvOldOrganization.WorkYearStartMonth != prvOrganization.WorkYearStartMonth)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.WorkYearStartWarning, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            Apply();
                        }
                    });
                }
                else
                {
                    Apply();
                }
            }          
        }
                
        /// <summary>
        /// Marks the selected position Modified when its text changes, unless it is already
        /// Inserted.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var item = uxPositionTreeView.SelectedItem as PositionTree;
            if (item != null)
            {
                // An Inserted node keeps that status, because marking it Modified would make it
                // look like an existing position.
                if (item.StatusID != (byte)ItemStatusEnum.Inserted)
                {
                    item.StatusID = (byte)ItemStatusEnum.Modified;
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first and returns true when some checked node's name is null, empty
        /// or whitespace.
        /// </summary>
        private bool IsNullOrEmpty(PositionTree position)
        {
            bool ret = false;
            // A node with null Children is not checked and returns false, so neither its own name
            // nor anything below it counts.
            if (position.Children != null)
            {
                ret = string.IsNullOrEmpty(position.PositionName) || string.IsNullOrEmpty(position.PositionName.Trim());
                // Stops at the first blank name; for example a root named "A" with one child named
                // " " returns true.
                foreach (var item in position.Children)
                {
                    if (!ret)
                    {
                        ret = IsNullOrEmpty(item);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Expands the newly selected node so its children are visible right away.
        /// </summary>
        private void uxPositionTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var container = uxPositionTreeView.GetContainerFromItem(e.NewValue);
            if (container != null)
            {
                container.IsExpanded = true;
            }
        }
        
        /// <summary>
        /// Shows the indicator and sends the organization copy and the root converted by
        /// ToPositionTreeExtend; the window closes only when EditOrganizationCompleted reports
        /// success.
        /// </summary>
        private void Apply()
        {
            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
            prvOrganizationClient.EditOrganizationAsync(GlobalData.CurrentUser.Token,
                              prvOrganization, prvPositions[0].ToPositionTreeExtend());        
        }

        /// <summary>
        /// Appends a new, unsaved cycle form and hooks it to the same handlers as loaded cycles.
        /// </summary>
        private void uxAddCycleButton_Click(object sender, RoutedEventArgs e)
        {
            CycleCommand cycleCommand = new CycleCommand(true);
            cycleCommand.FilteredPositions = prvMultiPositions;
            cycleCommand.ExecuteChanged += Cycle_ExecuteChanged;
            cycleCommand.PropertyChanged += Cycle_PropertyChanged;
            prvCycles.Add(cycleCommand);       
        }
       
        /// <summary>
        /// Reacts to a cycle's PositionID change only when it holds a value.
        /// </summary>
        private void Cycle_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CycleCommand cycleCommand = sender as CycleCommand;
            if (e.PropertyName == "PositionID" )
              {
                if (cycleCommand.PositionID.HasValue)
                {
                      
                  }   
            }
        }
         
        /// <summary>
        /// Runs a cycle's "remove", "add" or save command, where any other command string counts as
        /// save.
        /// </summary>
        private void Cycle_ExecuteChanged(object sender, CycleCommand.ExecuteEventArgs e)
        {
            CycleCommand c = sender as CycleCommand;
            if (e.Command == "remove")
            {
                // A saved cycle, one with a CycleID, is removed only after confirmation and the
                // server's reply; an unsaved one is dropped from the list at once.
                if (c.CycleID != null)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmRemove, "", MessageBoxButtons.YesNo, (r) =>
                        {
                            if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing); 
                                Cycle cycle = new Cycle()
                                {
                                    CycleID = c.CycleID ?? 0,
                                    Name = c.Header,
                                    CycleUsers = c.Users.Select(n => n.CycleUser).ToObservableCollection(),
                                };

                                prvOrganizationClient.RemoveCylceAsync(GlobalData.CurrentUser.Token, cycle, c);
                            }
                        });
                }
                else
                {
                    prvCycles.Remove(c);
                }
            }
            else if (e.Command == "add")
            {
                // A user can be added only after a root position is chosen, and only once for each
                // position.
                if (c.PositionID!=null)
                {
                  // The chosen position must be the ParentID of some authorized position; one with
                  // no children counts as a leaf and is refused.
                  if(GlobalData.AuthorizedPositions.Any(n=> n.ParentID == c.PositionID.Value))
                    {
                        if (c.Users.Any(n=>n.PositionID == c.PositionID))
                        {
                            SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.DuplicatedSelectedPosition);
                        }
                        else
                        {
                           uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                           // The command goes along as user state so
                           // PrvOrganizationClient_GetCycleUserCompleted adds the user to this
                           // cycle.
                           prvOrganizationClient.GetCycleUserAsync(GlobalData.CurrentUser.Token, c.PositionID.Value, c);
                        }
                    }
                  else
                  {
                      SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.CannotSelectLeafPosition);
                  }
                    
                }                
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectPosition);
                }
            }
            else // save command
            {
                // Save needs at least two users and a name that is not blank; both errors are
                // shown together when both apply.
                List<string> err = new List<string>();
                if (c.Users == null || c.Users.Count < 2)
                {
                    err.Add(Minolin.Time.TextResource.Resources.PleaseSelectAtLeastTwoUsers);      
                }
                if (c.Header == null || c.Header.Trim() == string.Empty)
                {
                    err.Add(Minolin.Time.TextResource.Resources.PleaseEnterName);      
                }
                if (err.Count == 0)
                {
                    General.OrganizationServiceReference.Cycle cycle = new General.OrganizationServiceReference.Cycle()
                    {
                        CycleID = c.CycleID??0, 
                        Name = c.Header,
                        CycleUsers = c.Users.Select(n => n.CycleUser).ToObservableCollection(),
                        RootPositionID = c.PositionID.Value, 
                    };
                    if (c.CycleID != null)
                    {
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                        prvOrganizationClient.EditCycleAsync(GlobalData.CurrentUser.Token, cycle, c);
                    }
                    else
                    {
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Inserting);
                        prvOrganizationClient.AddCycleAsync(GlobalData.CurrentUser.Token, cycle, c);
                    }
                }
                else
                {
                    uxValidationSummary.Show(err.ToArray());
                }
            }
        }

        /// <summary>
        /// Loads the cycles the first time the second tab is selected, and again on later
        /// selections only while prvCycles is still null.
        /// </summary>
        private void uxTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl control = sender as TabControl;
            if (control != null)
            {
                if (control.SelectedIndex == 1)
                {
                    if (prvCycles == null)
                    {
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                        prvOrganizationClient.GetCyclesAsync(GlobalData.CurrentUser.Token);
                    }
                }            
            }
        }

        /// <summary>
        /// Hides the header of the cycle stored in the text box's Tag while the box has focus.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            MultiLanguageTextBox control = sender as MultiLanguageTextBox;
            (control.Tag as CycleCommand).HeaderVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the header again on leaving the box, but only when no text was entered.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            MultiLanguageTextBox control = sender as MultiLanguageTextBox;
            if (string.IsNullOrEmpty(control.Text))
            {
                (control.Tag as CycleCommand).HeaderVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Each move button works on the selected position and asks the user to select one when
        /// none is selected.
        /// </summary>
        private void uxUpButton_Click(object sender, RoutedEventArgs e)
        {
            PositionTree pos = uxPositionTreeView.SelectedItem as PositionTree;
            if (pos != null)
            {
                pos.MoveUp();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectPosition);
            }
        }

        private void uxRightButton_Click(object sender, RoutedEventArgs e)
        {
            PositionTree pos = uxPositionTreeView.SelectedItem as PositionTree;
            if (pos != null)
            {
                pos.MoveRight();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectPosition);
            }
        }

        private void uxLeftButton_Click(object sender, RoutedEventArgs e)
        {
            PositionTree pos = uxPositionTreeView.SelectedItem as PositionTree;
            if (pos != null)
            {
                pos.MoveLeft();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectPosition);
            }
        }

        private void uxDownButton_Click(object sender, RoutedEventArgs e)
        {
            PositionTree pos = uxPositionTreeView.SelectedItem as PositionTree;
            if (pos != null)
            {
                pos.MoveDown();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectPosition);
            }
        }

        /// <summary>
        /// The position is taken from the button's Tag rather than from the tree view's selection,
        /// and nothing happens without one.
        /// </summary>
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            PositionTree tree = (sender as Button).Tag as PositionTree;
            if (tree != null)
            {
                tree.Undo();
            }
        }

        /// <summary>
        /// Closes the window from the cycles tab the same way Cancel does, with DialogResult false.
        /// </summary>
        private void uxCancelCycleButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;        
        }
    }
}
