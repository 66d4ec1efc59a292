using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model
{
	public partial class Setting : ObservableObject
	{
		public Setting()
		{
		}

		/// <summary>
		/// Copies the definition's values into the backing fields, so no change notifications are
		/// raised while constructing.
		/// </summary>
		public Setting(Minolin.ParkingManagement.Definition.Setting settings)
		{
			this._ID = settings.ID;
			this._Name = settings.Name;
			this._Value = settings.Value;
		}

		/// <summary>
		/// The toolkit generates public ID, Name and Value properties from these fields that raise
		/// change notifications when set.
		/// </summary>
		[ObservableProperty]
		private long _ID;

		[ObservableProperty]
		private string _Name;

		[ObservableProperty]
		private string _Value;
	}
}
