/*
 * Defines a ChildWindow dialog; construction adds nothing beyond what the base window does.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Device
{
	public class SendSettingWindow : ChildWindow
	{
		public SendSettingWindow()
		{
		}
	}
}
