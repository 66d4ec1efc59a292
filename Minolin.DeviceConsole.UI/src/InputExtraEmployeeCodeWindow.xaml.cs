/*
 * Window code-behind that creates an InputEECodeViewModel for this window, sets it as DataContext
 * and reads back the codes it holds.
 */
using Solmevel.Presentation;
using System.Collections.Generic;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for InputExtraEmployeeCodeWindow.xaml
    /// </summary>
    public partial class InputExtraEmployeeCodeWindow : Window
    {
        InputEECodeViewModel prvInputEECodeViewModel;

        public IEnumerable<long> Codes
        {
            get
            {
                // Evaluated lazily: each enumeration walks the view model's Codes at that moment
                // and yields each item's Code.
                foreach (var item in prvInputEECodeViewModel.Codes)
                {
                    yield return item.Code;
                }
            }
        }

        public InputExtraEmployeeCodeWindow()
        {
            InitializeComponent();
            prvInputEECodeViewModel = new InputEECodeViewModel(this);
            DataContext = prvInputEECodeViewModel;
        }
    }
}
