/*
 * Shows modal message dialogs built on MessageBoxWpf and sets the captions, images and text
 * direction those dialogs share. Each Show or ShowMessageBox call builds one MessageBoxWpf, blocks
 * in ShowDialog until the dialog closes, and then returns the dialog's Result. The
 * DependencyObject extension overloads look up the window that contains the element and pass it to
 * the matching Window overload. Every Window overload goes through ShowOwned. The setter-only
 * static properties write into static members of MessageBoxWpf, so their values are shared rather
 * than tied to one dialog.
 */
using System.Windows;
using System.Drawing;

namespace Minolin.Core.Presentation.Controls
{
    /// <summary>
    /// دراین کلاس تعدادی متد اضافه بر متدهای مپپین در کلاس خودی شامل می شود.
    /// زمانی که میخواهید این دسترسی را داشته باشید و هر جا مجبور به ست کردن پدر کنترول نباشید.
    /// می توانید از این دسترسی استفاده کنید
    /// Show Message Metode
    /// </summary>
    public static class ExMessageBoxWpf
    {
        /// <summary>
        /// No owner is set, so the dialog has no parent window; the next three overloads follow the
        /// same steps with more constructor arguments.
        /// </summary>
        public static MessageResult Show(string message)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message);
            MessageBox.ShowDialog();
            return MessageBox.Result;
        }

        public static MessageResult Show(string message, string title)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title);
            MessageBox.ShowDialog();
            return MessageBox.Result;
        }

        public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton);
            MessageBox.ShowDialog();
            return MessageBox.Result;
        }

        public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton,
            MessageBoxFaIcon messageBoxIcon)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);
            MessageBox.ShowDialog();
            return MessageBox.Result;
        }

        /// <summary>
        /// Same as the four-argument overload, except that the dialog goes through ShowOwned so
        /// owner becomes its parent when that is allowed.
        /// </summary>
        public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton,
           MessageBoxFaIcon messageBoxIcon, System.Windows.Window owner)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);
            return ShowOwned(MessageBox, owner);
        }

        private static MessageResult ShowOwned(MessageBoxWpf MessageBox, System.Windows.Window owner)
        {
            // WPF throws if a window that has never been shown is used as an owner, and a null
            // presentation source marks that case, so the dialog falls back to having no owner
            // instead of failing.
            if (owner != null && PresentationSource.FromVisual(owner) != null)
            {
                MessageBox.Owner = owner;
            }
            MessageBox.ShowDialog();
            return MessageBox.Result;
        }

        public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton,
            MessageBoxFaIcon messageBoxIcon, FlowDirection flowDirection)
        {
            // The direction given here applies to this one dialog only; the static FlowDirection
            // setter at the end of the class writes a shared value instead.
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon, flowDirection);
            MessageBox.ShowDialog();
            return MessageBox.Result;
        }

        public static MessageResult ShowMessageBox(this System.Windows.DependencyObject owner, string message)
        {
            // Window.GetWindow returns null when owner is in no window. Because W is typed Window,
            // the call binds to the Window overload below rather than back to this one, and a null
            // W reaches ShowOwned, which then shows the dialog without an owner.
            Window W = Window.GetWindow(owner);
            return ShowMessageBox(W, message);
        }

        public static MessageResult ShowMessageBox(this System.Windows.DependencyObject owner, string message, string title)
        {
            Window W = Window.GetWindow(owner);
            return ShowMessageBox(W, message, title);
        }

        public static MessageResult ShowMessageBox(this System.Windows.DependencyObject owner, string message, string title, MessageBoxFaButtons messageBoxButton)
        {

            // Resolved the same way as the overloads above: the containing window, or null,
            // becomes the owner passed on.
            Window W = Window.GetWindow(owner);
            return ShowMessageBox(W, message, title, messageBoxButton);
        }

        public static MessageResult ShowMessageBox(this System.Windows.DependencyObject owner, string message, string title, MessageBoxFaButtons messageBoxButton,
            MessageBoxFaIcon messageBoxIcon)
        {
            Window W = Window.GetWindow(owner);
            return ShowMessageBox(W, message, title, messageBoxButton, messageBoxIcon);
        }
        public static MessageResult ShowMessageBox(this System.Windows.DependencyObject owner, string message, string title, MessageBoxFaButtons messageBoxButton,
           MessageBoxFaIcon messageBoxIcon, System.Windows.Window Parent)
        {
            Window W = Window.GetWindow(owner);
            return ShowMessageBox(W, message, title, messageBoxButton, messageBoxIcon, Parent);
        }

        public static MessageResult ShowMessageBox(this System.Windows.DependencyObject owner, string message, string title, MessageBoxFaButtons messageBoxButton,
            MessageBoxFaIcon messageBoxIcon, FlowDirection flowDirection)
        {
            // Same window lookup as above, with a text direction for this dialog only.
            Window W = Window.GetWindow(owner);
            return ShowMessageBox(W, message, title, messageBoxButton, messageBoxIcon, flowDirection);
        }

        /// <summary>
        /// Window-owner overloads: with no owner the dialog is shown plainly. If the owner has no
        /// presentation source, such as an unshown or closed window, the dialog opens without an
        /// owner.
        /// </summary>
        public static MessageResult ShowMessageBox(this System.Windows.Window owner, string message)
        {

            // The Window overloads below differ only in the constructor they use; each one then
            // passes the dialog to ShowOwned.
            MessageBoxWpf MessageBox = new MessageBoxWpf(message);
            return ShowOwned(MessageBox, owner);
        }

        public static MessageResult ShowMessageBox(this System.Windows.Window owner, string message, string title)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title);
            return ShowOwned(MessageBox, owner);
        }

        public static MessageResult ShowMessageBox(this System.Windows.Window owner, string message, string title,
            MessageBoxFaButtons messageBoxButton)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton);
            return ShowOwned(MessageBox, owner);
        }

        public static MessageResult ShowMessageBox(this System.Windows.Window owner, string message, string title,
            MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);
            return ShowOwned(MessageBox, owner);
        }

        public static MessageResult ShowMessageBox(this System.Windows.Window owner, string message, string title,
          MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, System.Windows.Window Parent)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);

            return ShowOwned(MessageBox, owner);
        }

        public static MessageResult ShowMessageBox(this System.Windows.Window owner, string message, string title,
            MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, FlowDirection flowDirection)
        {
            MessageBoxWpf MessageBox = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon, flowDirection);
            return ShowOwned(MessageBox, owner);
        }

        /// <summary>
        /// The image properties are write-only. Each one stores a Bitmap on MessageBoxWpf under a
        /// single MessageBoxFaIcon value, so the stored image can only be read back through
        /// MessageBoxWpf.
        /// </summary>
        public static Bitmap ImageAsterrisk
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Asterisk, value); }
        }

        public static Bitmap ImageError
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Error, value); }
        }

        public static Bitmap ImageExclamation
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Exclamation, value); }
        }

        public static Bitmap ImageHand
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Hand, value); }
        }

        public static Bitmap ImageInformation
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Information, value); }
        }

        public static Bitmap ImageNone
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.None, value); }
        }

        public static Bitmap ImageQuestion
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Question, value); }
        }

        public static Bitmap ImageStop
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Stop, value); }
        }

        public static Bitmap ImageWarning
        {
            set { MessageBoxWpf.SetImage(MessageBoxFaIcon.Warning, value); }
        }

        /// <summary>
        /// Unlike the image setters, this one takes no icon kind; the Bitmap goes straight to
        /// MessageBoxWpf.SetIcon.
        /// </summary>
        public static Bitmap IconWindow
        {
            set { MessageBoxWpf.SetIcon(value); }
        }

        /// <summary>
        /// Button captions are kept in the static TextButten dictionary, keyed by the button name.
        /// The setter replaces an existing entry or adds a new one, so setting Abort twice
        /// overwrites the first caption instead of letting Add throw on a duplicate key.
        /// </summary>
        public static string Abort
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Abort"))
                {
                    MessageBoxWpf.TextButten["Abort"] = value;
                }
                else
                {
                    MessageBoxWpf.TextButten.Add("Abort", value);
                }
            }
        }

        /// <summary>
        /// Same add-or-replace rule, under the key Retry; the setters below repeat it with their
        /// own key.
        /// </summary>
        public static string Retry
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Retry"))
                {
                    MessageBoxWpf.TextButten["Retry"] = value;
                }
                else
                {
                    MessageBoxWpf.TextButten.Add("Retry", value);
                }
            }

        }

        public static string Ignore
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Ignore"))
                {
                    MessageBoxWpf.TextButten["Ignore"] = value;
                }
                else
                {
                    MessageBoxWpf.TextButten.Add("Ignore", value);
                }
            }

        }

        /// <summary>
        /// The key is the literal string OK, matching the property name as for every caption setter
        /// here.
        /// </summary>
        public static string OK
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("OK"))
                {
                    MessageBoxWpf.TextButten["OK"] = value;
                }
                else
                {
                    MessageBoxWpf.TextButten.Add("OK", value);
                }
            }

        }

        public static string Cancel
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Cancel"))
                {
                    MessageBoxWpf.TextButten["Cancel"] = value;
                }
                else
                {
                    MessageBoxWpf.TextButten.Add("Cancel", value);
                }
            }

        }

        public static string Yes
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Yes"))
                {
                    MessageBoxWpf.TextButten["Yes"] = value;
                }
                else
                {
                    MessageBoxWpf.TextButten.Add("Yes", value);
                }
            }

        }

        public static string No
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("No"))
                {
                    MessageBoxWpf.TextButten["No"] = value;
                }
                else
                {
                    MessageBoxWpf.TextButten.Add("No", value);
                }
            }
        }

        /// <summary>
        /// Stores the direction in MessageBoxWpf.FlowDirectionWin, a static value; the overloads
        /// that take a FlowDirection pass theirs to the constructor instead.
        /// </summary>
        public static FlowDirection FlowDirection { set { MessageBoxWpf.FlowDirectionWin = value; } }

    }
}
