/*
 * Runs a two-step activation wizard in a Blazor page, where a null ActivationMode marks the first
 * step and true or false marks the second. Next advances from the first step, then either fetches
 * the third serial from a remote service (mode true) or takes it as typed (mode false). In both
 * modes it saves that serial with the first serial and reloads the app. CheckSerialNumber derives
 * the second serial from the first and must run before either activation path can pass its checks,
 * while Previous returns to the first step.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using Minolin.Core;
using Minolin.ParkingManagement.MicroService.Classes;
using Microsoft.AspNetCore.Components;
using Microsoft.FluentUI.AspNetCore.Components;
using static Microsoft.FluentUI.AspNetCore.Components.Icons.Filled.Size20;

namespace Minolin.ParkingManagement.MicroService.Components.Pages;

[Route("/Activation")]
public partial class Activation
{
    /// <summary>
    /// Only read when Next leaves the first step, so that step always enters mode true unless
    /// ActivationModeChanged alters ActivationMode afterwards.
    /// </summary>
    private bool _activationState = true;
    private string NextContent;
    private string PreviousContent;

    public bool _activateBTNIsLoading;

    /// <summary>
    /// Null marks the first step, true fetches the third serial remotely, and false expects the
    /// user to type it.
    /// </summary>
    public bool? ActivationMode { get; set; }
    public bool _nextDisabled { get; set; }
    public bool PreviousDisabled { get; set; } = true;
    public string FirstSerial { get; set; }
    public string SecondSerial { get; set; }
    public string ThirdSerial { get; set; }

    [Inject] private HttpClient Client { get; set; } = null;

    [Inject] private IDialogService DialogService { get; set; } = null;

    [Inject] private NavigationManager Navigator { get; set; } = null;

    protected override void OnInitialized()
    {
        // The button labels are set only while no mode is chosen, which is the state the page
        // starts in.
        if (!ActivationMode.HasValue)
        {
            NextContent = "بعدی";
            PreviousContent = "قبلی";
            StateHasChanged();
        }
    }

    /// <summary>
    /// Each press either advances from the first step or runs activation for the current mode, with
    /// shared state driving the wizard.
    /// </summary>
    private async void Next()
    {
        if (!ActivationMode.HasValue)
        {
            NextContent = "فعال سازی";
            PreviousDisabled = false;
            ActivationMode = _activationState;
            // Next stays disabled on the second step until CheckSerialNumber succeeds and
            // re-enables it.
            _nextDisabled = true;
            StateHasChanged();
            return;
        }

        if (ActivationMode.GetValueOrDefault())
        {
            // SecondSerial is filled only by CheckSerialNumber, so this requires an inquiry first.
            if (string.IsNullOrWhiteSpace(SecondSerial))
            {
                await DialogService.ShowWarningAsync("ابتدا سریال شماره یک را وارد و استعلام کنید");
                return;
            }

            _activateBTNIsLoading = true;
            HttpClient httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri("http://activation.vendor.example");
            try
            {
                // The second serial is sent as a query parameter, and the response body is read as
                // a JSON string into ThirdSerial.
                HttpResponseMessage response = await httpClient.GetAsync($"/api/palizactivation?serial={SecondSerial}");
                response.EnsureSuccessStatusCode();

                ThirdSerial = await response.Content.ReadFromJsonAsync<string>();

                AResult ar = ActivationHelper.SaveSerial(FirstSerial, ThirdSerial, Global.AbLimitation);

                if (ar == AResult.Success)
                {
                    // The globals are replaced only when the helper returns 0; otherwise they keep
                    // their earlier values, yet navigation still happens.
                    if (ActivationHelper.GetAbilitiesLimitations(Global.ProductID, Global.AbLimitation, out var abilities, out var limitiation) == 0)
                    {
                        Global.Abilities = abilities;
                        Global.Limitations = limitiation;
                    }

                    // forceLoad restarts the app so it loads again with the saved serial.
                    Navigator.NavigateTo("/", forceLoad: true);
                }
                else
                {
                    await DialogService.ShowWarningAsync($"خطا در ذخیره سازی سریال شماره سه. '{ar}'");
                }
            }
            catch (Exception ex)
            {
                await DialogService.ShowWarningAsync(ex.Message);
            }

            // Reached after success, a save failure, or any exception from the request or save, so
            // the loading flag is cleared in each case.
            _activateBTNIsLoading = false;
            StateHasChanged();
        }
        else if (ActivationMode == false)
        {
            string warning = string.Empty;
            // The checks run in order, so only the first missing value is reported.
            if (string.IsNullOrWhiteSpace(FirstSerial) || string.IsNullOrWhiteSpace(SecondSerial))
                warning = "ابتدا سریال شماره یک را وارد و استعلام کنید";
            else if (string.IsNullOrWhiteSpace(ThirdSerial))
                warning = "ابتدا سریال شماره سه را وارد کنید";
            
            if (!string.IsNullOrEmpty(warning))
            {
                await DialogService.ShowWarningAsync(warning);
                return;
            }

            _activateBTNIsLoading = true;
            AResult ar = ActivationHelper.SaveSerial(FirstSerial, ThirdSerial, Global.AbLimitation);

            if (ar == AResult.Success)
            {
                if (ActivationHelper.GetAbilitiesLimitations(Global.ProductID, Global.AbLimitation, out var abilities, out var limitiation) == 0)
                {
                    Global.Abilities = abilities;
                    Global.Limitations = limitiation;
                }

                Navigator.NavigateTo("/", forceLoad: true);
            }
            else
            {
                await DialogService.ShowWarningAsync($"خطا در ذخیره سازی سریال شماره سه. '{ar}'");
            }

            _activateBTNIsLoading = false;
            StateHasChanged();
        }
    }

    private void Previous()
    {
        PreviousDisabled = true;
        _nextDisabled = false;
        // Clearing the second serial forces a new inquiry before activating again.
        SecondSerial = string.Empty;

        ActivationMode = null;
        NextContent = "بعدی";
        StateHasChanged();
    }

    private void ActivationModeChanged(bool? state) => ActivationMode = state;

    private async void CheckSerialNumber()
    {
        if (string.IsNullOrWhiteSpace(FirstSerial))
        {
            await DialogService.ShowWarningAsync("ابتدا سریال شماره یک را وارد کنید");
            return;
        }

        try
        {
            // The second serial is computed locally from the first through the helper, with no
            // network request.
            AResult ar = ActivationHelper.GetSerialNoTwo(FirstSerial, out var snTwo);
            if (ar != AResult.Success)
            {
                await DialogService.ShowWarningAsync($"خطا در دریافت سریال شماره 2 '{ar}'");
                return;
            }

            SecondSerial = snTwo;
            _nextDisabled = false;
            StateHasChanged();
        }
        catch (Exception ex)
        {
            // The full exception text is shown here, whereas the online activation path shows only
            // the message.
            await DialogService.ShowWarningAsync(ex.ToString());
        }
    }
}
