/*
 * Edits the card layout the server keeps: how many fingerprints a card holds, the card size, and a
 * key for each sector. The constructor fetches the current pattern, and its completion handler
 * builds a CardPatternViewModel and binds it to the window. CardPatternViewModel recalculates card
 * size and the sector list whenever the finger count changes. It also enables or disables the
 * per-sector key fields when one key serves all sectors. Saving checks that every sector has a
 * key, sends the pattern back, and closes the window with DialogResult true once the server
 * accepts it.
 */
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using static Minolin.DeviceConsole.ClientSocket.ClientSocketClass;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for CardPattern.xaml
    /// </summary>
    public partial class CardPattern : Window
    {
        ClientSocketClass prvClientSocket;
        CardPatternViewModel prvViewModel;
        public CardPattern( )
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.GetCardPatternCompleted += PrvClientSocket_GetCardPatternCompleted;
            prvClientSocket.SetCardPatternCompleted += PrvClientSocket_SetCardPatternCompleted;
            // The busy indicator stays up until a completion handler hides it, whatever the
            // outcome.
            prvClientSocket.GetCardPatternAsync(App.Token);
            uxBusyIndicator.Show();
        }

        /// <summary>
        /// Closes the window only on success. A failed result is shown through Helper.GetMessage
        /// and a connection error with a generic message, and in both cases the window stays open
        /// for another try.
        /// </summary>
        private void PrvClientSocket_SetCardPatternCompleted(object sender, ClientSocketClass.SetCardPatternCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    DialogResult = true;
                
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Builds the view model from the server's pattern, or binds a default model when none
        /// comes back or building it throws, so prvViewModel is non-null after any successful
        /// reply.
        /// </summary>
        private void PrvClientSocket_GetCardPatternCompleted(object sender, ClientSocketClass.GetCardPatternCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    try
                    {
                        if (e.CardPattern != null)
                        {
                            prvViewModel = new CardPatternViewModel();
                            prvViewModel.CardSize = e.CardPattern.CardSize;
                            prvViewModel.FingerPrintCount = e.CardPattern.FingerPrintCount;
                            // Sectors is assigned after FingerPrintCount, so the received sectors
                            // replace whatever list OnPropertyChanged builds for that finger
                            // count; each key field starts enabled.
                            prvViewModel.Sectors = new Solmevel.Presentation.ObservableCollection<SectorViewModel>();
                            prvViewModel.Sectors.AddRange(e.CardPattern.Sectors.Select(n => new SectorViewModel() { KeyType = n.KeyType, KeyValue= n.KeyValue, SectorNumber= n.SectorNumber, IsEnableKeyValue=true }));
                        }
                        this.DataContext = prvViewModel;

                        
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are only logged; the fallback below still gives the window a
                        // model to bind.
                        Program.Logger.AddLog($"CardPattern Deserialize", ex, Solmevel.LoggingLevel.Normal);
                    }
                    if (prvViewModel==null)
                    {
                        prvViewModel = new CardPatternViewModel();
                        this.DataContext = prvViewModel;
                    }
                   
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_ConnectinonError, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            uxBusyIndicator.Hide();
        }

        private void uxCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void uxSaveAndExit_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved until a reply has produced a view model.
            if (prvViewModel == null)
                return;
            // With one key for all sectors, the first sector's key is copied to every sector. This
            // assumes at least one sector, since First throws on an empty list.
            if (prvViewModel.KeyForAllSector)
            {
                var firstSector = prvViewModel.Sectors.First();
                foreach (var sector in prvViewModel.Sectors)
                {
                    sector.KeyValue = firstSector.KeyValue;
                }
            }


            // Every sector needs a key before anything is sent; otherwise an error message is
            // shown and the window stays open.
            if (!prvViewModel.Sectors.Any(n => n.KeyValue == null))
            {
                var cardPatternViewmodel = prvViewModel.Clone() as CardPatternViewModel;
                foreach (var sector in cardPatternViewmodel.Sectors)
                {
                    sector.KeyValueValid = null;
                }
                // The request is built from prvViewModel directly and carries sector number, key
                // type and key value for each sector.
                var cardPattern = new Minolin.DeviceConsole.ClientSocket.CardPattern();
                cardPattern.FingerPrintCount = prvViewModel.FingerPrintCount;
                cardPattern.CardSize = prvViewModel.CardSize;
                cardPattern.Sectors = prvViewModel.Sectors.Select(n => new Sector() { KeyType = n.KeyType, SectorNumber = n.SectorNumber, KeyValue = n.KeyValue }).ToList();
                
                prvClientSocket.SetCardPatternAsync(App.Token, cardPattern);
                uxBusyIndicator.Show();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Resource.Properties.Resources.Err_CompleteData, Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
    }
    /// <summary>
    /// Holds the editable pattern: finger count, card size, whether one key serves all sectors, the
    /// sector list, and the finger counts offered, 1 to 10.
    /// </summary>
    [Serializable]
    public class CardPatternViewModel : PresentationEntity
    {
        public CardPatternViewModel()
        {

            // Sectors is created before FingerPrintCount is set, because the FingerPrintCount
            // branch of OnPropertyChanged reads Sectors.Count.
            Sectors = new Solmevel.Presentation.ObservableCollection<SectorViewModel>();
            FingerCounts = new System.Collections.ObjectModel.ObservableCollection<byte>();
            FingerCounts.Clear();
            for (int i = 0; i<10; i++)
            {
                FingerCounts.Add((byte)(i+1));
            }
            // By the calculation in OnPropertyChanged, one finger gives 9 sectors on a size-1
            // card.
            FingerPrintCount = 1;
        }

        public byte FingerPrintCount
        {
            get { return GetValue<byte>(nameof(FingerPrintCount)); }
            set { SetValue(nameof(FingerPrintCount), value); }
        }

        public byte CardSize
        {
            get { return GetValue<byte>(nameof(CardSize)); }
            set { SetValue(nameof(CardSize), value); }
        }

        public bool KeyForAllSector
        {
            get { return GetValue<bool>(nameof(KeyForAllSector)); }
            set { SetValue(nameof(KeyForAllSector), value); }
        }

        public Solmevel.Presentation.ObservableCollection<SectorViewModel> Sectors
        {
            get { return GetValue<Solmevel.Presentation.ObservableCollection<SectorViewModel>>(nameof(Sectors)); }
            set { SetValue(nameof(Sectors), value); }
        }
        public System.Collections.ObjectModel.ObservableCollection<byte> FingerCounts
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<byte>>(nameof(FingerCounts)); }
            set { SetValue(nameof(FingerCounts), value); }
        }

        /// <summary>
        /// Keeps card size and sectors consistent with the finger count, and the key fields
        /// consistent with KeyForAllSector. The change is passed on to base only afterwards, so
        /// listeners see the updated values.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "FingerPrintCount")
            {
                int sectorcount = 0;
                // Each finger counts as 400 bytes, and below 1488 bytes every 48 bytes, rounded
                // up, is one sector. For example, 1 finger gives 400 bytes, 9 sectors and size 1;
                // 3 fingers give 1200 bytes, 25 sectors and size 2.
                int byteCount = 400 * FingerPrintCount;

                if (byteCount < 720)//1kb
                {
                    sectorcount = (byteCount / 48) + ((byteCount % 48) > 0 ? 1 : 0);
                    CardSize = 1;
                }
                else if (byteCount < 1488)//2kb
                {
                    sectorcount = (byteCount / 48) + ((byteCount % 48) > 0 ? 1 : 0);
                    CardSize = 2;
                }
                else if (byteCount < 3408)//4kb
                {
                    // From 1488 bytes on, 31 sectors are counted and every further 240 bytes,
                    // rounded up, adds one. For example, 4 fingers: 1600 − 1488 = 112, one more
                    // sector, 32 in all, size 4; 10 fingers: 4000 − 1488 = 2512, 11 more, 42 in
                    // all, size 8.
                    sectorcount = (((byteCount - 1488) / 240) + (((byteCount - 1488) % 240) > 0 ? 1 : 0)) + 31;
                    CardSize = 4;
                }
                else if (byteCount < 7248)//8kb
                {
                    sectorcount = (((byteCount - 1488) / 240) + (((byteCount - 1488) % 240) > 0 ? 1 : 0)) + 31;
                    CardSize = 8;
                }
                // At 7248 bytes or more no branch matches, so sectorcount stays 0, CardSize keeps
                // its old value and Sectors becomes empty.
                var sectors = new Solmevel.Presentation.ObservableCollection<SectorViewModel>();
                for (int i = 0; i < sectorcount; i++)
                {
                    // Sector numbers start at 1. An existing key is kept by position, sectors
                    // beyond the old list get a new six-byte array, and only the first sector
                    // stays editable when one key serves all sectors.
                    sectors.Add(new SectorViewModel() { SectorNumber = (byte)(i + 1), IsEnableKeyValue = i > 0 ? !KeyForAllSector : true, KeyValue = Sectors.Count > i ? Sectors[i].KeyValue : new byte[6] });
                }


                Sectors = sectors;
            }
            // Turning KeyForAllSector on disables every key field but the first; turning it off
            // enables them all.
            if (arg.PropertyName == "KeyForAllSector")
            {
                bool first = true;

                foreach (var sector in Sectors)
                {
                    if (!first)
                        sector.IsEnableKeyValue = !KeyForAllSector;
                    first = false;
                }
            }
            base.OnPropertyChanged(arg);
        }
    }
}
