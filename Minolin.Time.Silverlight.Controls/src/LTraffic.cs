/*
 * Models a traffic entry belonging to an LShiftItem. It converts its Start and Length into pixel
 * Left and Width using its own per-instance scales, which are taken from the width given at
 * construction. Both arrow colours start black, and Height is fixed at 15.
 */
using Solmevel.Silverlight;
using System.Windows;
using System.Windows.Media;
using Minolin.Time.Silverlight.General;
using System;

namespace Minolin.Time.Silverlight.Controls
{
    public class LTraffic : NotifyPropertyChangedBase
    {
        private double prvActualWidth;        
        private double prvDayValue;
        private double prvHourValue;
        private double prvMinuteValue;
        private double prvSecondValue;
        private double prvMilisecondValue;

        public LTraffic(double actualWidth, LShiftItem parent = null)
        {
            // 94 pixels are taken off the width, and any result of zero or less becomes 1 so the
            // scales stay positive; a width of 50 gives −44 and then 1.
            prvActualWidth = actualWidth - 94;
            if (prvActualWidth <= 0)
                prvActualWidth = 1;
            prvDayValue = prvActualWidth;
            prvHourValue = prvActualWidth / 24;
            prvMinuteValue = prvActualWidth / 24 / 60;
            prvSecondValue = prvActualWidth / 24 / 60 / 60;
            prvMilisecondValue = prvActualWidth / 24 / 60 / 60 / 1000;

            Height = 15;
            Parent = parent;


            FirstArrowColor = new SolidColorBrush(Colors.Black);
            SecondArrowColor = new SolidColorBrush(Colors.Black);

        }


        public TimeSpan Start
        {
            get { return base.GetValue<TimeSpan>("Start"); }
            set
            {
                // A negative start is clamped to zero.
                SetValue("Start", value >= TimeSpan.Zero ? value : TimeSpan.Zero);
                OnNotifyPropertyChanged("Left");
            }
        }
        public TimeSpan Length
        {
            get { return base.GetValue<TimeSpan>("Length"); }
            set
            {
                // Lengths under 10 minutes are ignored: the previous value stays and no change is
                // raised.
                if (value.TotalMinutes >= 10)
                {
                    SetValue("Length", value);
                    OnNotifyPropertyChanged("Width");
                }
            }
        }

        public double Width
        {
            get
            {
                // Scaled Length minus 1.5, floored at zero; with 40 pixels per hour, 30 minutes
                // gives 20 − 1.5 = 18.5.
                var val = prvDayValue * this.Length.Days + prvHourValue * this.Length.Hours + prvMinuteValue * this.Length.Minutes + prvSecondValue * this.Length.Seconds + prvMilisecondValue * this.Length.Milliseconds - 1.5;
                return val < 0 ? 0 : val;
            }          
        }
        /// <summary>
        /// Reads Parent's border, so this needs a parent; when the parent has no left border, the
        /// entry shifts 2 pixels right. Whole days of Start are not counted.
        /// </summary>
        public double Left
        {
            get
            {
                if (this.Parent.BorderThickness.Left > 0)
                {
                    var val = prvHourValue * this.Start.Hours + prvMinuteValue * this.Start.Minutes + prvSecondValue * this.Start.Seconds + prvMilisecondValue * this.Start.Milliseconds;
                    return val < 0 ? 0 : val;
                }
                else
                {
                    var val = prvHourValue * this.Start.Hours + prvMinuteValue * this.Start.Minutes + prvSecondValue * this.Start.Seconds + prvMilisecondValue * this.Start.Milliseconds + 2;
                     return val < 0 ? 0 : val;
                }
            }
        }
        public double Height { get; set; }
        public SolidColorBrush Color { get; set; }

        public LShiftItem Parent { get; private set; }

        public LimitType Type { get; set; }

        public ArrowType FirstArrowType { get; set; }
        public ArrowType SecondArrowType { get; set; }

        public SolidColorBrush FirstArrowColor { get; set; }
        public SolidColorBrush SecondArrowColor { get; set; }
    }
}
