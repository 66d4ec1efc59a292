/*
 * Modal dialog that asks for an exit date and time for a record whose entrance time is passed in.
 * The nested view model holds ExitDate, which starts at that entrance value, and ExitTime; its
 * Register closes the window only when a time was given, and its Cancel zeroes ExitTime before
 * closing. ShowDialog(out) blocks until the window closes and then joins the date part of ExitDate
 * with the time of ExitTime.
 */
using Solmevel.Presentation;
using Solmevel.Presentation.Controls;
using Minolin.Presentation.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    public partial class EnterExitDateTime : Window
    {
        #region Privates

        private EnterExitDateTimeViewModel prvEnterExitDateTimeViewModel;

        #endregion

        #region Ctors

        public EnterExitDateTime(DateTime date)
        {
            this.InitializeComponent();

            this.prvEnterExitDateTimeViewModel = new EnterExitDateTimeViewModel(this, date);
            this.DataContext = this.prvEnterExitDateTimeViewModel;

        }
        #endregion

        #region Methods
        /// <summary>
        /// Example: ExitDate on some day with ExitTime 14:05:30 gives that day at 14:05:30; any
        /// time of day on ExitDate and any whole days in ExitTime are dropped, since only
        /// Year/Month/Day and Hours/Minutes/Seconds are read.
        /// </summary>
        public bool? ShowDialog(out DateTime exitDateTime)
        {
            var result = this.ShowDialog();

            exitDateTime = new DateTime(this.prvEnterExitDateTimeViewModel.ExitDate.Year, this.prvEnterExitDateTimeViewModel.ExitDate.Month, this.prvEnterExitDateTimeViewModel.ExitDate.Day,
                                        this.prvEnterExitDateTimeViewModel.ExitTime.Hours, this.prvEnterExitDateTimeViewModel.ExitTime.Minutes, this.prvEnterExitDateTimeViewModel.ExitTime.Seconds);

            return result;
        }
        #endregion

        #region View-ViewModel

        public class EnterExitDateTimeViewModel: PresentationEntity
        {
            #region Privates
            private EnterExitDateTime prvEnterExitDateTimeWindow;
            #endregion

            #region Ctors
            public EnterExitDateTimeViewModel(EnterExitDateTime EnterExitDateTimeWindow, DateTime date)
            {
                this.prvEnterExitDateTimeWindow = EnterExitDateTimeWindow;
                this.ExitDate = date;
            }
            #endregion

            #region Commands

            private void Register() 
            { 
                // A zero time is refused here because the caller reads 00:00:00 as a cancel.
                if (this.ExitTime.TotalSeconds > 0)
                { this.prvEnterExitDateTimeWindow.Close(); }
                else
                {
                    ExMessageBoxWpf.Show("لطفا ساعت خروج را تعیین نمایید.", "اخطار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, 
                                            this.prvEnterExitDateTimeWindow);
                }
                    
            }
            private void Cancel()
            {
                // Zeroing the time is how the caller learns of the cancel, since it ignores the
                // dialog result.
                this.ExitTime = TimeSpan.Zero;
                this.prvEnterExitDateTimeWindow.Close();
            }

            #endregion

            #region Props
            public DateTime ExitDate { get => this.GetValue<DateTime>(); set => this.SetValue(value); }

            public TimeSpan ExitTime { get => this.GetValue<TimeSpan>(); set => this.SetValue(value); }
            #endregion
        }
        #endregion

    }

}
