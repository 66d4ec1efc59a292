/*
 * Formats a nullable DateTime as a Shamsi date string, using the converter parameter as the format
 * when it is given. It also parses such a string back into a DateTime.
 */
using System;
using Solmevel.Presentation.Markup;
using Solmevel.Localization;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	public class TwoDigitShamsiDateToDateTimeStringConverter : MarkupValueConverterBase<DateTime?, string, string>
	{
		protected override string ConvertOverride(DateTime? value, string parameters)
		{
			if (value == null)
			{
				return "";
			}
			else
			{
				try
				{
					// Null input, or any exception while converting or formatting, yields an empty
					// string.
					return !string.IsNullOrEmpty(parameters) ? ShamsiDate.FromGregorian(value.Value).ToString(parameters, null) : ShamsiDate.FromGregorian(value.Value).ToString();
				}
				catch
				{
					return "";
				}
			}
		}

		protected override DateTime? ConvertBackOverride(string value, string parameters)
		{
			ShamsiDate d;
			if (ShamsiDate.TryParse(value, out d))
			{
				// A parsed year below 100 is read as 13xx, so 85 becomes 1385; text that fails to
				// parse yields null.
				if (d.Year < 100)
				{
					d = new ShamsiDate(d.Day, d.Month, (ushort)(d.Year + 1300));
				}
				return d.ToDateTime();
			}
			else
			{
				return null;
			}
		}
	}
}
