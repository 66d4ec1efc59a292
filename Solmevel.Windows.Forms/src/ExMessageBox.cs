/*
 * Shows modal message dialogs whose captions, icon images, layout direction and button sets can be
 * set by the caller, as an alternative to the standard Windows message box. The public static Show
 * overloads each build a private mBox form and run it with ShowDialog. The text getters read from
 * TextResourceManager and the image getters from ImageResourceManager when those are set, and fall
 * back to static fields otherwise. One mBox constructor lays out a fixed button set taken from
 * MessageBoxFaButtons. The other lays out a list of caller-supplied captions. OnFormClosing
 * decides what result a dialog returns when it is closed without a button click.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Solmevel.Exceptions;
using Solmevel.Windows.Forms.Properties;

namespace Solmevel.Windows.Forms
{
    /// <summary>
    /// Dialog settings live in static fields, so every dialog in the process shares them. A
    /// caption, image or direction changed through a setter applies to all later Show calls.
    /// </summary>
    public static class ExMessageBox
    {
        /// <summary>
        /// Built-in captions for the standard buttons. They are used only while TextResourceManager
        /// is null, and only then can the matching Text setters replace them.
        /// </summary>
        static string AbortTextField = "خاتمه";
        static string RetryTextField = "تلاش مجدد";
        static string IgnoreTextField = "صرف نظر";
        static string OKTextField = "تایید";
        static string CancelTextField = "لغو";
        static string YesTextField = "بله";
        static string NoTextField = "خیر";


        /// <summary>
        /// The default layout direction used by the overloads that take no rightToLeft argument.
        /// While TextResourceManager is set, the RightToLeft property ignores this field.
        /// </summary>
        static bool RightToLeftField = true;


        /// <summary>
        /// Built-in icon images loaded from the assembly's resources when the class is first used.
        /// The Image setters replace them only while ImageResourceManager is null.
        /// </summary>
        static Image AsteriskImageField = Resources.Asterrisk;
        static Image ErrorImageField = Resources.Error;
        static Image ExclamationImageField = Resources.Exclamation;
        static Image HandImageField = Resources.Hand;
        static Image InformationImageField = Resources.Information;
        static Image QuestionImageField = Resources.Question;
        static Image StopImageField = Resources.Stop;
        static Image WarningImageField = Resources.Warning;

        
        
        /// <summary>
        /// When this is set, every Text getter and the RightToLeft getter read the keyed entries
        /// from it and the setters do nothing. GetString yields null for a key it lacks, so such a
        /// button caption comes out null.
        /// </summary>
        public static ResourceManager TextResourceManager;
        /// <summary>
        /// When this is set, each Image getter loads its keyed object and casts it to Bitmap. Any
        /// other object type under that key throws InvalidCastException when the dialog is built.
        /// </summary>
        public static ResourceManager ImageResourceManager;

        #region Win32 Things

        private const int GWL_STYLE = -16;
        /// <summary>
        /// With SetWindowLong or SetWindowLongPtr, this index changes the owner window of a
        /// top-level window. The constructors use it to tie the dialog to a raw window handle.
        /// </summary>
        private const int GWL_HWNDPARENT = -8;
        private const uint WS_CAPTION = 0x00C00000u; //WS_BORDER | WS_DLGFRAME
        private const uint WS_POPUP = 0x80000000u;
        private const uint WS_OVERLAPPED = 0x00000000u;
        private const uint WS_BORDER = 0x00800000u;
        private const uint WS_THICKFRAME = 0x00040000u;

        /// <summary>
        /// The constructors use this to find the currently active window and try to take it as the
        /// dialog's owner Form.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Reparents the dialog's window under another window handle. The first constructor uses it
        /// when a raw handle owner is given.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Two entry points of the same window-attribute call: SetWindowLong serves 32-bit
        /// processes and SetWindowLongPtr serves 64-bit ones, chosen by IntPtr.Size.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern long SetWindowLong(IntPtr hWnd, int nIndex, IntPtr newlong);

        [DllImport("user32.dll")]
        private static extern long SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr newlong);
        #endregion

        #region Custom Features
        /// <summary>
        /// Each text property follows one pattern. The getter is private, so only the dialog code
        /// reads it. The getter prefers the resource entry whenever a resource manager exists. The
        /// setter stores its value only while no resource manager is set, and otherwise drops it
        /// silently.
        /// </summary>
        public static string TextAbort
        {
            private get { return TextResourceManager == null ? AbortTextField : TextResourceManager.GetString("AbortText"); }
            set { if (TextResourceManager == null) AbortTextField = value; }
        }

        public static string TextRetry
        {
            private get { return TextResourceManager == null ? RetryTextField : TextResourceManager.GetString("RetryText"); }
            set { if (TextResourceManager == null) RetryTextField = value; }
        }

        public static string TextIgnore
        {
            private get { return TextResourceManager == null ? IgnoreTextField : TextResourceManager.GetString("IgnoreText"); }
            set { if (TextResourceManager == null) IgnoreTextField = value; }
        }

        public static string TextOK
        {
            private get { return TextResourceManager == null ? OKTextField : TextResourceManager.GetString("OKText"); }
            set { if (TextResourceManager == null) OKTextField = value; }
        }

        public static string TextCancel
        {
            private get { return TextResourceManager == null ? CancelTextField : TextResourceManager.GetString("CancelText"); }
            set { if (TextResourceManager == null) CancelTextField = value; }
        }

        public static string TextYes
        {
            private get { return TextResourceManager == null ? YesTextField : TextResourceManager.GetString("YesText"); }
            set { if (TextResourceManager == null) YesTextField = value; }
        }

        public static string TextNo
        {
            private get { return TextResourceManager == null ? NoTextField : TextResourceManager.GetString("NoText"); }
            set { if (TextResourceManager == null) NoTextField = value; }
        }

        public static bool RightToLeft
        {
            // The resource string must parse with bool.Parse ("True" or "False", case ignored). A
            // null or other value throws while a Show overload is reading its direction.
            private get { return TextResourceManager == null ? RightToLeftField : bool.Parse(TextResourceManager.GetString("RightToLeft")); }
            set { if (TextResourceManager == null) RightToLeftField = value; }
        }



        public static Image ImageAsterisk
        {
            // Image properties mirror the text properties but depend on ImageResourceManager
            // alone. Text and images can therefore come from different sources, or one can come
            // from resources while the other comes from the fields.
            private get { return ImageResourceManager == null ? AsteriskImageField : (Bitmap)ImageResourceManager.GetObject("AsteriskImage"); }
            set { if (ImageResourceManager == null) AsteriskImageField = value; }
        }

        public static Image ImageError
        {
            private get { return ImageResourceManager == null ? ErrorImageField : (Bitmap)ImageResourceManager.GetObject("ErrorImage"); }
            set { if (ImageResourceManager == null) ErrorImageField = value; }
        }

        public static Image ImageExclamation
        {
            private get { return ImageResourceManager == null ? ExclamationImageField : (Bitmap)ImageResourceManager.GetObject("ExclamationImage"); }
            set { if (ImageResourceManager == null) ExclamationImageField = value; }
        }

        public static Image ImageHand
        {
            private get { return ImageResourceManager == null ? HandImageField : (Bitmap)ImageResourceManager.GetObject("HandImage"); }
            set { if (ImageResourceManager == null) HandImageField = value; }
        }

        public static Image ImageInformation
        {
            private get { return ImageResourceManager == null ? InformationImageField : (Bitmap)ImageResourceManager.GetObject("InformationImage"); }
            set { if (ImageResourceManager == null) InformationImageField = value; }
        }

        public static Image ImageQuestion
        {
            private get { return ImageResourceManager == null ? QuestionImageField : (Bitmap)ImageResourceManager.GetObject("QuestionImage"); }
            set { if (ImageResourceManager == null) QuestionImageField = value; }
        }

        public static Image ImageStop
        {
            private get { return ImageResourceManager == null ? StopImageField : (Bitmap)ImageResourceManager.GetObject("StopImage"); }
            set { if (ImageResourceManager == null) StopImageField = value; }
        }

        public static Image ImageWarning
        {
            private get { return ImageResourceManager == null ? WarningImageField : (Bitmap)ImageResourceManager.GetObject("WarningImage"); }
            set { if (ImageResourceManager == null) WarningImageField = value; }
        }

        #endregion

        #region Custom Buttons Function


        /// <summary>
        /// Custom-button overloads. Each caption in buttons becomes one button, laid out from right
        /// to left in array order. The return value is derived from the clicked button's position
        /// rather than from a standard DialogResult.
        /// </summary>
        public static MessageBoxCustomButton Show(string message, string[] buttons)
        {
            // A MessageBoxFaIcon.None icon with a null custom image means no picture box is added,
            // and the message starts at the left margin.
            var msgBox = new mBox(message, "", MessageBoxFaIcon.None, MessageBoxCustomButton.Button1, RightToLeft, null, null, null, buttons);
            // The constructor sets ShowInTaskbar to false. Setting it afterwards here makes this
            // dialog appear in the taskbar, which the overloads without this line do not do.
            msgBox.ShowInTaskbar = true;
            var result = msgBox.ShowDialog();
            // button_Click stores the button's Tag, which is its one-based position, as the
            // DialogResult. The result therefore equals the zero-based position minus 1. For
            // example, the third caption (index 2) has Tag 3 and returns the
            // MessageBoxCustomButton whose value is 1.
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }

        public static MessageBoxCustomButton Show(string message, string title, string[] buttons)
        {
            var msgBox = new mBox(message, title, MessageBoxFaIcon.None, MessageBoxCustomButton.Button1, RightToLeft, null, null, null, buttons);
            msgBox.ShowInTaskbar = true;
            var result = msgBox.ShowDialog();
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }

        public static MessageBoxCustomButton Show(string message, string title, MessageBoxFaIcon icon, string[] buttons)
        {
            var msgBox = new mBox(message, title, icon, MessageBoxCustomButton.Button1, RightToLeft, null, null, null, buttons);
            msgBox.ShowInTaskbar = true;
            var result = msgBox.ShowDialog();
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }

        /// <summary>
        /// The Image overloads pass MessageBoxFaIcon.None together with the image. The
        /// constructor's icon switch then takes the None branch and shows the caller's image.
        /// </summary>
        public static MessageBoxCustomButton Show(string message, string title, Image icon, string[] buttons)
        {
            var msgBox = new mBox(message, title, MessageBoxFaIcon.None, MessageBoxCustomButton.Button1, RightToLeft, icon, null, null, buttons);
            var result = msgBox.ShowDialog();
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }

        public static MessageBoxCustomButton Show(string message, string title, MessageBoxFaIcon icon, MessageBoxCustomButton defaultButton, string[] buttons)
        {
            var msgBox = new mBox(message, title, icon, defaultButton, RightToLeft, null, null, null, buttons);
            var result = msgBox.ShowDialog();
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }

        public static MessageBoxCustomButton Show(string message, string title, Image icon, MessageBoxCustomButton defaultButton, string[] buttons)
        {
            var msgBox = new mBox(message, title, MessageBoxFaIcon.None, defaultButton, RightToLeft, icon, null, null, buttons);
            var result = msgBox.ShowDialog();
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }


        public static MessageBoxCustomButton Show(string message, string title, MessageBoxFaIcon icon, MessageBoxCustomButton defaultButton, bool rightToLeft, string[] buttons)
        {
            var msgBox = new mBox(message, title, icon, defaultButton, rightToLeft, null, null, null, buttons);
            var result = msgBox.ShowDialog();
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }

        public static MessageBoxCustomButton Show(string message, string title, Image icon, MessageBoxCustomButton defaultButton, bool rightToLeft, string[] buttons)
        {
            var msgBox = new mBox(message, title, MessageBoxFaIcon.None, defaultButton, rightToLeft, icon, null, null, buttons);
            var result = msgBox.ShowDialog();
            return (MessageBoxCustomButton)(((int)msgBox.DialogResult) - 2);
        }

        #endregion

        #region Default Button Function

        /// <summary>
        /// Standard-button overloads. They return whatever ShowDialog returns, after OnFormClosing
        /// has replaced a None or Cancel result to suit the chosen button set.
        /// </summary>
        public static DialogResult Show(string message)
        {
            var msgBox = new mBox(message, "", MessageBoxFaButtons.OK, MessageBoxFaIcon.None, MessageBoxCustomButton.Button1, RightToLeft, null, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        public static DialogResult Show(string message, string title)
        {
            var msgBox = new mBox(message, title, MessageBoxFaButtons.OK, MessageBoxFaIcon.None, MessageBoxCustomButton.Button1, RightToLeft, null, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons)
        {
            var msgBox = new mBox(message, title, buttons, MessageBoxFaIcon.None, MessageBoxCustomButton.Button1, RightToLeft, null, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, MessageBoxFaIcon icon)
        {
            var msgBox = new mBox(message, title, buttons, icon, MessageBoxCustomButton.Button1, RightToLeft, null, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        /// <summary>
        /// The owner argument is passed through. The constructor still sets Owner from the active
        /// window, as it does for the other overloads.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, MessageBoxFaIcon icon, Form owner)
        {
            var msgBox = new mBox(message, title, buttons, icon, MessageBoxCustomButton.Button1, RightToLeft, null, owner, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        /// <summary>
        /// Passing a raw window handle makes the constructor call SetParent with it. After layout,
        /// it also sets the handle as the owner through GWL_HWNDPARENT.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, MessageBoxFaIcon icon, IntPtr handlerwindow)
        {
            var msgBox = new mBox(message, title, buttons, icon, MessageBoxCustomButton.Button1, RightToLeft, null, null, handlerwindow);
            var result = msgBox.ShowDialog();
            return result;
        }


        /// <summary>
        /// An image shown in place of a stock icon. A null image combined with
        /// MessageBoxFaIcon.None leaves the dialog without a picture.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, Image icon)
        {
            var msgBox = new mBox(message, title, buttons, MessageBoxFaIcon.None, MessageBoxCustomButton.Button1, RightToLeft, icon, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, MessageBoxFaIcon icon, MessageBoxCustomButton defaultButton)
        {
            var msgBox = new mBox(message, title, buttons, icon, defaultButton, RightToLeft, null, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, Image icon, MessageBoxCustomButton defaultButton)
        {
            var msgBox = new mBox(message, title, buttons, MessageBoxFaIcon.None, defaultButton, RightToLeft, icon, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }


        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, MessageBoxFaIcon icon, MessageBoxCustomButton defaultButton, bool rightToLeft)
        {
            var msgBox = new mBox(message, title, buttons, icon, defaultButton, rightToLeft, null, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }

        public static DialogResult Show(string message, string title, MessageBoxFaButtons buttons, Image icon, MessageBoxCustomButton defaultButton, bool rightToLeft)
        {
            var msgBox = new mBox(message, title, buttons, MessageBoxFaIcon.None, defaultButton, rightToLeft, icon, null, null);
            var result = msgBox.ShowDialog();
            return result;
        }
        #endregion

        #region My Window Class

        /// <summary>
        /// The dialog form itself. Its constructors place an optional 32x32 picture at the top left
        /// and the message in a panel beside it. Below these comes one row of buttons aligned to
        /// the right edge. The form is then sized to fit. All spacing comes from the pixel
        /// constants below.
        /// </summary>
        private class mBox : Form
        {
            /// <summary>
            /// Layout constants in pixels. ButtonSide is both the left margin and the right margin
            /// beside the last button. ButtonWidth and ButtonDistance fix the size of the standard
            /// buttons and the gap between them.
            /// </summary>
            private const int ButtonWidth = 80;
            private const int ButtonHeight = 23;
            private const int ButtonDistance = 10;
            private const int ButtonSide = 20;
            private const int PictureBoxDimention = 32;
            private const int MessageLabelTop = 20;
            private const int MessagePictureSideSpacing = 20;
            /// <summary>
            /// The message is wrapped at LabelMaxWidth. The whole dialog is kept near
            /// DialogMaxHeight by capping the message panel's height and scrolling it instead.
            /// </summary>
            private const int LabelMaxWidth = 500;
            private const int DialogMaxHeight = 600;
            private const int ButtonVerticalSpacing = 20;
            private const int ButtonBottom = 10;
            private const int ButtonOffset = 20;
            private const int ScrollBarWidth = 20;
            private const int MessagePictureDistance = 10;

            /// <summary>
            /// The standard button set, kept for OnFormClosing. The custom-caption constructor
            /// stores None here, which switches OnFormClosing into its other branch.
            /// </summary>
            private MessageBoxFaButtons prvButtons;
            /// <summary>
            /// Set only by button_Click. It lets OnFormClosing tell a close caused by a button
            /// click apart from a close done through the title bar or the keyboard.
            /// </summary>
            private bool prvButtonClicked;

            /// <summary>
            /// Builds a dialog with one of the standard button sets. The steps run in order: owner
            /// and parent, picture, width needed by the buttons, measuring the message, a panel
            /// that may scroll, button row, form properties, and finally the window owner.
            /// </summary>
            public mBox(string message, string title, MessageBoxFaButtons buttons, MessageBoxFaIcon icon, MessageBoxCustomButton defaultButton, bool rigthToLeft, Image customImage, Form owner, IntPtr? handlerOwner)
            {
                // This tests the form's own Owner property, not the owner argument. A new form has
                // no owner yet, so the active window is always looked up here. Owner stays null
                // when that window is not a Form of this process.
                if (Owner == null)
                    Owner = Control.FromHandle(GetActiveWindow()) as Form;

                // Reading Handle makes the form create its window now, before any control is
                // added, so SetParent has a window to move under handlerOwner.
                if (handlerOwner != null)
                {
                    IntPtr currentWindow = SetParent(Handle, handlerOwner.Value);
                }
                
                // A button set of None is rejected before any control is created. The Solmevel
                // exception type is used, not ArgumentException.
                if (buttons == MessageBoxFaButtons.None)
                    throw new InvalidArgumentException("buttons");

                prvButtons = buttons;
                // The dialog font. It is used for measuring the message and is assigned to the
                // form near the end of the constructor.
                var font = new Font("Tahoma", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 178);
                SuspendLayout();
                // Horizontal offset of the message from the left margin. It stays 0 without a
                // picture and becomes 32 + 10 = 42 with one.
                var left = 0;
                // A picture is added when either a stock icon is chosen or a custom image is
                // supplied. An icon value outside the listed cases throws
                // ArgumentOutOfRangeException.
                if (icon != MessageBoxFaIcon.None || customImage != null)
                {
                    var picBox = new PictureBox();
                    ((System.ComponentModel.ISupportInitialize)picBox).BeginInit();
                    picBox.Location = new Point(ButtonSide, MessageLabelTop);
                    picBox.Name = "uxPictureBox";
                    picBox.Size = new Size(PictureBoxDimention, PictureBoxDimention);
                    picBox.TabIndex = 0;
                    picBox.TabStop = false;
                    left = PictureBoxDimention + MessagePictureDistance;
                    switch (icon)
                    {
                        case MessageBoxFaIcon.None:
                            picBox.Image = customImage;
                            break;

                        case MessageBoxFaIcon.Asterisk:
                            picBox.Image = ImageAsterisk;
                            break;

                        case MessageBoxFaIcon.Error:
                            picBox.Image = ImageError;
                            break;

                        case MessageBoxFaIcon.Exclamation:
                            picBox.Image = ImageExclamation;
                            break;

                        case MessageBoxFaIcon.Hand:
                            picBox.Image = ImageHand;
                            break;

                        case MessageBoxFaIcon.Information:
                            picBox.Image = ImageInformation;
                            break;

                        case MessageBoxFaIcon.Question:
                            picBox.Image = ImageQuestion;
                            break;

                        case MessageBoxFaIcon.Stop:
                            picBox.Image = ImageStop;
                            break;

                        case MessageBoxFaIcon.Warning:
                            picBox.Image = ImageWarning;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    Controls.Add(picBox);
                    ((System.ComponentModel.ISupportInitialize)picBox).EndInit();
                }



                // Minimum width of the client area: the left margin, the picture offset and a
                // double right margin, plus the width of the button row. For OK without a picture
                // this gives 20 + 0 + 40 + 80 = 140. For YesNoCancel with a picture it gives 20 +
                // 42 + 40 + 240 + 20 = 362.
                var width = ButtonSide + left + ButtonSide * 2;

                switch (buttons)
                {
                    case MessageBoxFaButtons.AbortRetryIgnore:
                        width += (3 * ButtonWidth) + (2 * ButtonDistance);
                        break;

                    case MessageBoxFaButtons.OK:
                        width += ButtonWidth;
                        break;

                    case MessageBoxFaButtons.OKCancel:
                        width += (2 * ButtonWidth) + (1 * ButtonDistance);
                        break;

                    case MessageBoxFaButtons.RetryCancel:
                        width += (2 * ButtonWidth) + (1 * ButtonDistance);
                        break;

                    case MessageBoxFaButtons.YesNo:
                        width += (2 * ButtonWidth) + (1 * ButtonDistance);
                        break;

                    case MessageBoxFaButtons.YesNoCancel:
                        width += (3 * ButtonWidth) + (2 * ButtonDistance);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }


                // A borderless, read-only, multiline TextBox with no tab stop shows the message.
                // It acts like a label while letting the user select and copy the text.
                var lbl = new TextBox();
                Size measuredSize;
                using (var graph = lbl.CreateGraphics())
                {
                    // The first measurement is unwrapped. If the text is wider than 500 it is
                    // measured again wrapped at 500, which keeps the width at or under 500 and
                    // increases the height. An 800-pixel line measured again comes out about two
                    // lines tall.
                    measuredSize = graph.MeasureString(message, font).ToSize();
                    if (measuredSize.Width > LabelMaxWidth)
                        measuredSize = graph.MeasureString(message, font, LabelMaxWidth).ToSize();
                }

                lbl.AcceptsReturn = true;
                lbl.BorderStyle = BorderStyle.None;
                lbl.Cursor = Cursors.Default;
                lbl.Dock = DockStyle.Fill;
                lbl.HideSelection = false;
                lbl.Location = new Point(0, 0);
                lbl.MaxLength = 0;
                lbl.Multiline = true;
                lbl.Name = "uxMessageLabel";
                lbl.ReadOnly = true;
                lbl.TabIndex = 0;
                lbl.TabStop = false;
                lbl.Text = message;


                // Panel
                var maxPanelHeight = DialogMaxHeight - MessageLabelTop - ButtonVerticalSpacing - ButtonHeight - ButtonBottom;
                var panel = new Panel();

                // The largest panel height is 600 - 20 - 20 - 23 - 10 = 527. Taller text gets a
                // 527-high panel with AutoScroll, whose minimum scroll height is the text height
                // plus 3. The panel is also made 20 pixels wider, the same amount as
                // ScrollBarWidth.
                if (measuredSize.Height > maxPanelHeight)
                {
                    // Panel width is the larger of the text width plus padding and the space left
                    // by the button row. For OK without a picture that space is 140 - (0 + 40) =
                    // 100, so even a short message gets a 100-pixel panel.
                    panel.Size = new Size(Math.Max((measuredSize.Width + 20 + 3), (width - (left + ButtonSide * 2))), maxPanelHeight);
                    panel.AutoScroll = true;
                    panel.AutoScrollMinSize = new Size(0, measuredSize.Height + 3);
                }
                else
                    panel.Size = new Size(Math.Max((measuredSize.Width + 3), (width - (left + ButtonSide * 2))), measuredSize.Height);

                // The TextBox fills the panel, so the panel's size sets the visible message area.
                // Adding the same control a second time below has no further effect.
                panel.Controls.Add(lbl);
                panel.Location = new Point(ButtonSide + left, MessageLabelTop);
                panel.Name = "uxPanel";
                panel.TabIndex = 1;
                panel.Controls.Add(lbl);
                Controls.Add(panel);

                // Top of the button row: under the taller of the panel and the picture, plus 20. A
                // one-line message 14 high with no picture gives 20 + max(14, 32) + 20 = 72, so
                // the picture height is the minimum even without a picture.
                var tp = MessageLabelTop + Math.Max(panel.Height, PictureBoxDimention) + ButtonVerticalSpacing;

                // Final client width. It takes the larger of the button-based width and the
                // message width plus the picture offset and margins, so a wide message pushes the
                // buttons to the right.
                var wCopy = Math.Max((left + lbl.Width + ButtonSide * 2), width);

                // Each case places Button1 at the right edge with a 20-pixel margin and the others
                // to its left. With wCopy 320, the x positions are 220, 130 and 40.
                // RightToLeftLayout, set further down, mirrors this layout, so Button1 then
                // appears at the left.
                switch (buttons)
                {
                    case MessageBoxFaButtons.AbortRetryIgnore:
                        var uxButton1 = new Button();
                        uxButton1.Size = new Size(ButtonWidth, ButtonHeight);
                        // Each button's Tag holds the DialogResult it produces. button_Click
                        // copies the Tag into the form's DialogResult.
                        uxButton1.Location = new Point(wCopy - (ButtonSide + (1 * ButtonWidth) + (0 * ButtonDistance)), tp);
                        uxButton1.Text = TextAbort;
                        uxButton1.Name = "uxButton1";
                        uxButton1.Tag = DialogResult.Abort;
                        uxButton1.Click += button_Click;


                        var uxButton2 = new Button();
                        uxButton2.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton2.Location = new Point(wCopy - (ButtonSide + (2 * ButtonWidth) + (1 * ButtonDistance)), tp);
                        uxButton2.Text = TextRetry;
                        uxButton2.Name = "uxButton2";
                        uxButton2.Tag = System.Windows.Forms.DialogResult.Retry;
                        uxButton2.Click += button_Click;

                        var uxButton3 = new Button();
                        uxButton3.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton3.Location = new Point(wCopy - (ButtonSide + (3 * ButtonWidth) + (2 * ButtonDistance)), tp);
                        uxButton3.Text = TextIgnore;
                        uxButton3.Name = "uxButton3";
                        uxButton3.Tag = DialogResult.Ignore;
                        uxButton3.Click += button_Click;

                        // The default button gets TabIndex 2, the lowest of the buttons, so tab
                        // order starts there. The others follow in rotation. A default button
                        // beyond the set's count throws ArgumentOutOfRangeException.
                        switch (defaultButton)
                        {
                            case MessageBoxCustomButton.Button1:
                                uxButton1.TabIndex = 2;
                                uxButton2.TabIndex = 3;
                                uxButton3.TabIndex = 4;
                                break;
                            case MessageBoxCustomButton.Button2:
                                uxButton2.TabIndex = 2;
                                uxButton3.TabIndex = 3;
                                uxButton1.TabIndex = 4;
                                break;
                            case MessageBoxCustomButton.Button3:
                                uxButton3.TabIndex = 2;
                                uxButton1.TabIndex = 3;
                                uxButton2.TabIndex = 4;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }


                        Controls.Add(uxButton1);
                        Controls.Add(uxButton2);
                        Controls.Add(uxButton3);
                        break;

                    case MessageBoxFaButtons.OK:

                        var uxButton4 = new Button();
                        uxButton4.Size = new Size(ButtonWidth, ButtonHeight);
                        // A single OK button always takes TabIndex 2.
                        uxButton4.Location = new Point(wCopy - (ButtonSide + (1 * ButtonWidth) + (0 * ButtonDistance)), tp);
                        uxButton4.Text = TextOK;
                        uxButton4.Name = "uxButton1";
                        uxButton4.TabIndex = 2;
                        uxButton4.Tag = DialogResult.OK;
                        uxButton4.Click += button_Click;

                        Controls.Add(uxButton4);

                        // Only Button1 is accepted as the default for OK. This check runs after
                        // the button has been added, so an invalid value throws during
                        // construction and the dialog is never shown.
                        if (defaultButton != MessageBoxCustomButton.Button1)
                            throw new ArgumentOutOfRangeException();
                        
                        break;

                    case MessageBoxFaButtons.OKCancel:

                        var uxButton5 = new Button();
                        uxButton5.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton5.Location = new Point(wCopy - (ButtonSide + (1 * ButtonWidth) + (0 * ButtonDistance)), tp);
                        uxButton5.Text = TextOK;
                        uxButton5.Name = "uxButton1";
                        uxButton5.Tag = DialogResult.OK;
                        uxButton5.Click += button_Click;


                        var uxButton6 = new Button();
                        uxButton6.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton6.Location = new Point(wCopy - (ButtonSide + (2 * ButtonWidth) + (1 * ButtonDistance)), tp);
                        uxButton6.Text = TextCancel;
                        uxButton6.Name = "uxButton2";
                        uxButton6.Tag = DialogResult.Cancel;
                        uxButton6.Click += button_Click;

                        // With two buttons, the default takes TabIndex 2. The other takes 3 when
                        // Button1 is the default and 4 otherwise, which keeps the default first in
                        // tab order either way.
                        switch (defaultButton)
                        {
                            case MessageBoxCustomButton.Button1:
                                uxButton5.TabIndex = 2;
                                uxButton6.TabIndex = 3;
                                break;
                            case MessageBoxCustomButton.Button2:
                                uxButton6.TabIndex = 2;
                                uxButton5.TabIndex = 4;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }


                        Controls.Add(uxButton5);
                        Controls.Add(uxButton6);
                        break;

                    case MessageBoxFaButtons.RetryCancel:

                        var uxButton7 = new Button();
                        uxButton7.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton7.Location = new Point(wCopy - (ButtonSide + (1 * ButtonWidth) + (0 * ButtonDistance)), tp);
                        uxButton7.Text = TextRetry;
                        uxButton7.Name = "uxButton1";
                        uxButton7.Tag = DialogResult.Retry;
                        uxButton7.Click += button_Click;


                        var uxButton8 = new Button();
                        uxButton8.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton8.Location = new Point(wCopy - (ButtonSide + (2 * ButtonWidth) + (1 * ButtonDistance)), tp);
                        uxButton8.Text = TextCancel;
                        uxButton8.Name = "uxButton2";
                        uxButton8.Tag = DialogResult.Cancel;
                        uxButton8.Click += button_Click;

                        switch (defaultButton)
                        {
                            case MessageBoxCustomButton.Button1:
                                uxButton7.TabIndex = 2;
                                uxButton8.TabIndex = 3;
                                break;
                            case MessageBoxCustomButton.Button2:
                                uxButton8.TabIndex = 2;
                                uxButton7.TabIndex = 4;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }


                        Controls.Add(uxButton7);
                        Controls.Add(uxButton8);
                        break;

                    case MessageBoxFaButtons.YesNo:

                        var uxButton9 = new Button();
                        uxButton9.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton9.Location = new Point(wCopy - (ButtonSide + (1 * ButtonWidth) + (0 * ButtonDistance)), tp);
                        uxButton9.Text = TextYes;
                        uxButton9.Name = "uxButton1";
                        uxButton9.Tag = DialogResult.Yes;
                        uxButton9.Click += button_Click;


                        var uxButton10 = new Button();
                        uxButton10.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton10.Location = new Point(wCopy - (ButtonSide + (2 * ButtonWidth) + (1 * ButtonDistance)), tp);
                        uxButton10.Text = TextNo;
                        uxButton10.Name = "uxButton2";
                        uxButton10.Tag = DialogResult.No;
                        uxButton10.Click += button_Click;

                        switch (defaultButton)
                        {
                            case MessageBoxCustomButton.Button1:
                                uxButton9.TabIndex = 2;
                                uxButton10.TabIndex = 3;
                                break;
                            case MessageBoxCustomButton.Button2:
                                uxButton10.TabIndex = 2;
                                uxButton9.TabIndex = 4;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }


                        Controls.Add(uxButton9);
                        Controls.Add(uxButton10);
                        break;

                    case MessageBoxFaButtons.YesNoCancel:

                        var uxButton11 = new Button();
                        uxButton11.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton11.Location = new Point(wCopy - (ButtonSide + (1 * ButtonWidth) + (0 * ButtonDistance)), tp);
                        uxButton11.Text = TextYes;
                        uxButton11.Name = "uxButton1";
                        uxButton11.Tag = DialogResult.Yes;
                        uxButton11.Click += button_Click;


                        var uxButton12 = new Button();
                        uxButton12.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton12.Location = new Point(wCopy - (ButtonSide + (2 * ButtonWidth) + (1 * ButtonDistance)), tp);
                        uxButton12.Text = TextNo;
                        uxButton12.Name = "uxButton2";
                        uxButton12.Tag = DialogResult.No;
                        uxButton12.Click += button_Click;


                        var uxButton13 = new Button();
                        uxButton13.Size = new Size(ButtonWidth, ButtonHeight);
                        uxButton13.Location = new Point(wCopy - (ButtonSide + (3 * ButtonWidth) + (2 * ButtonDistance)), tp);
                        uxButton13.Text = TextCancel;
                        uxButton13.Name = "uxButton3";
                        uxButton13.Tag = DialogResult.Cancel;
                        uxButton13.Click += button_Click;


                        switch (defaultButton)
                        {
                            case MessageBoxCustomButton.Button1:
                                uxButton11.TabIndex = 2;
                                uxButton12.TabIndex = 3;
                                uxButton13.TabIndex = 4;
                                break;
                            case MessageBoxCustomButton.Button2:
                                uxButton12.TabIndex = 2;
                                uxButton13.TabIndex = 3;
                                uxButton11.TabIndex = 4;
                                break;
                            case MessageBoxCustomButton.Button3:
                                uxButton13.TabIndex = 2;
                                uxButton11.TabIndex = 3;
                                uxButton12.TabIndex = 4;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }


                        Controls.Add(uxButton11);
                        Controls.Add(uxButton12);
                        Controls.Add(uxButton13);
                        break;
                }

                // The dialog starts with no result. OnFormClosing reads None as "no button chose a
                // value" and swaps in the set's fallback.
                DialogResult = DialogResult.None;
                // Client height is the button row top plus the button height and the bottom
                // margin. With tp = 72 this gives 72 + 10 + 23 = 105.
                ClientSize = new Size(wCopy, tp + ButtonBottom + ButtonHeight);
                Font = font;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                Name = "mBox";
                // When rigthToLeft is set, the text direction is reversed and RightToLeftLayout
                // mirrors the control positions. The button order and the picture side therefore
                // flip as well.
                if (rigthToLeft)
                {
                    RightToLeft = RightToLeft.Yes;
                    RightToLeftLayout = true;
                }
                ShowInTaskbar = false;
                Text = title;
                SizeGripStyle = SizeGripStyle.Hide;
                // This dialog is centred on its parent. The custom-caption constructor centres on
                // the screen instead.
                StartPosition = FormStartPosition.CenterParent;
                
                
                // Resumes layout without forcing an immediate layout pass. Every position above
                // was set explicitly, and the panel's docking handles the TextBox.
                ResumeLayout(false);

                // Sets handlerOwner as the owner of the dialog window through GWL_HWNDPARENT. This
                // runs after the earlier SetParent call with the same handle.
                if (handlerOwner != null)
                {
                    if (IntPtr.Size == 4)
                        // 32-bit, use SetWindowLong
                        SetWindowLong(this.Handle, GWL_HWNDPARENT, handlerOwner.Value);
                    else // 64-bit, use SetWindowLongPtr
                        SetWindowLongPtr(this.Handle, GWL_HWNDPARENT, handlerOwner.Value);
                }

            }

            /// <summary>
            /// Builds a dialog from caller-supplied captions. Button widths are measured from the
            /// captions instead of being fixed, and each button's Tag is its one-based position
            /// instead of a DialogResult.
            /// </summary>
            public mBox(string message, string title, MessageBoxFaIcon icon, MessageBoxCustomButton defaultButton, bool rightToLeft, Image customImage, Form owner, IntPtr? handlerOwner, params string[] buttons)
            {
                // Here the owner argument is the one tested. Only when it is null is Owner taken
                // from the active window, and a non-null owner argument is not assigned.
                if (owner == null)
                    Owner = Control.FromHandle(GetActiveWindow()) as Form;
                
                // Accepts from 1 to 5 captions. An empty array throws ArgumentException and more
                // than five throws ArgumentOutOfRangeException, with the message text as the
                // parameter name.
                if (buttons.Length == 0)
                    throw new ArgumentException("Specify at least one button caption");

                if (buttons.Length > 5)
                    throw new ArgumentOutOfRangeException("Number of specified buttons must less than 5.");

                // Compares the numeric value of defaultButton with the caption count. With 3
                // captions, values up to 3 pass the check.
                if (((int)defaultButton) > buttons.Length)
                    throw new ArgumentOutOfRangeException("You must specify an in-range default button.");

                // None marks this as a custom dialog. OnFormClosing then decides closes by
                // prvButtonClicked, not by a button set.
                prvButtons = MessageBoxFaButtons.None;

                // Graphics of the form's own window, used to measure both the captions and the
                // message.
                Graphics g = this.CreateGraphics();
                var font = new Font("Tahoma", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 178);
                SuspendLayout();
                var left = 0;
                if (icon != MessageBoxFaIcon.None || customImage != null)
                {
                    var picBox = new PictureBox();
                    ((System.ComponentModel.ISupportInitialize)picBox).BeginInit();
                    picBox.Location = new Point(ButtonSide, MessageLabelTop);
                    picBox.Name = "uxPictureBox";
                    picBox.Size = new Size(PictureBoxDimention, PictureBoxDimention);
                    picBox.TabIndex = 0;
                    picBox.TabStop = false;
                    left = PictureBoxDimention + MessagePictureDistance;
                    switch (icon)
                    {
                        case MessageBoxFaIcon.None:
                            picBox.Image = customImage;
                            break;

                        case MessageBoxFaIcon.Asterisk:
                            picBox.Image = ImageAsterisk;
                            break;

                        case MessageBoxFaIcon.Error:
                            picBox.Image = ImageError;
                            break;

                        case MessageBoxFaIcon.Exclamation:
                            picBox.Image = ImageExclamation;
                            break;

                        case MessageBoxFaIcon.Hand:
                            picBox.Image = ImageHand;
                            break;

                        case MessageBoxFaIcon.Information:
                            picBox.Image = ImageInformation;
                            break;

                        case MessageBoxFaIcon.Question:
                            picBox.Image = ImageQuestion;
                            break;

                        case MessageBoxFaIcon.Stop:
                            picBox.Image = ImageStop;
                            break;

                        case MessageBoxFaIcon.Warning:
                            picBox.Image = ImageWarning;
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    Controls.Add(picBox);
                    ((System.ComponentModel.ISupportInitialize)picBox).EndInit();
                }

                // Same starting width as the standard dialog: margins plus the picture offset. For
                // example, 60 without a picture and 102 with one.
                var widht = ButtonSide + left + ButtonSide * 2;


                // Every button gets the width of the widest caption plus 24. Captions measuring 40
                // and 70 give two buttons 94 wide each.
                var maxButtonWidth = 0;

                for (var i = 0; i < buttons.Length; i++)
                {
                    // Captions are measured with the form's current Font, because the Tahoma font
                    // is assigned to the form only later. The message is measured with Tahoma.
                    var buttonSize = g.MeasureString(buttons[i], Font).ToSize();
                    maxButtonWidth = Math.Max(maxButtonWidth, buttonSize.Width + 24);
                }

                // Adds the button row: n buttons of equal width with n - 1 gaps of 10. Two 94-wide
                // buttons without a picture give 60 + 188 + 10 = 258.
                widht += maxButtonWidth*buttons.Length + ButtonDistance*(buttons.Length - 1);

                var lbl = new TextBox();
                Size measuredSize;

                measuredSize = g.MeasureString(message, font).ToSize();
                if (measuredSize.Width > LabelMaxWidth)
                    measuredSize = g.MeasureString(message, font, LabelMaxWidth).ToSize();

                lbl.AcceptsReturn = true;
                lbl.BorderStyle = BorderStyle.None;
                lbl.Cursor = Cursors.Default;
                lbl.Dock = DockStyle.Fill;
                lbl.HideSelection = false;
                lbl.Location = new Point(0, 0);
                lbl.MaxLength = 0;
                lbl.Multiline = true;
                lbl.Name = "uxMessageLabel";
                lbl.ReadOnly = true;
                lbl.TabIndex = 0;
                lbl.TabStop = false;
                lbl.Text = message;


                // Panel
                var maxPanelHeight = DialogMaxHeight - MessageLabelTop - ButtonVerticalSpacing - ButtonHeight - ButtonBottom;
                var panel = new Panel();

                // Same panel rule as the standard dialog: a panel capped at 527 high that scrolls
                // for tall text, otherwise a panel exactly as tall as the text.
                if (measuredSize.Height > maxPanelHeight)
                {
                    panel.Size = new Size(Math.Max((measuredSize.Width + 20 + 3), (widht - (left + ButtonSide * 2))), maxPanelHeight);
                    panel.AutoScroll = true;
                    panel.AutoScrollMinSize = new Size(0, measuredSize.Height + 3);
                }
                else
                    panel.Size = new Size(Math.Max((measuredSize.Width + 3), (widht - (left + ButtonSide * 2))), measuredSize.Height);

                panel.Controls.Add(lbl);
                panel.Location = new Point(ButtonSide + left, MessageLabelTop);
                panel.Name = "uxPanel";
                panel.TabIndex = 1;
                panel.Controls.Add(lbl);
                Controls.Add(panel);

                var tp = MessageLabelTop + Math.Max(panel.Height, PictureBoxDimention) + ButtonVerticalSpacing;

                // Final client width, the larger of the message-based and the button-based widths.
                // The buttons are aligned against it.
                var wCopy = Math.Max((left + lbl.Width + ButtonSide * 2), widht);

                // The TabIndex rule puts 2 on the zero-based index equal to this value, then
                // wraps. With 3 captions and a value of 2, indexes 0, 1 and 2 get 3, 4 and 2.
                var numDefaultButton = (int)defaultButton;
                for (int i = 0; i < buttons.Length; i++)
                {
                    var uxButton = new Button();
                    uxButton.Size = new Size(maxButtonWidth, ButtonHeight);
                    // Right-aligned like the standard dialog: button i ends ButtonSide + i ×
                    // (width + 10) from the right edge. With wCopy 258 and width 94, the x
                    // positions are 144 and 40.
                    uxButton.Location = new Point(wCopy - (ButtonSide + maxButtonWidth * (i + 1) + (ButtonDistance * i)), tp);
                    uxButton.Text = buttons[i];
                    uxButton.Name = "uxButton" + (i + 1);
                    // The Tag is an int. button_Click converts it to DialogResult, and Show turns
                    // it back into a MessageBoxCustomButton by subtracting 2.
                    uxButton.Tag = i + 1;
                    uxButton.TabIndex = 2 + ((i + buttons.Length - numDefaultButton) % buttons.Length);
                    uxButton.Click += button_Click;
                    Controls.Add(uxButton);
                }

                // Form setup as in the standard dialog, but centred on the screen, and
                // DialogResult is reset only after the owner handle has been set.
                ClientSize = new Size(wCopy, tp + ButtonBottom + ButtonHeight);
                Font = font;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                Name = "mBox";
                if (rightToLeft)
                {
                    RightToLeft = RightToLeft.Yes;
                    RightToLeftLayout = true;
                }
                ShowInTaskbar = false;
                Text = title;
                SizeGripStyle = SizeGripStyle.Hide;
                StartPosition = FormStartPosition.CenterScreen;


                ResumeLayout(false);

                if (handlerOwner != null)
                {
                    if (IntPtr.Size == 4)
                        // 32-bit, use SetWindowLong
                        SetWindowLong(this.Handle, GWL_HWNDPARENT, handlerOwner.Value);
                    else // 64-bit, use SetWindowLongPtr
                        SetWindowLongPtr(this.Handle, GWL_HWNDPARENT, handlerOwner.Value);
                }

                DialogResult = DialogResult.None;
            }

            /// <summary>
            /// Shared click handler for every button. It records the choice before Close runs, so
            /// OnFormClosing sees both the clicked button's result and the click flag.
            /// </summary>
            void button_Click(object sender, EventArgs e)
            {
                // The Tag holds a DialogResult for the standard buttons and a one-based int for
                // custom captions. Both convert to DialogResult here.
                DialogResult = (DialogResult)((Control)sender).Tag;
                prvButtonClicked = true;
                Close();
            }

            /// <summary>
            /// Runs on every close, both after a button click and when the user closes from the
            /// title bar or with Escape. In WinForms, closing a modal form that way leaves
            /// DialogResult as Cancel.
            /// </summary>
            protected override void OnFormClosing(FormClosingEventArgs e)
            {
                // Standard sets change a None or Cancel result to the set's fallback. A custom
                // dialog closed with no click, while its result is None or Cancel, cancels the
                // close and stays open until a button is clicked.
                if (prvButtons != MessageBoxFaButtons.None)
                {
                    switch (prvButtons)
                    {
                        // AbortRetryIgnore and YesNo have no Cancel button, so a close without a
                        // choice returns Ignore or No instead of Cancel.
                        case MessageBoxFaButtons.AbortRetryIgnore:
                            if (DialogResult == System.Windows.Forms.DialogResult.None || DialogResult == System.Windows.Forms.DialogResult.Cancel)
                                DialogResult = System.Windows.Forms.DialogResult.Ignore;
                            break;

                        case MessageBoxFaButtons.YesNo:
                            if (DialogResult == System.Windows.Forms.DialogResult.None || DialogResult == System.Windows.Forms.DialogResult.Cancel)
                                DialogResult = System.Windows.Forms.DialogResult.No;
                            break;

                        // Sets that contain a Cancel button keep a Cancel result. Only an unset
                        // result becomes Cancel.
                        case MessageBoxFaButtons.OKCancel:
                        case MessageBoxFaButtons.RetryCancel:
                        case MessageBoxFaButtons.YesNoCancel:
                            if (DialogResult == System.Windows.Forms.DialogResult.None)
                                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                            break;

                        // An OK-only dialog returns OK however it is closed.
                        case MessageBoxFaButtons.OK:
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                            break;
                    }
                }
                else
                    e.Cancel = !prvButtonClicked && (DialogResult == System.Windows.Forms.DialogResult.None || DialogResult == System.Windows.Forms.DialogResult.Cancel);

                base.OnFormClosing(e);
            }
        }
        #endregion
    }
}
