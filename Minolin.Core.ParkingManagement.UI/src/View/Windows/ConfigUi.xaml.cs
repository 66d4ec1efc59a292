/*
 * Creates a ConfigUiViewModel that receives this window itself and serves as its DataContext.
 */
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class ConfigUi : Window
{
    #region Public Property(ies)

    public ConfigUiViewModel ViewModel { get; set; }

    #endregion Public Property(ies)

    #region Constructor(s)

    public ConfigUi()
    {
        InitializeComponent();

        ViewModel = new ConfigUiViewModel(this);

        DataContext = ViewModel;
    }

    #endregion Constructor(s)
}
