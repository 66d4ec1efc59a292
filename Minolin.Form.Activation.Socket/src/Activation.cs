/*
 * Opens the activation window as a modal dialog and reports the user's outcome to the caller as a
 * three-state result.
 */
namespace Minolin.Form.Activation.Socket
{
    using Solmevel;

    public static class Activation
    {
        public static bool? ShowWindow(byte alLength, bool isStandAlone, string title, string[] args, Logger logger = null)
        {
            // When this check returns false, no window is created and the method returns null.
            if (ProgramHelper.CheckAndRerunInAdmin(args))
            {
                var form = new MainWindow(alLength, isStandAlone, logger);

                if (title != null)
                {
                    form.Title = title;
                }

               // A dialog result of null or false both compare unequal to true, so the caller
               // receives false for either.
               return form.ShowDialog() == true;
            }

            return null;
        }
    }
}
