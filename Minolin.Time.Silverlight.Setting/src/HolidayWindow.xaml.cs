/*
 * Shows a dialog that creates or edits a holiday type and saves it through the general service.
 * The constructor copies the passed item into HolidayType and binds that copy as the DataContext,
 * so the caller's object is untouched while the user edits. The colour is edited through the
 * ColorChanger resource rather than the bound object, and is copied into HolidayType only when OK
 * passes validation. OK starts an asynchronous add or edit call. The matching completion handler
 * hides the busy indicator and sets DialogResult to true on success, which closes the window so
 * the caller can read HolidayType.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using GeneralServiceReference = Minolin.Time.Silverlight.General.GeneralServiceReference;

#endregion Using Directives

namespace Minolin.Time.Silverlight.Setting
{
    public partial class HolidayWindow : ChildWindow
    {
        #region Public Properties

        /// <summary>
        /// The working copy bound to the form. After a successful add it also carries the ID that
        /// the server assigned.
        /// </summary>
        public GeneralServiceReference.HolidayType HolidayType { get; private set; }

        #endregion Public Properties

        #region Private Fields

        private GeneralServiceReference.GeneralServiceClient prvGeneralClient = new GeneralServiceReference.GeneralServiceClient();
        /// <summary>
        /// True when an existing item was passed in. It is only used to skip the illegal-keyword
        /// check when editing.
        /// </summary>
        private bool prvIsEditMode;

        #endregion Private Fields

        #region Constructor

        public HolidayWindow(GeneralServiceReference.HolidayType holidayType)
        {
            InitializeComponent();

            // Each window has its own client, so these completions only reach this window.
            prvGeneralClient.AddHolidayTypeCompleted += new EventHandler<GeneralServiceReference.AddHolidayTypeCompletedEventArgs>(prvGeneralClient_AddHolidayTypeCompleted);
            prvGeneralClient.EditHolidayTypeCompleted += new EventHandler<GeneralServiceReference.EditHolidayTypeCompletedEventArgs>(prvGeneralClient_EditHolidayTypeCompleted);

            prvIsEditMode = holidayType != null;

            if (holidayType == null)
            {
                HolidayType = new GeneralServiceReference.HolidayType();
            }
            else
            {
                // The fields are copied into a new object, so a cancelled dialog leaves the
                // caller's item unchanged.
                HolidayType = new GeneralServiceReference.HolidayType
                {
                    Color = holidayType.Color,
                    Description = holidayType.Description,
                    HolidayTypeID = holidayType.HolidayTypeID,
                    HolidayTypeName = holidayType.HolidayTypeName,
                    IsSystemic = holidayType.IsSystemic
                };
                // Seeds the colour editor with the saved colour. For a new item the editor keeps
                // its default.
                var colorChanger = ((ColorChanger)Resources["ColorChanger"]);
                colorChanger.ColorString = HolidayType.Color;
            }

            DataContext = HolidayType;
        }

        #endregion Constructor

        #region Event Handlers

        private void prvGeneralClient_EditHolidayTypeCompleted(object sender, GeneralServiceReference.EditHolidayTypeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    DialogResult = true;
                }
                else
                {
                    // The error type's name is used as the resource key for the localized message.
                    // If no resource has that name, GetString returns null.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvGeneralClient_AddHolidayTypeCompleted(object sender, GeneralServiceReference.AddHolidayTypeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Result.Value carries the new ID as text, for example "12" becomes 12. It is
                    // parsed as a byte, so any value outside 0–255 throws. The non-zero ID is what
                    // later marks this item as already saved.
                    HolidayType.HolidayTypeID = byte.Parse(e.Result.Value);
                    DialogResult = true;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // The forbidden-name pattern comes from the text resources, not from code.
            var illegalKeyword = new System.Text.RegularExpressions.Regex(TextResource.Resources.IllegalKeywords);
            var errors = new List<string>();
            if (HolidayType.HolidayTypeName == null || HolidayType.HolidayTypeName.Trim() == string.Empty)
            {
                errors.Add(TextResource.Resources.PleaseEnterName);
            }
            else
            {
                HolidayType.HolidayTypeName = HolidayType.HolidayTypeName.Trim();
                // Only new names are checked against the pattern, so an existing name that matches
                // it can still be edited.
                if (!prvIsEditMode && illegalKeyword.IsMatch(HolidayType.HolidayTypeName))
                    errors.Add(TextResource.Resources.NotIllegalKeywordsDueToUsed);
            }

            // Fails when any other cached type, meaning one with a different ID, has exactly the
            // same colour string. The item's own entry is excluded, so keeping the colour on edit
            // passes. A new item has ID 0, so any match fails.
            if (GlobalData.HolidayTypes.Any(n => n.Color == ((ColorChanger)Resources["ColorChanger"]).ColorString && n.HolidayTypeID != HolidayType.HolidayTypeID))
            {
                errors.Add(TextResource.Resources.DuplicatedHolidayColor);
            }
            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
            }
            else
            {
                HolidayType.HolidayTypeName = HolidayType.HolidayTypeName.Trim();
                HolidayType.Color = ((ColorChanger)Resources["ColorChanger"]).ColorString;
                // ID 0 means the item has never been saved and must be added. Any other ID means
                // edit. The choice rests on the ID, not on prvIsEditMode.
                if (HolidayType.HolidayTypeID == 0)
                {
                    // The indicator stays up until one of the completion handlers hides it.
                    uxBusyIndicator.Show(TextResource.Resources.Inserting);
                    prvGeneralClient.AddHolidayTypeAsync(GlobalData.CurrentUser.Token, HolidayType, GlobalData.CurrentUser.UserID);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating);
                    prvGeneralClient.EditHolidayTypeAsync(GlobalData.CurrentUser.Token, HolidayType, GlobalData.CurrentUser.UserID);
                }
            }
        }

        #endregion Event Handlers

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private string HexConverter(Color c)
        {
            // Formats a colour as "#RRGGBB", with two uppercase hex digits per channel and alpha
            // dropped. For example, R=255, G=0, B=16 becomes "#FF0010".
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }
    }
}
