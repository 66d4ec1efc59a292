/*
 * Models one selectable, closable tab; the constructor's action becomes the Close command, and the
 * toolkit generates change-notifying IsSelected and Visible properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel
{
    public partial class Tab(Action action) : ObservableObject
    {
        [ObservableProperty]
        private bool _IsSelected;
        [ObservableProperty]
        private Visibility _Visible = Visibility.Visible;

        /// <summary>
        /// Unlike the generated properties, Header and Content raise no change notifications when
        /// set.
        /// </summary>
        public String Header { get; set; }
        public UserControl Content { get; set; }
        /// <summary>
        /// Built once from the constructor's action and cannot be replaced later.
        /// </summary>
        public RelayCommand Close { get; } = new(action);
    }
}
