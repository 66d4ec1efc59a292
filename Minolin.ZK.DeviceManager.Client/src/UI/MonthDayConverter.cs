/*
 * Shows a zero-based day index as a one-based number, so 0 displays as "1" and 30 as "31";
 * converting back is not implemented.
 */
using System;
using Solmevel.Presentation.Converters;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	public class MonthDayConverter : ValueConverterBase<int, string>
	{
		protected override int ConvertBackOverride(string value)
		{
			throw new NotImplementedException();
		}

		protected override string ConvertOverride(int value)
		{
			return (value + 1).ToString();
		}
	}
}
