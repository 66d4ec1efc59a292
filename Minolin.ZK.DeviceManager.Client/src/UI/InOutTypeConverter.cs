/*
 * Turns an InOutMode into its Persian display label; the conversion is one-way, and ConvertBack
 * throws NotImplementedException.
 */
using System;
using Solmevel.Presentation.Converters;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	public class InOutTypeConverter : ValueConverterBase<InOutMode, string>
	{
		protected override InOutMode ConvertBackOverride(string value)
		{
			throw new NotImplementedException();
		}

		protected override string ConvertOverride(InOutMode value)
		{
			switch (value)
			{
				case InOutMode.Enter:
					return "ورود";
				case InOutMode.Exit:
					return "خروج";
				case InOutMode.Service:
					return "تاخیر سرویس";
				case InOutMode.Mission:
					return "مأموریت";
				case InOutMode.Vacation:
					return "مرخصی";
				case InOutMode.Normal:
					return "عادی";
				// A value outside the six listed modes displays as empty text instead of failing.
				default:
					return "";
			}
		}
	}
}
