/*
 * Edits one parking floor. The constructor fills the number, letter range, alphabet and places
 * from an existing floor, if one is given. GetLetters turns the range into a list of letters, and
 * CreatePlaces replaces Places with one place per letter. OK creates the places first when there
 * are none, and closes with true only if some exist. Cancel closes with false.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

/// <summary>
/// A floor of a parking: its number and its places, one place per letter from StartLetter to
/// EndLetter (English or Persian letters). ParkingViewModel reads the result.
/// </summary>
public partial class ParkingFloorWindowViewModel : ObservableObject
{
    /// <summary>
    /// Split(' ') cuts this on single spaces, so one entry can be more than one character.
    /// </summary>
    private const string PersianLetters = "الف ب پ ت ث ج چ ح خ د ذ ر ز ژ س ش ص ض ط ظ ع غ ف ق ک گ ل م ن و ه ی";

    [ObservableProperty]
    private int _FloorNumber;

    [ObservableProperty]
    private string? _StartLetter;

    [ObservableProperty]
    private string? _EndLetter;

    /// <summary>
    /// True picks A to Z, false the Persian list.
    /// </summary>
    [ObservableProperty]
    private bool _LanguageMode = true;

    public ObservableCollection<ParkingPlace> Places { get; } = [];
    public BusyIndicator BusyIndicator { get; }
    private Window Window { get; }

    public event EventHandler<DialogEventArgs>? CloseWindow;

    public ParkingFloorWindowViewModel(ParkingFloor? floor, Window window, BusyIndicator busyIndicator)
    {
        Window = window;
        BusyIndicator = busyIndicator;
        if (floor != null)
        {
            FloorNumber = floor.Number;
            StartLetter = floor.StartChar;
            EndLetter = floor.EndChar;
            LanguageMode = floor.IsEnglishLetter;
            if (floor.Places != null)
                Places.AddRange(Global.DeepClone(floor.Places));
        }
    }

    /// <summary>
    /// The letters from start to end, both included; null when either is not a letter of the
    /// chosen alphabet or start comes after end.
    /// </summary>
    public List<string>? GetLetters()
    {
        var letters = LanguageMode
            ? Enumerable.Range('A', 26).Select(n => ((char)n).ToString()).ToList()
            : PersianLetters.Split(' ').ToList();
        // Trimming and upper-casing let " b" match "B"; a null or unknown letter gives -1, which
        // makes the result null.
        int start = letters.IndexOf(StartLetter?.Trim().ToUpperInvariant() ?? "");
        int end = letters.IndexOf(EndLetter?.Trim().ToUpperInvariant() ?? "");
        // Example: B to D gives start 1 and end 3, so GetRange(1, 3) returns B, C, D.
        return start < 0 || end < start ? null : letters.GetRange(start, end - start + 1);
    }

    [RelayCommand]
    private void CreatePlaces()
    {
        var letters = GetLetters();
        if (letters == null)
        {
            MessageBox.Show("حروف شروع و پایان را درست وارد کنید");
            return;
        }
        Places.Clear();
        // Names join the floor number and the letter: floor 2 with B to D gives 2B, 2C and 2D.
        Places.AddRange(letters.Select(n => new ParkingPlace { Name = FloorNumber + n }));
    }

    [RelayCommand]
    private void OK()
    {
        // If the letters are invalid, CreatePlaces shows its message, Places stays empty and the
        // window stays open.
        if (Places.Count == 0)
            CreatePlaces();
        if (Places.Count > 0)
            CloseWindow?.Invoke(this, new DialogEventArgs(true));
    }

    [RelayCommand]
    private void Cancel() => CloseWindow?.Invoke(this, new DialogEventArgs(false));
}
