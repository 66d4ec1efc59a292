/*
 * Backs a dialog that creates or edits a customer together with a tariff choice and a vehicle
 * list. The constructor starts an async load of tariffs and, when given an existing customer,
 * copies its fields and a deep clone of its vehicles into bindable properties. Card numbers raised
 * through Global.CardReceiveData are written into the currently selected vehicle. AddVehicle and
 * DeleteVehicle edit the cloned list, OK validates the form and posts a new customer or puts an
 * existing one before raising Close with true, Cancel raises Close with false, and RemoveCardEvent
 * detaches the card handler.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
namespace Minolin.Core.ParkingManagement.UI.ViewModel
{
    public partial class CustomerWindowViewModel : ObservableValidator
    {
        /// <summary>
        /// The toolkit generates a public property (FirstName, and likewise for the fields below)
        /// that raises change notification; OK repeats the Required checks itself with message
        /// boxes.
        /// </summary>
        [ObservableProperty, Required]
        string _FirstName;
        [ObservableProperty, Required]
        string _LastName;
        [ObservableProperty]
        string _Description;
        [ObservableProperty]
        string _PlaceName;
        [ObservableProperty]
        int? _UnitNumber;
        [ObservableProperty]
        string _PhoneNumber;
        [ObservableProperty, Required]
        string _NationalCode;
        [ObservableProperty]
        int? _VehicleCount;
        [ObservableProperty]
        int? _AllowedVehiclesCount;
        /// <summary>
        /// Null while creating a new customer; after a successful save it is replaced by the object
        /// that was sent, so the caller can read it.
        /// </summary>
        public Customer Customer { get; set; }
        public Tariff SelectedTariff { get; set; }
        public BusyIndicator BusyIndicator { get; set; }
        public SerialPort Port { get; private set; } = new();
        /// <summary>
        /// Relative path handed to Global for the customer post and put calls.
        /// </summary>
        readonly string _Path = "Customer";
        /// <summary>
        /// Relative path handed to Global to fetch the tariff list.
        /// </summary>
        readonly string _TariffPath = "Tariff";
        /// <summary>
        /// UpdateList is async void, so the constructor returns before tariffs and customer fields
        /// are filled in.
        /// </summary>
        public CustomerWindowViewModel(Customer customer, BusyIndicator busyIndicator)
        {
            BusyIndicator = busyIndicator;
            UpdateList(customer);
            Global.CardReceiveData += Global_CardReciveData;
        }

        /// <summary>
        /// Card data is dropped when no vehicle is selected.
        /// </summary>
        private void Global_CardReciveData(object? sender, string e)
        {
            if (Vehicle != null)
                Vehicle.CardNumber = e;
        }

        public ObservableCollection<Tariff> Tariffs { get; private set; }

        public ObservableCollection<CustomerVehicle> Vehicles { get; set; }
        
        /// <summary>
        /// Current selection in the vehicle list; DeleteVehicle removes it and card reads fill its
        /// CardNumber.
        /// </summary>
        public CustomerVehicle Vehicle { get; set; }
        
        /// <summary>
        /// Carries true after a successful save and false on cancel.
        /// </summary>
        public event EventHandler<DialogEventArgs> Close;

        private async void UpdateList(Customer customer)
        {
            BusyIndicator.Show();
            var r = await Global.GetAsync<ObservableCollection<Tariff>>(_TariffPath);
            BusyIndicator.Hide();
            // On a failed load nothing is assigned, so Vehicles stays null and the ?. calls in
            // AddVehicle and DeleteVehicle do nothing.
            if (r.IsSuccess)
            {
                Tariffs = r.Value;
                // Tariffs is a plain property, so the change is announced by hand; the same holds
                // for SelectedTariff and Vehicles.
                OnPropertyChanged(nameof(Tariffs));
                if (customer != null)
                {
                    Customer = customer;
                    FirstName = customer.FirstName;
                    LastName = customer.LastName;
                    NationalCode = customer.NationalCode;
                    Description = customer.Description;
                    PhoneNumber = customer.PhoneNumber;
                    AllowedVehiclesCount = customer.AllowedVehiclesCount;
                    // Stays null when TariffID is null or matches no loaded tariff.
                    SelectedTariff = Tariffs?.Where(n => n.ID == customer.TariffID).FirstOrDefault();
                    OnPropertyChanged(nameof(SelectedTariff));
                    UnitNumber = customer.UnitNumber;
                    if (customer.Vehicles != null)
                    {
                        // Edits work on a clone, so the passed-in customer's vehicles are
                        // untouched unless OK succeeds and replaces Customer.
                        Vehicles = new ObservableCollection<CustomerVehicle>(Global.DeepClone(customer.Vehicles));
                        OnPropertyChanged(nameof(Vehicles));
                        VehicleCount = customer.VehicleCount;
                    }
                    PlaceName = customer.PlaceName;
                }
                else
                {
                    // A new customer starts with an empty list that AddVehicle can fill.
                    Vehicles = new ObservableCollection<CustomerVehicle>();
                }
            }
        }

        [RelayCommand]
        private void AddVehicle()
        {            
            // ToString on a null int? gives an empty string, so this branch fires when no allowed
            // count has been entered.
            if (string.IsNullOrWhiteSpace(AllowedVehiclesCount.ToString()))
            {
                MessageBox.Show("تعداد وسیله نقلیه مجاز را مشخص کنید");
                return;
            }
            if (!string.IsNullOrWhiteSpace(AllowedVehiclesCount.ToString()) && !int.TryParse(AllowedVehiclesCount.ToString(), out _))
            {
                MessageBox.Show(" تعداد مجاز وسیله نقلیه باید فقط عدد باشد");
                return;
            }
            // Example: with an allowed count of 3 and 3 vehicles already listed, the add is
            // refused.
            if (AllowedVehiclesCount == Vehicles?.Count)
            {
                MessageBox.Show("ظرفیت مجاز وسیله نقلیه پر شده است");
                return;
            }

            // New rows get ID 0 and take the customer's ID when editing, or 0 when the customer
            // has not been saved yet.
            if (Customer is null)
                Vehicles?.Add(new CustomerVehicle() { ID = 0, CustomerID = 0, NeedReserve = false });
            else
                Vehicles?.Add(new CustomerVehicle() { ID = 0, CustomerID = Customer.ID, NeedReserve = false });
            OnPropertyChanged(nameof(Vehicles));

        }
        [RelayCommand]
        private void DeleteVehicle()
        {

            if (Vehicle != null)
                Vehicles?.Remove(Vehicle);

            else
                MessageBox.Show("ابتدا یک وسیله نقلیه را انتخاب کنید");
        }
        [RelayCommand]
        async Task OK()
        {
            // Computed before the other checks; a vehicle counts as empty only when plate, tag and
            // card number are all blank, and a null list yields false.
            var isthereVehicle = Vehicles?.Select(item => item).
                Where(n => string.IsNullOrWhiteSpace(n.VehiclePlate) &&
                string.IsNullOrWhiteSpace(n.Tag) && string.IsNullOrWhiteSpace(n.CardNumber)).Any() == true;


            if (string.IsNullOrWhiteSpace(FirstName))
            {
                MessageBox.Show("نام مشتری را وارد کنید"); return;
            }
            if (string.IsNullOrWhiteSpace(LastName))
            {
                MessageBox.Show("نام خانوادگی مشتری را وارد کنید"); return;
            }
            if (string.IsNullOrWhiteSpace(NationalCode))
            {
                MessageBox.Show("کد ملی مشتری را وارد کنید"); return;
            }
            // Only the length is checked, so "12345" is rejected while any ten characters pass.
            if (NationalCode.Length != 10)
            {
                MessageBox.Show(" کدملی باید فقط ده رقم باشد"); return;
            }
            if (!string.IsNullOrWhiteSpace(UnitNumber.ToString()) && !int.TryParse(UnitNumber.ToString(), out int res))
            {
                MessageBox.Show("شماره واحد باید فقط عدد باشد"); return;
            }
            // A null list gives a null Count, which is not 0, so this check passes.
            if (Vehicles?.Count == 0)
            {
                MessageBox.Show("حداقل یک وسیله نقلیه اضافه کنید"); return;
            }
            if (string.IsNullOrWhiteSpace(AllowedVehiclesCount.ToString()))
            {
                MessageBox.Show("تعداد وسیله نقلیه مجاز را مشخص کنید"); return;
            }
            if (!string.IsNullOrWhiteSpace(UnitNumber.ToString()) && !int.TryParse(UnitNumber.ToString(), out int count))
            {
                MessageBox.Show("شماره واحد باید فقط عدد باشد"); return;
            }
            if (isthereVehicle)
            {
                MessageBox.Show("حداقل یکی از فیلد های هر وسیله نقلیه را پر کنید"); return;
            }
            // The payload always starts with ID 0 and Credit 0; the update branch copies the
            // existing ID in before sending.
            var item = new Customer()
            {
                ID = 0,
                Credit = 0,
                TariffID = SelectedTariff?.ID,
                Description = Description,
                FirstName = FirstName,
                LastName = LastName,
                NationalCode = NationalCode,
                PhoneNumber = PhoneNumber,
                PlaceName = PlaceName,
                UnitNumber = UnitNumber,
                Vehicles = Vehicles?.ToList(),
                VehicleCount = Vehicles?.Count,
                AllowedVehiclesCount = AllowedVehiclesCount
            };

            if (Customer is null)
            {
                BusyIndicator.Show();
                item.Credit = 0;
                // The server returns the new customer's ID, which is stored on the sent object.
                var result = await Global.PostAsync<long>(item, _Path);
                BusyIndicator.Hide();
                if (result.IsSuccess)
                {
                    item.ID = result.Value;
                    Customer = item;
                    Close?.Invoke(null, new DialogEventArgs(true));
                }
                else
                    MessageBox.Show(result.Message);
            }
            else
            {
                // Keeps the edited customer's identity so the put targets the existing record.
                item.ID = Customer.ID;
                BusyIndicator.Show();
                var result = await Global.PutAsync<long>(item, _Path);
                BusyIndicator.Hide();
                if (result.IsSuccess)
                {
                    Customer = item;
                    Close?.Invoke(null, new DialogEventArgs(true));
                }
                else
                    MessageBox.Show(result.Message);
            }
        }

        [RelayCommand]
        private void Cancel()
        {
            Close?.Invoke(null, new DialogEventArgs(false));
        }

        /// <summary>
        /// The handler added in the constructor stays attached until this runs, so card data keeps
        /// reaching this instance.
        /// </summary>
        public void RemoveCardEvent()
        {
            Global.CardReceiveData -= Global_CardReciveData;
        }
    }
}
