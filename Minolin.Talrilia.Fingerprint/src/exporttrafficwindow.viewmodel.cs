/*
 * Backs the export date-range dialog. Each end of the range is enabled by its own flag, and the
 * date getters return null while that flag is off. OK validates that every enabled end has a date.
 * It then copies both dates into the owning window's PeriodDataEntity and closes the dialog with
 * true. Cancel closes it with false and writes nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Solmevel.Presentation;
using Minolin.Talrilia.Fingerprint.IPC;

namespace Minolin.Talrilia.Fingerprint
{
    [Dependency(nameof(ErrorVisibility), nameof(ErrorItems))]
    public class ExportTrafficViewModel : PresentationEntity
    {
        private ExportTrafficWindow prvPeriodDateWindow;
        private Microsoft.Win32.SaveFileDialog prvSaveDialog;

        #region Constructor
        public ExportTrafficViewModel(ExportTrafficWindow periodDateWindow)
        {
            prvPeriodDateWindow = periodDateWindow;
            // The save dialog requires an existing folder and offers only .txt files.
            prvSaveDialog = new Microsoft.Win32.SaveFileDialog();
            prvSaveDialog.CheckPathExists = true;
            prvSaveDialog.Filter = "Text File|*.txt";
        }
        #endregion

        #region Properties
        public bool IsFromDate
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool IsToDate
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public DateTime? FromDate
        {
            // While IsFromDate is false, this returns null even if a date was stored earlier, so
            // unchecking discards the date without clearing it.
            get { return IsFromDate ? GetValue<DateTime?>() : null; }
            set { SetValue(value); }
        }

        public DateTime? ToDate
        {
            get { return IsToDate ? GetValue<DateTime?>() : null; }
            set { SetValue(value); }
        }
        #endregion

        #region Validation
        public System.Collections.ObjectModel.ObservableCollection<ErrorItemViewModel> ErrorItems
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<ErrorItemViewModel>>(); }
            set { SetValue(value); }
        }
        public Visibility ErrorVisibility
        {
            get
            {
                return (ErrorItems == null) ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        /// <summary>
        /// Produces an error only for an enabled end without a date. For example, IsFromDate true
        /// with no date and IsToDate false gives one FromDate error. ErrorItems is set to null on
        /// success, which also hides any earlier errors.
        /// </summary>
        private bool Validation()
        {
            bool output = true;
            System.Collections.ObjectModel.ObservableCollection<ErrorItemViewModel> errors = new System.Collections.ObjectModel.ObservableCollection<ErrorItemViewModel>();
            if (IsFromDate && !FromDate.HasValue)
            {
                output = false;
                errors.Add(new ErrorItemViewModel()
                {
                    Title = Properties.Resources.FromDate,
                    Description = Properties.Resources.InvalidDate
                });
            }

            if (IsToDate && !ToDate.HasValue)
            {
                output = false;
                errors.Add(new ErrorItemViewModel()
                {
                    Title = Properties.Resources.ToDate,
                    Description = Properties.Resources.InvalidDate
                });
            }

            if (errors.Count > 0)
            {
                ErrorItems = errors;
            }
            else
            {
                ErrorItems = null;
            }
            return output;
        }

        private void CloseError()
        {
            ErrorItems = null;
        }
        #endregion

        #region Commands
        private void OK()
        {
            if (Validation())
            {
                // Values come through the gated getters, so a disabled end is stored as null.
                prvPeriodDateWindow.PeriodDataEntity.FromDate = FromDate;
                prvPeriodDateWindow.PeriodDataEntity.ToDate = ToDate;

                prvPeriodDateWindow.DialogResult = true;
            }
        }

        private void Cancel()
        {
            prvPeriodDateWindow.DialogResult = false;
        }
        #endregion
    }
}
