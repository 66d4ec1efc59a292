/*
 * Backs a dialog that records a customer's credit top-up: it holds the amount, date, payment type
 * and selected customer, and its OK command checks them before saving. For a card payment it first
 * sends the amount to a LAN POS plugin instance picked from user settings and goes on only if that
 * succeeds. It then posts a Credit record to the server and raises Close with true, after storing
 * the saved record in Credit for the caller to read. Cancel raises Close with false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.ViewModel
{
    public partial class CreditWindowViewModel : ObservableObject
    {
        [ObservableProperty]
        private Int32? _Price;

        [ObservableProperty]
        private DateTime? _DateTime;

        /// <summary>
        /// Set as a side effect of the Card and Cash setters: 0 when Card is switched on, 1 when
        /// Cash is switched on.
        /// </summary>
        [ObservableProperty]
        private Byte _PaymentTypeID;

        public Boolean Card
        {
            get => _Card;
            set
            {
                _Card = value;
                if (value)
                    PaymentTypeID = 0;
            }
        }

        private Boolean _Card;

        /// <summary>
        /// Raises its change notification by hand, unlike the name fields below, whose setters only
        /// store a differing value.
        /// </summary>
        public Customer Customer
        {
            get
            {
                return _Customer;
            }
            set
            {
                _Customer = value;
                OnPropertyChanged(nameof(Customer));
            }
        }

        private Customer _Customer;

        public Boolean Cash
        {
            get => _Cash;
            set
            {
                _Cash = value;
                if (value)
                    PaymentTypeID = 1;
            }
        }

        private Boolean _Cash;

        public String FirstName
        {
            get => _FirstName;
            set
            {
                if (_FirstName != value)
                {
                    _FirstName = value;
                }
            }
        }

        private String _FirstName;

        public String LastName
        {
            get => _LastName;
            set
            {
                if (_LastName != value)
                {
                    _LastName = value;
                }
            }
        }

        private String _LastName;

        public String NationalCode
        {
            get => _NationalCode;
            set
            {
                if (_NationalCode != value)
                {
                    _NationalCode = value;
                }
            }
        }

        private String _NationalCode;

        public BusyIndicator BusyIndicator { get; set; }

        /// <summary>
        /// Relative path passed to Global.PostAsync when the credit record is saved.
        /// </summary>
        private readonly String _CreditPath = "Credit";

        /// <summary>
        /// Selecting Card here makes PaymentTypeID 0 until Cash is chosen; the date starts at the
        /// current time.
        /// </summary>
        public CreditWindowViewModel(BusyIndicator busyIndicator)
        {
            BusyIndicator = busyIndicator;
            Card = true;
            DateTime = System.DateTime.Now;
        }

        public Credit Credit { get; set; }

        public event EventHandler<DialogEventArgs> Close;

        [RelayCommand]
        private async Task OK()
        {
            // A null Price becomes an empty string, which fails to parse, so a missing amount is
            // rejected here; any non-null Int32 passes.
            if (!float.TryParse(Price.ToString(), out float Value))
            {
                MessageBox.Show("مبلغ شارژ باید فقط عدد باشد");
                return;
            }
            if (Customer == null)
            {
                MessageBox.Show("یک مشتری انتخاب کنید");
                return;
            }

            var isValid = false;

            if (Card)
            {
                // The plugin collection is keyed by interface type; the entry found is then
                // indexed by the configured PosKey to get one device instance.
                Global.PlugInManager.PlugIns.TryGetValue(typeof(ILanPosPlugIn), out var posPlugIn);
                if (posPlugIn != null)
                {
                    // Key, IP, port and amount must all be present; otherwise the message names
                    // the configured key.
                    if (UserSettings.Instanse.PosKey != null && UserSettings.Instanse.PosIP != null && UserSettings.Instanse.PosPort != null && Price.HasValue)
                    {
                        var posInstance = (ILanPosPlugIn)posPlugIn[UserSettings.Instanse.PosKey];
                        // If no instance matches the key, no message is shown and isValid stays
                        // false, so the card branch saves nothing.
                        if (posInstance != null)
                        {
                            BusyIndicator.Show();

                            try
                            {
                                var response = await posInstance.
                                    SendPrice(UserSettings.Instanse.PosIP, int.Parse(UserSettings.Instanse.PosPort), Price.Value);

                                // Success means a non-null response with ResultCode 0; a thrown
                                // exception also counts as failure, and the finally block hides
                                // the indicator either way.
                                isValid = response?.ResultCode == 0;
                            }
                            catch (Exception)
                            {
                                isValid = false;
                            }
                            finally
                            {
                                BusyIndicator.Hide();
                            }

                            if (!isValid)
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

            // && binds before ||, so this reads (Card && isValid) || Cash: a card credit is saved
            // only after the POS accepts it, and a cash credit goes through without contacting the
            // POS.
            if (Card && isValid || Cash)
            {
                // ID 0 is replaced with the server's value on success; the timestamp is taken now
                // rather than from the DateTime property.
                var c = new Credit()
                {
                    ID = 0,
                    CustomerID = Customer.ID,
                    DateTime = System.DateTime.Now,
                    PaymentTypeID = PaymentTypeID,
                    Price = this.Price
                };

                BusyIndicator.Show();
                var r = await Global.PostAsync<long>(c, _CreditPath);
                BusyIndicator.Hide();

                // On success r.Value carries the new record's ID; on failure the server's message
                // is shown and the dialog stays open.
                if (r.IsSuccess)
                {
                    c.ID = r.Value;
                    Credit = c;
                    Close?.Invoke(null, new DialogEventArgs(true));
                }
                else
                    MessageBox.Show(r.Message);                
            }
        }

        [RelayCommand]
        private void Cancel()
        {
           // Credit is left unchanged, so the caller should rely on the false result instead of
           // reading it.
           Close?.Invoke(null, new DialogEventArgs(false));
        }

    }
}
