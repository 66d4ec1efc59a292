/*
 * Shows a modal message box built on ChildWindow. The constructor fills in the title, message text
 * and icon type, reveals one of three button layouts, and gives each visible button a caption and
 * a DialogResult in its Tag. Captions come from a name/ID list returned by ResourceUtility when
 * that list has exactly seven entries, and from the enum names otherwise. A button click copies
 * its Tag into a private field and closes the window, after which the DialogResult property
 * reports the choice.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;

namespace Solmevel.Silverlight.Controls.Primitives
{
    public partial class WindowMessageBox : ChildWindow
    {
        /// <summary>
        /// Taken from the window's XAML resources so the constructor can hand it the requested icon
        /// type.
        /// </summary>
        private MessageBoxIconConverter prvConverter;

        /// <summary>
        /// Stays at DialogResult.None, the enum's zero value, until a button click sets it, so a
        /// window closed any other way reports None.
        /// </summary>
        private DialogResult prvDialogResult;

        /// <summary>
        /// InitializeComponent must run first: it loads the XAML that creates the ux controls and
        /// the resource dictionary, and every later step reads them.
        /// </summary>
        public WindowMessageBox(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            InitializeComponent();

            // Requires a resource keyed IconConverter of type MessageBoxIconConverter; if it is
            // missing or of another type, the as-cast yields null and the icon assignment below
            // throws NullReferenceException.
            prvConverter = Resources["IconConverter"] as MessageBoxIconConverter;

            // Each entry carries a Name and an integer ID, and the IDs are matched below against
            // DialogResult values cast to int.
            var lst = ResourceUtility.CreateNameIDPair(this, "MessageBoxButtons", CreatePairType.ID, ExtractType.ObjectName);

            this.Title = title;

            this.uxMessageContent.Text = message;

            prvConverter.MessageBoxIconType = icon;

            // Picks the layout. The three-button cases show uxGrid3, the two-button cases show
            // uxGrid2, and OK shows only uxButton31. An unknown value leaves every control as the
            // XAML set it.
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    this.uxGrid3.Visibility = System.Windows.Visibility.Visible;
                    break;
                case MessageBoxButtons.OK:
                    this.uxButton31.Visibility = System.Windows.Visibility.Visible;
                    break;
                case MessageBoxButtons.OKCancel:
                    this.uxGrid2.Visibility = System.Windows.Visibility.Visible;
                    break;
                case MessageBoxButtons.RetryCancel:
                    this.uxGrid2.Visibility = System.Windows.Visibility.Visible;
                    break;
                case MessageBoxButtons.YesNo:
                    this.uxGrid2.Visibility = System.Windows.Visibility.Visible;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.uxGrid3.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    break;
            }

            switch (icon)
            {
                case MessageBoxIcon.None:
                    break;
                case MessageBoxIcon.Asterisk:
                    break;
                case MessageBoxIcon.Error:
                    break;
                case MessageBoxIcon.Exclamation:
                    break;
                case MessageBoxIcon.Hand:
                    break;
                case MessageBoxIcon.Information:
                    break;
                case MessageBoxIcon.Question:
                    break;
                case MessageBoxIcon.Stop:
                    break;
                case MessageBoxIcon.Warning:
                    break;
                default:
                    break;
            }

            // Captions come from the resource list only when it holds exactly seven entries. Any
            // other count, including zero, falls through to the enum-name captions in the else
            // branch.
            if (lst.Count == 7)
            {
                switch (buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        // First picks the entry whose ID equals the result's integer value; for
                        // example, Abort is 3 because None is 0. If no entry has that ID, First
                        // throws InvalidOperationException. The Tag holds the result that the
                        // click handler returns.
                        this.uxButton11.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Abort).Name;
                        this.uxButton11.Tag = Controls.DialogResult.Abort;

                        this.uxButton12.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Retry).Name;
                        this.uxButton12.Tag = DialogResult.Retry;

                        this.uxButton13.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Ignore).Name;
                        this.uxButton13.Tag = DialogResult.Ignore;
                        break;
                    case MessageBoxButtons.OK:
                        this.uxButton31.Content = lst.First(n => n.ID == (int)Controls.DialogResult.OK).Name;
                        this.uxButton31.Tag = DialogResult.OK;
                        break;
                    case MessageBoxButtons.OKCancel:
                        this.uxButton21.Content = lst.First(n => n.ID == (int)Controls.DialogResult.OK).Name;
                        this.uxButton21.Tag = DialogResult.OK;

                        this.uxButton22.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Cancel).Name;
                        this.uxButton22.Tag = DialogResult.Cancel;
                        break;
                    case MessageBoxButtons.RetryCancel:
                        this.uxButton21.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Retry).Name;
                        this.uxButton21.Tag = Controls.DialogResult.Retry;

                        this.uxButton22.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Cancel).Name;
                        this.uxButton22.Tag = DialogResult.Cancel;
                        break;
                    case MessageBoxButtons.YesNo:
                        this.uxButton21.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Yes).Name;
                        this.uxButton21.Tag = DialogResult.Yes;

                        this.uxButton22.Content = lst.First(n => n.ID == (int)Controls.DialogResult.No).Name;
                        this.uxButton22.Tag = DialogResult.No;
                        break;
                    // YesNoCancel reuses the three-button controls that AbortRetryIgnore labels,
                    // with different Tags.
                    case MessageBoxButtons.YesNoCancel:
                        this.uxButton11.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Yes).Name;
                        this.uxButton11.Tag = DialogResult.Yes;

                        this.uxButton12.Content = lst.First(n => n.ID == (int)Controls.DialogResult.No).Name;
                        this.uxButton12.Tag = DialogResult.No;

                        this.uxButton13.Content = lst.First(n => n.ID == (int)Controls.DialogResult.Cancel).Name;
                        this.uxButton13.Tag = Controls.DialogResult.Cancel;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                #region Use Max
                // The fallback captions are the enum member names, so the Yes button shows the
                // text Yes. The Tags match the branch above, so clicks behave the same either way.
                switch (buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        this.uxButton11.Content = Controls.DialogResult.Abort.ToString();
                        this.uxButton11.Tag = Controls.DialogResult.Abort;

                        this.uxButton12.Content = Controls.DialogResult.Retry.ToString();
                        this.uxButton12.Tag = DialogResult.Retry;

                        this.uxButton13.Content = Controls.DialogResult.Ignore.ToString();
                        this.uxButton13.Tag = DialogResult.Ignore;
                        break;
                    case MessageBoxButtons.OK:
                        this.uxButton31.Content = Controls.DialogResult.OK.ToString();
                        this.uxButton31.Tag = DialogResult.OK;
                        break;
                    case MessageBoxButtons.OKCancel:
                        this.uxButton21.Content = Controls.DialogResult.OK.ToString();
                        this.uxButton21.Tag = DialogResult.OK;

                        this.uxButton22.Content = Controls.DialogResult.Cancel.ToString();
                        this.uxButton22.Tag = DialogResult.Cancel;
                        break;
                    case MessageBoxButtons.RetryCancel:
                        this.uxButton21.Content = Controls.DialogResult.Retry.ToString();
                        this.uxButton21.Tag = Controls.DialogResult.Retry;

                        this.uxButton22.Content = Controls.DialogResult.Cancel.ToString();
                        this.uxButton22.Tag = DialogResult.Cancel;
                        break;
                    case MessageBoxButtons.YesNo:
                        this.uxButton21.Content = Controls.DialogResult.Yes.ToString();
                        this.uxButton21.Tag = DialogResult.Yes;

                        this.uxButton22.Content = Controls.DialogResult.No.ToString();
                        this.uxButton22.Tag = DialogResult.No;
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        this.uxButton11.Content = Controls.DialogResult.Yes.ToString();
                        this.uxButton11.Tag = DialogResult.Yes;

                        this.uxButton12.Content = Controls.DialogResult.No.ToString();
                        this.uxButton12.Tag = DialogResult.No;

                        this.uxButton13.Content = Controls.DialogResult.Cancel.ToString();
                        this.uxButton13.Tag = Controls.DialogResult.Cancel;
                        break;
                    default:
                        break;
                }
                #endregion
            }
        }

        /// <summary>
        /// Shared by the buttons. The sender's Tag must hold a boxed DialogResult, or the unboxing
        /// cast throws. The field is set before Close, so the result is already in place for
        /// anything reacting to the close.
        /// </summary>
        private void uxButton_Click(object sender, RoutedEventArgs e)
        {
            prvDialogResult = (DialogResult)(sender as Control).Tag;
            this.Close();
        }

        /// <summary>
        /// Hides the inherited ChildWindow.DialogResult, which is a nullable bool. Code holding a
        /// ChildWindow reference reads that base value rather than this one. It is meaningful once
        /// the window has closed.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return prvDialogResult; }
        }
    }
}
