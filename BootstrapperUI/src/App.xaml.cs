/*
 * WPF application type, adding nothing beyond the base Application.
 */
using System.Windows;

namespace BootstrapperUI
{
    public class App : Application
    {
    }
}
