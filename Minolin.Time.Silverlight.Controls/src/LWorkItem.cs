/*
 * Models a work item placed inside an LShiftItem. Start and Length become pixel Left and Width,
 * and StartTime and EndTime give clock labels by adding the parent shift's Start. As in
 * LShiftItem, the pixel scales are static, so each new work item resets them for every work item.
 * Selecting an item recolours it through the alpha channel, shows anchors by limit type and
 * length, and raises WorkItemChangedEventHandler. MenuItemCommand, enabled only while the item is
 * selected, shows a message with its type and start; the Command class below wraps such delegates
 * as an ICommand.
 */
using Solmevel.Silverlight;
using System;
using System.Windows;
using System.Windows.Media;
using Minolin.Time.Silverlight.General;
using System.Windows.Input;

namespace Minolin.Time.Silverlight.Controls
{
    public class LWorkItem : NotifyPropertyChangedBase
    {
        private double prvActualWidth;        
        private static double DayValue;
        private static double HourValue;
        private static double MinuteValue;
        private static double SecondValue;
        private static double MilisecondValue;
       
        public event EventHandler<ShiftSelectionChangedEventArgs> WorkItemChangedEventHandler;


        public LWorkItem(double actualWidth) : this(actualWidth, null) { }
        public LWorkItem(double actualWidth, LShiftItem parent)
        {
            // The command's can-execute predicate ignores its argument and follows IsSelected.
            MenuItemCommand = new Command(Action,n=>IsSelected);

            // Same 94-pixel reduction and floor of 1 as LTraffic, but the results go to static
            // fields shared with every other LWorkItem.
            this.prvActualWidth = actualWidth - 94;
            if (this.prvActualWidth <= 0)
                this.prvActualWidth = 1;
            DayValue = this.prvActualWidth;
            HourValue = this.prvActualWidth / 24;
            MinuteValue = this.prvActualWidth / 24 / 60;
            SecondValue = this.prvActualWidth / 24 / 60 / 60;
            MilisecondValue = this.prvActualWidth / 24 / 60 / 60 / 1000;
            this.AnchorLeftVisibility = Visibility.Collapsed;
            this.AnchorRightVisibility = Visibility.Collapsed;
            this.Parent = parent;
            // Height follows the parent's, or is 25 without one; Left, StartTime and EndTime read
            // Parent and so need it set.
            Height=(parent==null)?25:parent.Height;
        }

        /// <summary>
        /// Shows a message box with the limit type and Start, such as "Left 02:30:00".
        /// </summary>
        public void Action(object param)
        {
            MessageBox.Show(this.Type+" "+this.Start.ToString());
        }
 
        public TimeSpan Start
        {
            get { return base.GetValue<TimeSpan>("Start"); }
            set
            {
                // Negative values become zero; Left and both time labels are re-announced because
                // all of them depend on Start.
                if (value >= TimeSpan.Zero)
                {
                    SetValue("Start", value);
                }
                else
                    SetValue("Start", TimeSpan.Zero);
                OnNotifyPropertyChanged("Left");
                OnNotifyPropertyChanged("StartTime");
                OnNotifyPropertyChanged("EndTime");
            }
        }
        public TimeSpan Length
        {
            get { return base.GetValue<TimeSpan>("Length"); }
            set
            {
                // Lengths under 10 minutes are ignored without notification; accepted ones refresh
                // Width and both labels.
                if (value.TotalMinutes >= 10)
                {
                    SetValue("Length", value);
                    OnNotifyPropertyChanged("Width");

                    OnNotifyPropertyChanged("EndTime");
                    OnNotifyPropertyChanged("StartTime");
                }
            }
        }
        public Color Color
        {
            get { return base.GetValue<Color>("Color"); }
            set
            {
                SetValue("Color", value);
            }
        }

        public double Width
        {
            get 
            {
                // Scaled Length minus 1.5, floored at zero, as in LTraffic.
                var val = DayValue * this.Length.Days + HourValue * this.Length.Hours + MinuteValue * this.Length.Minutes + SecondValue * this.Length.Seconds + MilisecondValue * this.Length.Milliseconds - 1.5;
                return val<0?0:val;
            }          
        }
        public int Height { get; set; }

        public double Left
        {
            get
            {
                // Shifts 2 pixels right when the parent shift has no left border; whole days of
                // Start are not counted.
                if (this.Parent.BorderThickness.Left > 0)
                {
                    var val = HourValue * this.Start.Hours + MinuteValue * this.Start.Minutes + SecondValue * this.Start.Seconds + MilisecondValue * this.Start.Milliseconds;
                    return val<0?0:val;
                }
                else
                {
                    var val = HourValue * this.Start.Hours + MinuteValue * this.Start.Minutes + SecondValue * this.Start.Seconds + MilisecondValue * this.Start.Milliseconds + 2;
                     return val<0?0:val;
                }
            }
        }
        public double Top { get; set; }

