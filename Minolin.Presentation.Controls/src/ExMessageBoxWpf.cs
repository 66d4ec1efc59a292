/*
 * Shows MessageBoxWpf dialogs through static Show overloads and through ShowMessageBox extensions
 * on Window and DependencyObject. Each call builds a new MessageBoxWpf, shows it modally with
 * ShowDialog and returns its Result after it closes. The owned paths go through ShowOwned, which
 * sets the owner only when that window is connected to a presentation source. The DependencyObject
 * extensions find the enclosing Window and pass the call on to the Window overloads. The
 * write-only static properties store images, the window icon, button captions and flow direction
 * in MessageBoxWpf's static state, so they apply to every box shown later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;

namespace Minolin.Presentation.Controls
{
    public static class ExMessageBoxWpf
    {
		#region Message box's static methods

		/// <summary>
		/// Displays a message box that has a message and that returns a result.
		/// </summary>
		/// <param name="message">A System.String that specifies the text to display.</param>
		/// <returns>A System.Enum value that specifies which message box button is clicked by the user.</returns>
		public static MessageResult Show(string message)
		{
			// ShowDialog blocks until the box closes, so Result is read only after the user has
			// chosen.
			var messageBoxCs = new MessageBoxWpf(message);
			messageBoxCs.ShowDialog();
			return messageBoxCs.Result;
		}
		#region Message box's static methods
		public static MessageResult Show(string message, string title)
		{
			var messageBoxCs = new MessageBoxWpf(message, title);
			messageBoxCs.ShowDialog();
			return messageBoxCs.Result;
		}
		#endregion
		#region Message box's static methods
		public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton)
		{
			var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton);
			messageBoxCs.ShowDialog();
			return messageBoxCs.Result;
		}
		#endregion
		#region Message box's static methods
		public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon)
		{
			var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);
			messageBoxCs.ShowDialog();
			return messageBoxCs.Result;
		}
		#endregion
		#region Message box's static methods
		public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, Window owner)
		{
			var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);
			return ShowOwned(messageBoxCs, owner);
		}
		private static MessageResult ShowOwned(MessageBoxWpf messageBoxCs, Window owner)
		{
			// A window that was never shown or has been closed has no presentation source, and WPF
			// throws if Owner is set to such a window; in that case, or with a null owner, the box
			// opens without an owner.
			if (owner != null && PresentationSource.FromVisual((Visual)owner) != null)
				messageBoxCs.Owner = owner;
			messageBoxCs.ShowDialog();
			return messageBoxCs.Result;
		}
		#endregion
        #region Message box's static methods
        /// <summary>
        /// Unlike the overload above, this one sets no owner, and the flow direction applies only
        /// to this box, not to the shared FlowDirectionWin setting.
        /// </summary>
        public static MessageResult Show(string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, System.Windows.FlowDirection flowDirection)
        {
            var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon,flowDirection);
            messageBoxCs.ShowDialog();
            return messageBoxCs.Result;
        }
        #endregion
		#endregion

		public static MessageResult ShowMessageBox(this DependencyObject owner, string message)
		{
			// Window.GetWindow returns null when the object is not inside a window; the extension
			// call on that null then reaches ShowOwned, which shows the box without an owner.
			return Window.GetWindow(owner).ShowMessageBox(message);
		}
		public static MessageResult ShowMessageBox(this DependencyObject owner, string message, string title)
		{
			return Window.GetWindow(owner).ShowMessageBox(message,title);
		}
		public static MessageResult ShowMessageBox(this DependencyObject owner, string message, string title,MessageBoxFaButtons messageBoxButton)
		{
			return Window.GetWindow(owner).ShowMessageBox(message, title, messageBoxButton);
		}
		public static MessageResult ShowMessageBox(this DependencyObject owner, string message, string title,MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon)
		{
			return Window.GetWindow(owner).ShowMessageBox(message, title, messageBoxButton,messageBoxIcon);
		}

		public static MessageResult ShowMessageBox(this DependencyObject owner, string message, string title,MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon,Window Parent)
		{
			// Parent is forwarded as is, while the window that owns the box is still the one found
			// from owner.
			return Window.GetWindow(owner).ShowMessageBox(message, title, messageBoxButton,messageBoxIcon,Parent);
		}
        public static MessageResult ShowMessageBox(this DependencyObject owner, string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, System.Windows.FlowDirection flowDirection)
        {
            return Window.GetWindow(owner).ShowMessageBox(message, title, messageBoxButton, messageBoxIcon, flowDirection);
        }
		/// <summary>
		/// Displays a message box that has a message and that returns a result.
		/// </summary>
		/// <param name="message">A System.String that specifies the text to display.</param>
		/// <returns>A System.Enum value that specifies which message box button is clicked by the user.</returns>
		public static MessageResult ShowMessageBox(this Window owner, string message)
		{
			// Same message-only box as Show(string), but parented to this window when it is live.
			var messageBoxCs = new MessageBoxWpf(message);
			return ShowOwned(messageBoxCs, owner);
		}
		#region Message box's static methods
		public static MessageResult ShowMessageBox(this Window owner, string message, string title)
		{
			var messageBoxCs = new MessageBoxWpf(message, title);
			return ShowOwned(messageBoxCs, owner);
		}
		#endregion
		#region Message box's static methods
		public static MessageResult ShowMessageBox(this Window owner, string message, string title, MessageBoxFaButtons messageBoxButton)
		{
			var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton);
			return ShowOwned(messageBoxCs, owner);
		}
		#endregion
		#region Message box's static methods
		public static MessageResult ShowMessageBox(this Window owner, string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon)
		{
			var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);
			return ShowOwned(messageBoxCs, owner);
		}
		#endregion
		#region Message box's static methods
		public static MessageResult ShowMessageBox(this Window owner, string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, Window Parent)
		{
			var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon);
			return ShowOwned(messageBoxCs, owner);
		}
		#endregion
		#region Message box's static methods
		public static MessageResult ShowMessageBox(this Window owner, string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, System.Windows.FlowDirection flowDirection)
		{
			// Flow direction set here applies only to this box; the FlowDirection property below
			// changes it for all later boxes.
			var messageBoxCs = new MessageBoxWpf(message, title, messageBoxButton, messageBoxIcon, flowDirection);
			return ShowOwned(messageBoxCs, owner);
		}
		#endregion

        #region static MessageBoxWpf Properties

        /// <summary>
        /// These setters hand System.Drawing bitmaps to MessageBoxWpf per icon kind, so each
        /// MessageBoxFaIcon value can get its own image, shared by all later boxes.
        /// </summary>
        public static Bitmap ImageAsterrisk
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Asterisk, value);
            }
        }
        public static Bitmap ImageError
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Error, value);
            }
        }
        public static Bitmap ImageExclamation
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Exclamation, value);
            }
        }
        public static Bitmap ImageHand
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Hand, value);
            }
        }
        public static Bitmap ImageInformation
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Information, value);
            }
        }
        public static Bitmap ImageNone
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.None, value);
            }
        }
        public static Bitmap ImageQuestion
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Question, value);
            }
        }
        public static Bitmap ImageStop
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Stop, value);
            }
        }
        public static Bitmap ImageWarning
        {
            set
            {
                MessageBoxWpf.SetImage(MessageBoxFaIcon.Warning, value);
            }
        }
        /// <summary>
        /// Sets the title-bar icon for every later message box rather than an image shown in the
        /// body.
        /// </summary>
        public static Bitmap IconWindow
        {
            set
            {
                MessageBoxWpf.SetIcon(value);
            }
        }
        /// <summary>
        /// The caption is stored under the key "Abort" in the shared TextButten dictionary; an
        /// existing entry is replaced and a missing one added, so setting it twice keeps the last
        /// value.
        /// </summary>
        public static string Abort
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Abort"))
                    MessageBoxWpf.TextButten["Abort"] = value;
                else
                    MessageBoxWpf.TextButten.Add("Abort", value);
            }
        }
        /// <summary>
        /// Uses the same replace-or-add step as Abort, under the key "Retry".
        /// </summary>
        public static string Retry
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Retry"))
                    MessageBoxWpf.TextButten["Retry"] = value;
                else
                    MessageBoxWpf.TextButten.Add("Retry", value);
            }
        }
        public static string Ignore
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Ignore"))
                    MessageBoxWpf.TextButten["Ignore"] = value;
                else
                    MessageBoxWpf.TextButten.Add("Ignore", value);
            }
        }
        /// <summary>
        /// The key string here and in the other caption setters must match the key MessageBoxWpf
        /// looks up for that button, or the new caption is not used.
        /// </summary>
        public static string OK
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("OK"))
                    MessageBoxWpf.TextButten["OK"] = value;
                else
                    MessageBoxWpf.TextButten.Add("OK", value);
            }
        }
        public static string Cancel
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Cancel"))
                    MessageBoxWpf.TextButten["Cancel"] = value;
                else
                    MessageBoxWpf.TextButten.Add("Cancel", value);
            }
        }
        public static string Yes
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("Yes"))
                    MessageBoxWpf.TextButten["Yes"] = value;
                else
                    MessageBoxWpf.TextButten.Add("Yes", value);
            }
        }
        public static string No
        {
            set
            {
                if (MessageBoxWpf.TextButten.ContainsKey("No"))
                    MessageBoxWpf.TextButten["No"] = value;
                else
                    MessageBoxWpf.TextButten.Add("No", value);
            }
        }

        /// <summary>
        /// Writes MessageBoxWpf.FlowDirectionWin, so it affects later boxes, including ones from
        /// overloads that take no flow direction argument.
        /// </summary>
        public static System.Windows.FlowDirection FlowDirection
        {
			set { MessageBoxWpf.FlowDirectionWin = value; }
		}
		#endregion
	}
}
