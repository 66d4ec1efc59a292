/*
 * Backs a dialog for creating or editing a parking. The constructor copies an existing parking's
 * name, capacity, type, doors and floors into bindable state. Commands then add, edit and delete
 * doors and floors, keeping ParkingCapacity in step with the floors' place counts. OK validates
 * the input and either posts a new parking or puts an update through Global. Whether Parking is
 * null decides create versus update throughout, and the owning window closes through CloseWindow:
 * true after a successful save, false on cancel.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.View.Windows;
using Minolin.Core.Presentation.Controls;
using System.Collections.ObjectModel;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.ViewModel
{
    public partial class ParkingViewModel : ObservableValidator
    {
        [ObservableProperty]
        private string _ParkingName;
        /// <summary>
        /// Null while creating. When set, its ID is copied into new doors and floors, and OK sends
        /// a PUT instead of a POST.
        /// </summary>
        public Parking Parking { get; set; }
        public BusyIndicator BusyIndicator { get; set; }

        [ObservableProperty]
        private int _ParkingCapacity = 0;
        [ObservableProperty]
        private byte _ParkingType = 2;
        /// <summary>
        /// Route passed to both Global.PostAsync and Global.PutAsync.
        /// </summary>
        private readonly string _Path = "parking";
        public ParkingViewModel(Parking parking, BusyIndicator busyIndicator)
        {
            BusyIndicator = busyIndicator;
            // Values offered for ParkingType; the field defaults to 2 when no parking is given.
            Types = [0, 1, 2];
            if (parking != null)
            {
                Parking = parking;
                if (parking.Doors != null)
                {
                    // The doors and floors pass through Global.DeepClone into new collections, so
                    // adding or removing items here doesn't change parking.Doors or
                    // parking.Floors.
                    Doors = new ObservableCollection<ParkingDoor>(Global.DeepClone(parking.Doors));
                    OnPropertyChanged(nameof(Doors));
                }
                if (parking.Floors != null)
                {
                    Floors = new ObservableCollection<ParkingFloor>(Global.DeepClone(parking.Floors));
                    OnPropertyChanged(nameof(Floors));
                }
                // Capacity is taken as stored rather than recomputed from the floors; the floor
                // commands later adjust it incrementally.
                ParkingCapacity = parking.Capacity;
                ParkingName = parking.Name;
                ParkingType = parking.Type;
            }
            else
            {
                // Without a parking, both collections start empty, so validation in OK begins from
                // zero doors.
                Doors = [];
                Floors = [];
            }

        }


        /// <summary>
        /// Raised with a null sender; the argument carries true after a successful save and false
        /// from Cancel.
        /// </summary>
        public event EventHandler<DialogEventArgs> CloseWindow;
        public ObservableCollection<ParkingDoor> Doors { get; set; }
        public ObservableCollection<ParkingFloor> Floors { get; set; }
        public ObservableCollection<byte> Types { get; }
        [RelayCommand]
        private void AddDoor()
        {
            if (Doors == null)
            {
                Doors = [];
                OnPropertyChanged(nameof(Doors));
            }

            // New doors start with ID 0. ParkingID is filled here only when editing an existing
            // parking; otherwise OK sets it after a successful POST.
            ParkingDoor door = new()
            {
                ID = 0
            };

            if (Parking == null)
            {
                Doors?.Add(door);
            }
            else
            {
                door.ParkingID = Parking.ID;
                Doors?.Add(door);
            }
        }
        [RelayCommand]
        private void DeleteDoor(ParkingDoor door)
        {
            Doors?.Remove(door);
        }
        [RelayCommand]
        private void AddFloor()
        {
            // Passing null opens the floor dialog empty, and a floor is built from its view model
            // only when the dialog returns true.
            ParkingFloorWindow parkingFloorWindow = new(null);

            if (parkingFloorWindow.ShowDialog() == true)
            {
                ParkingFloor parkingFloor = new()
                {
                    ID = 0,
                    StartChar = parkingFloorWindow.ViewModel.StartLetter,
                    EndChar = parkingFloorWindow.ViewModel.EndLetter,
                    IsEnglishLetter = parkingFloorWindow.ViewModel.LanguageMode,
                    Number = parkingFloorWindow.ViewModel.FloorNumber,
                    ParkingID = 0,
                    PlaceCount = parkingFloorWindow.ViewModel.Places.Count,
                    Places = parkingFloorWindow.ViewModel.Places.ToList(),
                };
                if (Parking != null)
                {
                    parkingFloor.ParkingID = Parking.ID;
                }
                if (Floors == null)
                {
                    Floors = [];
                    OnPropertyChanged(nameof(Floors));
                }
                Floors.Add(parkingFloor);
                // Capacity grows by the new floor's place count, e.g. 20 plus a 15-place floor
                // gives 35.
                ParkingCapacity += parkingFloor.Places.Count;
            }
        }
        [RelayCommand]
        private void EditFloor(ParkingFloor floor)
        {
            ParkingFloorWindow parkingFloorWindow = new(floor);

            if (parkingFloorWindow.ShowDialog() == true)
            {
                // A new object replaces the edited floor instead of mutating it, keeping the
                // original floor's ID.
                ParkingFloor parkingFloor = new()
                {
                    ID = floor.ID,
                    StartChar = parkingFloorWindow.ViewModel.StartLetter,
                    EndChar = parkingFloorWindow.ViewModel.EndLetter,
                    IsEnglishLetter = parkingFloorWindow.ViewModel.LanguageMode,
                    Number = parkingFloorWindow.ViewModel.FloorNumber,
                    ParkingID = Parking?.ID ?? 0,
                    PlaceCount = parkingFloorWindow.ViewModel.Places.Count,
                    Places = parkingFloorWindow.ViewModel.Places.ToList(),
                };
                // The replacement is appended before the old floor is removed, so an edited floor
                // moves to the end of the list. Capacity shifts by the difference, e.g. 30 with a
                // floor going from 10 to 12 places becomes 42, then 32.
                Floors?.Add(parkingFloor);
                ParkingCapacity += parkingFloor.Places.Count;
                Floors?.Remove(floor);
                if (floor.Places != null)
                {
                    ParkingCapacity -= floor.Places.Count;
                }
            }
        }
        [RelayCommand]
        private void DeleteFloor(ParkingFloor floor)
        {
            Floors?.Remove(floor);
            // Floors without a Places list leave the capacity unchanged.
            if (floor.Places != null)
            {
                ParkingCapacity -= floor.Places.Count;
            }
        }
        [RelayCommand]
        async Task OK()
        {
            // Evaluated before the checks: true when any door has a blank name, null when Doors is
            // null.
            bool? doorName = Doors?.Where(n => string.IsNullOrWhiteSpace(n.Name)).Any();

            // The checks run in order and only the first failure is shown; nothing is saved in
            // that case.
            if (string.IsNullOrWhiteSpace(ParkingName))
            {
                MessageBox.Show("نام پارکینگ را وارد کنید", "خطا");
            }
            else if (!int.TryParse(ParkingCapacity.ToString(), out _))
            {
                MessageBox.Show("ظرفیت پارکینگ را به عدد وارد کنید", "خطا");
            }
            else if (Doors == null || Doors.Count == 0)
            {
                MessageBox.Show("حداقل دو درب ورود و خروج تعریف کنید", "خطا");
            }
            else if (doorName == true)
            {
                MessageBox.Show("نام درب نمی تواند خالی باشد", "خطا");
            }
            else if (!Doors?.Any(n => n.Type == 0) == true)
            {
                MessageBox.Show("یک درب از نوع ورود تعریف کنید");
            }
            else if (!Doors?.Any(n => n.Type == 1) == true)
            {
                MessageBox.Show("یک درب از نوع خروج تعریف کنید");
            }
            else
            {
                // The payload gets new lists over the current collections. ID 0 stays for creation
                // and is replaced with the existing ID for an update.
                Parking p = new()
                {
                    ID = 0,
                    Name = ParkingName,
                    Capacity = ParkingCapacity,
                    Doors = Doors?.ToList(),
                    Floors = Floors?.ToList(),
                    Type = ParkingType
                };

                if (Parking == null)
                {
                    BusyIndicator.Show();
                    // A successful POST returns the new parking's ID in r.Value.
                    Global.Result<long> r = await Global.PostAsync<long>(p, _Path);
                    BusyIndicator.Hide();
                    if (r.IsSuccess)
                    {
                        // The new ID is written into the parking and into every door and floor
                        // before it becomes Parking.
                        p.ID = r.Value;
                        if (p.Floors != null)
                        {
                            foreach (ParkingFloor item in p.Floors)
                            {
                                item.ParkingID = p.ID;
                            }
                        }
                        if (p.Doors != null)
                        {
                            foreach (ParkingDoor item in p.Doors)
                            {
                                item.ParkingID = p.ID;
                            }
                        }

                        Parking = p;
                        CloseWindow?.Invoke(null, new DialogEventArgs(true));
                    }
                    else
                    {
                        // On failure the dialog stays open and shows the returned message.
                        MessageBox.Show(r.Message);
                    }
                }
                else
                {
                    // The update keeps the existing ID. Parking itself is not replaced, so it
                    // still holds the values it had when the dialog opened.
                    p.ID = Parking.ID;
                    BusyIndicator.Show();
                    // Only IsSuccess and Message of the PUT result are used.
                    Global.Result r = await Global.PutAsync<long>(p, _Path);
                    BusyIndicator.Hide();
                    if (r.IsSuccess)
                    {
                        CloseWindow?.Invoke(null, new DialogEventArgs(true));
                    }
                    else
                    {
                        MessageBox.Show(r.Message);
                    }
                }
            }
        }
        [RelayCommand]
        private void Cancel()
        {
            CloseWindow?.Invoke(null, new DialogEventArgs(false));
        }
    }
}
