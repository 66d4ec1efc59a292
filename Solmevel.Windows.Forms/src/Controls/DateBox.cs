/*
 * Date entry control made of three numeric text boxes, with year on the left, month in the middle
 * and day on the right, and slashes painted between them; it reads and writes them as a DateTime
 * under either the Jalali or the Gregorian calendar. Date is the hub: its getter parses the boxes
 * on every read, and its setter rewrites them and raises ValueChanged, then DateChanged. Text,
 * DateType and pasting all go through Date. Key handlers limit what can be typed into the month
 * and day boxes and move focus between the boxes as they fill. Typing marks the control changed,
 * so leaving it raises DateChanged once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Solmevel.Drawing;
using Solmevel.Localization;

namespace Solmevel.Windows.Forms.Controls
{
	public class DateBox : Control, IValidatable, IValidator
	{
		/// <summary>
		/// Keys into the inherited Events list, one per event, so each add, remove and raise looks
		/// up the same handler chain.
		/// </summary>
		private static readonly object ObjectValidate = new object();
		private static readonly object ObjectDateChanged = new object();
		private static readonly object ObjectValueChanged = new object();

		private NumericTextBox textYear;
		private NumericTextBox textMonth;
		private NumericTextBox textDay;
		private bool prvReadOnly = false;
		private RectangleF prvSlash1;
		private RectangleF prvSlash2;
		private DateType prvDateType = DateType.Jalali;

		private string prvInvalidErrorString = "";
		private string prvRequiredErrorString = "";
		private string prvRangeErrorString = "";
		/// <summary>
		/// Set by any box's TextChanged and cleared by OnDateChanged; OnLeave uses it to raise
		/// DateChanged only when something was typed since the last raise.
		/// </summary>
		private bool prvChanged = false;

		public DateBox()
		{
			textYear = new NumericTextBox();
			textMonth = new NumericTextBox();
			textDay = new NumericTextBox();

			// Starting slash positions for the default 88 by 20 size; OnLayout recomputes them
			// whenever the bounds change.
			prvSlash1 = new RectangleF(35, 3, 10, 14);
			prvSlash2 = new RectangleF(61, 3, 10, 14);

			SuspendLayout();

			this.textYear.Anchor = AnchorStyles.None;
			this.textYear.BackColor = System.Drawing.SystemColors.Window;
			this.textYear.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textYear.Location = new System.Drawing.Point(2, 3);
			this.textYear.MaxLength = 4;
			this.textYear.Multiline = true;
			this.textYear.Name = "textYear";
			this.textYear.Size = new System.Drawing.Size(32, 14);
			// Tab indexes run day 0, month 1, year 2, so Tab moves from right to left, matching
			// the focus jumps in the TextChanged handlers.
			this.textYear.TabIndex = 2;
			this.textYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textYear.WordWrap = false;
			this.textYear.TextChanged += new EventHandler(textYear_TextChanged);
			this.textYear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textYear_KeyPress);
			this.textYear.BeforePaste += new BeforePasteEventHandler(textYear_BeforePaste);
			// 
			// textMonth
			// 
			this.textMonth.Anchor = AnchorStyles.None;
			this.textMonth.BackColor = System.Drawing.SystemColors.Window;
			this.textMonth.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textMonth.Location = new System.Drawing.Point(44, 3);
			this.textMonth.MaxLength = 2;
			this.textMonth.Multiline = true;
			this.textMonth.Name = "textMonth";
			this.textMonth.Size = new System.Drawing.Size(16, 14);
			this.textMonth.TabIndex = 1;
			this.textMonth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textMonth.WordWrap = false;
			this.textMonth.TextChanged += new EventHandler(textMonth_TextChanged);
			this.textMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textMonth_KeyPress);
			this.textMonth.BeforePaste += new BeforePasteEventHandler(textMonth_BeforePaste);
			// 
			// textDay
			// 
			this.textDay.Anchor = AnchorStyles.None;
			this.textDay.BackColor = System.Drawing.SystemColors.Window;
			this.textDay.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textDay.Location = new System.Drawing.Point(70, 3);
			this.textDay.MaxLength = 2;
			this.textDay.Multiline = true;
			this.textDay.Name = "textDay";
			this.textDay.Size = new System.Drawing.Size(16, 14);
			this.textDay.TabIndex = 0;
			this.textDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textDay.WordWrap = false;
			this.textDay.TextChanged += new EventHandler(textDay_TextChanged);
			this.textDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textDay_KeyPress);
			this.textDay.BeforePaste += new BeforePasteEventHandler(textDay_BeforePaste);

			this.Controls.Add(this.textDay);
			this.Controls.Add(this.textMonth);
			this.Controls.Add(this.textYear);
			this.Name = "DateBox";
			this.Size = new System.Drawing.Size(88, 20);
			this.MinimumSize = this.Size;

			ResumeLayout(false);
			PerformLayout();
		}

		#region Textbox Events
		/// <summary>
		/// Explicit implementation for IValidatable, stored under its own key; it is raised only
		/// from the Date setter, not from typing.
		/// </summary>
		event EventHandler IValidatable.ValueChanged
		{
			add { Events.AddHandler(ObjectValueChanged, value); }
			remove { Events.RemoveHandler(ObjectValueChanged, value); }
		}

		private void textYear_TextChanged(object sender, EventArgs e)
		{
			prvChanged = true;
		}

		/// <summary>
		/// All three BeforePaste handlers cancel the box's own paste and fill every box from the
		/// clipboard, so pasting a whole date into any one box works.
		/// </summary>
		private void textDay_BeforePaste(object sender, BeforePasteEventArgs e)
		{
			GetClipboard();
			e.Cancel = true;
		}

		private void textMonth_BeforePaste(object sender, BeforePasteEventArgs e)
		{
			GetClipboard();
			e.Cancel = true;
		}

		private void textYear_BeforePaste(object sender, BeforePasteEventArgs e)
		{
			GetClipboard();
			e.Cancel = true;
		}

		[Category("Behavior")]
		[Browsable(true)]
		[DisplayName("Validate")]
		public event ValidateEventHandler Validate
		{
			add { Events.AddHandler(ObjectValidate, value); }
			remove { Events.RemoveHandler(ObjectValidate, value); }
		}

		protected virtual void OnValidate(ValidateEventArgs e)
		{
			ValidateEventHandler handler = Events[ObjectValidate] as ValidateEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Typed edits raise DateChanged here rather than on each keystroke; OnDateChanged clears
		/// prvChanged, so a second Leave with no new typing raises nothing.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (prvChanged)
			{
				OnDateChanged(EventArgs.Empty);
			}
		}

		private void textYear_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Key code 8 with the caret at the very start moves focus back to the month box, the
			// box before it in entry order.
			if (e.KeyChar == 8 && textYear.SelectionStart == 0)
			{
				textMonth.Focus();
			}
		}

		private void textMonth_KeyPress(object sender, KeyPressEventArgs e)
		{
			// A key already marked handled by an earlier handler is left alone.
			if (e.Handled)
			{
				return;
			}
			if (e.KeyChar == 8 && textMonth.SelectionStart == 0)
			{
				textDay.Focus();
			}
			// Non-digit keys pass through unchecked; only digits are tested against the limit of
			// 12.
			if (!char.IsDigit(e.KeyChar))
			{
				return;
			}
			// In an empty box only 0 or 1 may start a month, because any larger first digit could
			// not take a second digit and stay within 12.
			if (textMonth.TextLength == 0 && e.KeyChar > '1')
			{
				e.Handled = true;
			}
			else if (textMonth.TextLength == 1)
			{
				if (textMonth.SelectionLength == 0)
				{
					if (textMonth.SelectionStart == 0)
					{
						// With one digit and no selection, the digit that would result depends on
						// the caret: caret at 0 puts the key first. For example, with text "1" and
						// the caret at the end, '5' gives 15 and is rejected, while '2' gives 12
						// and is kept.
						if (int.Parse((new string(e.KeyChar, 1) + textMonth.Text)) > 12)
						{
							e.Handled = true;
						}
					}
					else
					{
						if (int.Parse(textMonth.Text + new string(e.KeyChar, 1)) > 12)
						{
							e.Handled = true;
						}
					}
				}
			}
			else
			{
				// Reached for an empty box with 0 or 1, and for two digits; the key replaces the
				// current selection and the result is tested, so "12" with "2" selected and '3'
				// typed gives 13 and is rejected.
				string x = textMonth.Text;
				string a = x.Substring(0, textMonth.SelectionStart);
				string b = x.Substring(textMonth.SelectionStart + textMonth.SelectionLength);
				x = a + (new string(e.KeyChar, 1)) + b;
				if (int.Parse(x) > 12)
				{
					e.Handled = true;
				}
			}
		}

		private void textDay_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.Handled)
			{
				return;
			}
			if (!char.IsDigit(e.KeyChar))
			{
				return;
			}
			// Same scheme as the month box with a limit of 31: an empty box accepts only 0 to 3 as
			// its first digit, and "3" followed by '5' gives 35 and is rejected.
			if (textDay.TextLength == 0 && e.KeyChar > '3')
			{
				e.Handled = true;
			}
			else if (textDay.TextLength == 1)
			{
				if (textDay.SelectionLength == 0)
				{
					if (textDay.SelectionStart == 0)
					{
						if (int.Parse(new string(e.KeyChar, 1) + textDay.Text) > 31)
						{
							e.Handled = true;
						}
					}
					else
					{
						if (int.Parse(textDay.Text + new string(e.KeyChar, 1)) > 31)
						{
							e.Handled = true;
						}
					}
				}
			}
			else
			{
				string x = textDay.Text;
				string a = x.Substring(0, textDay.SelectionStart);
				string b = x.Substring(textDay.SelectionStart + textDay.SelectionLength);
				x = a + (new string(e.KeyChar, 1)) + b;
				if (int.Parse(x) > 31)
				{
					e.Handled = true;
				}
			}
		}

		private void textMonth_TextChanged(object sender, EventArgs e)
		{
			// The jump happens only while this box has focus, so text written by the Date setter
			// does not move focus.
			if (textMonth.TextLength == 2 && textMonth.Focused)
			{
				textYear.Focus();
			}
			prvChanged = true;
		}

		private void textDay_TextChanged(object sender, EventArgs e)
		{
			if (textDay.TextLength == 2 && textDay.Focused)
			{
				textMonth.Focus();
			}
			prvChanged = true;
		}

		#endregion

		/// <summary>
		/// Takes a DateTime if the clipboard holds one; otherwise it takes a string, parsed by the
		/// calendar of the current DateType. A string that fails to parse leaves the boxes
		/// unchanged.
		/// </summary>
		protected virtual void GetClipboard()
		{
			// GetDataObject returns null when the clipboard is empty, and the boxes then stay as
			// they are.
			IDataObject iData = Clipboard.GetDataObject();
			if (iData == null)
				return;
			if (iData.GetDataPresent(typeof(DateTime)))
			{
				Date = (DateTime)iData.GetData(typeof(DateTime));
			}
			else
			{
				if (iData.GetDataPresent(typeof(string)))
				{
					if (prvDateType == DateType.Gregorian)
					{
						DateTime d;
						if (DateTime.TryParse(iData.GetData(typeof(string)) as string, out d))
						{
							Date = d;
						}
					}
					else
					{
						ShamsiDate d;
						if (ShamsiDate.TryParse(iData.GetData(typeof(string)) as string, out d))
						{
							Date = d.ToDateTime();
						}
					}
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc (ref m);
			// After base handling, a message with this code on the control itself also pulls the
			// date from the clipboard.
			if (m.Msg == 0x0302)
			{
				GetClipboard();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				// The read-only frame is chosen from prvReadOnly, which is why the ReadOnly setter
				// invalidates.
				if (prvReadOnly)
				{
					System.Windows.Forms.TextBoxRenderer.DrawTextBox(e.Graphics, this.ClientRectangle, System.Windows.Forms.VisualStyles.TextBoxState.Readonly);
				}
				else
				{
					System.Windows.Forms.TextBoxRenderer.DrawTextBox(e.Graphics, this.ClientRectangle, System.Windows.Forms.VisualStyles.TextBoxState.Selected);
				}
			}
			catch 
			{
				if (prvReadOnly)
				{
					TextBoxDrawer.ClassicDraw(ViewState.Disabled, this.ClientRectangle, e.Graphics);
				}
				else
				{
					TextBoxDrawer.ClassicDraw(ViewState.Exist, this.ClientRectangle, e.Graphics);
				}
			}
			e.Graphics.DrawString("/", this.Font, new SolidBrush(this.ForeColor), prvSlash1);
			e.Graphics.DrawString("/", this.Font, new SolidBrush(this.ForeColor), prvSlash2);

			base.OnPaint (e);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.textDay.Focus();
		}

		#region Properties

		[Browsable(true)]
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool ReadOnly 
		{ 
			get 
			{ 
				return prvReadOnly; 
			} 
			set 
			{
				// The boxes are updated on every set, but a repaint is requested only when the
				// value actually changes.
				this.textDay.ReadOnly = value;
				this.textMonth.ReadOnly = value;
				this.textYear.ReadOnly = value;
				if (prvReadOnly != value)
				{
					prvReadOnly = value; 
					Invalidate(); 
				}
				prvReadOnly = value;
			} 
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			if (e.AffectedControl == this && e.AffectedProperty == "Bounds")
			{
				this.SuspendLayout(); 
				// Width minus 24 is split into quarters: the year box gets two and the month and
				// day boxes one each. For the default 88 by 20, this gives year 32, month and day
				// 16, month at x 44, day at x 71, slashes at x 35 and 61, and a height of 18*14/19
				// = 13 in integer math.
				int partWidth = (this.Width - 24) * 16 / 64;
				int yearPartWidth = (this.Width - 24) * 32 / 64;
				int point1 = 12 + yearPartWidth;
				int point2 = point1 + partWidth + 11;
				int textHeight = (Height - 2) * 14 / 19;
				prvSlash1 = new RectangleF(3 + yearPartWidth, 3, 10, textHeight);
				prvSlash2 = new RectangleF(13 + yearPartWidth + partWidth, 3, 10, textHeight);
				// The year box keeps its location and is only resized.
				textYear.Size = new System.Drawing.Size(yearPartWidth, textHeight);
				textMonth.Size = new System.Drawing.Size(partWidth, textHeight);
				textMonth.Location = new System.Drawing.Point(point1, 3);
				textDay.Size = new System.Drawing.Size(partWidth, textHeight);
				textDay.Location = new System.Drawing.Point(point2, 3);
				this.ResumeLayout();
			}
			base.OnLayout (e);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// Uses the same parsing as the Date getter, but returns the date as a string, or
				// "" when the boxes do not form a valid date.
				if (prvDateType == DateType.Jalali)
				{
					try
					{
						ShamsiDate d = new ShamsiDate(byte.Parse(textDay.Text), byte.Parse(textMonth.Text), ushort.Parse(textYear.Text));
						return d.ToString();
					}
					catch { return ""; }
				}
				else
				{
					try
					{
						DateTime d = new DateTime(int.Parse(textYear.Text), int.Parse(textMonth.Text), int.Parse(textDay.Text));
						return d.ToString();
					}
					catch { return ""; }
				}
			}
			set
			{
				DateTime d;
				// The setter always parses with DateTime.TryParse whatever DateType is, and
				// ignores text that does not parse.
				if (DateTime.TryParse(value, out d))
				{
					Date = d;
				}
			}
		}

		[Browsable(true)]
		[DefaultValue(DateType.Jalali)]
		[Category("Data")]
		public DateType DateType 
		{
			get
			{
				return prvDateType;
			}
			set
			{
				if (prvDateType != value)
				{
					// The date is read under the old calendar and written back under the new one,
					// so the boxes show the same day converted. If the old reading is null, the
					// boxes are cleared only when their digits happen to form a valid date under
					// the new calendar.
					DateTime? d = Date;
					prvDateType = value;
					Date = d;
				}
			} 
		}

		public event EventHandler DateChanged
		{
			add { Events.AddHandler(ObjectDateChanged, value); }
			remove { Events.RemoveHandler(ObjectDateChanged, value); }
		}

		[Browsable(true)]
		[DefaultValue(null)]
		[Category("Data")]
		[Bindable(true)]
		public DateTime? Date 
		{
			get
			{
				// Each read parses the boxes, so an incomplete or impossible date yields null.
				DateTime? date;
				if (prvDateType == DateType.Jalali)
				{
					try
					{
						// The ShamsiDate constructor takes day, month, year in that order; any
						// parse or construction failure yields null.
						ShamsiDate d = new ShamsiDate(byte.Parse(textDay.Text), byte.Parse(textMonth.Text), ushort.Parse(textYear.Text));
						date = d.ToDateTime();
					}
					catch 
					{
						date = null;
					}
				}
				else
				{
					try
					{
						// Time of day is never kept: the result is midnight of the entered date.
						date = new DateTime(int.Parse(textYear.Text), int.Parse(textMonth.Text), int.Parse(textDay.Text));
					}
					catch 
					{
						date = null;
					}
				}
				return date;
			}
			set
			{
				// Comparison is against the date the boxes currently show, read under the current
				// calendar. Setting the same date again raises no events.
				if (Date != value)
				{
					if (value == null)
					{
						textYear.Text = "";
						textMonth.Text = "";
						textDay.Text = "";
					}
					else
					{
						if (prvDateType == DateType.Jalali)
						{
							// The Jalali fields are written without leading zeros, so month 3
							// shows as "3".
							ShamsiDate d = ShamsiDate.FromGregorian(value.Value);
							textYear.Text = d.Year.ToString();
							textMonth.Text = d.Month.ToString();
							textDay.Text = d.Day.ToString();
						}
						else
						{
							textYear.Text = value.Value.Year.ToString();
							textMonth.Text = value.Value.Month.ToString();
							textDay.Text = value.Value.Day.ToString();
						}
					}
					// ValueChanged is raised before DateChanged.
					this.OnValueChanged();
					this.OnDateChanged(EventArgs.Empty);
				}
			}
		}

		private void OnValueChanged()
		{
			EventHandler handler = Events[ObjectValueChanged] as EventHandler;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// on date changed event arguments.
		/// </summary>
		/// <param name="e">Event argument class</param>
		protected virtual void OnDateChanged(EventArgs e)
		{
			// Cleared before handlers run, so a handler that edits the boxes marks the control
			// changed again.
			prvChanged = false;
			EventHandler handler = Events[ObjectDateChanged] as EventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		[Browsable(true)]
		[DefaultValue(null)]
		[Category("Validation")]
		public DateTime? MaxDate { get; set; }

		[Browsable(true)]
		[DefaultValue(null)]
		[Category("Validation")]
		public DateTime? MinDate { get; set; }

		[Browsable(true)]
		[DefaultValue("")]
		[Category("Validation")]
		public string RequiredErrorString 
		{
			get
			{
				return prvRequiredErrorString;
			}
			set
			{
				// A null value is stored as "", so the error-string getters never return null.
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
			get
			{
				return prvInvalidErrorString;
			}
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

		[Browsable(true)]
		[DefaultValue("")]
		[Category("Validation")]
		public string RangeErrorString 
		{
			get
			{
				return prvRangeErrorString;
			}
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
			// The event args are built with the parsed Date up front and carried through every
			// check.
			ValidateEventArgs e = new ValidateEventArgs(Date);
			// The checks run in a fixed order: required, then parseability, then range, then the
			// Validate event; the first failure returns its own message.
			if (IsRequired && !HasValue)
			{
				message = RequiredErrorString;
				return false;
			}
			else
			{
				// Parsing is tried only when some box has text; with all boxes empty, the range
				// comparisons below see a null Date, lifted comparisons give false, and control
				// falls through to OnValidate.
				if (textDay.Text != "" || textMonth.Text != "" || textYear.Text != "")
				{
					if (prvDateType == DateType.Jalali)
					{
						try
						{
							ShamsiDate d = new ShamsiDate(byte.Parse(textDay.Text), byte.Parse(textMonth.Text), ushort.Parse(textYear.Text));
						}
						catch
						{
							e.IsValid = false;
						}
					}
					else
					{
						try
						{
							DateTime d = new DateTime(int.Parse(textYear.Text), int.Parse(textMonth.Text), int.Parse(textDay.Text));
						}
						catch
						{
							e.IsValid = false;
						}
					}
				}
				if (!e.IsValid)
				{
					message = prvInvalidErrorString;
					return false;
				}
				else
				{
					// The bounds are compared with the date at midnight, so a MinDate of 10
					// January at noon rejects a date entered as 10 January.
					if ((MinDate != null && Date < MinDate) || (MaxDate != null && Date > MaxDate))
					{
						e.IsValid = false;
						message = prvRangeErrorString;
						return false;
					}
					else
					{
						// Only after the built-in checks pass do Validate handlers decide, through
						// IsValid and ErrorMessage.
						OnValidate(e);
						message = e.ErrorMessage;
						return e.IsValid;
					}
				}
			}
		}

		/// <summary>
		/// Does nothing; HasCustomVisualNotify below reports false.
		/// </summary>
		void IValidatable.ShowVisualStyle(bool isValid, string message)
		{
		}

		bool IValidatable.HasCustomVisualNotify
		{
			get
			{
				return false;
			}
		}

		[Browsable(true)]
		[DefaultValue(false)]
		[Category("Validation")]
		public bool IsRequired { get; set; }

		public bool HasValue
		{
			get
			{
				// True as soon as any box has text, even when the three boxes do not form a valid
				// date.
				return (textDay.Text != "" || textMonth.Text != "" || textYear.Text != "");
			}
		}

		#endregion
	}
}
