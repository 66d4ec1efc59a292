/*
 * Shows a day index 0–6 as a Persian weekday name, starting from شنبه. Any other index throws
 * IndexOutOfRangeException, and converting back is not implemented.
 */
using System;
using Solmevel.Presentation.Converters;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	public class WeekDayConverter : ValueConverterBase<int, string>
	{
		public static readonly string[] WeekDayNames = new string[] { "شنبه", "یکشنبه", "دوشنبه", "سه شنبه", "چهار شنبه", "پنجشنبه", "جمعه" };
		protected override int ConvertBackOverride(string value)
		{
			throw new NotImplementedException();
		}

		protected override string ConvertOverride(int value)
		{
			return WeekDayNames[value];
		}
	}
}
