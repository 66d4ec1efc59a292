/*
 * Backs a screen that lists blacklisted car plates. Its commands fetch the whole list, or a list
 * filtered by plate, from the "BlackList" endpoint through Global.GetAsync. They also open
 * BlackListWindow dialogs to add or edit an entry, and delete the selected entry through
 * Global.DeleteAsync. BlackList holds the shown collection, and BlockedCar holds the selected
 * entry that edit and delete act on. Each command that replaces or changes the collection raises
 * the change notice for BlackList by hand, because that property does not notify on its own.
 */
using Accessibility;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using Minolin.Core.ParkingManagement.UI.View.Windows;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using static System.Net.Mime.MediaTypeNames;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.UserControls
{
    public partial class BlackListUserControlViewModel : ObservableObject
    {
        #region Parameters
        /// <summary>
        /// Relative endpoint path that every fetch and delete request starts from.
        /// </summary>
        private readonly string _Path = "BlackList";
        [ObservableProperty]
        private bool _IsExpanded;

        /// <summary>
        /// When true, SearchByFilter adds a plate filter built from FirstConditionText and
        /// FirstSelectedCondition; when false it sends the bare query "BlackList?".
        /// </summary>
        [ObservableProperty]
        private bool _FirstCondition;
        /// <summary>
        /// Choices offered for FirstSelectedCondition; SearchByFilter reads 0 and 1 specially and
        /// treats every other value as ends-with.
        /// </summary>
        public List<byte> Conditions { get; set; } = new List<byte> { 0, 1, 2 };
        [ObservableProperty]
        private string? _FirstConditionText;

        [ObservableProperty]
        private byte _FirstSelectedCondition;
        #endregion Parameters

        #region Ctor
        public BlackListUserControlViewModel(BusyIndicator busyIndicator)
        {
            BusyIndicator = busyIndicator;
            // Starts with an empty collection, so bindings have a list before any fetch runs.
            BlackList = new ObservableCollection<Model.BlackList>();
        }
        #endregion Ctor

        #region Properties
        public BusyIndicator BusyIndicator { get; set; }
        /// <summary>
        /// A plain auto-property that raises no change notice, so each command that swaps or
        /// changes it calls OnPropertyChanged itself.
        /// </summary>
        public ObservableCollection<Model.BlackList>? BlackList { get; set; }

        /// <summary>
        /// The selected entry; when it is null, edit and delete only show a message.
        /// </summary>
        public Model.BlackList? BlockedCar { get; set; }
        #endregion Properties

        #region Search By 
        [RelayCommand]
        private async Task SearchByFilter()
        {
            // The trailing "?" stays even when no filter is added.
            string query = _Path + "?";
            bool isSuccess = true;
            if (FirstCondition)
            {
                if (string.IsNullOrWhiteSpace(FirstConditionText))
                {
                    MessageBox.Show("شرط اول مقدار ندارد");
                    // Stops the request, so an empty filter text is never sent.
                    isSuccess = false;
                }

                else
                {
                    // 0 means contains, 1 starts with, any other value ends with. For example,
                    // "12" with 0 gives "BlackList?CarPlate=%2512%25", with 1
                    // "BlackList?CarPlate=12%25", and with 2 "BlackList?CarPlate=%2512" (the value URL-encoded).
                    if (FirstSelectedCondition == 0)
                    {
                        query += "CarPlate=" + Uri.EscapeDataString($"%{FirstConditionText}%");
                    }
                    else if (FirstSelectedCondition == 1)
                    {
                        query += "CarPlate=" + Uri.EscapeDataString($"{FirstConditionText}%");
                    }
                    else
                    {
                        query += "CarPlate=" + Uri.EscapeDataString($"%{FirstConditionText}");
                    }
                }

            }
            if (isSuccess)
            {
                // On failure or a null value the current list stays as it was and no message
                // appears; unlike GetBlackList, this fetch shows no busy indicator.
                var r = await Global.GetAsync<ObservableCollection<Model.BlackList>>(query);

                if (r.IsSuccess && r.Value != null)
                {
                    BlackList = new ObservableCollection<Model.BlackList>(r.Value);
                    OnPropertyChanged(nameof(BlackList));
                }
            }
        }
        #endregion


        [RelayCommand]
        private async Task GetBlackList()
        {
            // The list is cleared before the request, so the grid stays empty if the response has
            // no value.
            BlackList?.Clear();
            BusyIndicator.Show();
            var r = await Global.GetAsync<ObservableCollection<Model.BlackList>>(_Path);
            BusyIndicator.Hide();
            if (r.Value != null)
            {
                // The returned collection is assigned directly, and only Value is checked, not
                // IsSuccess.
                BlackList = r.Value;
                OnPropertyChanged(nameof(BlackList));
            }
        }


        [RelayCommand]
        private void AddBlackList()
        {
            // Passing null opens the dialog for a new entry rather than an existing one.
            var window = new BlackListWindow(null);
            if (window.ShowDialog().GetValueOrDefault())
            {
                if (window.ViewModel.BlockedCar != null)
                {
                    BlackList ??= new ObservableCollection<Model.BlackList>();
                    // Only the local collection changes here; this method sends no request of its
                    // own.
                    BlackList?.Add(window.ViewModel.BlockedCar);
                    OnPropertyChanged(nameof(BlackList));
                }
            }
        }

        [RelayCommand]
        private void EditBlackList()
        {
            if (BlockedCar != null)
            {
                var window = new BlackListWindow(BlockedCar);
                if (window.ShowDialog().GetValueOrDefault())
                {
                    // Copies the dialog's values back onto the selected object; no request is sent
                    // and no list change notice is raised.
                    BlockedCar.CarPlate = window.ViewModel.CarPlate;
                    BlockedCar.Description = window.ViewModel.Description;
                }
            }
            else
            {
                MessageBox.Show("ابتدا یک پلاک را انتخاب کنید");
            }

        }

        [RelayCommand]
        private async Task DeleteBlackList()
        {
            if (BlockedCar != null)
            {
                if (MessageBox.Show("آیا از حذف داده اطمینان دارید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    BusyIndicator.Show();
                    // Sends the selected ID to the "BlackList?id" path. The entry is removed
                    // locally only on success; otherwise the response message is shown.
                    var r = await Global.DeleteAsync<long>($"{_Path}?id", BlockedCar.ID);
                    BusyIndicator.Hide();
                    if (r.IsSuccess)
                    {
                        BlackList?.Remove(BlockedCar);
                        OnPropertyChanged(nameof(BlackList));
                       
                    }
                    else
                    {
                        MessageBox.Show(r.Message);
                    }

                }
            }
            else
            {
                MessageBox.Show("ابتدا یک پلاک را انتخاب کنید");
            }
        }



    }
}
