/*
 * Code-behind for a user control that only loads its markup.
 */
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI
{
	public partial class EmployeeCodeChange : UserControl
	{
		public EmployeeCodeChange()
		{
			InitializeComponent();
		}
	}
}
