// Stand-in for the Silverlight Toolkit Expander reached through the toolkit XAML namespace; WPF
// has the control in PresentationFramework, which that namespace cannot name.
namespace System.Windows.Controls.Toolkit
{
    public class Expander : System.Windows.Controls.Expander
    {
    }
}
