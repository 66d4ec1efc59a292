/*
 * Lets the user view and edit the credit system's general settings in a modal dialog, along with
 * this machine's choice of card reader, printer and reader port. On load it asks the server for
 * devices and splits them into reader and printer lists. It then asks for the settings and copies
 * them into the view model the window is bound to. On register it validates the view model step by
 * step, stopping at the first problem with an error box, then builds a Setting object and saves
 * any changed local choices. It then sends the settings, plus a callback registration when the
 * reader changed, to the server. Both outgoing requests are reported to prvJob, whose callback
 * sets a positive DialogResult when every reported entry is null and otherwise shows the collected
 * messages.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;

using Solmevel.Localization;
using Solmevel.Presentation.Controls;

using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI.Classes;
using Minolin.Presentation.Controls;
using static Solmevel.Extention;

namespace Minolin.CreditManagement.UI
{
    public partial class GeneralSettingsWindow : Window
    {
        /// <summary>
        /// Device category IDs used to filter the server's device list: matching readers go to
        /// ReaderDevices and matching printers to PrinterDevices in
        /// prvClientSocket_GetDevicesCompleted.
        /// </summary>
        private const byte DeviceReaderCategoryID = 2;
        private const byte DevicePrinterCategoryID = 1;

        /// <summary>
        /// One socket client serves the whole life of the window; its four completion events are
        /// wired in the constructor, so every server reply arrives through the handlers below.
        /// </summary>
        private ClientSocketClass prvClientSocket;

        /// <summary>
        /// Set as DataContext, so the bound controls and this code share one instance: user input
        /// is read from it and server data is written into it.
        /// </summary>
        private GeneralSettingsWindowViewModel prvViewModel;
        /// <summary>
        /// Receives the outcome of the save requests started in uxRegister_Click; each completion
        /// handler reports to it by key, with null for success or an error message.
        /// </summary>
        private Job prvJob;

        public GeneralSettingsWindow()
        {
            this.InitializeComponent();

            this.prvViewModel = new GeneralSettingsWindowViewModel();

            // The server address comes from the per-machine LocalSetting, the same store that
            // holds the reader, printer and port choices edited in this window.
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvClientSocket.GetDevicesCompleted += this.prvClientSocket_GetDevicesCompleted;
            this.prvClientSocket.GetSettingsCompleted += this.prvClientSocket_GetSettingsCompleted;
            this.prvClientSocket.SetSettingsCompleted += this.prvClientSocket_SetSettingsCompleted;
            this.prvClientSocket.SetCallBackCompleted += this.prvClientSocket_SetCallBackCompleted;

            // The devices-then-settings load chain starts from the Loaded event rather than from
            // the constructor.
            Loaded += this.GeneralSettingsWindow_Loaded;

            this.DataContext = this.prvViewModel;

            DateBox date = new DateBox();

            date.Date = DateTime.Now;

            // The callback receives the reported entries; success means every entry's Value is
            // null, which is what each completion handler passes when its request succeeded.
            this.prvJob = new Job(n =>
            {
                if (n.All(m => m.Value == null))
                {
                    // Setting DialogResult to true closes the modal window with a positive result;
                    // in the else branch the window stays open so the user can correct and retry.
                    DialogResult = true;
                }
                else
                {
                    // Messages are joined one per line; string concatenation treats a null Value
                    // as empty, so an entry that succeeded adds only a newline.
                    var message = string.Empty;
                    foreach (var m in n)
                    {
                        message += m.Value + "\n";
                    }

                    ExMessageBoxWpf.ShowMessageBox(this, message, "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }

                // The indicator is hidden in both outcomes, undoing the Show in uxRegister_Click.
                this.uxBusyIndicator.Hide();
            });
        }

        private void GeneralSettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Stays visible until prvClientSocket_GetDevicesCompleted hides it.
            this.uxBusyIndicator.Show();

            this.prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, true);
        }

        /// <summary>
        /// Validates in a fixed order and stops at the first failure, showing one error box and
        /// sending nothing; only when every check passes does it build the Setting, update local
        /// choices and start the server requests.
        /// </summary>
        private void uxRegister_Click(object sender, RoutedEventArgs e)
        {
            var resetTimeExistsInMorning = false;
            var resetTimeExistsInNoon = false;
            var resetTimeExistsInEvening = false;
            // Each entry pairs a shift number (1 for morning, 2 for noon, 3 for evening, as
            // assigned below) with a boundary time; entries are added as start/end pairs and later
            // sorted to detect overlapping shifts.
            var resetTimeTupleList = new List<Tuple<byte, TimeSpan>>();

            // When the gift table option is on, the table must be non-null and non-empty, hold no
            // duplicate amounts, and contain only positive values.
            if (this.prvViewModel.IsGiftCreditTable)
            {
                if ((this.prvViewModel.CreditGifts != null) && (this.prvViewModel.CreditGifts.Count != 0))
                {
                    // Grouping by SpecificAmount exposes duplicates: amounts 100, 200, 100 yield a
                    // group for 100 with two rows, which fails the next check.
                    var groupBy = this.prvViewModel.CreditGifts.GroupBy(n => n.SpecificAmount).ToList();

                    if (groupBy.Any(n => n.ToList().Count > 1))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "\u200f مبالغ اعتباری هدیه در جدول نمیتواند تکراری باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                        return;
                    }

                    // Zero is rejected along with negatives, in both the amount column and the
                    // gift column.
                    if (this.prvViewModel.CreditGifts.Any(n => n.SpecificAmount <= 0 || n.GiftAmont <= 0))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "\u200f مبالغ اعتباری هدیه در جدول نمیتواند از یک باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                        return;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "\u200f مبالغ اعتباری هدیه در جدول نمیتواند خالی باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                    return;
                }
            }

            // The advanced scheduling base date has a fixed lower bound; the message shows that
            // bound converted to the Shamsi calendar.
            if (this.prvViewModel.AdvancedSchedulingStartDate < new DateTime(2015, 1, 1))
            {
                ExMessageBoxWpf.ShowMessageBox(this, string.Format("تاریخ مبنای زمان بندی پیشرفته نمیتواند از تاریخ {0} کمتر باشد", ShamsiDate.FromGregorian(new DateTime(2015, 1, 1)).ToString()), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                return;
            }

            if (this.prvViewModel.IsTimeInterval)
            {
                // With the time interval option on, both gift dates are required; equal start and
                // end dates pass, and only a start after the end is rejected.
                if (!this.prvViewModel.GiftCreditStartDate.HasValue || !this.prvViewModel.GiftCreditEndDate.HasValue)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "\u200f تاریخ شروع و پایان اعتباری هدیه پر کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                    return;
                }

                if (this.prvViewModel.GiftCreditStartDate.Value > this.prvViewModel.GiftCreditEndDate.Value)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "\u200f در اعتباری هدیه تاریخ شروع نمیتواند کمتر از تاریخ پایان باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                    return;
                }
            }

            // The main-charge table follows the same rules as the gift table: non-empty, no
            // duplicate SpecificAmount, and positive values in both columns.
            if (this.prvViewModel.IsCreditAmountTable)
            {
                if ((this.prvViewModel.CreditOriginals != null) && (this.prvViewModel.CreditOriginals.Count != 0))
                {
                    var list = this.prvViewModel.CreditOriginals.GroupBy(n => n.SpecificAmount).ToList();

                    if (list.Any(n => n.ToList().Count > 1))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "\u200f مبالق اعتباری زمانی شارژ اصلی در جدول نمیتواند تکراری باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                        return;
                    }

                    if (this.prvViewModel.CreditOriginals.Any(n => n.SpecificAmount <= 0 || n.GiftAmont <= 0))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "\u200f مبالق اعتباری زمانی شارژ اصلی در جدول نمیتواند کمتر از یک باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                        return;
                    }
                }
                else
                {
                    if (this.prvViewModel.CreditOriginals == null || this.prvViewModel.CreditOriginals.Count == 0)
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "\u200f مبالق اعتباری زمانی شارژ اصلی در جدول نمیتواند خالی باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                        return;
                    }
                }
            }

            // Only the presence of both discount dates is checked here; their order is checked
            // later in the else-if chain.
            if (this.prvViewModel.DiscountPeriod)
            {
                if (!this.prvViewModel.DiscountStartDate.HasValue || !this.prvViewModel.DiscountEndDate.HasValue)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "\u200f تاریخ شروع و پایان تخفیف دوره ای را پر کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                    return;
                }
            }

            // A shift is either fully set or fully empty; one bound alone is an error. An empty
            // shift adds nothing to the overlap list, and its Setting fields are left untouched.
            if (this.prvViewModel.MorningFrom.HasValue || this.prvViewModel.MorningTo.HasValue)
            {
                if (!this.prvViewModel.MorningFrom.HasValue || !this.prvViewModel.MorningTo.HasValue)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "تاریخ شروع و پایان نوبتهای خاص را در صبح تایین کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                    return;
                }

                resetTimeExistsInMorning = true;

                // A start after the end means the shift runs past midnight, so it is split into
                // two same-day ranges. For example, 22:00 to 06:00 becomes 00:00–06:00 and
                // 22:00–23:59:59, which keeps the list in start/end pairs.
                if (this.prvViewModel.MorningFrom.Value > this.prvViewModel.MorningTo.Value)
                {
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(1, new TimeSpan(0, 0, 0)));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(1, this.prvViewModel.MorningTo.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(1, this.prvViewModel.MorningFrom.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(1, new TimeSpan(23, 59, 59)));
                }
                else
                {
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(1, this.prvViewModel.MorningFrom.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(1, this.prvViewModel.MorningTo.Value));
                }
            }

            // Same handling as the morning shift, with entries tagged 2.
            if (this.prvViewModel.NoonFrom.HasValue || this.prvViewModel.NoonTo.HasValue)
            {
                if (!this.prvViewModel.NoonFrom.HasValue || !this.prvViewModel.NoonTo.HasValue)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "تاریخ شروع و پایان نوبتهای خاص را در ظهر تایین کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                    return;
                }

                resetTimeExistsInNoon = true;

                if (this.prvViewModel.NoonFrom.Value > this.prvViewModel.NoonTo.Value)
                {
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(2, new TimeSpan(0, 0, 0)));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(2, this.prvViewModel.NoonTo.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(2, this.prvViewModel.NoonFrom.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(2, new TimeSpan(23, 59, 59)));
                }
                else
                {
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(2, this.prvViewModel.NoonFrom.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(2, this.prvViewModel.NoonTo.Value));
                }
            }

            // Same handling again, with entries tagged 3.
            if (this.prvViewModel.EveningFrom.HasValue || this.prvViewModel.EveningTo.HasValue)
            {
                if (!this.prvViewModel.EveningFrom.HasValue || !this.prvViewModel.EveningTo.HasValue)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "تاریخ شروع و پایان نوبتهای خاص را در شب تایین کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                    return;
                }

                resetTimeExistsInEvening = true;

                if (this.prvViewModel.EveningFrom.Value > this.prvViewModel.EveningTo.Value)
                {
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(3, new TimeSpan(0, 0, 0)));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(3, this.prvViewModel.EveningTo.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(3, this.prvViewModel.EveningFrom.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(3, new TimeSpan(23, 59, 59)));
                }
                else
                {
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(3, this.prvViewModel.EveningFrom.Value));
                    resetTimeTupleList.Add(new Tuple<byte, TimeSpan>(3, this.prvViewModel.EveningTo.Value));
                }
            }

            // After sorting by time, ranges that don't overlap leave each consecutive pair (0,1),
            // (2,3) and so on belonging to a single shift. OrderBy is a stable sort, so equal
            // times keep their insertion order; morning 08:00–12:00 and noon 12:00–14:00 therefore
            // stay correctly paired.
            resetTimeTupleList = resetTimeTupleList.OrderBy(n => n.Item2).ToList();

            // Walks the pairs; a pair whose two entries come from different shifts means two
            // ranges interleave. For example, morning 08:00–12:00 and noon 11:00–14:00 sort to
            // 08(1), 11(2), 12(1), 14(2), and the first pair mixes shifts 1 and 2.
            for (var i = 0; i < resetTimeTupleList.Count - 1; i += 2)
            {
                if (resetTimeTupleList[i].Item1 != resetTimeTupleList[i + 1].Item1)
                {
                    // A mismatched pair holds exactly two distinct shift numbers out of three, so
                    // exactly one of these three checks matches and names the two clashing shifts.
                    if ((resetTimeTupleList[i].Item1 == 1 || resetTimeTupleList[i + 1].Item1 == 1) &&
                        (resetTimeTupleList[i].Item1 == 2 || resetTimeTupleList[i + 1].Item1 == 2))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "تاریخ شروع و پایان نوبتهای خاص در صبح و ظهر با هم تداخل دارد لطفا ساعتها را تصحیح کنید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                    }

                    if ((resetTimeTupleList[i].Item1 == 2 || resetTimeTupleList[i + 1].Item1 == 2) &&
                        (resetTimeTupleList[i].Item1 == 3 || resetTimeTupleList[i + 1].Item1 == 3))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "تاریخ شروع و پایان نوبتهای خاص در ظهر و عصر با هم تداخل دارد لطفا ساعتها را تصحیح کنید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                    }

                    if ((resetTimeTupleList[i].Item1 == 1 || resetTimeTupleList[i + 1].Item1 == 1) &&
                        (resetTimeTupleList[i].Item1 == 3 || resetTimeTupleList[i + 1].Item1 == 3))
                    {
                        ExMessageBoxWpf.ShowMessageBox(this, "تاریخ شروع و پایان نوبتهای خاص در صبح و عصر با هم تداخل دارد لطفا ساعتها را تصحیح کنید.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                    }

                    // Returns after the first mismatched pair, so any further overlaps are not
                    // reported in the same click.
                    return;
                }
            }

            // At most one error in this else-if chain is shown, and the save runs only in the
            // final else. Each expiration day count must be above zero when its specific-days
            // option is on.
            if (this.prvViewModel.IsSpecificDays && !(this.prvViewModel.CreditExpirationDays > 0))
            {
                ExMessageBoxWpf.ShowMessageBox(this, " تعداد روزهای زمان اعتبار شارژ اصلی نمی تواند کمتر از 1 باشد لطفا آن را تصحیح کنید .", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else if (this.prvViewModel.IsGiftSpecificDays && !(this.prvViewModel.GiftCardExpirationDays > 0))
            {
                ExMessageBoxWpf.ShowMessageBox(this, " تعداد روزهای زمان اعتبار شارژ هدیه نمی تواند کمتر از 1 باشد لطفا آن را تصحیح کنید .", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else if (this.prvViewModel.IsSpecificDaysTransfer && !(this.prvViewModel.TransferCreditExpirationDays > 0))
            {
                ExMessageBoxWpf.ShowMessageBox(this, " تعداد روزهای زمان اعتبار شارژ انتقالی نمی تواند کمتر از 1 باشد لطفا آن را تصحیح کنید .", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else if (this.prvViewModel.DiscountStartDate > this.prvViewModel.DiscountEndDate)
            {
                ExMessageBoxWpf.ShowMessageBox(this, " تاریخ شروع در تخفیف دوره ای بیشتر از پایان است لطفا آن را تصحیح کنید .", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
            {
                // Fields copied only under a condition keep whatever default a new Setting has.
                var setting = new Setting();

                setting.GiftCreditSpecificationType = this.prvViewModel.GiftCreditSpecificationType;

                // Only shifts flagged as fully set are copied, so .Value is read only where both
                // bounds are known to exist.
                if (resetTimeExistsInMorning)
                {
                    setting.MorningFrom = this.prvViewModel.MorningFrom.Value;
                    setting.MorningTo = this.prvViewModel.MorningTo.Value;
                }

                if (resetTimeExistsInNoon)
                {
                    setting.NoonFrom = this.prvViewModel.NoonFrom.Value;
                    setting.NoonTo = this.prvViewModel.NoonTo.Value;
                }

                if (resetTimeExistsInEvening)
                {
                    setting.EveningFrom = this.prvViewModel.EveningFrom.Value;
                    setting.EveningTo = this.prvViewModel.EveningTo.Value;
                }

                // Converted into a SpecificAmount-to-GiftAmont dictionary. Grouping and taking the
                // first row keeps ToDictionary from throwing on a repeated amount when the table
                // option is off and the duplicate check above did not run.
                if (this.prvViewModel.CreditGifts != null)
                {
                    setting.SpecialCreditGift = this.prvViewModel.CreditGifts.GroupBy(n => n.SpecificAmount).ToDictionary(g => g.Key, g => g.First().GiftAmont);
                }

                if (this.prvViewModel.GiftCreditStartDate != null)
                {
                    setting.GiftCreditStartDate = this.prvViewModel.GiftCreditStartDate.Value;
                }

                if (this.prvViewModel.GiftCreditEndDate != null)
                {
                    setting.GiftCreditEndDate = this.prvViewModel.GiftCreditEndDate.Value;
                }

                setting.GiftCreditAmount = this.prvViewModel.GiftCreditAmount;
                setting.CreditExpirationSpecificationType = this.prvViewModel.CreditExpirationSpecificationType;

                if (this.prvViewModel.CreditOriginals != null)
                {
                    // Same conversion for the main-charge table, with GiftAmont cast to int for
                    // the dictionary value; prvClientSocket_GetSettingsCompleted reads it back
                    // into the same column.
                    setting.SpecialCreditExpiration = this.prvViewModel.CreditOriginals.GroupBy(n => n.SpecificAmount).ToDictionary(g => g.Key, g => (int)g.First().GiftAmont);
                }

                setting.CreditExpirationDays = this.prvViewModel.CreditExpirationDays;
                setting.GiftCardExpirationSpecificationType = this.prvViewModel.GiftCardExpirationSpecificationType;
                setting.GiftCardExpirationDays = this.prvViewModel.GiftCardExpirationDays;
                setting.TransferCreditExpirationSpecificationType = this.prvViewModel.TransferCreditExpirationSpecificationType;
                setting.TransferCreditExpirationDays = this.prvViewModel.TransferCreditExpirationDays;
                setting.TransferLimitedToUnlimitedAllowed = this.prvViewModel.TransferLimitedToUnlimitedAllowed;
                setting.CreditExpirationStart = this.prvViewModel.CreditExpirationStart;
                setting.CreditUsePriority = this.prvViewModel.CreditUsePriority;
                setting.ExtensionCreditAfterExpirationIsAllowed = this.prvViewModel.ExtensionCreditAfterExpirationIsAllowed;
                setting.ReturnCardCreditIsAllowed = this.prvViewModel.ReturnCardCreditIsAllowed;
                setting.AdvancedSchedulingStartDate = this.prvViewModel.AdvancedSchedulingStartDate;
                setting.DiscountPeriod = this.prvViewModel.DiscountPeriod;
                setting.MinItemTransactionInterval = this.prvViewModel.MinItemTransactionInterval;
                setting.KeepTemporalCreditAfterCreditExpiration = this.prvViewModel.KeepTemporalCreditAfterCreditExpiration;
                setting.IsBuffetPurchaseOnlyFromMainCredit = this.prvViewModel.IsBuffetPurchaseOnlyFromMainCredit;

                setting.CompanyName = this.prvViewModel.CompanyName;

                if (this.prvViewModel.DiscountStartDate != null)
                {
                    setting.DiscountStartDate = this.prvViewModel.DiscountStartDate.Value;
                }

                if (this.prvViewModel.DiscountEndDate != null)
                {
                    setting.DiscountEndDate = this.prvViewModel.DiscountEndDate.Value;
                }

                setting.DiscountPercent = this.prvViewModel.DiscountPercent;

                setting.MaxWrongPasswordCount = this.prvViewModel.MaxWrongPasswordCount;

                if (this.prvViewModel.ResetFailCountDuration.HasValue)
                {
                    setting.ResetFailCountDuration = this.prvViewModel.ResetFailCountDuration.Value;
                }

                if (this.prvViewModel.UserLockDuration.HasValue)
                {
                    setting.UserLockDuration = this.prvViewModel.UserLockDuration.Value;
                }

                // Tracks whether the machine-local choices differ from LocalSetting, so the local
                // data is saved only when something changed.
                var isLocalChanged = false;

                // The port comparison ignores case by lowering both sides. A null selection
                // against a non-empty stored port, or a selection against a null stored port, also
                // counts as a change.
                if ((this.prvViewModel.SelectedPort == null && !string.IsNullOrEmpty(LocalSetting.Instance.RFReaderPort)) ||
                    (this.prvViewModel.SelectedPort != null && LocalSetting.Instance.RFReaderPort == null) ||
                    (this.prvViewModel.SelectedPort != null && this.prvViewModel.SelectedPort.ToLower() != LocalSetting.Instance.RFReaderPort.ToLower()))
                {
                    isLocalChanged = true;
                }

                // The printer is compared by device ID against the stored nullable ID.
                if (this.prvViewModel.DefaultPrinter == null && LocalSetting.Instance.DefaultPrinterID != null ||
                    this.prvViewModel.DefaultPrinter != null && this.prvViewModel.DefaultPrinter.ID != LocalSetting.Instance.DefaultPrinterID)
                {
                    isLocalChanged = true;
                }

                // BeginInitialize is called before any IncreaseHandle and EndInitialize after the
                // last one, bracketing the requests registered with prvJob in this click.
                this.uxBusyIndicator.Show();
                this.prvJob.BeginInitialize();


                // The reader counts as unchanged when both values are null or both hold the same
                // non-null ID, and then no callback request is made. Otherwise the server is asked
                // to set the callback device to the chosen reader, or to null when none is
                // selected.
                if (this.prvViewModel.DefaultReader == null && LocalSetting.Instance.DefaultReaderID == null ||
                    this.prvViewModel.DefaultReader != null && this.prvViewModel.DefaultReader.ID == LocalSetting.Instance.DefaultReaderID && LocalSetting.Instance.DefaultReaderID != null)
                {
                }
                else
                {
                    // The handle is counted before the async call is issued, so the count already
                    // includes this request when its completion handler reports back.
                    this.prvJob.IncreaseHandle();
                    this.prvClientSocket.SetCallBackAsync(this.prvViewModel.DefaultReader == null ? null : (int?)this.prvViewModel.DefaultReader.ID, LocalSetting.Instance.CallBackAddress);

                    // The stored DefaultReaderID is not written here;
                    // prvClientSocket_SetCallBackCompleted saves it only after the server returns
                    // OK.
                    isLocalChanged = true;
                }

                if (isLocalChanged)
                {
                    // The port is stored lowercased, or as an empty string when none is selected,
                    // matching the case-insensitive comparison above.
                    LocalSetting.Instance.RFReaderPort = this.prvViewModel.SelectedPort == null ? string.Empty : this.prvViewModel.SelectedPort.ToLower();
                    LocalSetting.Instance.DefaultPrinterID = this.prvViewModel.DefaultPrinter == null ? null : (int?)this.prvViewModel.DefaultPrinter.ID;

                    LocalSetting.Instance.SaveData();
                }

                // The settings request is counted and sent on every save that passes validation,
                // so prvJob receives one request, or two when the reader changed.
                this.prvJob.IncreaseHandle();
                this.prvClientSocket.SetSettingsAsync(App.Token, setting);
                this.prvJob.EndInitialize();
            }
        }

        private void uxCancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window with a negative result; nothing is sent
            // to the server.
            this.DialogResult = false;
        }

        /// <summary>
        /// Reports to prvJob under the key SetCallBackCompleted in every branch, matching the
        /// IncreaseHandle call made before SetCallBackAsync.
        /// </summary>
        private void prvClientSocket_SetCallBackCompleted(object sender, ClientSocketClass.SetCallBackCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    // On success the accepted reader's ID, or null when the reader was cleared, is
                    // saved to LocalSetting.
                    this.prvJob.DecreseHandle("SetCallBackCompleted", null);

                    LocalSetting.Instance.DefaultReaderID = this.prvViewModel.DefaultReader == null ? null : (int?)this.prvViewModel.DefaultReader.ID;
                    LocalSetting.Instance.SaveData();
                }
                else if (e.Result == Result.DeviceDoesNotHaveCriteriaToBeCallBack)
                {
                    // For these two rejection results, the view model's reader selection is also
                    // cleared, so the window stops showing the device the server refused.
                    this.prvJob.DecreseHandle("SetCallBackCompleted", "دستگاه انتخاب شده شما توسط فرد دیگری قبلا  به عنوان دستگاه محلی انتخاب شده است");

                    this.prvViewModel.DefaultReader = null;
                }
                else if (e.Result == Result.ThereIsAlreadyAnotherStaticDeviceExists)
                {
                    this.prvJob.DecreseHandle("SetCallBackCompleted", "دستگاه انتخاب شده شما دیگر محلی نمی باشد، لطفا دستگاه دیگری را به عنوان محلی انتخاب نمایید");

                    this.prvViewModel.DefaultReader = null;
                }
                else
                {
                    // Any other result code is turned into text by App.GetMessage.
                    this.prvJob.DecreseHandle("SetCallBackCompleted", App.GetMessage(e.Result));
                }
            }
            else
            {
                // A non-null e.Error means the call itself failed, so a fixed connection error
                // message is reported instead of a result message.
                this.prvJob.DecreseHandle("SetCallBackCompleted", "خطای ارتباط با سرویس");
            }
        }

        /// <summary>
        /// First step of the load chain: fills the device lists and default selections, then
        /// requests the settings. On any failure an error box is shown and no settings request is
        /// sent, so the form keeps the view model's initial values.
        /// </summary>
        private void prvClientSocket_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    // Devices are split by DeviceType.CategoryID, and devices in any other
                    // category are dropped; each DeviceViewModel keeps the source device in
                    // Device.
                    this.prvViewModel.ReaderDevices = e.Devices.Where(n => n.DeviceType.CategoryID == DeviceReaderCategoryID).Select(n => new DeviceViewModel { ID = n.ID, Name = n.Name, IP = n.IP, Port = n.Port, Device = n }).ToObservableCollection();
                    this.prvViewModel.PrinterDevices = e.Devices.Where(n => n.DeviceType.CategoryID == DevicePrinterCategoryID).Select(n => new DeviceViewModel { ID = n.ID, Name = n.Name, IP = n.IP, Port = n.Port, Device = n }).ToObservableCollection();

                    // The stored IDs pick the initial selection; a null stored ID, or one no
                    // longer in the list, leaves the selection null.
                    this.prvViewModel.DefaultReader = this.prvViewModel.ReaderDevices.FirstOrDefault(n => n.ID == LocalSetting.Instance.DefaultReaderID && LocalSetting.Instance.DefaultReaderID != null);
                    this.prvViewModel.DefaultPrinter = this.prvViewModel.PrinterDevices.FirstOrDefault(n => n.ID == LocalSetting.Instance.DefaultPrinterID && LocalSetting.Instance.DefaultPrinterID != null);

                    // Shown again because Hide ran at the top of this handler;
                    // prvClientSocket_GetSettingsCompleted hides it once the settings arrive.
                    this.uxBusyIndicator.Show();
                    this.prvClientSocket.GetSettingsAsync(App.Token);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Reports to prvJob under the key SetSettingsCompleted: null on OK, the App.GetMessage
        /// text for any other result, or a connection message when e.Error is set.
        /// </summary>
        private void prvClientSocket_SetSettingsCompleted(object sender, ClientSocketClass.SetSettingsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != Result.OK)
                {
                    this.prvJob.DecreseHandle("SetSettingsCompleted", App.GetMessage(e.Result));
                }
                else
                {
                    this.prvJob.DecreseHandle("SetSettingsCompleted", null);
                }
            }
            else
            {
                this.prvJob.DecreseHandle("SetSettingsCompleted", "خطای ارتباط با سرویس");
            }
        }

        /// <summary>
        /// Last step of the load chain: copies the server settings into the view model so the bound
        /// controls show them. A failure shows an error box and leaves the view model as it was.
        /// </summary>
        private void prvClientSocket_GetSettingsCompleted(object sender, ClientSocketClass.GetSettingsCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    this.prvViewModel.GiftCreditSpecificationType = e.Setting.GiftCreditSpecificationType;

                    if (e.Setting.SpecialCreditGift != null)
                    {
                        // The captured counter numbers rows from 1, because ++i is evaluated once
                        // per projected entry: three entries get 1, 2 and 3.
                        var i = 0;
                        this.prvViewModel.CreditGifts = new Solmevel.Presentation.ObservableCollection<CreditViewModel>();
                        // Each dictionary entry becomes a row whose key is the amount and whose
                        // value, cast to long, goes into GiftAmont, the reverse of the conversion
                        // in uxRegister_Click.
                        this.prvViewModel.CreditGifts.AddRange(e.Setting.SpecialCreditGift.Select(n => new CreditViewModel(false) { NumberRow = ++i, SpecificAmount = n.Key, GiftAmont = (long)n.Value }));
                    }

                    this.prvViewModel.GiftCreditStartDate = e.Setting.GiftCreditStartDate;
                    this.prvViewModel.GiftCreditEndDate = e.Setting.GiftCreditEndDate;
                    this.prvViewModel.GiftCreditAmount = e.Setting.GiftCreditAmount;
                    this.prvViewModel.CreditExpirationSpecificationType = e.Setting.CreditExpirationSpecificationType;

                    // A null dictionary from the server leaves the existing CreditOriginals
                    // collection in place; the gift table above behaves the same way.
                    if (e.Setting.SpecialCreditExpiration != null)
                    {
                        var i = 0;
                        this.prvViewModel.CreditOriginals = new Solmevel.Presentation.ObservableCollection<CreditViewModel>();
                        this.prvViewModel.CreditOriginals.AddRange(e.Setting.SpecialCreditExpiration.Select(n => new CreditViewModel(false) { NumberRow = ++i, SpecificAmount = n.Key, GiftAmont = n.Value }));
                    }

                    this.prvViewModel.CreditExpirationDays = e.Setting.CreditExpirationDays;
                    this.prvViewModel.GiftCardExpirationSpecificationType = e.Setting.GiftCardExpirationSpecificationType;
                    this.prvViewModel.GiftCardExpirationDays = e.Setting.GiftCardExpirationDays;
                    this.prvViewModel.TransferCreditExpirationSpecificationType = e.Setting.TransferCreditExpirationSpecificationType;
                    this.prvViewModel.TransferCreditExpirationDays = e.Setting.TransferCreditExpirationDays;
                    this.prvViewModel.TransferLimitedToUnlimitedAllowed = e.Setting.TransferLimitedToUnlimitedAllowed;
                    this.prvViewModel.CreditExpirationStart = e.Setting.CreditExpirationStart;
                    this.prvViewModel.CreditUsePriority = e.Setting.CreditUsePriority;
                    this.prvViewModel.ExtensionCreditAfterExpirationIsAllowed = e.Setting.ExtensionCreditAfterExpirationIsAllowed;
                    this.prvViewModel.ReturnCardCreditIsAllowed = e.Setting.ReturnCardCreditIsAllowed;
                    this.prvViewModel.DiscountPeriod = e.Setting.DiscountPeriod;
                    this.prvViewModel.DiscountStartDate = e.Setting.DiscountStartDate;
                    this.prvViewModel.DiscountEndDate = e.Setting.DiscountEndDate;
                    this.prvViewModel.DiscountPercent = e.Setting.DiscountPercent;
                    this.prvViewModel.ResetFailCountDuration = e.Setting.ResetFailCountDuration;
                    this.prvViewModel.UserLockDuration = e.Setting.UserLockDuration;
                    this.prvViewModel.MaxWrongPasswordCount = e.Setting.MaxWrongPasswordCount;
                    // The shift bounds are loaded into the same view model fields that
                    // uxRegister_Click validates in pairs and checks for overlap.
                    this.prvViewModel.MorningFrom = e.Setting.MorningFrom;
                    this.prvViewModel.MorningTo = e.Setting.MorningTo;
                    this.prvViewModel.NoonFrom = e.Setting.NoonFrom;
                    this.prvViewModel.NoonTo = e.Setting.NoonTo;
                    this.prvViewModel.EveningFrom = e.Setting.EveningFrom;
                    this.prvViewModel.EveningTo = e.Setting.EveningTo;
                    this.prvViewModel.AdvancedSchedulingStartDate = e.Setting.AdvancedSchedulingStartDate;
                    this.prvViewModel.MinItemTransactionInterval = e.Setting.MinItemTransactionInterval;
                    this.prvViewModel.KeepTemporalCreditAfterCreditExpiration = e.Setting.KeepTemporalCreditAfterCreditExpiration;
                    this.prvViewModel.IsBuffetPurchaseOnlyFromMainCredit = e.Setting.IsBuffetPurchaseOnlyFromMainCredit;
                    this.prvViewModel.CompanyName = e.Setting.CompanyName;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
    }
}
