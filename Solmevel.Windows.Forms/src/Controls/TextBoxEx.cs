/*
 * Base text box that raises BeforePaste with a clipboard snapshot before handling a WM_PASTE
 * message, and drops the paste when a handler sets Cancel. It also looks up Control's non-public
 * WindowText property once for the type, and WindowTextProtected uses it so subclasses can rewrite
 * the shown text.
 */
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

namespace Solmevel.Windows.Forms.Controls
{
    [ToolboxItem(false)]
    public class TextBoxEx : TextBox
    {
        readonly static object ObjectBeforePaste;

        static PropertyInfo WindowTextProperty;

        public event BeforePasteEventHandler BeforePaste
        {
            add
            {
                Events.AddHandler(ObjectBeforePaste, value);
            }
            remove
            {
                Events.RemoveHandler(ObjectBeforePaste, value);
            }
        }

        /// <summary>
        /// Runs once before the type is first used, so every instance shares the same event key and
        /// cached property.
        /// </summary>
        static TextBoxEx()
        {
            ObjectBeforePaste = new object();
            WindowTextProperty = typeof(Control).GetProperty("WindowText", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        protected virtual void OnBeforePaste(BeforePasteEventArgs e)
        {
            BeforePasteEventHandler handler = Events[ObjectBeforePaste] as BeforePasteEventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0302) // WM_PASTE
            {
                // The clipboard is read here, before any handler runs.
                BeforePasteEventArgs e = new BeforePasteEventArgs();
                OnBeforePaste(e);
                // The paste is blocked simply by not passing the message on to the base WndProc.
                if (!e.Cancel)
                    base.WndProc(ref m);
            }
            else
                base.WndProc(ref m);
        }

        /// <summary>
        /// Subclasses use this to change the displayed text without going through their own Text
        /// setters; null is stored as an empty string. Mono's Control has no WindowText; there
        /// the TextBox's own Text is used.
        /// </summary>
        protected virtual string WindowTextProtected
        {
            get
            {
                // Reading through reflection gets the window text directly rather than a
                // subclass's overridden Text, which may alter it, as MoneyBox strips commas.
                return WindowTextProperty == null ? base.Text : (string)WindowTextProperty.GetValue(this, null);
            }
            set
            {
                if (value == null)
                    value = "";
                if (WindowTextProperty == null)
                    base.Text = value;
                else
                    WindowTextProperty.SetValue(this, value, null);
            }
        }
    }
}
