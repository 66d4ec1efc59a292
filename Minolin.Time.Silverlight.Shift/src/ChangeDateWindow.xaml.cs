/*
 * Shows a dialog for picking a calendar year and a month. The constructor builds one entry per
 * distinct year among the authorized calendars, preselects the current Shamsi year and month, and
 * binds the view model. OK and Cancel only set the dialog result, and the chosen values stay on
 * the public ViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Markup;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Shift
{
    public partial class ChangeDateWindow : ChildWindow
    {
        public ChangeDateViewModel ViewModel { get; private set; }

        public ChangeDateWindow()
        {
            InitializeComponent();
            ViewModel = new ChangeDateViewModel();
            // Grouping by CalendarYear collapses repeated years: three authorized calendars for
            // 1402 and one for 1403 give two entries. Each group key supplies both the number and
            // its text form.
            ViewModel.Calendars = new List<NameIDPair>(from n in GlobalData.AuthorizedCalendars
                                                       group n by n.CalendarYear into g
                                                       select new NameIDPair(g.Key, g.Key + ""));
            // If no authorized calendar has the current year, FirstOrDefault returns null and no
            // year starts selected.
            ViewModel.SelectedCalendar = ViewModel.Calendars.FirstOrDefault(n => n.ID == ShamsiDate.Today.Year);
            ViewModel.MonthID = ShamsiDate.Today.Month;
            DataContext = ViewModel;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }

    /// <summary>
    /// Holds the dialog's bindable state. Every property stores its value through the base class's
    /// name-keyed GetValue and SetValue.
    /// </summary>
    public class ChangeDateViewModel : NotifyPropertyChanged
    {
        public int MonthID
        {
            get { return GetValue<int>("MonthID"); }
            set { SetValue("MonthID",value); }
        }

        public List<NameIDPair> Calendars
        {
            get { return GetValue<List<NameIDPair>>("Calendars"); }
            set { SetValue("Calendars", value); }
        }

        public NameIDPair SelectedCalendar
        {
            get { return GetValue<NameIDPair>("SelectedCalendar"); }
            set { SetValue("SelectedCalendar", value); }
        }
    }
}
