using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Device
{
    public partial class CardSearchWindow : ChildWindow
    {


    }
}
