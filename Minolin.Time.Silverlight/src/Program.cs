using System;

// The client's lists and texts (ResourceUtility) are read from the Time text resources.
[assembly: Solmevel.Silverlight.Markup.Resource("Minolin.Time.TextResource.Resources")]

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
