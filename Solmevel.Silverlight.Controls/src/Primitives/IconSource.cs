/*
 * Plain class that wraps a single settable ImageSource property.
 */
using System.Windows;
using System.Windows.Media;

namespace Solmevel.Silverlight.Controls.Primitives
{
    public class IconSource
    {
        public ImageSource Source
        {
            get;
            set;
        }
    }
}
