using System;

namespace Minolin.Time.Silverlight
{
    /// <summary>
    /// Starts the client as a desktop program: App asks the server for the product's abilities
    /// and then shows MainPage.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
