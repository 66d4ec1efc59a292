using System.Windows;

namespace CalveMex
{
    public partial class App : Application
    {
    }
}
