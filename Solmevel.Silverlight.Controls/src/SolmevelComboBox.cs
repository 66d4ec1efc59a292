/*
 * A ComboBox whose template may provide a hyperlink named DeselectLink. When that link is clicked,
 * the selection is cleared and the drop-down is closed. DeselectTitle is exposed for the template
 * and defaults to "Deselect".
 */
using System.Windows;
using System.Windows.Controls;

namespace Solmevel.Silverlight.Controls
{
    [TemplatePart(Name = DeselectLinkConst, Type = typeof(HyperlinkButton))]
    public class SolmevelComboBox : ComboBox
    {
        private const string DeselectLinkConst = "DeselectLink";
        private HyperlinkButton prvDeselectLink = null;

        public static readonly DependencyProperty DeselectTitleProperty =
            DependencyProperty.Register("DeselectTitle", typeof(string), typeof(SolmevelComboBox), new PropertyMetadata("Deselect"));
                
        public SolmevelComboBox()
            : base()
        {
            this.DefaultStyleKey = typeof(SolmevelComboBox);
        }
        
        #region Events

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The link is optional, and the Click handler is attached only when the template
            // supplies it.
            this.prvDeselectLink = (HyperlinkButton)this.GetTemplateChild(DeselectLinkConst);

            if (this.prvDeselectLink != null)
            {
                this.prvDeselectLink.Click += new RoutedEventHandler(prvDeselectLink_Click);
            }
        }

        /// <summary>
        /// Setting SelectedItem to null clears the selection; the drop-down is then closed, so the
        /// click also dismisses the list.
        /// </summary>
        private void prvDeselectLink_Click(object sender, RoutedEventArgs e)
        {
            this.SelectedItem = null;

            this.IsDropDownOpen = false;
        }
        
        #endregion

        #region Public Properties
        
        public string DeselectTitle
        {
            get { return (string)this.GetValue(DeselectTitleProperty); }
            set { this.SetValue(DeselectTitleProperty, value); }
        }
        #endregion
    }
}
