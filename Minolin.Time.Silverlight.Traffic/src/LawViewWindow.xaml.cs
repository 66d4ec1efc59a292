/*
 * Shows the work-group laws in force for one user on one date. The constructor wires the
 * completion handler, shows the busy indicator, fills in the Shamsi-converted date and the name,
 * then asks the work-group service for the current laws. The handler hides the indicator and binds
 * the merged law list to uxLawControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.Traffic
{
    public partial class LawViewWindow : ChildWindow
    {

        private WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();

        public LawViewWindow(int userID, string fullName, DateTime dateTime)
        {
            InitializeComponent();
            // The handler is attached before the request is sent so the reply cannot arrive
            // unhandled.
            prvWorkGroupClient.GetCurrentLawsCompleted += PrvWorkGroupClient_GetCurrentLawsCompleted;
            uxBusyIndicator.Show(TextResource.Resources.Loading);
            uxDateTextBlock.Text = ShamsiDate.FromGregorian(dateTime).ToString();
            uxFullNameTextBlock.Text = fullName;
            prvWorkGroupClient.GetCurrentLawsAsync(GlobalData.CurrentUser.Token, userID, dateTime);
        }

        private void PrvWorkGroupClient_GetCurrentLawsCompleted(object sender, GetCurrentLawsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single entry with LawID -1 marks a failure on the service side.
                if (e.Result.Count == 1 && e.Result[0].LawID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // This is an inner join on LawID, so only laws present in both DefaultLaws and
                    // the reply are shown. Each one is a new LawInfo built from the default entry
                    // and then loaded with the reply's data.
                    List<Minolin.Time.Silverlight.General.LawInfo> laws = GlobalData.DefaultLaws.
                        Join(e.Result, n => n.LawID, m => m.LawID, (a, b) =>
                        {
                            Minolin.Time.Silverlight.General.LawInfo law = new Minolin.Time.Silverlight.General.LawInfo(a);
                            law.LoadLawData(b);
                            return law;
                        }).ToList();
                    uxLawControl.ItemSource = laws;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window without a positive result.
            DialogResult = false;
        }
    }
}
