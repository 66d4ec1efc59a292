/*
 * These tests check the validation and display rules of the Solmevel Windows Forms input controls:
 * national code check digits, money grouping and range, Jalali and Gregorian dates, numeric text
 * options, clipboard pasting into date and time boxes, and the nullable time converter. Validation
 * always goes through the IValidator interface, which returns a verdict together with the error
 * message it chose. Subclasses are declared only to make the protected GetClipboard method
 * callable from a test. The Display collection makes xUnit run these tests one after another
 * rather than in parallel with each other.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Solmevel;
using Solmevel.Localization;
using Solmevel.Windows.Forms;
using Solmevel.Windows.Forms.Controls;
using Xunit;

namespace Minolin.Presentation.Tests
{
    [Collection("Display")]
    public class WindowsFormsTests
    {
        /// <summary>
        /// Returns DoValidate's verdict and passes its message out, so each assertion can check
        /// both.
        /// </summary>
        private static bool Validate(IValidator control, out string message)
        {
            return control.DoValidate(out message);
        }

        [Fact]
        public void NationalCodeBoxChecksTheCheckDigit()
        {
            // With no text, IsRequired makes validation fail with the required message before any
            // check digit is looked at.
            var box = new NationalCodeBox { MinLength = 10, CodeControl = true, IsRequired = true, RequiredErrorString = "required", InvalidErrorString = "invalid" };
            string message;
            Assert.False(Validate(box, out message));
            Assert.Equal("required", message);

            // Weighted sum 101 leaves 2, so the check digit is 11 - 2 = 9.
            box.Text = "0013542419";
            Assert.True(Validate(box, out message));
            // Changing only the last digit from 9 to 8 breaks the check digit, so the invalid
            // message is given.
            box.Text = "0013542418";
            Assert.False(Validate(box, out message));
            Assert.Equal("invalid", message);
            // A remainder below 2 is the check digit itself: 000000014 sums to 4 * 2 + 1 * 3 = 11.
            box.Text = "0000000141";
            Assert.False(Validate(box, out message));
            box.Text = "0000000140";
            Assert.True(Validate(box, out message));
            // Eight digits fall below MinLength 10, and this too is reported with the invalid
            // message rather than a separate one.
            box.Text = "00135424";
            Assert.False(Validate(box, out message));
            Assert.Equal("invalid", message);
        }

        [Fact]
        public void MoneyBoxGroupsDigitsAndChecksItsRange()
        {
            var box = new MoneyBox { MinValue = 1000, MaxValue = 2000000, RangeErrorString = "range" };
            box.Value = 1250000m;
            // Read through the TextBox base, the shown line carries thousands separators, while
            // the box's own Text returns the plain digits.
            Assert.Equal("1,250,000", ((TextBox)box).Lines[0]);
            Assert.Equal("1250000", box.Text);
            // The shown text is rounded, the stored amount is not, and one change is raised.
            int changes = 0;
            box.ValueChanged += (s, e) => changes++;
            box.Value = 1250000.4m;
            Assert.Equal(1250000.4m, box.Value);
            Assert.Equal(1, changes);
            string message;
            Assert.True(Validate(box, out message));
            // 999 is below MinValue 1000, so validation fails with the range message.
            box.Value = 999m;
            Assert.False(Validate(box, out message));
            Assert.Equal("range", message);
        }

        [Fact]
        public void DateBoxShowsAndReadsJalaliDates()
        {
            var box = new DateBox { InvalidErrorString = "invalid", RangeErrorString = "range", MinDate = new DateTime(2020, 1, 1) };
            // The year, month and day parts are child controls, indexed here by Name so the test
            // can read and type into each one.
            var parts = box.Controls.Cast<Control>().ToDictionary(n => n.Name);
            // 21 March 2025 is 1 Farvardin 1404, so the default Jalali display shows 1404, 1, 1.
            box.Date = new DateTime(2025, 3, 21);
            Assert.Equal(new[] { "1404", "1", "1" }, new[] { parts["textYear"].Text, parts["textMonth"].Text, parts["textDay"].Text });

            // Changing DateType redisplays the same stored date in the Gregorian calendar.
            box.DateType = DateType.Gregorian;
            Assert.Equal(new[] { "2025", "3", "21" }, new[] { parts["textYear"].Text, parts["textMonth"].Text, parts["textDay"].Text });
            box.DateType = DateType.Jalali;

            // 1403 is a leap year, so its last month has 30 days; 1404's has 29.
            parts["textYear"].Text = "1403";
            parts["textMonth"].Text = "12";
            parts["textDay"].Text = "30";
            // 30 Esfand 1403 converts to 20 March 2025, the day before 1 Farvardin 1404.
            Assert.Equal(new DateTime(2025, 3, 20), box.Date);
            string message;
            Assert.True(Validate(box, out message));
            // With the year changed to 1404, day 30 of month 12 no longer exists, so Date becomes
            // null and validation reports invalid.
            parts["textYear"].Text = "1404";
            Assert.Null(box.Date);
            Assert.False(Validate(box, out message));
            Assert.Equal("invalid", message);
            // 31 December 2019 is a real date but lies before MinDate, so the range message is
            // given instead.
            box.Date = new DateTime(2019, 12, 31);
            Assert.False(Validate(box, out message));
            Assert.Equal("range", message);
        }

        [Fact]
        public void NumericTextBoxKeepsValidTextWhenAnOptionIsTurnedOff()
        {
            var box = new NumericTextBox { HasFraction = true, HasSign = true };
            box.Text = "12";
            // Turning the options off keeps "12" because it is still a valid value without a
            // fraction or a sign.
            box.HasFraction = false;
            box.HasSign = false;
            Assert.Equal("12", box.Text);
            box.HasFraction = true;
            box.Text = "1.5";
            // "1.5" is not valid once fractions are off, so the text is cleared to an empty
            // string.
            box.HasFraction = false;
            Assert.Equal("", box.Text);
        }

        /// <summary>
        /// Exposes the protected GetClipboard so a test can trigger a paste without keyboard input.
        /// </summary>
        private class PastingTimeBox : TimeBox
        {
            public void Paste() { GetClipboard(); }
        }

        [Fact]
        public void TimeBoxPastesTheTimeOfADateTime()
        {
            var box = new PastingTimeBox();
            // The clipboard holds a DateTime under its full type name; the time box takes only its
            // time of day, 08:30:05.
            Clipboard.SetDataObject(new DataObject(typeof(DateTime).FullName, new DateTime(2025, 3, 21, 8, 30, 5)));
            box.Paste();
            Assert.Equal(new Time(8, 30, 5), box.Time);
        }

        private class PastingDateBox : DateBox
        {
            public void Paste() { GetClipboard(); }
        }

        [Fact]
        public void PastingAnEmptyClipboardKeepsTheValue()
        {
            var box = new PastingDateBox { Date = new DateTime(2025, 3, 21) };
            var timeBox = new PastingTimeBox { Time = new Time(8, 30, 5) };
            // With nothing on the clipboard, pasting leaves both boxes' existing values as they
            // were.
            Clipboard.Clear();
            box.Paste();
            timeBox.Paste();
            Assert.Equal(new DateTime(2025, 3, 21), box.Date);
            Assert.Equal(new Time(8, 30, 5), timeBox.Time);
        }

        [Fact]
        public void NullableTimeConverterReadsAndWritesTimes()
        {
            var converter = new NullableTimeTypeConverter();
            // Surrounding spaces are accepted, an empty string reads as null, and null writes as
            // an empty string.
            Assert.Equal(new Time(8, 30, 5), (Time?)converter.ConvertFrom(" 08:30:05 "));
            Assert.Null(converter.ConvertFrom(""));
            Assert.Equal("", converter.ConvertTo(null, typeof(string)));
            Assert.Equal("23:00:00", converter.ConvertTo(new Time(23, 0, 0), typeof(string)));
            // 24:00:00 is outside the valid time range, so ConvertFrom throws FormatException
            // instead of returning a value.
            Assert.Throws<FormatException>(() => converter.ConvertFrom("24:00:00"));
        }
    }
}