        public LimitType Type { get; set; }
        public bool IsSelected
        {
            get { return base.GetValue<bool>("IsSelected"); }
            set
            {
                // Anchors appear only for lengths of at least 45 minutes: NoLimit shows both, Left
                // the left one and Right the right one; Full items and shorter items show none.
                if (value)
                {
                        if (this.Type == LimitType.NoLimit && this.Length.TotalMinutes >= 45)
                        {
                            AnchorLeftVisibility = Visibility.Visible;
                            AnchorRightVisibility = Visibility.Visible;
                        }
                        else if (this.Type == LimitType.Left && this.Length.TotalMinutes >= 45)
                        {

                            AnchorLeftVisibility = Visibility.Visible;
                            AnchorRightVisibility = Visibility.Collapsed;
                        }
                        else if (this.Type == LimitType.Right && this.Length.TotalMinutes >= 45)
                        {
                            AnchorLeftVisibility = Visibility.Collapsed;
                            AnchorRightVisibility = Visibility.Visible;
                        }
                        else
                        {
                            AnchorLeftVisibility = Visibility.Collapsed;
                            AnchorRightVisibility = Visibility.Collapsed;
                        }
                        // Only the alpha changes, to 20 when selected and 200 when deselected,
                        // with red, green and blue kept.
                        this.Color = new Color()
                        {
                            A=20,
                            R=this.Color.R,
                            G=this.Color.G,
                            B=this.Color.B
                        };
                        // The change event fires only on selection, never on deselection.
                        OnWorkItemChanged();
                }
                else
                {
                    AnchorLeftVisibility = Visibility.Collapsed;
                    AnchorRightVisibility = Visibility.Collapsed;
                    this.Color = new Color()
                    {
                        A = 200,
                        R = this.Color.R,
                        G = this.Color.G,
                        B = this.Color.B
                    };
                }

                // Written last, so the getter returns the old value while the branches above run.
                SetValue("IsSelected", value);
            }
        }
        /// <summary>
        /// Settable only from within the class; stored through SetValue, unlike LShiftItem's plain
        /// anchor properties.
        /// </summary>
        public Visibility AnchorLeftVisibility
        {
            get { return base.GetValue<Visibility>("AnchorLeftVisibility"); }
            private set
            {
                SetValue("AnchorLeftVisibility", value);
            }
        }
        public Visibility AnchorRightVisibility
        {
            get { return base.GetValue<Visibility>("AnchorRightVisibility"); }
            private set
            {
                SetValue("AnchorRightVisibility", value);
            }
        }

        public InternalWorkItem WorkItem { get; set; }

        public string StartTime
        {
            get
            {
                // Shown only for NoLimit and Right items at least 280 minutes long; otherwise the
                // label is empty.
                if (Type == LimitType.NoLimit || Type == LimitType.Right)
                {
                    // Adds the parent's Start and drops whole days so the label stays under 24
                    // hours: parent 22:00 plus item 3:00 is 1.01:00:00, shown as "01:00".
                    var shiftStart = Parent.Start + this.Start;
                    if (shiftStart.Days > 0)
                    {
                        shiftStart = shiftStart.Add(TimeSpan.FromDays(-shiftStart.Days));
                    }

                    if (this.Length.TotalMinutes >= 280)
                    return shiftStart.ToString(@"hh\:mm");
                else
                    return "";
                }
                else
                    return "";
             }
        }
        public string EndTime
        {
            get
            {
                // Shown for NoLimit and Left items; the end is parent Start plus item Start plus
                // Length, with whole days dropped.
                if (Type == LimitType.NoLimit || Type == LimitType.Left)
                {
                    TimeSpan shiftFinish = Parent.Start + this.Start + this.Length;
                    if (shiftFinish.Days > 0)
                    {
                        shiftFinish = shiftFinish.Add(TimeSpan.FromDays(-shiftFinish.Days));

                        // An end exactly on a day boundary reads "24:00" rather than "00:00";
                        // parent 19:00 with start 0 and a 5-hour length ends at 1.00:00:00 and
                        // gives "24:00".
                        if (shiftFinish == TimeSpan.Zero)
                            return "24:00";
                    }

                    // Items shorter than 280 minutes get an empty label.
                    if (this.Length.TotalMinutes >= 280)
                        return shiftFinish.ToString(@"hh\:mm");
                    else
                        return "";
                }
                else
                    return "";
            }
        }
        
        public LShiftItem Parent { get; private set; }

        public TimeSpan DiffValue { get; set; }

        /// <summary>
        /// Raises WorkItemChangedEventHandler with the work item's parent shift, the work item
        /// itself and the flag false; WorkItem must be set whenever there are subscribers.
        /// </summary>
        public void OnWorkItemChanged()
        {
            if (this.WorkItemChangedEventHandler != null)
            {
                this.WorkItemChangedEventHandler(this, new ShiftSelectionChangedEventArgs(this.WorkItem.Parent, this.WorkItem, false));
            }
        }
        
         public ICommand MenuItemCommand
        {
            get; set;
        }
    }

    /// <summary>
    /// Adapts an execute delegate and a can-execute predicate to ICommand.
    /// </summary>
    public class Command : ICommand
    {
        private Action<object> prvExecuteAction;
        private Func<object, bool> prvCanExecute;
        private bool prvCanExecuteCache = false;

        public Command(Action<object> action, Func<object, bool> canExecute)
        {
            this.prvExecuteAction = action;
            this.prvCanExecute = canExecute;
        }

        #region ICommand Members

        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Once the predicate returns true, the cached flag stays true and CanExecuteChanged is
        /// raised only that first time; later false results still return true.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (prvCanExecute(parameter))
            {
                if (prvCanExecuteCache == false)
                {
                    prvCanExecuteCache = true;
                    if (CanExecuteChanged != null)
                        CanExecuteChanged(this, new EventArgs());
                }
            }


            return prvCanExecuteCache;
        }

        /// <summary>
        /// Calls the action directly without consulting CanExecute first.
        /// </summary>
        public void Execute(object parameter)
        {
            this.prvExecuteAction(parameter);
        }

        #endregion
    }

}
