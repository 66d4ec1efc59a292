/*
 * Keeps the operators list in step with the service. The list loads when the view model is built,
 * and the add and edit dialogs trigger a full reload when they return true. A confirmed delete
 * removes the user locally only after the service agrees. Password changes go through their own
 * dialog and never reload the list, and edit, password change and delete all need SelectedUser
 * first.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.View;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel;

/// <summary>
/// The operators tab: lists users (GET User), adds and edits them in UserWindow, changes a password in ChangePassword, removes them (DELETE User).
/// </summary>
public partial class UserUserControlViewModel : ObservableObject
{
    private readonly string _Path = "User";

    [ObservableProperty]
    private ObservableCollection<User>? _Users;

    [ObservableProperty]
    private User? _SelectedUser;

    public BusyIndicator BusyIndicator { get; }

    public UserUserControlViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        _ = GetUsers();
    }

    [RelayCommand]
    private async Task GetUsers()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<ObservableCollection<User>>(_Path);
        BusyIndicator.Hide();
        if (r.IsSuccess)
            Users = r.Value;
        else
            MessageBox.Show(r.Message);
    }

    [RelayCommand]
    private async Task AddUser()
    {
        // Passing null opens the dialog for a new user, and only a true result reloads.
        if (new UserWindow(null).ShowDialog() == true)
            await GetUsers();
    }

    [RelayCommand]
    private async Task EditUser()
    {
        if (SelectedUser == null)
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
        else if (new UserWindow(SelectedUser).ShowDialog() == true)
            await GetUsers();
    }

    [RelayCommand]
    private void ChangePassword()
    {
        if (SelectedUser == null)
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
        else
            new View.Windows.ChangePassword(SelectedUser).ShowDialog();
    }

    [RelayCommand]
    private async Task DeleteUser()
    {
        if (SelectedUser == null)
        {
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
            return;
        }
        // Any answer but Yes cancels the delete.
        if (MessageBox.Show("آیا از حذف داده اطمینان دارید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            return;
        // Sent as the userID query value; Users loses the entry only after success, so a failure
        // leaves the grid unchanged.
        var r = await Global.DeleteAsync<long>(_Path + "?userID", SelectedUser.ID);
        if (r.IsSuccess)
            Users?.Remove(SelectedUser);
        else
            MessageBox.Show(r.Message);
    }
}
