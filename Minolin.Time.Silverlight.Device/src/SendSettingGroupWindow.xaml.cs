/*
 * Declares a ChildWindow dialog type whose parameterless constructor does no setup of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Device
{
	public class SendSettingGroupWindow : ChildWindow
	{
		public SendSettingGroupWindow()
		{
		}
	}
}
