/*
 * Builds a dialog that lists value-conversion items for one log column. For authentication and
 * traffic columns the list is preloaded from resource name/ID lists; for any other column it
 * starts empty and editable. The column constructor chains to the parameterless one, which loads
 * both lists and creates the view model, then fills it and makes it the DataContext. Save and
 * Cancel only set DialogResult, which closes the window when it was opened with ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Presentation;
using Minolin.Presentation.Markup;
using WPF = System.Windows;

namespace Minolin.DeviceConsole.UI
{
	public partial class ConvertTemplateFeildWindow : WPF.Window
	{
		public ConvertTemplateFeildWindowViewModle ViewModle;

		List<NameIDPair> prvIdentificationTypes;

		List<NameIDPair> prvTrafficTypes;

		public ConvertTemplateFeildWindow()
		{
			InitializeComponent();
			prvIdentificationTypes = ResourceUtility.CreateNameIDPair(typeof(Resource.Properties.Resources), "IdentificationTypes", baseID: 1);

			var identification = Enum.GetValues(typeof(IdentificationMode)).Cast<IdentificationMode>().ToList();
			// Drops resource pairs whose ID matches no defined IdentificationMode value, so only
			// real modes are offered.
			prvIdentificationTypes = prvIdentificationTypes.Where(n => identification.Any(ss => ((int)ss) == n.ID)).ToList();

			prvTrafficTypes = ResourceUtility.CreateNameIDPair(typeof(Resource.Properties.Resources), "TrafficTypes", baseID: 0);

			ViewModle = new ConvertTemplateFeildWindowViewModle();
		}

		public ConvertTemplateFeildWindow(ClientSocket.ColumnLog type) : this()
		{
			if (type == ClientSocket.ColumnLog.AuthenticationType)
			{
				ViewModle.TypeName = Resource.Properties.Resources.AuthenticationType;
				ViewModle.ConvertItems = new ObservableCollection<ConvertItem>();
				ViewModle.ConvertItems.AddRange(prvIdentificationTypes.Select(n => new ConvertItem
				{
					Parameter = n,
					IsNotCustomShow = true,
				}));
				// The fixed list cannot gain or lose rows.
				ViewModle.IsRemoveAddModeEnable = false;
			}
			else if (type == ClientSocket.ColumnLog.TrafficType)
			{
				ViewModle.TypeName = Resource.Properties.Resources.TrafficLogType;
				ViewModle.ConvertItems = new ObservableCollection<ConvertItem>();
				ViewModle.ConvertItems.AddRange(prvTrafficTypes.Select(n => new ConvertItem
				{
					Parameter = n,
					IsNotCustomShow = true,
				}));
				ViewModle.IsRemoveAddModeEnable = false;
			}
			else
			{
				ViewModle.TypeName = Resource.Properties.Resources.CustomValue;
				ViewModle.ConvertItems = new ObservableCollection<ConvertItem>();
				// A custom column starts with no rows, so the user may add and remove them.
				ViewModle.IsRemoveAddModeEnable = true;
			}
			DataContext = ViewModle;
		}

		private void Save_Click(object sender, WPF.RoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void Cancel_Click(object sender, WPF.RoutedEventArgs e)
		{
			DialogResult = false;
		}
	}
}
