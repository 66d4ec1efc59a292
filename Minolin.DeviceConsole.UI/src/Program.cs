using System;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Starts the console: the operator logs in to the service first, then the main window runs
    /// until it is closed or the program is closed from a window.
    /// </summary>
    public static class Program
    {
        public static readonly Solmevel.Logger Logger = new Solmevel.Logger("Minolin.DeviceConsole.UI");

        [STAThread]
        public static void Main()
        {
            var app = new App();
            app.InitializeComponent();
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            if (new LoginWindow().ShowDialog() != true)
            {
                app.Shutdown();
                return;
            }
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            app.Run(new MainWindow());
        }

        /// <summary>
        /// Ends the program from any window.
        /// </summary>
        public static void CloseProgram()
        {
            Application.Current?.Shutdown();
        }
    }
}
