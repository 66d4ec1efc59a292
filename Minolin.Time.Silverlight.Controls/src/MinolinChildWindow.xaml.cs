/*
 * Child window whose Title, Icon and Content properties read and write the named uxTitle, uxIcon
 * and uxContent elements directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Minolin.Time.Silverlight.Controls
{
    [ContentProperty("Content")]
    public partial class MinolinChildWindow : ChildWindow
    {
        public MinolinChildWindow()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return this.uxTitle.Text; }
            set { this.uxTitle.Text = value; }
        }

        public ImageSource Icon
        {
            get { return this.uxIcon.Source; }
            set { this.uxIcon.Source = value; }
        }

        /// <summary>
        /// Hides the inherited Content; with the ContentProperty attribute, child content given in
        /// XAML goes to uxContent instead.
        /// </summary>
        public object Content
        {
            get { return this.uxContent.Content; }
            set { this.uxContent.Content = value; }
        }
    }
}
