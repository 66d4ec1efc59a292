/*
 * Loads the web service address and port from appSettings.json in the application folder into two
 * bindable properties. Two commands then close the host window with a true or false dialog result.
 * The constructor keeps the window it is given so that the commands can close it later.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows
{
    public partial class ConfigUiViewModel : ObservableObject
    {
        #region Fields
        [ObservableProperty]
        private string _IP;
        [ObservableProperty]
        private string _Port;

        #endregion

        #region Properties
        private Window MainWindow { get; set; }
        #endregion

        #region Constructor
        public ConfigUiViewModel(Window window)
        {
            MainWindow = window;

            string appSettings = Path.Combine(AppContext.BaseDirectory, "appSettings.json");
            // The file is read while the view model is being built, so a missing or unreadable
            // file throws here and no view model is created.
            var json = File.ReadAllText(appSettings);
            dynamic jsonObject = JsonConvert.DeserializeObject(json);

            if (jsonObject != null)
            {
                // Both values come from the IPAddress and Port keys under the WebService section
                // of the parsed JSON.
                IP = jsonObject["WebService"]["IPAddress"];
                Port = jsonObject["WebService"]["Port"];
            }

        }
        #endregion

        #region Commands
        [RelayCommand]
        private void OK()
        {
            // OK does not save the edited IP or Port values. It only tells the code that opened
            // the dialog that the user accepted.
            MainWindow.DialogResult = true;
            MainWindow.Close();
        }

        [RelayCommand]
        private void Cancel()
        {
            MainWindow.DialogResult = false;
            MainWindow.Close();
        }
        #endregion
    }
}
