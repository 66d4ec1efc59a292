using System;
using Solmevel.Silverlight.Controls.Primitives;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// Shows a message in a WindowMessageBox. The dialog does not block: the button the user
    /// pressed is handed to the callback when the dialog closes (None when it was closed otherwise).
    /// </summary>
    public static class SolmevelMessageBox
    {
        /// <summary>
        /// Short forms use an empty caption, an OK button, no icon, the first button as default and
        /// no callback.
        /// </summary>
        public static void Show(string text)
        {
            Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);
        }

        public static void Show(string text, Action<DialogResult> result)
        {
            Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, result);
        }

        public static void Show(string text, MessageBoxIcon icon)
        {
            Show(text, string.Empty, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, null);
        }

        public static void Show(string text, MessageBoxIcon icon, Action<DialogResult> result)
        {
            Show(text, string.Empty, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, result);
        }

        public static void Show(string text, string caption, MessageBoxButtons buttons, Action<DialogResult> result = null)
        {
            Show(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, result);
        }

        public static void Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, Action<DialogResult> result = null)
        {
            Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1, result);
        }

        /// <summary>
        /// Every overload ends here. A null result means nobody learns which button was pressed.
        /// </summary>
        public static void Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Action<DialogResult> result = null)
        {
            var window = new WindowMessageBox(text, caption, buttons, icon, defaultButton);
            if (result != null)
                window.Closed += (s, e) => result(window.DialogResult);
            // Show returns at once, so code after a Show call runs before the user answers.
            window.Show();
        }
    }
}
