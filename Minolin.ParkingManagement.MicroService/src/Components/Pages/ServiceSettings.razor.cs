/*
 * Renders a settings form for a service endpoint and its login details, built by hand with
 * RenderTreeBuilder, with all values held in one ServiceConfig record. OnInitializedAsync fetches
 * the current record over HTTP. Each field's ValueChanged replaces the record with a copy carrying
 * the new value, and SaveAsync PUTs the whole record back. The layout nests fragments: a centred
 * card, a vertical stack, a two-item grid with the connection and login columns, then the save and
 * cancel buttons. Load and save errors are shown in an error dialog instead of propagating to the
 * caller.
 */
using System.Net.Http.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FluentUI.AspNetCore.Components;
using Minolin.ParkingManagement.Definition;

namespace Minolin.ParkingManagement.MicroService.Components.Pages;

[Route("/ServiceSettings")]
public class ServiceSettings : ComponentBase
{

    /// <summary>
    /// This comes from an enclosing FluentDialog. CancelAsync only acts when the page is hosted
    /// inside one.
    /// </summary>
    [CascadingParameter]
    public FluentDialog Dialog { get; set; } = null!;

    /// <summary>
    /// The relative paths used in OnInitializedAsync and SaveAsync are resolved against this
    /// client's base address.
    /// </summary>
    [Inject]
    HttpClient Client { get; set; } = null!;
    [Inject]
    IDialogService DialogService { get; set; } = null!;
    [Inject]
    ILocalStorageService _localstorage { get; set; } = null!;

    /// <summary>
    /// Placeholder record that is rendered until OnInitializedAsync replaces it. Because
    /// Authentication starts false, the user name and password fields start enabled.
    /// </summary>
    public ServiceConfig ServiceConfig { get; set; } = new("",0,"",false,"","");


