/*
 * Shows the camera window. A CameraWindowViewModel receives the uxVideoView control and this
 * window's Dispatcher and becomes the DataContext.
 */
using System.Windows;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class CameraWindow : Window
{
    #region Public Property(ies)

    public CameraWindowViewModel ViewModel { get; set; }

    #endregion Public Property(ies)

    #region Constructor(s)

    public CameraWindow()
    {
        InitializeComponent();

        ViewModel = new CameraWindowViewModel(uxVideoView, Dispatcher);

        DataContext = ViewModel;
    }

    #endregion Constructor(s)
}
