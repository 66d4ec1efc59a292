using Minolin.Core.ParkingManagement.UI.Model;

namespace Minolin.Core.ParkingManagement.UI.Classes;

/// <summary>
/// How a dialog closed: true when its work was saved.
/// </summary>
public class DialogEventArgs(bool state) : EventArgs
{
    public bool State { get; } = state;
}

/// <summary>
/// The customer picked in a SearchUserControl.
/// </summary>
public class CustomerEventArgs(Customer customer) : EventArgs
{
    public Customer Customer { get; } = customer;
}
