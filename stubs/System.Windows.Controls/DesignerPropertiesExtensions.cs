// Stand-in for the Silverlight static DesignerProperties.IsInDesignTool; WPF answers the same
// question through DesignerProperties.GetIsInDesignMode.
using System.Windows;

namespace System.ComponentModel
{
    public static class SilverlightDesignerPropertiesExtensions
    {
        extension(DesignerProperties)
        {
            public static bool IsInDesignTool
            {
                get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
            }
        }
    }
}
