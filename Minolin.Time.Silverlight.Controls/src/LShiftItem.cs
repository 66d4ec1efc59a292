/*
 * Models one selectable block on a 24-hour row of a Day, turning its Start and Length into pixel
 * Left and Width for binding. The constructor derives per-unit pixel scales from the given width
 * and sizes the block from the parent's row height. Those scales are static, so they are shared by
 * every block. Selecting a non-gap block tints it, chooses anchors by its limit type and raises
 * ShiftItemChangedEventHandler. A gap block keeps its grey tint and only raises the event. Work
 * items and traffic entries are held in the block's two collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Solmevel.Silverlight;
using System.Windows;
using Minolin.Time.Silverlight.General;

namespace Minolin.Time.Silverlight.Controls
{
    public class LShiftItem : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Shared brushes: selection is light grey at alpha 100 of 255, and deselection makes the
        /// block transparent.
        /// </summary>
        private static SolidColorBrush SelectedColor = new SolidColorBrush(Color.FromArgb(100, 211, 211, 211));
        // Grey
        private static SolidColorBrush GapColor = new SolidColorBrush(Color.FromArgb(60, 64, 64, 64));
        private static SolidColorBrush DeselectedColor = new SolidColorBrush(Colors.Transparent);

        /// <summary>
        /// Pixels per day, hour, minute, second and millisecond; being static, each new LShiftItem
        /// overwrites them, so every block uses the width of the most recently constructed one.
        /// </summary>
        private static double DayValue;
        private static double HourValue;
        private static double MinuteValue;
        private static double SecondValue;
        private static double MilisecondValue;
        private double prvActualWidth;

        public event EventHandler<ShiftSelectionChangedEventArgs> ShiftItemChangedEventHandler;


        public LShiftItem(double actualWidth, Day parent, bool isGap)
        {
            Height = parent.RowHeight;

            // 94 pixels are taken off the given width before scaling; with 1054 the day spans 960
            // pixels, an hour 40 and a minute about 0.667.
            this.prvActualWidth = actualWidth - 94;
            DayValue = this.prvActualWidth;
            HourValue = this.prvActualWidth / 24;
            MinuteValue = this.prvActualWidth / 24 / 60;
            SecondValue = this.prvActualWidth / 24 / 60 / 60;
            MilisecondValue = this.prvActualWidth / 24 / 60 / 60 / 1000;

            this.AnchorLeftVisibility = Visibility.Collapsed;
            this.AnchorRightVisibility = Visibility.Collapsed;
            this.Parent = parent;
            this.IsGap = isGap;

            WorkItems = new ObservableCollection<LWorkItem>();
            Traffics = new ObservableCollection<LTraffic>();


            // Only gap blocks get a background here; other blocks get one when IsSelected is set.
            if (isGap)
            {
                BackgroundColor = GapColor;
            }
        }

        /// <summary>
        /// Negative starts are clamped to zero, and Left is re-announced because it is computed
        /// from Start.
        /// </summary>
        public TimeSpan Start
        {
            get { return base.GetValue<TimeSpan>("Start"); }
            set
            {
                if (value >= TimeSpan.Zero)
                {
                    SetValue("Start", value);
                }
                else
                {
                    SetValue("Start", TimeSpan.Zero);
                }
                OnNotifyPropertyChanged("Left");
            }
        }
        /// <summary>
        /// Length is clamped to zero below and to the time left until 24:00 above, using the
        /// current Start, so Start should be set first; changing Start later does not re-clamp
        /// Length.
        /// </summary>
        public TimeSpan Length
        {
            get { return base.GetValue<TimeSpan>("Length"); }
            set
            {
                if (value >= TimeSpan.Zero)
                {
                    if (Start + value <= TimeSpan.FromHours(24))
                    {
                        SetValue("Length", value);
                    }
                    else
                    {
                        // An overlong length is cut to the time left until 24:00; Start 20:30
                        // with length 5h stores 3:30.
                        SetValue("Length", TimeSpan.FromHours(24) - Start);
                    } 
                }
                else
                    SetValue("Length", TimeSpan.Zero);

                OnNotifyPropertyChanged("Width");
            }
        }
        /// <summary>
        /// Sums each component of Length times its pixel scale, plus 2; with an hour at 40 pixels,
        /// a 2:15 length gives 80 + 10 + 2 = 92.
        /// </summary>
        public double Width
        {
            get
            {
                return DayValue * this.Length.Days + HourValue * this.Length.Hours + MinuteValue * this.Length.Minutes + SecondValue * this.Length.Seconds + MilisecondValue * this.Length.Milliseconds + 2;
            }
        }
        public int Height { get; set; }
        public double Left
        {
            get
            {
                // Uses Start's hours through milliseconds, ignoring whole days, minus 2; with 40
                // pixels per hour, Start 6:30 gives 240 + 20 − 2 = 258.
                return HourValue * this.Start.Hours + MinuteValue * this.Start.Minutes + SecondValue * this.Start.Seconds + MilisecondValue * this.Start.Milliseconds - 2;
            }
        }
        public Thickness BorderThickness
        {
            get { return base.GetValue<Thickness>("BorderThickness"); }
            set { SetValue("BorderThickness", value); }
        }
        public ObservableCollection<LWorkItem> WorkItems { get; set; }
        public ObservableCollection<LTraffic> Traffics { get; set; }
        public LimitType Type { get; set; }
        public Brush BackgroundColor
        {
            get { return base.GetValue<Brush>("BackgroundColor"); }
            set { SetValue("BackgroundColor", value); }
        }
        /// <summary>
        /// The stored flag is written last, so the getter still returns the previous value while
        /// this logic runs.
        /// </summary>
        public bool IsSelected
        {
            get { return base.GetValue<bool>("IsSelected"); }
            set
            {
                // For a non-gap block, selecting picks anchors and the tint and raises the change
                // event; deselecting clears the anchors and makes the block transparent without
                // raising it.
                if (!this.IsGap)
                {
                    if (value)
                    {
                            // Weekly blocks never show anchors. For a Full block the right anchor
                            // is shown, and the left anchor only when the right border thickness
                            // is non-zero. Left and Right blocks show their own side, and any
                            // other type shows none.
                            if (IsWeekly)
                            {
                                AnchorLeftVisibility = Visibility.Collapsed;
                                AnchorRightVisibility = Visibility.Collapsed;
                            }
                            else
                            {
                                if (Type == LimitType.Full)
                                {
                                    if (this.BorderThickness.Right == 0)
                                    {
                                        AnchorLeftVisibility = Visibility.Collapsed;
                                    }
                                    else
                                    {
                                        AnchorLeftVisibility = Visibility.Visible;
                                    }

                                    AnchorRightVisibility = Visibility.Visible;
                                }
                                else if (Type == LimitType.Left)
                                {
                                    AnchorLeftVisibility = Visibility.Visible;
                                    AnchorRightVisibility = Visibility.Collapsed;
                                }
                                else if (Type == LimitType.Right)
                                {
                                    AnchorLeftVisibility = Visibility.Collapsed;
                                    AnchorRightVisibility = Visibility.Visible;
                                }
                                else
                                {
                                    AnchorLeftVisibility = Visibility.Collapsed;
                                    AnchorRightVisibility = Visibility.Collapsed;
                                }
                            }

                            BackgroundColor = SelectedColor;

                        OnShiftItemChanged();
                    }
                    else
                    {
                        BackgroundColor = DeselectedColor;

                        AnchorLeftVisibility = Visibility.Collapsed;
                        AnchorRightVisibility = Visibility.Collapsed;
                    }

                    // The anchor visibilities are plain auto-properties with no notification of
                    // their own, so these calls are what tell bindings they changed.
                    OnNotifyPropertyChanged("AnchorLeftVisibility");
                    OnNotifyPropertyChanged("AnchorRightVisibility");
                    OnNotifyPropertyChanged("Color");

                }
                else
                {
                    // A gap block raises the change event on every assignment, true or false, and
                    // keeps its background.
                    OnShiftItemChanged();
                }


                SetValue("IsSelected", value);
            }
        }
        public Visibility AnchorLeftVisibility { get; set; }
        public Visibility AnchorRightVisibility { get; set; }
        public Day Parent { get; private set; }
        public LShiftItem Next { get; set; }
        public LShiftItem Pre { get; set; }

        public InternalShiftItem ShiftItem { get; set; }

        public bool IsWeekly { get; set; }

        public TimeSpan RealStart { get; set; }
        public TimeSpan TempLength { get; set; }
        public bool IsGap { get; private set; }

        /// <summary>
        /// Raises ShiftItemChangedEventHandler with this block's ShiftItem, no work item and the
        /// shift-selected flag true; does nothing without subscribers.
        /// </summary>
        public void OnShiftItemChanged()
        {
            if (this.ShiftItemChangedEventHandler != null)
            {
                this.ShiftItemChangedEventHandler(this, new ShiftSelectionChangedEventArgs(this.ShiftItem, null, true));
            }
        }
    }
}
