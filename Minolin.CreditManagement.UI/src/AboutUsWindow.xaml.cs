using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
	/// Interaction logic for AboutUsWindow.xaml
	/// </summary>
	public partial class AboutUsWindow : Window
    {
        public AboutUsWindow()
        {
            // Loads the XAML; uxAboutTextBlock stays null until this has run.
            this.InitializeComponent();
        }

    }
}
