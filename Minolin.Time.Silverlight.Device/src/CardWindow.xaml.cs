using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.Device
{
    public partial class CardWindow : ChildWindow
    {


    }
}
