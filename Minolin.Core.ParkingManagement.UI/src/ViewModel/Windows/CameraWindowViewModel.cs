/*
 * Loads the cameras of the parking chosen in user settings and plays the selected camera's stream
 * in a LibVLC video view. The constructor starts an asynchronous load that queries the server for
 * that parking's devices. It adds one Camera per device through the dispatcher and then raises a
 * change notification for the list. Assigning SelectedCamera tears down the current player and
 * LibVLC instance. If the new camera has a URL, it creates fresh ones bound to the view. Camera is
 * a plain name and URL pair.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using LibVLCSharp.Shared;
using LibVLCSharp.WPF;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows
{
    public class CameraWindowViewModel : ObservableObject
    {
        /// <summary>
        /// These are recreated on every selection and owned here; both are null while no stream is
        /// playing.
        /// </summary>
        LibVLC _libVLC;
        MediaPlayer _mediaPlayer;
        readonly VideoView videoView;
        Camera _SelectedCamera;
        Dispatcher _dispatcher;
        /// <summary>
        /// The setter restarts playback even when the same camera is assigned again, because it
        /// always calls SelectedCameraChanged.
        /// </summary>
        public Camera SelectedCamera { get => _SelectedCamera; set { _SelectedCamera = value; SelectedCameraChanged(); } }

        public ObservableCollection<Camera> Cameras { get; set; } = new ();
        
        public CameraWindowViewModel(VideoView videoView, Dispatcher dispatcher)
        {
            this._dispatcher = dispatcher;
            this.videoView = videoView;
            UpdateList();
        }
        
        void SelectedCameraChanged()
        {
            if (_mediaPlayer != null)
            {
                // The player is detached from the view first, so the view is not left holding a
                // player that is then stopped and disposed.
                videoView.MediaPlayer = null;
                _mediaPlayer.Stop();
                _mediaPlayer.Dispose();
                _mediaPlayer = null;
            }
            _libVLC?.Dispose();
            _libVLC = null;
            // A null selection or an empty Url ends here, leaving the view with no player after
            // the teardown above.
            if (string.IsNullOrEmpty(SelectedCamera?.Url)) return;

            _libVLC = new LibVLC();
            _mediaPlayer = new MediaPlayer(_libVLC);

            videoView.MediaPlayer = _mediaPlayer;
            using var media = new Media(_libVLC, new Uri(SelectedCamera.Url));
            _mediaPlayer.Play(media);
            
        }

        async void UpdateList()
        {
            if (UserSettings.Instanse.SelectedParkingID.HasValue)
            {
                // This local Cameras shadows the property, so the collection is reached as
                // this.Cameras below.
                var Cameras = await Global.GetAsync<List<Device>>($"Device/GetParkingCameras?ParkingID={UserSettings.Instanse.SelectedParkingID}");
                if (Cameras.IsSuccess)
                {
                    if (Cameras.Value != null)
                    {
                        foreach (var camera in Cameras.Value)
                        {
                            // Each add goes through the dispatcher so the bound collection is
                            // changed on the dispatcher's thread.
                            await _dispatcher.InvokeAsync(() =>
                            {
                                // Url is the device's first parameter value as text, or null when
                                // the device has no parameters.
                                this.Cameras.Add(new Camera() { Name = camera.Name, Url = camera.Parameters?.FirstOrDefault()?.ParameterValue?.ToString() });
                            });
                        }

                        OnPropertyChanged(nameof(this.Cameras));
                    }
                }
            }
            else MessageBox.Show("در قسمت تنظیمات سیستم اطلاعات خواسته شده را تکمیل کنید");
        }
    }

    public class Camera
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
