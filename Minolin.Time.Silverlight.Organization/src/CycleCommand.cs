/*
 * Backs a toggle button that switches a cycle editor between an extended (editing) state and a
 * collapsed state, and holds the editor's header, position, position list and user list as
 * observable properties read and written through the base class's GetValue/SetValue. Each user
 * added to Users is wired so that running that user's own command removes it from the list.
 * Execute with no parameter either opens the editor, or validates the input and then closes it and
 * raises ExecuteChanged with an empty command. Execute with a parameter raises ExecuteChanged
 * carrying the parameter's text. The private prvState field mirrors IsExtended so Execute can
 * decide which way to switch.
 */
using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Minolin.Time.Silverlight.General;
using System.Windows;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Organization
{
    public class CycleCommand : NotifyPropertyChanged, ICommand
    {
        /// <summary>
        /// Raised when the editor is being confirmed (empty Command) or when Execute receives a
        /// parameter (its ToString() as Command).
        /// </summary>
        public event EventHandler<ExecuteEventArgs> ExecuteChanged;
        public CycleCommand(bool isExtended)
        {
            IsExtended = isExtended;
            Users = new ObservableCollection<CycleUserExtend>();
            // The handler is attached to the collection created here.
            Users.CollectionChanged += new NotifyCollectionChangedEventHandler(Users_CollectionChanged);
        }

        /// <summary>
        /// Only Add actions are handled, and only the item at NewStartingIndex gets the removal
        /// handler.
        /// </summary>
        private void Users_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
                Users[e.NewStartingIndex].ExecuteChanged += new EventHandler(CycleCommand_ExecuteChanged);
        }

        /// <summary>
        /// Runs when a user's own command executes. The handler is detached before removal so the
        /// removed item no longer refers back to this command.
        /// </summary>
        private void CycleCommand_ExecuteChanged(object sender, EventArgs e)
        {
            var commandObject = sender as CycleUserExtend;
            commandObject.ExecuteChanged -= CycleCommand_ExecuteChanged;
            Users.Remove(commandObject);
        }

        /// <summary>
        /// Kept equal to the last value assigned to IsExtended; Execute reads it to know the
        /// current state.
        /// </summary>
        private bool prvState = false;

        public bool IsExtended
        {
            get
            {
                return GetValue<bool>("IsExtended"); ;
            }
            set
            {
                SetValue("IsExtended", value);

                // Turning the state on only changes the button image; HeaderVisibility is
                // collapsed when the state turns off but is not made visible here.
                if (value)
                {
                    ButtonImage = "/Minolin.Time.ImageResource;component/Images/accept.png";
                    prvState = true;
                }
                else
                {
                    ButtonImage = "/Minolin.Time.ImageResource;component/Images/Edit32x32.png";
                    prvState = false;
                    HeaderVisibility = Visibility.Collapsed;
                }
            }
        }

        public string Header
        {
            get
            {
                return GetValue<string>("Header");
            }
            set
            {
                SetValue("Header", value);
            }
        }

        public Visibility HeaderVisibility
        {
            get
            {
                return GetValue<Visibility>("HeaderVisibility");
            }
            set
            {
                SetValue("HeaderVisibility", value);
            }
        }

        public int? PositionID
        {
            get
            {
                return GetValue<int?>("PositionID");
            }
            set
            {
                SetValue("PositionID", value);
            }
        }

        public ObservableCollection<Minolin.Time.Silverlight.General.PositionTree> FilteredPositions
        {
            get
            {
                return GetValue<ObservableCollection<Minolin.Time.Silverlight.General.PositionTree>>("FilteredPositions");
            }
            set
            {
                SetValue("FilteredPositions", value);
            }
        }

        public int? CycleID { get; set; }

        public string ButtonImage
        {
            get
            {
                return GetValue<string>("ButtonImage");
            }
            set
            {
                SetValue("ButtonImage", value);
            }
        }

        public ObservableCollection<CycleUserExtend> Users
        {
            get
            {
                return GetValue<ObservableCollection<CycleUserExtend>>("Users");
            }
            set
            {
                SetValue("Users", value);
            }
        }

        /// <summary>
        /// Always true, so a bound button is never disabled by this command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (parameter == null)
            {
                // In the extended state the editor closes only with a non-blank Header, a chosen
                // PositionID and at least two users. For example, Header "A", PositionID 5 and one
                // user leave it extended, but ExecuteChanged is still raised with an empty
                // command.
                if (prvState == true)
                {
                    if (Header != null && Header.Trim() != string.Empty && PositionID.HasValue && Users != null && Users.Count > 1)
                    {
                        IsExtended = !prvState;
                    }
                    if (ExecuteChanged != null)
                    {
                        ExecuteChanged(this, new ExecuteEventArgs(""));
                    }
                    return;
                }

                // In the collapsed state this switches to extended.
                IsExtended = !prvState;
            }
            else
            {
                ExecuteChanged(this, new ExecuteEventArgs(parameter.ToString()));
            }
        }

        /// <summary>
        /// Handlers are discarded because CanExecute never changes.
        /// </summary>
        event EventHandler ICommand.CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Carries the command text passed to ExecuteChanged handlers.
        /// </summary>
        public class ExecuteEventArgs : EventArgs
        {
            public ExecuteEventArgs(string command)
            {
                Command = command;
            }

            public string Command { get; private set; }
        }
    }
}
