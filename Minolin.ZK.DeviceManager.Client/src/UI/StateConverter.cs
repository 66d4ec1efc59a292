/*
 * Maps a ConnectionState to a Persian status label for display. The ValueConversion attribute
 * declares the type pair for WPF, and converting back throws NotImplementedException.
 */
using System;
using System.Windows.Data;
using Solmevel.Presentation.Converters;
using Minolin.ZK.DeviceManager.Client.Common;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	[ValueConversion(typeof(ConnectionState), typeof(string))]
	public class StateConverter : ValueConverterBase<ConnectionState, string>
	{
		protected override ConnectionState ConvertBackOverride(string value)
		{
			throw new NotImplementedException();
		}

		protected override string ConvertOverride(ConnectionState value)
		{
			switch (value)
			{
				case ConnectionState.Unknown:
					return "نا معلوم";
				case ConnectionState.Disconnected:
					return "عدم اتصال";
				case ConnectionState.Connecting:
					return "در حال اتصال";
				case ConnectionState.Connected:
					return "متصل";
				case ConnectionState.IncorrectPassword:
					return "خطای رمز دستگاه";
				// Any state not listed, such as a newly added enum member, shows as empty text.
				default:
					return "";
			}
		}
	}
}
