/*
 * Carries which kind of password window to present. The value is stored through DataEntity's
 * GetValue and SetValue under the key "Type" and set once by the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xaml;
using Solmevel;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;

namespace Minolin.ZK.DeviceManager.Client.UI
{
	public class PasswordViewModel : DataEntity
	{
		public PasswordViewModel(PasswordWindowType type)
		{
			this.Type = type;
		}

		public PasswordWindowType Type
		{
			get { return GetValue<PasswordWindowType>("Type"); }
			set { SetValue<PasswordWindowType>("Type", value); }
		}
	}
}