    /// <summary>
    /// Only the outer centring div and the fixed-size card are built here. The card's body is
    /// handed over as the RenderTreeBuilder method group RenderCardContent, which becomes a
    /// RenderFragment.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "display:flex;align-items:center;justify-content:center;flex-direction:column;height:100%");
        builder.OpenComponent<FluentCard>(2);
        builder.AddComponentParameter(3, "Style", "width:500px;height:400px;margin:auto;");
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)RenderCardContent);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Each nested lambda gets its own builder for a child-content frame, so its sequence numbers
    /// restart at 0 without clashing with the enclosing ones. They must stay constant literals per
    /// call site so Blazor's diff can match frames between renders.
    /// </summary>
    private void RenderCardContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<FluentStack>(0);
        builder.AddComponentParameter(1, "Orientation", Orientation.Vertical);
        builder.AddComponentParameter(2, "HorizontalAlignment", HorizontalAlignment.Center);
        builder.AddComponentParameter(3, "VerticalAlignment", VerticalAlignment.Center);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content =>
        {
            RenderDivider(content, 0);
            content.AddMarkupContent(1, "<br>");

            content.OpenComponent<FluentGrid>(2);
            content.AddComponentParameter(3, "Spacing", 2);
            content.AddComponentParameter(4, "ChildContent", (RenderFragment)(grid =>
            {
                // Both grid items use the same helper, so the caller's sequence (0, 1) is what
                // distinguishes them inside the grid.
                RenderGridItem(grid, 0, RenderConnectionFields);
                RenderGridItem(grid, 1, RenderLoginFields);
            }));
            content.CloseComponent();

            content.OpenComponent<FluentStack>(5);
            content.AddComponentParameter(6, "VerticalAlignment", VerticalAlignment.Center);
            content.AddComponentParameter(7, "HorizontalAlignment", HorizontalAlignment.Right);
            content.AddComponentParameter(8, "ChildContent", (RenderFragment)(buttons =>
            {
                buttons.OpenComponent<FluentButton>(0);
                buttons.AddComponentParameter(1, "Appearance", (Appearance?)Appearance.Accent);
                // Creating the callback with this as receiver makes the component re-render after
                // SaveAsync finishes.
                buttons.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
                buttons.AddComponentParameter(3, "ChildContent", (RenderFragment)(b => b.AddContent(0, "ذخیره")));
                buttons.CloseComponent();

                buttons.OpenComponent<FluentButton>(4);
                buttons.AddComponentParameter(5, "Appearance", (Appearance?)Appearance.Neutral);
                // CancelAsync is a no-op when the page is not hosted in a dialog; see its null
                // check.
                buttons.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelAsync));
                buttons.AddComponentParameter(7, "ChildContent", (RenderFragment)(b => b.AddContent(0, "انصراف")));
                buttons.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wrapping the component in a region gives its internal sequence numbers (0 to 4) their own
    /// scope. That lets the helper be called repeatedly under one parent, with only the outer
    /// sequence argument told apart.
    /// </summary>
    private static void RenderGridItem(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<FluentGridItem>(0);
        builder.AddComponentParameter(1, "xs", (int?)12);
        builder.AddComponentParameter(2, "Style", "display:grid");
        builder.AddComponentParameter(3, "Justify", (JustifyContent?)JustifyContent.Center);
        builder.AddComponentParameter(4, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Unlike the region-based helpers, this one writes directly into the caller's sequence space.
    /// The component takes sequence and its Orientation parameter takes sequence + 1.
    /// </summary>
    private static void RenderDivider(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<FluentDivider>(sequence);
        builder.AddComponentParameter(sequence + 1, "Orientation", (Orientation?)Orientation.Horizontal);
        builder.CloseComponent();
    }

    /// <summary>
    /// Fixes each column at 265px wide and stacks the rows passed in as a fragment vertically.
    /// </summary>
    private static void RenderFieldColumn(RenderTreeBuilder builder, int sequence, RenderFragment rows)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<FluentStack>(0);
        builder.AddComponentParameter(1, "Orientation", Orientation.Vertical);
        builder.AddComponentParameter(2, "HorizontalAlignment", HorizontalAlignment.Center);
        builder.AddComponentParameter(3, "Width", "265px");
        builder.AddComponentParameter(4, "ChildContent", rows);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Lays out one label followed by the caller's field fragment, aligned to the right. Its region
    /// keeps the 0 to 4 numbering local, so rows can be numbered 0, 1, 2 by the caller.
    /// </summary>
    private static void RenderRow(RenderTreeBuilder builder, int sequence, string label, RenderFragment field)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<FluentStack>(0);
        builder.AddComponentParameter(1, "Orientation", Orientation.Horizontal);
        builder.AddComponentParameter(2, "HorizontalAlignment", HorizontalAlignment.Right);
        builder.AddComponentParameter(3, "VerticalAlignment", VerticalAlignment.Center);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(row =>
        {
            row.OpenComponent<FluentLabel>(0);
            row.AddComponentParameter(1, "ChildContent", (RenderFragment)(l => l.AddContent(0, label)));
            row.CloseComponent();
            row.AddContent(2, field);
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderConnectionFields(RenderTreeBuilder builder)
    {
        RenderFieldColumn(builder, 0, rows =>
        {
            RenderRow(rows, 0, "آدرس آی پی:", field =>
            {
                field.OpenComponent<FluentTextField>(0);
                field.AddComponentParameter(1, "dir", "ltr");
                field.AddComponentParameter(2, "Value", ServiceConfig.IP);
                // ServiceConfig is replaced rather than mutated, using a with-expression copy.
                // Since the callback targets this, the component re-renders and the field receives
                // the new Value.
                field.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, n => ServiceConfig = ServiceConfig with { IP = n }));
                field.CloseComponent();
            });

            RenderRow(rows, 1, "پورت:", field =>
            {
                // Generic over int, so Port is bound as an int with no string conversion. HideStep
                // hides the step buttons.
                field.OpenComponent<FluentNumberField<int>>(0);
                field.AddComponentParameter(1, "HideStep", true);
                field.AddComponentParameter(2, "Style", "width:180px");
                field.AddComponentParameter(3, "dir", "ltr");
                field.AddComponentParameter(4, "Value", ServiceConfig.Port);
                field.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<int>(this, n => ServiceConfig = ServiceConfig with { Port = n }));
                field.CloseComponent();
            });
        });
        builder.AddMarkupContent(1, "<br>");
        RenderDivider(builder, 2);
    }

    private void RenderLoginFields(RenderTreeBuilder builder)
    {
        RenderFieldColumn(builder, 0, rows =>
        {
            RenderRow(rows, 0, "نام سرور:", field =>
            {
                field.OpenComponent<FluentTextField>(0);
                field.AddComponentParameter(1, "dir", "ltr");
                field.AddComponentParameter(2, "Value", ServiceConfig.ServerName);
                field.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, n => ServiceConfig = ServiceConfig with { ServerName = n }));
                field.CloseComponent();
            });

            RenderRow(rows, 1, "نوع شناسایی:", field =>
            {
                field.OpenElement(0, "div");
                field.AddAttribute(1, "style", "display: flex; flex-direction: column;");
                // A bool radio group: the two radios below carry true and false, and the selected
                // one becomes Authentication.
                field.OpenComponent<FluentRadioGroup<bool>>(2);
                field.AddComponentParameter(3, "Name", "numbers");
                field.AddComponentParameter(4, "Value", ServiceConfig.Authentication);
                field.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, n => ServiceConfig = ServiceConfig with { Authentication = n }));
                field.AddComponentParameter(6, "ChildContent", (RenderFragment)(group =>
                {
                    RenderRadio(group, 0, true, "ویندوز");
                    RenderRadio(group, 1, false, "پایگاه داده");
                }));
                field.CloseComponent();
                field.CloseElement();
            });

            RenderRow(rows, 2, " نام کاربری:", field =>
            {
                field.OpenComponent<FluentTextField>(0);
                field.AddComponentParameter(1, "dir", "ltr");
                // Tied to Authentication, so this field is disabled while true is selected. The
                // re-render triggered by the radio group's ValueChanged callback updates it
                // immediately.
                field.AddComponentParameter(2, "Disabled", ServiceConfig.Authentication);
                field.AddComponentParameter(3, "Value", ServiceConfig.UserName);
                field.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, n => ServiceConfig = ServiceConfig with { UserName = n }));
                field.CloseComponent();
            });

            RenderRow(rows, 3, "کلمه عبور:", field =>
            {
                field.OpenComponent<FluentTextField>(0);
                field.AddComponentParameter(1, "dir", "ltr");
                field.AddComponentParameter(2, "Disabled", ServiceConfig.Authentication);
                // Same copy-and-replace pattern as the other fields; here ValueChanged is added
                // before Value, and only the order of parameters differs.
                field.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, n => ServiceConfig = ServiceConfig with { Password = n }));
                // Masks the typed characters as a password input.
                field.AddComponentParameter(4, "TextFieldType", (TextFieldType?)TextFieldType.Password);
                field.AddComponentParameter(5, "Value", ServiceConfig.Password);
                field.CloseComponent();
            });
        });
    }

    /// <summary>
    /// Each radio sits in its own region, so calls with sequences 0 and 1 share the same inner
    /// numbering.
    /// </summary>
    private static void RenderRadio(RenderTreeBuilder builder, int sequence, bool value, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<FluentRadio<bool>>(0);
        builder.AddComponentParameter(1, "Value", value);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(r => r.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    protected override async Task OnInitializedAsync()
    {
        try
        {

            // If the response body deserialises to null, the ?? keeps the current placeholder
            // record. Network failures, non-success status codes and malformed JSON all throw and
            // are caught below. The first render happens before this await completes, so the
            // placeholder values are briefly visible.
            ServiceConfig = await Client.GetFromJsonAsync<ServiceConfig?>("WebView/GetServiceConfig") ?? ServiceConfig;
            
        }
        catch (Exception e)
        {
            var dialog = await DialogService.ShowErrorAsync(e.Message);
            // Awaiting the dialog result means initialisation does not complete until the user
            // closes the error dialog. The form then shows the placeholder values.
            var result = await dialog.Result;
        }

    }
    private async Task SaveAsync()
    {
        try
        {
            // Sends the whole current record, not only the changed fields. The using disposes the
            // response once the status check is done.
            using var response = await Client.PutAsJsonAsync("webview", ServiceConfig);
            // Any non-2xx status throws here, so server rejections reach the same error dialog as
            // network failures.
            response.EnsureSuccessStatusCode();
        }
        catch (Exception e)
        {
            var dialog = await DialogService.ShowErrorAsync(e.Message);
            var result = await dialog.Result;
        }
    }
    private async Task CancelAsync()
    {
        // Dialog is declared non-null, but it is only supplied when a FluentDialog cascades it.
        // When the page is opened directly through its route it is null, and cancel does nothing.
        if (Dialog is not null)
        {
            await Dialog.CancelAsync();
        }
    }
}
