/*
 * A time editor built from three NumericTextBox children for hours, minutes and seconds, with the
 * separating colons painted by the control itself. Key presses are filtered so hours stay within
 * 0–23 and minutes and seconds within 0–59, and filling the hour or minute box moves focus to the
 * next box. A paste into any box is cancelled; the clipboard is read instead and Time is set as a
 * whole. Time is rebuilt from the box texts each time it is read, while its setter writes the
 * boxes and raises the change events. The prvChanged flag is set by edits and cleared by
 * OnTimeChanged, so leaving the control after typing raises TimeChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Solmevel.Drawing;

namespace Solmevel.Windows.Forms.Controls
{
    public class TimeBox : Control, IValidatable, IValidator
    {
        private NumericTextBox textHour;
        private NumericTextBox textMinute;
        private NumericTextBox textSecond;

        private bool prvReadOnly;
        private RectangleF prvColon1;
        private RectangleF prvColon2;
        /// <summary>
        /// Holds the last value written through the Time setter; the setter compares against this,
        /// not against the current box texts.
        /// </summary>
        private Time? prvTime;
        /// <summary>
        /// When false, the seconds box is hidden, layout uses two boxes, and Time always has zero
        /// seconds.
        /// </summary>
        private bool prvSecondVisible;

        /// <summary>
        /// Set by any text edit and cleared in OnTimeChanged, so OnLeave raises TimeChanged once
        /// after typing rather than on every keystroke.
        /// </summary>
        private bool prvChanged;

        /// <summary>
        /// Static keys into the inherited Events list, giving each control one handler slot per
        /// event.
        /// </summary>
        private static readonly object ObjectTimeChanged = new object();
        private static readonly object ObjectValidate = new object();
        private static readonly object ObjectValueChanged = new object();

        /// <summary>
        /// Implemented explicitly, so only callers typed as IValidatable can subscribe; it is
        /// raised from both OnValueChanged and OnTimeChanged.
        /// </summary>
        event EventHandler IValidatable.ValueChanged
        {
            add { Events.AddHandler(ObjectValueChanged, value); }
            remove { Events.RemoveHandler(ObjectValueChanged, value); }
        }

        public event ValidateEventHandler Validate
        {
            add { Events.AddHandler(ObjectValidate, value); }
            remove { Events.RemoveHandler(ObjectValidate, value); }
        }

        public event EventHandler TimeChanged
        {
            add { Events.AddHandler(ObjectTimeChanged, value); }
            remove { Events.RemoveHandler(ObjectTimeChanged, value); }
        }

        public TimeBox()
            : base()
        {
            this.prvSecondVisible = true;

            this.textHour = new NumericTextBox();
            this.textMinute = new NumericTextBox();
            this.textSecond = new NumericTextBox();
            // The colon rectangles sit in the 10-pixel gaps between the 16-pixel boxes at x 2, 28
            // and 54; OnLayout recomputes them from the actual size.
            this.prvColon1 = new RectangleF(18F, 3F, 10F, 14F);
            this.prvColon2 = new RectangleF(44F, 3F, 10F, 14F);

            this.SuspendLayout();

            this.textHour.Anchor = AnchorStyles.None;
            this.textHour.BackColor = SystemColors.Window;
            this.textHour.BorderStyle = BorderStyle.None;
            this.textHour.Location = new Point(2, 3);
            this.textHour.MaxLength = 2;
            this.textHour.Multiline = true;
            this.textHour.Name = "textHour";
            this.textHour.Size = new Size(16, 14);
            this.textHour.TabIndex = 0;
            this.textHour.TextAlign = HorizontalAlignment.Center;
            this.textHour.WordWrap = false;
            this.textHour.TextChanged += textHour_TextChanged;
            // All three boxes share one key filter, which tells them apart by Name, so these names
            // must not change.
            this.textHour.KeyPress += new KeyPressEventHandler(text_KeyPress);
            this.textHour.BeforePaste += new BeforePasteEventHandler(textHour_BeforePaste);
            //
            //textMinute
            //
            this.textMinute.Anchor = AnchorStyles.None;
            this.textMinute.BackColor = SystemColors.Window;
            this.textMinute.BorderStyle = BorderStyle.None;
            this.textMinute.Location = new Point(28, 3);
            this.textMinute.MaxLength = 2;
            this.textMinute.Multiline = true;
            this.textMinute.Name = "textMinute";
            this.textMinute.Size = new Size(16, 14);
            this.textMinute.TabIndex = 1;
            this.textMinute.TextAlign = HorizontalAlignment.Center;
            this.textMinute.WordWrap = false;
            this.textMinute.TextChanged += new EventHandler(textMinute_TextChanged);
            this.textMinute.KeyPress += new KeyPressEventHandler(text_KeyPress);
            this.textMinute.BeforePaste += new BeforePasteEventHandler(textMinute_BeforePaste);
            //
            //textSecond
            //
            this.textSecond.Anchor = AnchorStyles.None;
            this.textSecond.BackColor = SystemColors.Window;
            this.textSecond.BorderStyle = BorderStyle.None;
            this.textSecond.Location = new Point(54, 3);
            this.textSecond.MaxLength = 2;
            this.textSecond.Multiline = true;
            this.textSecond.Name = "textSecond";
            this.textSecond.Size = new Size(16, 14);
            this.textSecond.TabIndex = 2;
            this.textSecond.TextAlign = HorizontalAlignment.Center;
            this.textSecond.WordWrap = false;
            this.textSecond.TextChanged += new EventHandler(textSecond_TextChanged);
            this.textSecond.KeyPress += new KeyPressEventHandler(text_KeyPress);
            this.textSecond.BeforePaste += new BeforePasteEventHandler(textSecond_BeforePaste);

            this.Controls.Add(this.textSecond);
            this.Controls.Add(this.textMinute);
            this.Controls.Add(this.textHour);
            this.Name = "DateBox";
            this.Size = new Size(72, 20);
            // MinimumSize equals the designed size, so layout never works from less than 72 by 20.
            this.MinimumSize = new Size(72, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void textSecond_BeforePaste(object sender, BeforePasteEventArgs e)
        {
            // The box's own paste is cancelled after the clipboard has been read, so pasted text
            // never lands in a single box; the whole time is set instead.
            GetClipboard();
            e.Cancel = true;
        }

        void textMinute_BeforePaste(object sender, BeforePasteEventArgs e)
        {
            GetClipboard();
            e.Cancel = true;
        }

        void textHour_BeforePaste(object sender, BeforePasteEventArgs e)
        {
            GetClipboard();
            e.Cancel = true;
        }

        /// <summary>
        /// Raised from DoValidate only after the built-in required, completeness and range checks
        /// pass; handlers decide the result by setting the event args.
        /// </summary>
        protected virtual void OnValidate(ValidateEventArgs e)
        {
            ValidateEventHandler eh = Events[ObjectValidate] as ValidateEventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // When focus enters the control, it is redirected to the hour box.
            textHour.Focus();
        }

        void text_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Leaves alone a key that an earlier handler has already handled.
            if (e.Handled)
            {
                return;
            }

            TextBox tb = sender as TextBox;

            // Backspace at the very start of the minute or second box moves focus to the previous
            // box; the hour box has no previous box. The backspace then reaches the non-digit
            // return below and is not blocked.
            if (e.KeyChar == '\b')
            {
                if (tb.SelectionStart == 0)
                {
                    switch (tb.Name)
                    {
                        case "textMinute":
                            textHour.Focus();
                            break;
                        case "textSecond":
                            textMinute.Focus();
                            break;
                    }
                }
            }

            int max;
            char charmax;

            // Hours are limited to 23, and minutes and seconds to 59; charmax is the largest first
            // digit an empty box accepts.
            if (tb.Name == "textHour")
            {
                max = 23;
                charmax = '2';
            }
            else
            {
                max = 59;
                charmax = '5';
            }

            // Keys that are not digits get no range check here.
            if (!Char.IsDigit(e.KeyChar))
            {
                return;
            }

            if (tb.TextLength == 0)
            {
                // In an empty hour box the keys '3' to '9' are refused, so an hour such as 3 has
                // to be typed as "03".
                if (e.KeyChar > charmax)
                {
                    e.Handled = true;
                }
            }
            else if (tb.TextLength == 1)
            {
                // When the single character is selected, the key replaces it, and any one digit is
                // within range, so no check is needed.
                if (tb.SelectionLength == 0)
                {
                    if (tb.SelectionStart == 0)
                    {
                        // The new digit goes before or after the existing one, depending on the
                        // caret. Hour box "3" with the caret at 0 and key '2' gives 23, which is
                        // accepted; with the caret at the end, key '5' gives 35, which is refused.
                        if (int.Parse(new string(e.KeyChar, 1) + tb.Text) > max)
                        {
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        if (int.Parse(tb.Text + new string(e.KeyChar, 1)) > max)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {

                // With two characters present, the key replaces the selection and the resulting
                // text is checked. Minute box "15" with "1" selected and key '7' gives "75", which
                // is over 59 and refused. With no selection the result has three digits, which
                // always exceeds the limit.
                string s = tb.Text;
                string left = s.Substring(0, tb.SelectionStart);
                string right = s.Substring(tb.SelectionStart + tb.SelectionLength);
                s = left + new string(e.KeyChar, 1) + right;

                if (int.Parse(s) > max)
                {
                    e.Handled = true;
                }
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // Raises TimeChanged only if something was typed since the last OnTimeChanged.
            if (prvChanged)
            {
                OnTimeChanged(EventArgs.Empty);
            }
        }

        void textHour_TextChanged(object sender, EventArgs e)
        {
            // Focus advances only while the user is typing in the hour box, so setting Text from
            // code does not move focus. The whole minute text is selected so the next keys
            // overwrite it.
            if (textHour.TextLength == 2 && textHour.Focused)
            {

                textMinute.Focus();
                textMinute.SelectionStart = 0;
                textMinute.SelectionLength = textMinute.TextLength;
            }

            prvChanged = true;
        }

        void textMinute_TextChanged(object sender, EventArgs e)
        {
            // Minutes advance to seconds only while the seconds box is shown.
            if (textMinute.TextLength == 2 && prvSecondVisible == true && textMinute.Focused)
            {
                textSecond.Focus();
                textSecond.SelectionStart = 0;
                textSecond.SelectionLength = textSecond.TextLength;
            }

            prvChanged = true;
        }


        void textSecond_TextChanged(object sender, EventArgs e)
        {
            prvChanged = true;
        }

        protected virtual void GetClipboard()
        {
            // Called by the BeforePaste handlers and by WndProc; if there is no clipboard data
            // object, it does nothing.
            IDataObject data = Clipboard.GetDataObject();
            if (data == null)
                return;

            // A DateTime on the clipboard takes precedence over text; its time of day is taken.
            if (data.GetDataPresent(typeof(DateTime)))
            {
                DateTime dt = (DateTime)data.GetData(typeof(DateTime));
                // Only the time of day is used; the date part is dropped.
                Time = new Time((byte)dt.Hour, (byte)dt.Minute, (byte)dt.Second);
                return;

            }

            if (data.GetDataPresent(typeof(string)))
            {
                Time t;
                // Text that Time.TryParse rejects is ignored, and the current value stays as it
                // is.
                if (Solmevel.Time.TryParse(data.GetData(typeof(string)) as string, out t))
                {
                    Time = t;
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // After the default handling, this message number reaching the control itself also
            // triggers a read of the clipboard.
            if (m.Msg == 0x0302)
            {
                GetClipboard();
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // TextBoxRenderer throws when visual styles are not available; the catch then falls
            // back to classic drawing.
            try
            {
                if (prvReadOnly)
                {
                    TextBoxRenderer.DrawTextBox(e.Graphics, ClientRectangle, System.Windows.Forms.VisualStyles.TextBoxState.Readonly);
                }
                else
                {
                    TextBoxRenderer.DrawTextBox(e.Graphics, ClientRectangle, System.Windows.Forms.VisualStyles.TextBoxState.Selected);
                }
            }
            catch
            {
                if (prvReadOnly)
                {
                    TextBoxDrawer.ClassicDraw(ViewState.Disabled, ClientRectangle, e.Graphics);
                }
                else
                {
                    TextBoxDrawer.ClassicDraw(ViewState.Normal, ClientRectangle, e.Graphics);
                }
            }

            // The colons are drawn in the gaps computed by OnLayout; the second colon is drawn
            // only when seconds are visible.
            e.Graphics.DrawString(":", Font, new SolidBrush(ForeColor), prvColon1);

            if (prvSecondVisible)
            {
                e.Graphics.DrawString(":", Font, new SolidBrush(ForeColor), prvColon2);
            }

            base.OnPaint(e);
        }

        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return prvReadOnly; }
            set
            {
                // The children follow the flag on every assignment; a repaint is requested only
                // when the value actually changes, to switch between the read-only and the normal
                // border.
                textSecond.ReadOnly = value;
                textMinute.ReadOnly = value;
                textHour.ReadOnly = value;

                if (!prvReadOnly.Equals(value))
                {
                    prvReadOnly = value;
                    Invalidate();
                }
                prvReadOnly = value;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            // Recalculates only when this control or the seconds box is the affected control, for
            // example on a resize.
            if (e.AffectedControl == this || e.AffectedControl == textSecond)
            {
                this.SuspendLayout();

                if (prvSecondVisible)
                {
                    // The three boxes share the width left after 24 pixels of padding and colon
                    // gaps, scaled by 16/48. At the minimum size of 72 by 20, width is 16 and
                    // height is 18*14/19 = 13, which puts the colons at 19 and 45 and the boxes at
                    // 28 and 54.
                    int width = (Width - 24) * 16 / 48;
                    int height = (Height - 2) * 14 / 19;


                    prvColon1 = new RectangleF(3 + width, 3, 10F, height);
                    prvColon2 = new RectangleF(13 + width * 2, 3, 10F, height);


                    textHour.Size = new Size(width, height);
                    textMinute.Size = new Size(width, height);
                    textMinute.Location = new Point(12 + width, 3);
                    textSecond.Size = new Size(width, height);
                    textSecond.Location = new Point(22 + width * 2, 3);

                }

                else
                {

                    // With two boxes only 14 pixels are reserved. At 72 pixels wide each box is
                    // 58*16/32 = 29 wide, the colon sits at x 32, and the minute box starts at 41.
                    int width = (Width - 14) * 16 / 32;
                    int height = (Height - 2) * 14 / 19;


                    prvColon1 = new RectangleF(3 + width, 3, 10F, height);

                    textHour.Size = new Size(width, height);
                    textMinute.Size = new Size(width, height);
                    textMinute.Location = new Point(12 + width, 3);
                }

                this.ResumeLayout();
            }

            base.OnLayout(e);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // An empty or unparsable box makes byte.Parse throw, and the getter returns an
                // empty string instead.
                try
                {
                    Time t;
                    if (prvSecondVisible)
                    {
                        t = new Time(byte.Parse(textHour.Text), byte.Parse(textMinute.Text), byte.Parse(textSecond.Text));
                        return t.ToString();
                    }

                    // With seconds hidden, the text always carries zero seconds.
                    t = new Time(byte.Parse(textHour.Text), byte.Parse(textMinute.Text), 0);
                    return t.ToString();
                }
                catch
                {
                    return String.Empty;
                }
            }

            set
            {
                Time t;
                // Unparsable text is ignored rather than clearing the control.
                if (Solmevel.Time.TryParse(value, out t))
                {
                    Time = t;
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(null)]
        [Category("Data")]
        [Bindable(true)]
        [TypeConverter(typeof(NullableTimeTypeConverter))]
        public Time? Time
        {
            get
            {
                // An empty box gives null; the seconds box counts only while it is visible.
                if (textHour.Text == "" || textMinute.Text == "" || (textSecond.Text == "" && prvSecondVisible))
                {
                    return null;
                }

                if (prvSecondVisible)
                {
                    return new Time(byte.Parse(textHour.Text), byte.Parse(textMinute.Text), byte.Parse(textSecond.Text));
                }
                else
                {
                    return new Time(byte.Parse(textHour.Text), byte.Parse(textMinute.Text), 0);
                }
            }

            set
            {
                // Setting the same value that was last assigned here does nothing and raises no
                // events.
                if (prvTime != value)
                {
                    if (value == null)
                    {
                        textHour.Text = "";
                        textMinute.Text = "";
                        textSecond.Text = "";
                    }
                    else
                    {
                        // "D2" pads to two digits, so 7 shows as "07" and fits the two-character
                        // boxes.
                        textHour.Text = value.Value.Hours.ToString("D2");
                        textMinute.Text = value.Value.Minutes.ToString("D2");

                        if (prvSecondVisible)
                        {
                            textSecond.Text = value.Value.Seconds.ToString("D2");
                        }
                    }

                    prvTime = value;

                    // OnTimeChanged also clears prvChanged, so the text writes just above do not
                    // cause another TimeChanged when focus leaves.
                    OnTimeChanged(EventArgs.Empty);
                    OnValueChanged();
                }
            }
        }

        private void OnValueChanged()
        {
            EventHandler EventHandlerValueChanged = Events[ObjectValueChanged] as EventHandler;
            if (EventHandlerValueChanged != null)
                EventHandlerValueChanged(this, EventArgs.Empty);
        }

        protected virtual void OnTimeChanged(EventArgs e)
        {
            // Clearing the flag first means OnLeave raises nothing more until the next edit.
            prvChanged = false;

            // Subscribers of IValidatable.ValueChanged are called before TimeChanged subscribers.
            EventHandler eh = Events[ObjectValueChanged] as EventHandler;
            if (eh != null)
                eh(this, e);

            eh = Events[ObjectTimeChanged] as EventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Compared in DoValidate using nullable ordering; a null bound is not checked.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        [Category("Validation")]
        [TypeConverter(typeof(NullableTimeTypeConverter))]
        public Time? MaxTime { get; set; }

        [Browsable(true)]
        [DefaultValue(null)]
        [Category("Validation")]
        [TypeConverter(typeof(NullableTimeTypeConverter))]
        public Time? MinTime { get; set; }

        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Appearance")]
        public bool SecondVisible
        {
            get { return prvSecondVisible; }
            set
            {
                if (!prvSecondVisible.Equals(value))
                {
                    prvSecondVisible = value;
                    textSecond.Visible = value;
                }
            }
        }

        private string prvInvalidErrorString = "";

        [Browsable(true)]
        [DefaultValue("")]
        [Category("Validation")]
        public string RequiredErrorString
        {
            get { return prvRequiredErrorString; }
            set
            {
                // Null is stored as an empty string, so this message is never null.
                if (value == null)
                {
                    prvRequiredErrorString = "";
                }
                else
                {
                    prvRequiredErrorString = value;
                }
            }
        }

        [Browsable(true)]
        [DefaultValue("")]
        [Category("Validation")]
        public string InvalidErrorString
        {
            get { return prvInvalidErrorString; }
            set
            {
                if (value == null)
                {
                    prvInvalidErrorString = "";
                }
                else
                {
                    prvInvalidErrorString = value;
                }
            }
        }

        private string prvRequiredErrorString = "";
        private string prvRangeErrorString = "";

        [Browsable(true)]
        [DefaultValue("")]
        [Category("Validation")]
        public string RangeErrorString
        {
            get { return prvRangeErrorString; }
            set
            {
                if (value == null)
                {
                    prvRangeErrorString = "";
                }
                else
                {
                    prvRangeErrorString = value;
                }
            }
        }

        bool IValidator.DoValidate(out string message)
        {
            // The args are built from Time before any check, although they are used only when
            // every built-in check passes.
            ValidateEventArgs e = new ValidateEventArgs(Time);

            // The checks run in order and the first failure wins: required but empty, then an
            // incomplete entry, then the range, then the Validate event.
            if (IsRequired && !HasValue)
            {
                message = RequiredErrorString;
                return false;
            }

            // Any empty visible box gives InvalidErrorString, whether or not IsRequired is set.
            if (textHour.Text == "" || textMinute.Text == "" || (textSecond.Text == "" && prvSecondVisible))
            {
                message = InvalidErrorString;
                return false;
            }

            // Time is not null at this point; for example, with MinTime 08:00 a value of 07:59:59
            // returns RangeErrorString.
            if ((MinTime != null && Time < MinTime) || (MaxTime != null && Time > MaxTime))
            {
                message = RangeErrorString;
                return false;
            }

            OnValidate(e);

            // The result and the message come from whatever the Validate handlers set on the args.
            message = e.ErrorMessage;
            return e.IsValid;
        }

        /// <summary>
        /// Empty: this control shows no visual feedback of its own, as HasCustomVisualNotify
        /// reports.
        /// </summary>
        void IValidatable.ShowVisualStyle(bool isValid, string message) { }

        bool IValidatable.HasCustomVisualNotify
        {
            get { return false; }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Validation")]
        public bool IsRequired
        {
            get;
            set;
        }

        public bool HasValue
        {
            get { return (textSecond.Text != "" || textMinute.Text != "") || (textHour.Text != "" && prvSecondVisible); }
        }
    }
}
