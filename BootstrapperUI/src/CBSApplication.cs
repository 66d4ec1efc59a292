/*
 * Entry point that the WiX bootstrapper engine loads through the assembly attribute below. Run
 * stores the UI thread's dispatcher for other code to use, shows the window and starts detection.
 * It then blocks in the dispatcher loop until some code calls InvokeShutdown, and finally tells
 * the engine to quit.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows.Threading;

[assembly: BootstrapperApplication(typeof(BootstrapperUI.CBSApplication))]

namespace BootstrapperUI
{
    public class CBSApplication : BootstrapperApplication
    {
        /// <summary>
        /// Gets the main UI thread's Dispatcher.
        /// </summary>
        public static Dispatcher BSADispatcher { get; private set; }

        protected override void Run()
        {
            BSADispatcher = Dispatcher.CurrentDispatcher;
            var mainWindow = new MainWindow(this);

            mainWindow.DataContext = mainWindow;
            mainWindow.Closed += (sender, e) => BSADispatcher.InvokeShutdown();
            mainWindow.Show();
            mainWindow.Bootstrapper.Engine.Detect();
            Dispatcher.Run();
            Engine.Quit(0);
        }
    }
}
