/*
 * Shows a WPF dialog with a message, an optional icon and a set of buttons, and records in Result
 * which button closed it. Each message constructor first runs the parameterless one, which loads
 * the component tree and makes sure the shared resource manager is set. It then applies flow
 * direction and title, sizes the window around the measured text through SetText, and builds the
 * buttons through PutButton. Icon images live in static fields shared by every instance: SetImage
 * fills them with custom bitmaps, and GetImage falls back to resource bitmaps and caches those
 * too. Button captions come from TextButten when it holds the button's name, otherwise from the
 * resource manager.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Minolin.Presentation.Controls.Properties;

namespace Minolin.Presentation.Controls
{
    public partial class MessageBoxWpf
    {
        /// <summary>
        /// Per-icon image cache shared by all dialogs. Once an entry is non-null, whether SetImage
        /// set it or GetImage cached it, GetImage returns that image for the icon type from then
        /// on.
        /// </summary>
        private static System.Windows.Media.ImageSource ___ImageAsterrisk___;
        private static System.Windows.Media.ImageSource ___ImageError___;
        private static System.Windows.Media.ImageSource ___ImageExclamation___;
        private static System.Windows.Media.ImageSource ___ImageHand___;
        private static System.Windows.Media.ImageSource ___ImageInformation___;
        private static System.Windows.Media.ImageSource ___ImageQuestion___;

        private static System.Windows.Media.ImageSource ___ImageStop___;
        private static System.Windows.Media.ImageSource ___ImageWarning___;
        /// <summary>
        /// Window icon set by SetIcon. The constructor copies it into each new dialog, so a change
        /// affects only dialogs created afterwards.
        /// </summary>
        private static System.Windows.Media.ImageSource ___IconWindow___;
        /// <summary>
        /// Buttons built by PutButton. Each button's Tag holds its name, such as "OK", which the
        /// click handler turns into Result.
        /// </summary>
        private System.Windows.Controls.Button[] prvButrons;//Array Of Buttens
        /// <summary>
        /// Assigned only in the click handler from the clicked button's name. If the window closes
        /// any other way, it keeps the default value of MessageResult.
        /// </summary>
        public MessageResult Result;

        /// <summary>
        /// Maps button names (Abort, Retry, Ignore, OK, Cancel, Yes, No) to custom captions and is
        /// checked before the resource lookup. It is static, so an entry applies to every dialog
        /// built after it is added.
        /// </summary>
        static public Dictionary<string, string> TextButten = new Dictionary<string, string>();

        /// <summary>
        /// Supplies the default icon bitmaps and button captions. It is filled on the first
        /// construction only if still null, so assigning it before the first dialog substitutes
        /// another resource set.
        /// </summary>
        static public System.Resources.ResourceManager ResouceManager;

        /// <summary>
        /// Flow direction applied by every message constructor. The five-argument constructor
        /// replaces it with its own argument afterwards.
        /// </summary>
        public static FlowDirection FlowDirectionWin = FlowDirection.RightToLeft;
        /// <summary>
        /// Custom MessageBoxWpf Class Constructor
        /// </summary>
        public MessageBoxWpf()
        {
            //Initialize window components
            InitializeComponent();
            // Keeps the dialog off the taskbar.
            this.ShowInTaskbar = false;

            // GetImage and PutButton both read this manager, and every constructor reaches here
            // through this(), so it is set before they run.
            if (ResouceManager == null)
            {
                ResouceManager = Properties.Resources.ResourceManager;
            }

            if (___IconWindow___ != null)//اگر آیکن ستت نشده باشد عملیات تعریف نشود
            {
                this.Icon = ___IconWindow___;
            }
        }

        #region Constractor

        /// <summary>
        /// Message-only form: no title, a single OK button and no icon image.
        /// </summary>
        public MessageBoxWpf(string message) : this()
        {
            this.FlowDirection = FlowDirectionWin;

            this.SetText(message);
            this.PutButton(MessageBoxFaButtons.OK);
        }

        /// <summary>
        /// Custom MessageBoxWpf Class Constructor
        /// </summary>
        public MessageBoxWpf(string message, string title) : this()
        {
            this.FlowDirection = FlowDirectionWin;

            this.Title = title;
            this.SetText(message);
            this.PutButton(MessageBoxFaButtons.OK);
        }

        /// <summary>
        /// Custom MessageBoxWpf Class Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="messageBoxButton"></param>
        public MessageBoxWpf(string message, string title, MessageBoxFaButtons messageBoxButton) : this()
        {
            this.FlowDirection = FlowDirectionWin;

            this.Title = title;
            this.SetText(message);
            this.PutButton(messageBoxButton);
        }

        /// <summary>
        /// Custom MessageBoxWpf Class Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="messageBoxButton"></param>
        /// <param name="messageBoxIcon"></param>
        public MessageBoxWpf(string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon) : this()
        {
            this.FlowDirection = FlowDirectionWin;

            this.Title = title;
            this.SetText(message);
            this.PutButton(messageBoxButton);
            // For MessageBoxFaIcon.None, GetImage returns null, so the icon element shows nothing.
            this.uxIconMessage.Source = GetImage(messageBoxIcon);
        }

        /// <summary>
        /// Custom MessageBoxWpf Class Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="messageBoxButton"></param>
        /// <param name="messageBoxIcon"></param>
        /// <param name="flowDirection"></param>
        public MessageBoxWpf(string message, string title, MessageBoxFaButtons messageBoxButton, MessageBoxFaIcon messageBoxIcon, FlowDirection flowDirection) : this()
        {
            // FlowDirectionWin is applied first, and the flowDirection argument replaces it at the
            // end, so the window ends up with the argument's direction.
            this.FlowDirection = FlowDirectionWin;

            this.Title = title;
            this.SetText(message);
            this.PutButton(messageBoxButton);
            this.uxIconMessage.Source = GetImage(messageBoxIcon);
            this.FlowDirection = flowDirection;
        }

        #endregion Constractor

        #region Method

        /// <summary>
        /// دریافت تصویر بر اساس نوع پیغام
        /// در صورت اول بر میگرداند null را در صورت غیر صفر اگر تصویری غیر از دیفالت ها ست ششده باشد آنهارا بر میگرداند در غیر اینصورت دیفالت ها را بر میگرداند
        /// </summary>
        /// <param name="imagetype">نوع تصاویر</param>
        /// <returns>در صورت اول بر میگرداند null را در صورت غیر صفر اگر تصویری غیر از دیفالت ها ست ششده باشد آنهارا بر میگرداند در غیر اینصورت دیفالت ها را بر میگرداند</returns>
        private System.Windows.Media.ImageSource GetImage(MessageBoxFaIcon imagetype)
        {
            System.Windows.Media.ImageSource Image = null;
            System.Drawing.Bitmap btm = null;
            // Each icon type checks its cache field first and returns it directly. Otherwise it
            // loads the resource bitmap of the same name, converts it, and stores it in that field
            // so later calls skip the load.
            switch (imagetype)
            {
                // None leaves btm null, so the method falls through and returns null without
                // caching anything.
                case MessageBoxFaIcon.None:
                    break;

                case MessageBoxFaIcon.Asterisk:

                    // A custom image from SetImage sits in the same field, so it takes priority
                    // over the resource bitmap.
                    if (___ImageAsterrisk___ != null)
                    {
                        return ___ImageAsterrisk___;
                    }

                    // GetObject returns null when no resource has that name. The cast then yields
                    // null, nothing is cached, and the next call tries the load again.
                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Asterrisk");

                    break;

                case MessageBoxFaIcon.Error:

                    if (___ImageError___ != null)
                    {
                        return ___ImageError___;
                    }

                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Error");

                    break;

                case MessageBoxFaIcon.Exclamation:

                    if (___ImageExclamation___ != null)
                    {
                        return ___ImageExclamation___;
                    }

                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Exclamation");

                    break;

                case MessageBoxFaIcon.Hand:

                    if (___ImageHand___ != null)
                    {
                        return ___ImageHand___;
                    }

                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Hand");

                    break;

                case MessageBoxFaIcon.Information:

                    if (___ImageInformation___ != null)
                    {
                        return ___ImageInformation___;
                    }

                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Information");

                    break;

                case MessageBoxFaIcon.Question:

                    if (___ImageQuestion___ != null)
                    {
                        return ___ImageQuestion___;
                    }

                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Question");

                    break;

                case MessageBoxFaIcon.Stop:

                    if (___ImageStop___ != null)
                    {
                        return ___ImageStop___;
                    }

                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Stop");

                    break;

                case MessageBoxFaIcon.Warning:

                    if (___ImageWarning___ != null)
                    {
                        return ___ImageWarning___;
                    }

                    btm = (System.Drawing.Bitmap)ResouceManager.GetObject("Warning");

                    break;

                default:
                    // A value outside the listed icon types throws before any conversion or
                    // caching happens.
                    throw new System.ArgumentOutOfRangeException();
            }

            if (btm != null)
            {
                // Converts the GDI+ bitmap into a WPF BitmapSource through its HBITMAP handle,
                // with no palette and the full source rectangle, so the result can be assigned to
                // an Image element.
                Image = Imaging.CreateBitmapSourceFromHBitmap(btm.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                //Save default image
                switch (imagetype)
                {
                    case MessageBoxFaIcon.Asterisk:
                        ___ImageAsterrisk___ = Image;
                        break;

                    case MessageBoxFaIcon.Error:
                        ___ImageError___ = Image;
                        break;

                    case MessageBoxFaIcon.Exclamation:
                        ___ImageExclamation___ = Image;
                        break;

                    case MessageBoxFaIcon.Hand:
                        ___ImageHand___ = Image;
                        break;

                    case MessageBoxFaIcon.Information:
                        ___ImageInformation___ = Image;
                        break;

                    case MessageBoxFaIcon.Question:
                        ___ImageQuestion___ = Image;
                        break;

                    case MessageBoxFaIcon.Stop:
                        ___ImageStop___ = Image;
                        break;

                    case MessageBoxFaIcon.Warning:
                        ___ImageWarning___ = Image;
                        break;
                }
            }

            // This is null for None or a missing resource, otherwise the newly converted and
            // cached image.
            return Image;
        }

        /// <summary>
        /// تنظیم تصاویر دیفالت برای نمایش تاثیر دارد بر تمام پیغام هایی که نوع آنها مشابه هست
        /// </summary>
        /// <param name="imagetype">نوع تصاویر</param>
        /// <param name="image">تصویر</param>
        public static void SetImage(MessageBoxFaIcon imagetype, System.Drawing.Bitmap image)
        {
            System.Windows.Media.ImageSource Image = null;

            // A null bitmap changes nothing, so this cannot clear a cache entry back to the
            // resource default.
            if (image != null)
            {
                Image = Imaging.CreateBitmapSourceFromHBitmap(image.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                // Dialogs created afterwards pick up the new image through GetImage. For None or
                // any unlisted type, the converted image is built but stored nowhere.
                switch (imagetype)
                {
                    case MessageBoxFaIcon.Asterisk:
                        ___ImageAsterrisk___ = Image;
                        break;

                    case MessageBoxFaIcon.Error:
                        ___ImageError___ = Image;
                        break;

                    case MessageBoxFaIcon.Exclamation:
                        ___ImageExclamation___ = Image;
                        break;

                    case MessageBoxFaIcon.Hand:
                        ___ImageHand___ = Image;
                        break;

                    case MessageBoxFaIcon.Information:
                        ___ImageInformation___ = Image;
                        break;

                    case MessageBoxFaIcon.Question:
                        ___ImageQuestion___ = Image;
                        break;

                    case MessageBoxFaIcon.Stop:
                        ___ImageStop___ = Image;
                        break;

                    case MessageBoxFaIcon.Warning:
                        ___ImageWarning___ = Image;
                        break;
                }
            }
        }

        /// <summary>
        /// Converts the bitmap the same way as the icon images and stores it for the constructor to
        /// apply. A null bitmap leaves the current window icon unchanged.
        /// </summary>
        public static void SetIcon(System.Drawing.Bitmap image)
        {
            if (image != null)
            {
                ___IconWindow___ = Imaging.CreateBitmapSourceFromHBitmap(image.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
        }

        /// <summary>
        /// /قرار دادن بتن: قرار دادن دکمه ها و تنظیمات در این قسمت می باشد
        /// </summary>
        /// <param name="buttentype">نوع دکمه ها</param>
        private void PutButton(MessageBoxFaButtons buttentype)
        {
            //Remove before buttens
            this.uxPanelButton.Children.Clear();

            //list butten and isdeffult
            System.Collections.Generic.List<Tuple<string, bool>> ButtenNames = new System.Collections.Generic.List<Tuple<string, bool>>();

            // Each entry pairs a button name with whether it is the default button, the one Enter
            // activates. For example, OKCancel and RetryCancel default to Cancel, YesNo defaults
            // to No, and OK and AbortRetryIgnore default to their first button.
            switch (buttentype)
            {
                case MessageBoxFaButtons.None:
                    break;

                case MessageBoxFaButtons.AbortRetryIgnore:
                    ButtenNames.Add(new Tuple<string, bool>("Abort", true));
                    ButtenNames.Add(new Tuple<string, bool>("Retry", false));
                    ButtenNames.Add(new Tuple<string, bool>("Ignore", false));
                    break;

                case MessageBoxFaButtons.OK:
                    ButtenNames.Add(new Tuple<string, bool>("OK", true));
                    break;

                case MessageBoxFaButtons.OKCancel:
                    ButtenNames.Add(new Tuple<string, bool>("OK", false));
                    ButtenNames.Add(new Tuple<string, bool>("Cancel", true));
                    break;

                case MessageBoxFaButtons.RetryCancel:
                    ButtenNames.Add(new Tuple<string, bool>("Retry", false));
                    ButtenNames.Add(new Tuple<string, bool>("Cancel", true));
                    break;

                case MessageBoxFaButtons.YesNo:
                    ButtenNames.Add(new Tuple<string, bool>("Yes", false));
                    ButtenNames.Add(new Tuple<string, bool>("No", true));
                    break;

                case MessageBoxFaButtons.YesNoCancel:
                    ButtenNames.Add(new Tuple<string, bool>("Yes", false));
                    ButtenNames.Add(new Tuple<string, bool>("No", false));
                    ButtenNames.Add(new Tuple<string, bool>("Cancel", true));
                    break;

                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            // The array is allocated on the first call only, sized to that call's button count.
            // For example, OKCancel allocates two slots.
            if (prvButrons == null)
            {
                prvButrons = new System.Windows.Controls.Button[ButtenNames.Count];
            }

            // Buttons are added in list order, which sets their left-to-right order in the panel,
            // subject to the window's flow direction.
            for (int i = 0; i < ButtenNames.Count; i++)
            {
                prvButrons[i] = new System.Windows.Controls.Button();

                // Every button shares one handler. It tells them apart by Tag, so Tag must be set
                // to a name that MessageResult defines.
                prvButrons[i].Click += this.ExMessageBoxWpf_Click;

                // Each button is a fixed 75 by 23 units with a 3-unit margin on every side.
                prvButrons[i].Width = 75;
                prvButrons[i].Height = 23;
                prvButrons[i].Margin = new Thickness(3);

                this.uxPanelButton.Children.Add(prvButrons[i]);

                prvButrons[i].Tag = ButtenNames[i].Item1; //Item1 Value Of Name Butten

                prvButrons[i].IsDefault = ButtenNames[i].Item2;

                // A custom caption in TextButten under the same name, for example "Yes", overrides
                // the resource string.
                if (TextButten.ContainsKey(ButtenNames[i].Item1))
                {
                    prvButrons[i].Content = TextButten[ButtenNames[i].Item1];
                }
                else
                {
                    // The caption is looked up by the button name itself, so the resource set
                    // needs a string entry named "OK", "Cancel" and so on.
                    prvButrons[i].Content = ResouceManager.GetString(ButtenNames[i].Item1);
                }
            }
        }

        /// <summary>
        /// رویدادی مر بوط به دکمه
        /// </summary>
        /// <param name="sender">دکمه</param>
        /// <param name="e"></param>
        private void ExMessageBoxWpf_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var btn = sender as System.Windows.Controls.Button;

            // Enum.Parse is case-sensitive here and throws if MessageResult has no member spelled
            // like the Tag. The Tag values come only from PutButton's fixed names.
            this.Result = (MessageResult)Enum.Parse(typeof(MessageResult), (string)btn.Tag);

            // Result is set before Close, so code that reads Result after the dialog returns sees
            // the clicked button.
            this.Close();
        }

        /// <summary>
        /// اندازهگیری متن و قرار دادن آن بر روی لیبل
        /// </summary>
        /// <param name="text"></param>
        private void SetText(string text)
        {
            // This is the widest the text may be before it wraps. For example, with
            // ThickHorizontalBorderHeight plus BorderWidth equal to 5 and a 50-unit icon column,
            // 700 - 10 - 50 - 40 gives 600.
            double messageWidth = //عرض پیغام
                 (700 //مقدار از پیش تعیین شده
                 - (System.Windows.SystemParameters.ThickHorizontalBorderHeight
                 + System.Windows.SystemParameters.BorderWidth) * 2 //عرض گوشه های پنجره
                 - this.gridmessage.ColumnDefinitions[0].Width.Value//عرض آیکون
                 - 40//حاشیه ی بین صفحه لیبل و آیکون
                 );

            // An unlimited height lets the text wrap at messageWidth and grow downward, so
            // DesiredSize reports the full height the wrapped text needs.
            System.Windows.Size Siz = new System.Windows.Size(messageWidth, double.MaxValue);

            this.uxMessageTextBlock.Text = text;

            this.uxMessageTextBlock.Measure(Siz); // perform measurement

            // From here on Siz holds the measured text size rather than the constraint.
            Siz = this.uxMessageTextBlock.DesiredSize;

            // Short messages still get a 300-unit text area, so the dialog does not shrink to fit
            // a single word.
            if (Siz.Width < 300)
            {
                Siz.Width = 300;
            }

            // Adds back the same border, icon column and 40-unit gap that were subtracted before
            // measuring. With the numbers above and 600 of text width, that gives 600 + 10 + 50 +
            // 40 = 700.
            double WitPanel = //عرض تمام پیغام
                     (Siz.Width
                     + (System.Windows.SystemParameters.ThickHorizontalBorderHeight
                     + System.Windows.SystemParameters.BorderWidth)
                     * 2 //عرض گوشه های پنجره
                     + this.gridmessage.ColumnDefinitions[0].Width.Value//عرض آیکون
                     + 40//حاشیه ی بین صفحه لیبل و آیکون
                     );

            // The window only ever grows here, never shrinks, so a design width larger than the
            // content is kept.
            if (this.Width < WitPanel)
            {
                // اگر عرض لابل و حاشیه ها بیشتر از عرض پیغام باشد لیبل دوباره رسم خواهد شد
                this.Width = Math.Round(WitPanel);
            }

            // The total height is the text height, plus the height of the grid's third row, plus a
            // fixed 20, plus twice the vertical border, plus CaptionWidth.
            double HitPanel = //ارتفاع تمام پیغام
                    (Siz.Height
                    + this.gridmessage.RowDefinitions[2].Height.Value
                    + 20
                    + (System.Windows.SystemParameters.ThickVerticalBorderWidth
                    + System.Windows.SystemParameters.BorderWidth)
                    * 2
                    + System.Windows.SystemParameters.CaptionWidth
                    );

            // A tall message caps the window at 500. In that branch the alignments are left as
            // they were and the text keeps its full measured height.
            if (HitPanel > 500)
            {
                this.Height = 500;
            }
            else
            {
                // When the window must grow to fit the text, the icon and text are pinned to the
                // top with a margin. When the content already fits, both are centered vertically
                // instead.
                if (this.Height < HitPanel)
                {
                    this.Height = Math.Round(HitPanel);

                    // اگر ارتفاع لیبل و حاشیه ها بیشتر از ارتفاع پیغام باشد لیبل دوباره رسم خواهد شد
                    this.uxIconMessage.VerticalAlignment = VerticalAlignment.Top;
                    this.uxMessageTextBlock.VerticalAlignment = VerticalAlignment.Top;
                    this.uxMessageTextBlock.Margin = new Thickness(5, 10, 10, 0);
                }
                else
                {
                    // The existing height leaves spare room here, so centering spreads it evenly
                    // above and below the message.
                    this.uxIconMessage.VerticalAlignment = VerticalAlignment.Center;
                    this.uxMessageTextBlock.VerticalAlignment = VerticalAlignment.Center;
                }
            }
        }

        #endregion Method
    }
}
