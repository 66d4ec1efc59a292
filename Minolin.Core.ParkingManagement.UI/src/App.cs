using System.Windows;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.View.Windows;

namespace Minolin.Core.ParkingManagement.UI;

/// <summary>
/// The operator station: the station settings and plug-ins load, the login to the parking service
/// comes first, then the main window.
/// </summary>
public class App : Application
{
    [STAThread]
    public static void Main()
    {
        var app = new App { ShutdownMode = ShutdownMode.OnExplicitShutdown };
        UserSettings.Instanse.LoadData();
        Global.StartPlugIns();
        if (new LoginWindow().ShowDialog() != true)
            return;
        // MainWindowViewModel blocks on its first lists: their continuations must not wait for this thread.
        SynchronizationContext.SetSynchronizationContext(null);
        var window = new MainWindow();
        app.ShutdownMode = ShutdownMode.OnMainWindowClose;
        app.Run(window);
    }
}
