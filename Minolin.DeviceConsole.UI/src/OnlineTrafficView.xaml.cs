/*
 * Hosts the online traffic list alongside a separate picture window. Whenever the view model
 * reports a non-null SelectedTraffic, that entry's face shot is pushed into the picture window and
 * a flag is set. The next time the picture window is activated, this window reactivates itself
 * once and clears the flag, so focus goes back to the list.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for OnlineTrafficView.xaml
    /// </summary>
    public partial class OnlineTraffic : Window
    {
        #region Fields

        private OnlineTrafficViewModel prvViewModel;
        /// <summary>
        /// This flag is true only between a non-null selection and the next picture window
        /// activation. Later activations leave focus where it is.
        /// </summary>
        private bool prvIsLostActivate;
        private TrafficPictuerWindow prvTrafficPictuer;

        #endregion Fields

        #region Constructors

        public OnlineTraffic()
        {
            InitializeComponent();
            prvViewModel = new OnlineTrafficViewModel(this);
            prvTrafficPictuer = new TrafficPictuerWindow();

            prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;
            prvTrafficPictuer.Activated += prvTrafficPicture_Activated;

            DataContext = prvViewModel;
        }

        #endregion Constructors

        #region Methods

        private void prvTrafficPicture_Activated(object sender, EventArgs e)
        {
            if (prvIsLostActivate)
            {
                GetWindow(this)?.Activate();
                prvIsLostActivate = false;
            }
        }

        private void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(prvViewModel.SelectedTraffic))
            {
                // Clearing the selection sends no image, so the picture window keeps showing the
                // previous face shot.
                if (prvViewModel.SelectedTraffic != null)
                {
                    prvIsLostActivate = true;
                    prvTrafficPictuer.SetImage(prvViewModel.SelectedTraffic.FaceShot);
                }
            }
        }
        #endregion Methods
    }
}
