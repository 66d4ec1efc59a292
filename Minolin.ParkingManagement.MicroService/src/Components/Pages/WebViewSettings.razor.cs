/*
 * Provides a settings dialog, built by hand with RenderTreeBuilder, in which the user picks a
 * parking from the list the caller passes in and then one of that parking's doors. On
 * initialization it fetches the service configuration from the server, reads the last saved choice
 * from browser local storage under the key "data", and preselects the parking and door whose IDs
 * match. Picking a different parking clears the door, because the door list always comes from the
 * selected parking. Save stores both IDs in local storage, sends the loaded configuration back
 * with a PUT when it loaded, and closes with the door ID. Cancel closes with no result.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FluentUI.AspNetCore.Components;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using System.Net.Http.Json;
using Icons = Microsoft.FluentUI.AspNetCore.Components.Icons;

namespace Minolin.ParkingManagement.MicroService.Components.Pages
{
    /// <summary>
    /// Implementing IDialogContentComponent&lt;List&lt;Parking&gt;&gt; lets the Fluent dialog
    /// service hand the caller's parking list to Content when the dialog is opened.
    /// </summary>
    public class WebViewSettings : ComponentBase, IDialogContentComponent<List<Parking>>
    {
        /// <summary>
        /// Supplied by the hosting FluentDialog. BuildRenderTree reads the title from it, and
        /// SaveAsync and CancelAsync close through it, so this component only works inside that
        /// dialog.
        /// </summary>
        [CascadingParameter]
        public FluentDialog Dialog { get; set; } = null!;
        [Inject]
        private HttpClient Client { get; set; } = null!;
        [Inject]
        private IDialogService DialogService { get; set; } = null!;
        [Inject]
        private ILocalStorageService _localstorage { get; set; } = null!;
        /// <summary>
        /// Copied into Parkings only after both the config fetch and the storage read succeed. If
        /// either throws, Parkings stays null and the parking list renders empty.
        /// </summary>
        [Parameter]
        public List<Parking> Content { get; set; } = null!;

        public List<Parking>? Parkings { get; set; }
        /// <summary>
        /// The stored choice, or null when nothing has been stored yet. SaveAsync creates an
        /// instance in that case.
        /// </summary>
        private LocalStorageData? _data { get; set; }
        public ParkingDoor? SelectedParkingDoor { get; set; }
        public Parking? SelectedParking { get; set; }
        /// <summary>
        /// Placeholder so the property is never null before loading. If the config fetch throws,
        /// SaveAsync does not send this default.
        /// </summary>
        public ServiceConfig ServiceConfig { get; set; } = new("", 0, "", false, "","");
        /// <summary>
        /// Set only after GetFromJsonAsync returns without throwing. SaveAsync checks it to decide
        /// whether to send the PUT.
        /// </summary>
        private bool _configLoaded;

        /// <summary>
        /// The sequence numbers 0 to 75 are fixed literals that Blazor uses to diff renders. Each
        /// one must stay unique and keep its place, and that includes the numbers used inside the
        /// nested fragments.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentDialogHeader>(0);
            builder.AddComponentParameter(1, "ShowDismiss", true);
            builder.AddComponentParameter(2, "Style", "padding:0px 0px 7px 0px");
            // Child content is passed as a RenderFragment. Each nested lambda gets its own builder
            // but continues the same sequence numbering.
            builder.AddAttribute(3, "ChildContent", new RenderFragment(header =>
            {
                header.OpenComponent<FluentStack>(4);
                header.AddComponentParameter(5, "VerticalAlignment", VerticalAlignment.Center);
                header.AddAttribute(6, "ChildContent", new RenderFragment(title =>
                {
                    title.OpenComponent<FluentIcon<Icons.Regular.Size24.Settings>>(7);
                    title.AddComponentParameter(8, "Value", new Icons.Regular.Size24.Settings());
                    title.CloseComponent();

                    title.OpenComponent<FluentLabel>(9);
                    title.AddComponentParameter(10, "Typo", Typography.PaneHeader);
                    title.AddComponentParameter(11, "Alignment", HorizontalAlignment.Start);
                    title.AddAttribute(12, "ChildContent", new RenderFragment(label =>
                    {
                        // The title comes from the DialogParameters the caller gave when opening
                        // the dialog.
                        label.AddContent(13, Dialog.Instance.Parameters.Title);
                    }));
                    title.CloseComponent();
                }));
                header.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<FluentDialogBody>(14);
            builder.AddAttribute(15, "ChildContent", new RenderFragment(body =>
            {
                body.OpenComponent<FluentDivider>(16);
                body.AddComponentParameter(17, "Orientation", Orientation.Horizontal);
                body.CloseComponent();
                body.AddMarkupContent(18, "<br>");

                body.OpenComponent<FluentGrid>(19);
                body.AddComponentParameter(20, "Spacing", 2);
                body.AddAttribute(21, "ChildContent", new RenderFragment(grid =>
                {
                    grid.OpenComponent<FluentGridItem>(22);
                    grid.AddComponentParameter(23, "xs", 12);
                    grid.AddComponentParameter(24, "Style", "display:grid");
                    grid.AddComponentParameter(25, "Justify", JustifyContent.Center);
                    grid.AddAttribute(26, "ChildContent", new RenderFragment(item =>
                    {
                        item.OpenComponent<FluentStack>(27);
                        item.AddComponentParameter(28, "Orientation", Orientation.Vertical);
                        item.AddComponentParameter(29, "HorizontalAlignment", HorizontalAlignment.Center);
                        item.AddComponentParameter(30, "Width", "265px");
                        item.AddAttribute(31, "ChildContent", new RenderFragment(column =>
                        {
                            column.OpenComponent<FluentStack>(32);
                            column.AddComponentParameter(33, "Orientation", Orientation.Horizontal);
                            column.AddComponentParameter(34, "HorizontalAlignment", HorizontalAlignment.Right);
                            column.AddComponentParameter(35, "VerticalAlignment", VerticalAlignment.Center);
                            column.AddAttribute(36, "ChildContent", new RenderFragment(row =>
                            {
                                row.OpenComponent<FluentLabel>(37);
                                row.AddAttribute(38, "ChildContent", new RenderFragment(label =>
                                {
                                    label.AddMarkupContent(39, "پارکینگ:");
                                }));
                                row.CloseComponent();

                                row.OpenComponent<FluentCombobox<Parking>>(40);
                                // Parkings is still null on the first render, before
                                // initialization completes. The list fills on the re-render that
                                // follows OnInitializedAsync.
                                row.AddComponentParameter(41, "Items", Parkings);
                                row.AddComponentParameter(42, "OptionText", new Func<Parking, string?>(i => i.Name));
                                row.AddComponentParameter(43, "Width", "180px");
                                row.AddComponentParameter(44, "SelectedOption", SelectedParking);
                                // The door is cleared only when the chosen parking is not Equal to
                                // the current one. For example, with parking A and door 3
                                // selected, choosing B sets the door to null, while choosing A
                                // again keeps door 3.
                                row.AddComponentParameter(45, "SelectedOptionChanged", EventCallback.Factory.Create<Parking>(this, value => { if (!Equals(value, SelectedParking)) SelectedParkingDoor = null; SelectedParking = value; }));
                                row.CloseComponent();
                            }));
                            column.CloseComponent();

                            column.OpenComponent<FluentStack>(46);
                            column.AddComponentParameter(47, "Orientation", Orientation.Horizontal);
                            column.AddComponentParameter(48, "HorizontalAlignment", HorizontalAlignment.Right);
                            column.AddComponentParameter(49, "VerticalAlignment", VerticalAlignment.Center);
                            column.AddAttribute(50, "ChildContent", new RenderFragment(row =>
                            {
                                row.OpenComponent<FluentLabel>(51);
                                row.AddAttribute(52, "ChildContent", new RenderFragment(label =>
                                {
                                    label.AddMarkupContent(53, "درب:");
                                }));
                                row.CloseComponent();

                                row.OpenComponent<FluentCombobox<ParkingDoor>>(54);
                                // The door items follow SelectedParking. When no parking is
                                // selected this is null, so the door list is empty.
                                row.AddComponentParameter(55, "Items", SelectedParking?.Doors);
                                row.AddComponentParameter(56, "OptionText", new Func<ParkingDoor, string?>(i => i.Name));
                                row.AddComponentParameter(57, "Width", "180px");
                                row.AddComponentParameter(58, "SelectedOption", SelectedParkingDoor);
                                row.AddComponentParameter(59, "SelectedOptionChanged", EventCallback.Factory.Create<ParkingDoor>(this, value => { SelectedParkingDoor = value; }));
                                row.CloseComponent();
                            }));
                            column.CloseComponent();
                        }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                body.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<FluentDialogFooter>(60);
            builder.AddAttribute(61, "ChildContent", new RenderFragment(footer =>
            {
                footer.OpenComponent<FluentStack>(62);
                footer.AddComponentParameter(63, "VerticalAlignment", VerticalAlignment.Center);
                footer.AddComponentParameter(64, "HorizontalAlignment", HorizontalAlignment.Right);
                footer.AddAttribute(65, "ChildContent", new RenderFragment(buttons =>
                {
                    buttons.OpenComponent<FluentButton>(66);
                    buttons.AddComponentParameter(67, "Appearance", Appearance.Accent);
                    // Binding through EventCallback.Factory makes the component re-render after
                    // SaveAsync finishes.
                    buttons.AddComponentParameter(68, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
                    buttons.AddAttribute(69, "ChildContent", new RenderFragment(text =>
                    {
                        text.AddMarkupContent(70, "ذخیره");
                    }));
                    buttons.CloseComponent();

                    buttons.OpenComponent<FluentButton>(71);
                    buttons.AddComponentParameter(72, "Appearance", Appearance.Neutral);
                    buttons.AddComponentParameter(73, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelAsync));
                    buttons.AddAttribute(74, "ChildContent", new RenderFragment(text =>
                    {
                        text.AddMarkupContent(75, "انصراف");
                    }));
                    buttons.CloseComponent();
                }));
                footer.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The relative URI is resolved against the injected client's base address. A
                // non-success status or a JSON error throws into the catch below before
                // _configLoaded is set.
                ServiceConfig = await Client.GetFromJsonAsync<ServiceConfig>("WebView/GetServiceConfig");
                _configLoaded = true;

                // Yields null when nothing has been stored under "data", and the preselection step
                // is then skipped.
                _data = await _localstorage.GetItemAsync<LocalStorageData>("data");
                Parkings = Content;

                if (_data is not null)
                {
                    // Matching is by ID. Stored ParkingID 2 and DoorID 5 select the parking with
                    // ID 2 and then its door with ID 5. If no parking matches, both selections
                    // stay null.
                    Parking? tmpParking = Parkings?.FirstOrDefault(n => n.ID == _data.ParkingID);

                    SelectedParking = tmpParking;
                    SelectedParkingDoor = tmpParking?.Doors?.FirstOrDefault(n => n.ID == _data.DoorID);
                }
            }
            catch (Exception ex)
            {
                // The outer await obtains the dialog reference and the inner await waits on its
                // Result, so initialization ends only after the user dismisses the error.
                await (await DialogService.ShowErrorAsync(ex.Message)).Result;
            }
        }

        private async Task SaveAsync()
        {
            if (_data == null)
            {
                _data = new();
            }
            // When nothing is selected, 0 is stored. On the next load, initialization will select
            // only a parking or door whose ID equals that value.
            _data.ParkingID = SelectedParking?.ID ?? 0;
            _data.DoorID = SelectedParkingDoor?.ID ?? 0;

            // Storage is written before the PUT. If the PUT fails, the new choice stays stored,
            // the error is shown and the dialog stays open.
            await _localstorage.SetItemAsync("data", _data);
            // Sends the configuration as it was loaded.
            if (_configLoaded)
            {
                try
                {
                    // Disposing the response through using releases it. EnsureSuccessStatusCode
                    // throws on a non-success status, and the catch handles that like a network
                    // failure.
                    using var response = await Client.PutAsJsonAsync("webview", ServiceConfig);
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception e)
                {
                    await (await DialogService.ShowErrorAsync(e.Message)).Result;
                    // Returning here skips the close call, so the user stays in the dialog after
                    // the error.
                    return;
                }
            }

            // The caller receives the selected door's ID as the dialog result, or null if no door
            // is selected.
            await Dialog.CloseAsync(SelectedParkingDoor?.ID);
        }
        private async Task CancelAsync()
        {
            // Closes the dialog as cancelled without touching local storage or the server.
            await Dialog.CancelAsync();
        }
    }
}
