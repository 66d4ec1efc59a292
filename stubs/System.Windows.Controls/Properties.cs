// Maps the Silverlight SDK XAML namespace to this stand-in: ChildWindow, and the WPF controls that
// Silverlight kept in its SDK (see Sdk/SdkControls.cs).
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk", "System.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk", "System.Windows.Controls.Sdk")]
