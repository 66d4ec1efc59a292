/*
 * Backs a reservation dialog. On construction it loads tariffs, customers and parkings through
 * Global.GetAsync, reusing Global.Parkings when it is already filled. Picking a parking fills
 * Floors, picking a floor fills Places, and the name and national-code fields narrow Customers
 * from AllCustomers. Calculate checks the dates and tariff, gets a price from the server and
 * removes places already reserved in that window; changing Start, End or Tariff clears Price, so
 * Calculate must run again before OK. OK checks the inputs again, may take a card payment through
 * a LAN POS plug-in, posts the reservation and raises Close with true, while Cancel raises Close
 * with false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.PlugIn;
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.ViewModel;

public partial class ReserveWindowViewModel : ObservableObject
{
    /// <summary>
    /// Relative server paths used with Global.GetAsync and PostAsync; Calculate appends start and
    /// end query arguments to the reserve path.
    /// </summary>
    private readonly string _TariffPath = "Tariff";
    private readonly string _CustomerPath = "Customer";
    private readonly string _ReservePath = "Reserve";
    /// <summary>
    /// UpdateList is not awaited, so the lists arrive after the constructor returns and reach the
    /// view through property-change notifications. Setting Card to true makes PaymentTypeID start
    /// at 0.
    /// </summary>
    public ReserveWindowViewModel(Reserve reserve, BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        UpdateList();
        Card = true;
    }

    /// <summary>
    /// Runs the three loads one after another. A failed request leaves that list unset and shows no
    /// message. Tariffs and parkings are assigned only when the value is non-null, customers
    /// whenever the call succeeds.
    /// </summary>
    private async void UpdateList()
    {
        var r = await Global.GetAsync<ObservableCollection<Tariff>>(_TariffPath);
        if (r.IsSuccess)
        {
            if (r.Value != null)
            {
                Tariffs = r.Value;
                OnPropertyChanged("Tariffs");
            }
        }
        var res = await Global.GetAsync<ObservableCollection<Customer>>(_CustomerPath);
        if (res.IsSuccess)
        {
            // Both properties point at the same collection at first; SearchByFilter later replaces
            // only Customers, so AllCustomers stays the full source for filtering.
            Customers = res.Value;
            AllCustomers = res.Value;
            OnPropertyChanged("Customers");
            OnPropertyChanged("AllCustomers");
        }
        // The parking list is shared process-wide through Global.Parkings, so later dialogs skip
        // the request. The query asks for floors because SelectedParkingChanged reads
        // Parking.Floors.
        if (Global.Parkings != null)
        {
            Parkings = Global.Parkings;
            OnPropertyChanged("Parkings");
        }
        else
        {
            var parkingsRes = await Global.GetAsync<ObservableCollection<Parking>>("Parking?hasFloors=true");
            if (parkingsRes.IsSuccess)
            {
                if (parkingsRes.Value != null)
                {
                    Parkings = parkingsRes.Value;
                    Global.Parkings = parkingsRes.Value;
                    OnPropertyChanged("Parkings");
                }
            }
        }
    }

    /// <summary>
    /// Copies the floors into a new collection. When the parking is null or has no floors, the
    /// previous Floors list is kept, and Places is not cleared here.
    /// </summary>
    private void SelectedParkingChanged()
    {
        if (Parking?.Floors != null)
        {
            Floors = new ObservableCollection<ParkingFloor>(Parking.Floors);
            OnPropertyChanged("Floors");
        }

    }
    /// <summary>
    /// Calculate rebuilds this list from Floor.Places before removing reserved places, so removals
    /// only touch the copy and never Floor.Places itself.
    /// </summary>
    private void SelectedFloorChanged()
    {
        if (Floor?.Places != null)
        {
            Places = new ObservableCollection<ParkingPlace>(Floor.Places);
            OnPropertyChanged("Places");
        }

    }

    //property
    public event EventHandler<DialogEventArgs> Close;
    [ObservableProperty]
    private long _ID;
    [ObservableProperty]
    private byte _PaymentTypeID;
    [ObservableProperty]
    private DateTime? _Start;

    [ObservableProperty]
    private DateTime? _End;
    /// <summary>
    /// Any change to the time window invalidates the computed price, and OK refuses to save while
    /// Price is null or 0.
    /// </summary>
    partial void OnStartChanged(DateTime? value) => Price = null;
    partial void OnEndChanged(DateTime? value) => Price = null;
    [ObservableProperty]
    private long _CustomerID;
    public BusyIndicator BusyIndicator { get; set; }

    [ObservableProperty]
    private int? _Price;
    private string _FirstName;

    /// <summary>
    /// Assigning a different value re-runs the customer filter. Assigning the same value does
    /// nothing.
    /// </summary>
    public string FirstName
    {
        get
        {
            return _FirstName;
        }
        set
        {
            if (_FirstName != value)
            {
                _FirstName = value;
                SearchByFilter();
            }
        }
    }
    private string _LastName;

    public string LastName
    {
        get
        {
            return _LastName;
        }
        set
        {
            if (_LastName != value)
            {
                _LastName = value;
                SearchByFilter();
            }
        }
    }

    private string _NationalCode;
    public string NationalCode
    {
        get
        {
            return _NationalCode;
        }
        set
        {
            if (_NationalCode != value)
            {
                _NationalCode = value;
                SearchByFilter();
            }
        }
    }
    private bool _Card;

    /// <summary>
    /// Card and Cash map the payment choice onto PaymentTypeID: Card sets 0 and Cash sets 1.
    /// Setting either one to false leaves PaymentTypeID unchanged.
    /// </summary>
    public bool Card
    {
        get
        {
            return _Card;
        }
        set
        {
            _Card = value;
            if (value) PaymentTypeID = 0;
        }
    }
    private bool _Cash;

    public bool Cash
    {
        get
        {
            return _Cash;
        }
        set
        {
            _Cash = value;
            if (value) PaymentTypeID = 1;
        }
    }


    public ObservableCollection<Tariff> Tariffs { get; set; }




    private Tariff _Tariff;
    /// <summary>
    /// Clearing Price forces a new Calculate after a tariff change, as Start and End do.
    /// </summary>
    public Tariff Tariff { get => _Tariff; set { _Tariff = value; Price = null; } }
    public ObservableCollection<Customer> Customers { get; set; }
    public ObservableCollection<Customer> AllCustomers { get; set; }
    public ObservableCollection<Reserve> Reserves { get; set; }
    public Customer Customer { get; set; }
    public Reserve Reserve { get; set; }


    private Parking _Parking;

    public Parking Parking
    {
        get { return _Parking; }
        set
        {
            _Parking = value;
            SelectedParkingChanged();
            OnPropertyChanged("Parking");
        }
    }

    private ParkingFloor _Floor;

    public ParkingFloor Floor
    {
        get { return _Floor; }
        set
        {
            _Floor = value;
            SelectedFloorChanged();
            OnPropertyChanged("Floor");
        }
    }
    [ObservableProperty]
    private ParkingPlace _Place;

    public ObservableCollection<Parking> Parkings { get; set; }
    public ObservableCollection<ParkingFloor> Floors { get; set; }
    public ObservableCollection<ParkingPlace> Places { get; set; }

    //built methods
    void SearchByFilter()
    {
        // A customer is kept only if every non-empty filter field matches; empty fields are ignored.
        if (AllCustomers == null) return;
        // string.Contains matches substrings and is case-sensitive. For example, FirstName "Al"
        // with the other fields empty keeps "Ali" and "Alex" but not "ali". Nothing is filtered
        // until AllCustomers has loaded.
        var f = AllCustomers.Select(c => c).Where(
            c =>
            (string.IsNullOrEmpty(FirstName) || c.FirstName.Contains(FirstName)) &&
            (string.IsNullOrEmpty(LastName) || c.LastName.Contains(LastName)) &&
            (string.IsNullOrEmpty(NationalCode) || c.NationalCode.Contains(NationalCode))
        ).ToList();
        // Each kept customer is passed to new Customer(n), so Customers holds new instances rather
        // than the objects in AllCustomers.
        Customers = new ObservableCollection<Customer>(f.Select(n => new Customer(n)));
        OnPropertyChanged("Customers");
    }

    [RelayCommand]
    private async Task Calculate()
    {
        var now = DateTime.Now;
        if (Start == null || End == null)
        {
            MessageBox.Show("تاریخ شروع یا پایان نمی تواند خالی باشد");
            return;
        }
        if (Tariff == null)
        {
            MessageBox.Show("ابتدا یک تعرفه را انتخاب کنید");
            return;
        }
        if (Start > End)
        {
            MessageBox.Show("تاریخ شروع نمی تواند از تاریخ پایان بزرگ تر باشد");
            return;
        }
        if (Start <= now || End < now)
        {
            MessageBox.Show("تاریخ شروع یا پایان نمیتواند قبل از تاریخ حال باشد");
            return;
        }

        // Rebuilding Places from the floor brings back places removed by an earlier Calculate
        // before this window's reservations are removed.
        if (Floor?.Places != null)
        {
            Places = new ObservableCollection<ParkingPlace>(Floor.Places);
            OnPropertyChanged("Places");
        }
        // Dates are formatted with the invariant culture and six fractional-second digits, so the
        // query string does not depend on local calendar or separator settings.
        var price = await Global.GetAsync<int?>("Service/CalculateReserve?tariffID=" + Tariff.ID +
            "&start=" + Start?.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "&end=" + End?.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
        // A price of zero or less counts as failure and shows the server message. Reserved places
        // are filtered only after a positive price.
        if (price.IsSuccess && price.Value > 0)
        {
            Price = price.Value;
            OnPropertyChanged("Price");

            var reservesRes = await Global.GetAsync<List<Reserve>>(_ReservePath + "?start=" + Start?.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture)
                + "&end=" + End?.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
            if (reservesRes.IsSuccess && reservesRes.Value != null)
            {
                List<Reserve> reserves = reservesRes.Value;
                foreach (var reserve in reserves)
                {
                    // A place is dropped when its trimmed Name equals the reservation's trimmed
                    // PlaceNumber, and only the first match is removed for each reservation. With
                    // no floor chosen, Places can be null and nothing is removed.
                    ParkingPlace? place = Places?.Where(n => n.Name?.Trim().Trim() == reserve.PlaceNumber?.Trim()).FirstOrDefault();
                    if (place != null)
                    {
                        Places?.Remove(place);
                    }
                }
            }
        }
        else
        {
            MessageBox.Show(price.Message);
        }

    }

    [RelayCommand]
    private async Task OK()
    {
        // The date checks repeat because time passes between Calculate and OK, so the future-start
        // check can fail here even after Calculate passed.
        var now = DateTime.Now;
        if (Customer == null)
        {
            MessageBox.Show("ابتدا یک مشتری را انتخاب کنید");
            return;
        }
        if (Place == null)
        {
            MessageBox.Show("شماره جایگاه نمی تواند خالی باشد");
            return;
        }
        if (Start == null || End == null)
        {
            MessageBox.Show("تاریخ شروع و پایان نمی تواند خالی باشد");
            return;
        }
        if (Start > End)
        {
            MessageBox.Show("تاریخ شروع نمی تواند از تاریخ پایان بزرگ تر باشد");
            return;
        }
        if (Start <= now || End < now)
        {
            MessageBox.Show("تاریخ شروع یا پایان نمیتواند قبل از تاریخ حال باشد");
            return;
        }
        if (Price == null || Price == 0)
        {
            MessageBox.Show("مبلغ رزرو محاسبه نشده است");
            return;
        }

        // isValid matters only for card payment; a cash payment skips the POS step.
        bool isValid = false;
        if (Card)
        {
            // The plug-in manager maps the interface type to plug-ins indexed by the configured
            // PosKey. The key, IP and port must all be set before a terminal is contacted.
            if (Global.PlugInManager.PlugIns.TryGetValue(typeof(ILanPosPlugIn), out var posPlugIn)
                    && posPlugIn != null)
            {
                if (UserSettings.Instanse.PosKey != null && UserSettings.Instanse.PosIP != null && UserSettings.Instanse.PosPort != null)
                {
                    // When the key gives no instance, no message is shown and nothing is saved.
                    ILanPosPlugIn? posInstance = (ILanPosPlugIn)posPlugIn[UserSettings.Instanse.PosKey];
                    if (posInstance != null)
                    {
                        BusyIndicator.Show();
                        ILanPosPlugIn? pi = (ILanPosPlugIn)posPlugIn[UserSettings.Instanse.PosKey];
                        PosResponse? response = null;
                        try
                        {
                            // int.Parse of the port runs inside the try block, so a non-numeric
                            // port ends up as a failed payment. Price.Value is non-null here
                            // because of the earlier Price check.
                            response = await pi.SendPrice(UserSettings.Instanse.PosIP,
                                int.Parse(UserSettings.Instanse.PosPort), Price.Value);
                        }
                        catch (Exception)
                        {
                            // A failed call counts as a failed payment.
                        }
                        finally
                        {
                            // The finally block hides the busy indicator even when SendPrice
                            // throws.
                            BusyIndicator.Hide();
                        }
                        // Only ResultCode 0 counts as paid. A null response from a thrown call
                        // also lands in the failure branch.
                        if (response?.ResultCode == 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            MessageBox.Show("پرداخت با موفقیت انجام نشد");
                        }
                    }
                }
                else
                {
                    MessageBox.Show("تنظیمات کارتخوان " + UserSettings.Instanse.PosKey + " اشتباه است");
                }
            }
            else
            {
                MessageBox.Show("پلاگین یافت نشد");
            }
        }
        // The reservation is posted after a successful card payment or whenever Cash is true.
        if ((Card && isValid) || Cash)
        {
            // ID starts at 0 for a new record and is replaced by the id the server returns.
            Reserve re = new()
            {
                ID = 0,
                CustomerID = Customer.ID,
                End = End,
                Start = Start,
                PaymentTypeID = PaymentTypeID,
                PlaceNumber = Place.Name,
                Price = Price,
                TariffID = Tariff?.ID
            };
            BusyIndicator.Show();
            var r = await Global.PostAsync<long>(re, _ReservePath);
            BusyIndicator.Hide();
            if (r.IsSuccess)
            {
                // The caller reads Reserve after Close reports true.
                re.ID = r.Value;
                Reserve = re;
                Close?.Invoke(null, new DialogEventArgs(true));
            }
            else
            {
                MessageBox.Show(r.Message);
            }
        }

    }

    [RelayCommand]
    private void Cancel()
    {
        // Cancel leaves Reserve unset and signals false to the dialog's owner.
        Close?.Invoke(null, new DialogEventArgs(false));
    }
}
