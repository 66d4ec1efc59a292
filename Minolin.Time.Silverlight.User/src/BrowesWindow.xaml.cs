/*
 * Code-behind for a child dialog that only closes itself, with OK setting DialogResult to true and
 * Cancel setting it to false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;


namespace Minolin.Time.Silverlight.User
{
	public partial class BrowesWindow : ChildWindow
    {
		public BrowesWindow()
		{
			this.InitializeComponent();
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

	}
}
