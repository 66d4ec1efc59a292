/*
 * Renders the root page of a parking display: the company name and logo from the service's
 * settings, a Persian-calendar clock, and the entry and exit date, time and price of one parking
 * stay. OnInitializedAsync loads the settings and starts a one-shot timer that UpdateDateTime
 * rearms once a minute. The stay shown in _info arrives over a WebSocket opened by ConnectAsync.
 * That happens after the first render, using the door kept in browser local storage, or after the
 * settings dialog opened by the grid's button returns a nonzero door. Each socket message replaces
 * _info and triggers a rerender, and Dispose stops both the timer and the socket.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FluentUI.AspNetCore.Components;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using Minolin.ParkingManagement.MicroService.Services;
using Minolin.ParkingManagement.Shared;
using System.Globalization;
using System.Net.WebSockets;
using System.Text.Json;

namespace Minolin.ParkingManagement.MicroService.Components.Pages
{
    /// <summary>
    /// Serves the path "/" and draws its whole UI in BuildRenderTree; IDisposable lets the renderer
    /// call Dispose when the page is left.
    /// </summary>
    [Route("/")]
    public class Home : ComponentBase, IDisposable
    {
        /// <summary>
        /// One-shot timer: each tick in UpdateDateTime sets the next due time instead of using a
        /// period, so ticks follow minute boundaries. Nulled in Dispose before the timer itself is
        /// disposed.
        /// </summary>
        private Timer? _Timer;
        /// <summary>
        /// Converts DateTime values to Persian year, month and day for the clock and the stay
        /// dates; set in OnInitializedAsync before the timer starts, since UpdateDateTime uses it
        /// without a null check.
        /// </summary>
        private PersianCalendar? _pc = null;
        /// <summary>
        /// Clock text written by UpdateDateTime on a timer thread and read by BuildRenderTree; null
        /// until the first tick, when the labels render empty.
        /// </summary>
        string? _NowDate;
        string? _NowTime;

        /// <summary>
        /// Stay currently shown: replaced by each message from the socket in ConnectAsync and read
        /// by the date, time and price parts of the render tree, which show nothing for its fields
        /// while it is null.
        /// </summary>
        public WebViewInfo? _info { get; set; }


        /// <summary>
        /// Settings list from WebViewServices.GetSettings; CompanyName and CompanyLogo are picked
        /// out of it by setting name.
        /// </summary>
        public List<Setting>? ParkingSettings { get; set; }
        public string? CompanyLogo { get; set; }
        public string? CompanyName { get; set; }

        /// <summary>
        /// Builds the page as one FluentGrid. Sequence numbers are fixed per source position and
        /// rise through the whole tree, including those used in RenderEntryTime, RenderExitTime and
        /// RenderPrice, so the diff matches the same nodes across renders; changing a number makes
        /// Blazor treat that node as new.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentGrid>(0);
            builder.AddComponentParameter(1, "Spacing", 1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<FluentGridItem>(3);
                // The settings button item: one column at the smallest breakpoint, full width from
                // sm upward.
                grid.AddComponentParameter(4, "xs", (int?)1);
                grid.AddComponentParameter(5, "sm", (int?)12);
                grid.AddComponentParameter(6, "Style", "display:grid");
                grid.AddComponentParameter(7, "Justify", (JustifyContent?)JustifyContent.FlexStart);
                grid.AddAttribute(8, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentButton>(9);
                    item.AddComponentParameter(10, "Color", "black");
                    item.AddComponentParameter(11, "IconEnd", (Icon)new Microsoft.FluentUI.AspNetCore.Components.Icons.Regular.Size20.Settings());
                    item.AddComponentParameter(12, "Title", "Globe");
                    item.AddComponentParameter(13, "Appearance", (Appearance?)Appearance.Neutral);
                    // Clicking runs OpenAsync, which lists parkings in the settings dialog and may
                    // open a socket for the chosen door.
                    item.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAsync));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(15, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(16);
                grid.AddComponentParameter(17, "xs", (int?)12);
                grid.AddComponentParameter(18, "sm", (int?)4);
                grid.AddComponentParameter(19, "Style", "display:grid");
                grid.AddComponentParameter(20, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenElement(22, "img");
                    item.AddAttribute(23, "width", "100");
                    item.AddAttribute(24, "height", "100");
                    // Null until the settings load; see OnInitializedAsync for how the data URI is
                    // built.
                    item.AddAttribute(25, "src", CompanyLogo);
                    item.CloseElement();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(26, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(27);
                grid.AddComponentParameter(28, "xs", (int?)12);
                grid.AddComponentParameter(29, "sm", (int?)4);
                grid.AddComponentParameter(30, "Style", "display:grid");
                grid.AddComponentParameter(31, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(32, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentLabel>(33);
                    item.AddComponentParameter(34, "Typo", Typography.H1);
                    item.AddAttribute(35, "ChildContent", (RenderFragment)(label =>
                    {
                        // Empty while CompanyName is null, which happens when the settings fail to
                        // load or hold no entry of that name.
                        label.AddContent(36, CompanyName);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(37, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(38);
                grid.AddComponentParameter(39, "xs", (int?)12);
                grid.AddComponentParameter(40, "sm", (int?)4);
                grid.AddComponentParameter(41, "Style", "display:grid");
                grid.AddComponentParameter(42, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(43, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentGridItem>(44);
                    item.AddAttribute(45, "ChildContent", (RenderFragment)(inner =>
                    {
                        inner.OpenComponent<FluentStack>(46);
                        inner.AddComponentParameter(47, "Orientation", Orientation.Horizontal);
                        inner.AddComponentParameter(48, "Style", "justify-content:center");
                        inner.AddAttribute(49, "ChildContent", (RenderFragment)(stack =>
                        {
                            stack.OpenComponent<FluentLabel>(50);
                            stack.AddComponentParameter(51, "Typo", Typography.H4);
                            stack.AddAttribute(52, "ChildContent", (RenderFragment)(label =>
                            {
                                label.AddMarkupContent(53, "تاریخ:");
                            }));
                            stack.CloseComponent();
                            stack.AddMarkupContent(54, "\r\n                ");
                            stack.OpenComponent<FluentLabel>(55);
                            stack.AddComponentParameter(56, "Typo", Typography.H4);
                            stack.AddAttribute(57, "ChildContent", (RenderFragment)(label =>
                            {
                                label.OpenElement(58, "span");
                                // _NowDate and _NowTime come from UpdateDateTime and refresh once
                                // a minute through StateHasChanged.
                                label.AddContent(59, _NowDate);
                                label.CloseElement();
                            }));
                            stack.CloseComponent();
                        }));
                        inner.CloseComponent();
                    }));
                    item.CloseComponent();
                    item.AddMarkupContent(60, "\r\n\r\n        ");
                    item.OpenComponent<FluentGridItem>(61);
                    item.AddAttribute(62, "ChildContent", (RenderFragment)(inner =>
                    {
                        inner.OpenComponent<FluentStack>(63);
                        inner.AddComponentParameter(64, "Orientation", Orientation.Horizontal);
                        inner.AddComponentParameter(65, "Style", "justify-content:center");
                        inner.AddAttribute(66, "ChildContent", (RenderFragment)(stack =>
                        {
                            stack.OpenComponent<FluentLabel>(67);
                            stack.AddComponentParameter(68, "Typo", Typography.H4);
                            stack.AddAttribute(69, "ChildContent", (RenderFragment)(label =>
                            {
                                label.AddMarkupContent(70, "ساعت:");
                            }));
                            stack.CloseComponent();
                            stack.AddMarkupContent(71, "\r\n                ");
                            stack.OpenComponent<FluentLabel>(72);
                            stack.AddComponentParameter(73, "Typo", Typography.H4);
                            stack.AddAttribute(74, "ChildContent", (RenderFragment)(label =>
                            {
                                label.OpenElement(75, "span");
                                label.AddContent(76, _NowTime);
                                label.CloseElement();
                            }));
                            stack.CloseComponent();
                        }));
                        inner.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(77, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(78);
                grid.AddComponentParameter(79, "xs", (int?)12);
                grid.AddComponentParameter(80, "Style", "display:grid");
                grid.AddComponentParameter(81, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(82, "ChildContent", (RenderFragment)(item =>
                {
                    // Static raw markup: an image element of fixed size with no source, taking
                    // nothing from the component's state.
                    item.AddMarkupContent(83, "<img width=\"400\" height=\"300\">");
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(84, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(85);
                grid.AddComponentParameter(86, "xs", (int?)6);
                grid.AddComponentParameter(87, "sm", (int?)6);
                grid.AddComponentParameter(88, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(89, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentStack>(90);
                    item.AddComponentParameter(91, "Orientation", Orientation.Horizontal);
                    item.AddComponentParameter(92, "Style", "justify-content:center");
                    item.AddAttribute(93, "ChildContent", (RenderFragment)(stack =>
                    {
                        stack.OpenComponent<FluentLabel>(94);
                        stack.AddAttribute(95, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddMarkupContent(96, "تاریخ ورود:");
                        }));
                        stack.CloseComponent();
                        // Both stay dates need _info, which stays null until the first socket
                        // message; _pc is already set by OnInitializedAsync before the first
                        // render.
                        if (_info != null && _pc != null)
                        {
                            stack.OpenElement(97, "span");
                            // Persian year, then month and day padded to two digits with D2; for
                            // example month 3 and day 7 print as 03 and 07.
                            stack.AddContent(98, $"{_pc.GetYear(_info.StartDateTime)}/{_pc.GetMonth(_info.StartDateTime).ToString("D2")}/{_pc.GetDayOfMonth(_info.StartDateTime).ToString("D2")}");
                            stack.CloseElement();
                        }
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(99, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(100);
                grid.AddComponentParameter(101, "xs", (int?)6);
                grid.AddComponentParameter(102, "sm", (int?)6);
                grid.AddComponentParameter(103, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(104, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentStack>(105);
                    item.AddComponentParameter(106, "Orientation", Orientation.Horizontal);
                    item.AddComponentParameter(107, "Style", "justify-content:center");
                    // RenderEntryTime is passed as a RenderFragment; its sequence numbers 109 to
                    // 114 sit between this item's 108 and the 115 below, keeping the order
                    // unbroken.
                    item.AddAttribute(108, "ChildContent", (RenderFragment)RenderEntryTime);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(115, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(116);
                grid.AddComponentParameter(117, "xs", (int?)6);
                grid.AddComponentParameter(118, "sm", (int?)6);
                grid.AddComponentParameter(119, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(120, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentStack>(121);
                    item.AddComponentParameter(122, "Orientation", Orientation.Horizontal);
                    item.AddComponentParameter(123, "Style", "justify-content:center");
                    item.AddAttribute(124, "ChildContent", (RenderFragment)(stack =>
                    {
                        stack.OpenComponent<FluentLabel>(125);
                        stack.AddAttribute(126, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddMarkupContent(127, "تاریخ خروج:");
                        }));
                        stack.CloseComponent();
                        if (_info != null && _pc != null)
                        {
                            stack.OpenElement(128, "label");
                            // Same padded Persian date format as the entry date, taken from
                            // EndDateTime.
                            stack.AddContent(129, $"{_pc.GetYear(_info.EndDateTime)}/{_pc.GetMonth(_info.EndDateTime).ToString("D2")}/{_pc.GetDayOfMonth(_info.EndDateTime).ToString("D2")}");
                            stack.CloseElement();
                        }
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(130, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(131);
                grid.AddComponentParameter(132, "xs", (int?)6);
                grid.AddComponentParameter(133, "sm", (int?)6);
                grid.AddComponentParameter(134, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(135, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentStack>(136);
                    item.AddComponentParameter(137, "Orientation", Orientation.Horizontal);
                    item.AddComponentParameter(138, "Style", "justify-content:center");
                    // RenderExitTime uses sequence numbers 140 to 145, fitting between 139 and
                    // 146.
                    item.AddAttribute(139, "ChildContent", (RenderFragment)RenderExitTime);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.AddMarkupContent(146, "\r\n\r\n    ");

                // Two grid items with no parameters and no content.
                grid.OpenComponent<FluentGridItem>(147);
                grid.CloseComponent();
                grid.AddMarkupContent(148, "\r\n    ");
                grid.OpenComponent<FluentGridItem>(149);
                grid.CloseComponent();
                grid.AddMarkupContent(150, "\r\n\r\n    ");

                grid.OpenComponent<FluentGridItem>(151);
                grid.AddComponentParameter(152, "xs", (int?)12);
                grid.AddComponentParameter(153, "Justify", (JustifyContent?)JustifyContent.Center);
                grid.AddAttribute(154, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<FluentStack>(155);
                    item.AddComponentParameter(156, "Orientation", Orientation.Horizontal);
                    item.AddComponentParameter(157, "Style", "justify-content:center");
                    // RenderPrice uses sequence numbers 159 to 165, after this item's 158.
                    item.AddAttribute(158, "ChildContent", (RenderFragment)RenderPrice);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Entry time label and value from _info.StartDateTime; when _info is null the
        /// null-conditional yields null and the span stays empty.
        /// </summary>
        private void RenderEntryTime(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentLabel>(109);
            builder.AddAttribute(110, "ChildContent", (RenderFragment)(label =>
            {
                label.AddMarkupContent(111, "ساعت ورود:");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(112, "\r\n            ");
            builder.OpenElement(113, "span");
            // HH is the 24-hour clock, so a start at five past two in the afternoon shows as
            // 14:05.
            builder.AddContent(114, _info?.StartDateTime.ToString("HH:mm"));
            builder.CloseElement();
        }

        /// <summary>
        /// Same layout as RenderEntryTime, but for _info.EndDateTime.
        /// </summary>
        private void RenderExitTime(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentLabel>(140);
            builder.AddAttribute(141, "ChildContent", (RenderFragment)(label =>
            {
                label.AddMarkupContent(142, "ساعت خروج:");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(143, "\r\n            ");
            builder.OpenElement(144, "span");
            builder.AddContent(145, _info?.EndDateTime.ToString("HH:mm"));
            builder.CloseElement();
        }

        private void RenderPrice(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FluentLabel>(159);
            builder.AddComponentParameter(160, "Typo", Typography.H3);
            builder.AddAttribute(161, "ChildContent", (RenderFragment)(label =>
            {
                label.AddMarkupContent(162, "مبلغ قابل پرداخت:");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(163, "\r\n            ");
            builder.OpenElement(164, "span");
            // N0 adds group separators and drops decimals in the current culture; with a comma
            // separator 125000 shows as 125,000.
            builder.AddContent(165, _info?.Price.ToString("N0"));
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Must come before the timer, whose callback reads _pc without a null check.
            _pc = new System.Globalization.PersianCalendar();
            // Due time 1 ms with period Infinite: the first tick comes almost at once and fires
            // only once; UpdateDateTime then schedules every later tick itself.
            _Timer = new System.Threading.Timer(UpdateDateTime, null, 1, Timeout.Infinite);
            try
            {
                // GetSettings is synchronous and reports success on its result; on failure the
                // name and logo stay null and nothing is shown, as only exceptions reach the
                // dialog below.
                if (WebViewServices.GetSettings(out List<Setting>? settings).IsSuccess)
                {
                    ParkingSettings = settings;
                    // Where several settings share a name, FirstOrDefault takes the first; a
                    // missing setting or null value gives a null name.
                    CompanyName = ParkingSettings?.Where(n => n.Name == "CompanyName")?.FirstOrDefault()?.Value?.ToString();
                    // Treats the stored value as base64 PNG data; without a CompanyLogo setting
                    // the result is only the prefix.
                    CompanyLogo = "data:image/png;base64," + ParkingSettings?.Where(n => n.Name == "CompanyLogo")?.FirstOrDefault()?.Value?.ToString();
                }
            }
            catch (Exception ex)
            {
                // Shows the exception message and waits until the dialog closes; the returned
                // result is not used.
                var dialog = await DialogService.ShowErrorAsync(ex.Message, null);
                var result = await dialog.Result;
            }


        }
        /// <summary>
        /// Timer callback, run on a thread-pool thread rather than on the renderer's context.
        /// </summary>
        private void UpdateDateTime(object? state)
        {
            DateTime dt = DateTime.Now;
            // Today's date in the Persian calendar, in the same padded year/month/day form as the
            // stay dates.
            _NowDate = $"{_pc.GetYear(dt)}/{_pc.GetMonth(dt).ToString("D2")}/{_pc.GetDayOfMonth(dt).ToString("D2")}";
            _NowTime = $"{dt.Hour.ToString("D2")}:{dt.Minute.ToString("D2")}";
            // Rearms for just past the next minute boundary: at second 42 the delay is (60 - 42) *
            // 1000 + 20 = 18020 ms. The milliseconds of dt are ignored, so a tick can land up to
            // about a second after the minute turns. After Dispose _Timer is null and nothing is
            // rearmed.
            _Timer?.Change((60 - dt.Second) * 1000 + 20, Timeout.Infinite);
            // InvokeAsync moves StateHasChanged onto the renderer's context, which a timer thread
            // may not call directly.
            InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Parking list last fetched by OpenAsync and handed to the settings dialog as its content.
        /// </summary>
        private List<Parking>? Parkings { get; set; }

        public async Task OpenAsync()
        {
            try
            {
                // All five filter arguments are null. When the call does not report success, no
                // dialog opens.
                if (WebViewServices.GetParkings(null, null, null, null, null, out List<Parking>? parkings).IsSuccess)
                {
                    Parkings = parkings;
                    // The dialog receives the parking list as its content; clicks on the overlay
                    // do not close it.
                    var dialog = await DialogService.ShowDialogAsync<WebViewSettings>(Parkings,
                       new DialogParameters()
                       {
                           Height = "250px",
                           Title = "تنظیمات",
                           PreventDismissOnOverlayClick = true,
                           PreventScroll = true,
                       }
                   );
                    var result = await dialog.Result;
                    // A cancelled dialog, or one returning no data, leaves the current socket as
                    // it is.
                    if (!result.Cancelled && result.Data != null)
                    {
                        // Unboxing needs Data to be a boxed long; any other type throws
                        // InvalidCastException, which the catch below reports.
                        long doorid = (long)result.Data;
                        if (doorid != 0)
                            _ = ConnectAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                var dialog = await DialogService.ShowErrorAsync(ex.Message, null);
                var result = await dialog.Result;
            }
        }


        /// <summary>
        /// Socket of the newest ConnectAsync call; each receive loop compares its own socket with
        /// this field to tell whether it was replaced.
        /// </summary>
        private ClientWebSocket? _Socket;

        /// <summary>
        /// After the first render, a door saved in local storage by an earlier visit reconnects
        /// without opening the dialog.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The browser's storage is reachable only once the page is interactive.
            if (firstRender)
                await ConnectAsync();
        }

        /// <summary>
        /// Joins the service's socket for the door saved by the settings dialog, and shows each stay
        /// the service sends for that door. A later call replaces the earlier socket.
        /// </summary>
        private async Task ConnectAsync()
        {
            // Reads the JSON item stored under the key data; a missing item gives null.
            var data = await LocalStorage.GetItemAsync<LocalStorageData>("data");
            // With no saved door, or door 0, this returns before the abort below, so any current
            // socket stays open.
            if (data == null || data.DoorID == 0)
                return;
            // Aborting the previous socket makes its pending ReceiveAsync throw, ending that loop;
            // by the time its catch runs, _Socket points at the new socket, so it shows no error.
            _Socket?.Abort();
            // The local keeps this call's socket for the identity check in the catch, while the
            // field tracks the latest one.
            var socket = _Socket = new ClientWebSocket();
            try
            {
                // http://host/ becomes ws://host/, https wss.
                await socket.ConnectAsync(new Uri("ws" + Navigator.ToAbsoluteUri($"ws?parkingID={data.ParkingID}&doorID={data.DoorID}").AbsoluteUri[4..]), CancellationToken.None);
                // Each read takes at most these 1024 bytes, and each read is parsed on its own as
                // one WebViewInfo.
                var buffer = new byte[1024];
                while (true)
                {
                    // With CancellationToken.None this waits until a message arrives, the socket
                    // closes, or Abort is called.
                    var received = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    // A close message from the service ends the loop without an error dialog.
                    if (received.MessageType == WebSocketMessageType.Close)
                        break;
                    // Only the received byte count is parsed; invalid JSON throws JsonException,
                    // which leaves the loop through the catch.
                    _info = JsonSerializer.Deserialize<WebViewInfo>(buffer.AsSpan(0, received.Count));
                    // Awaited so the rerender is scheduled on the renderer's context before the
                    // next read starts.
                    await InvokeAsync(StateHasChanged);
                }
            }
            catch (Exception ex)
            {
                // A loop whose socket was replaced, or aborted as the page ends, ends quietly.
                if (socket == _Socket)
                    await (await DialogService.ShowErrorAsync(ex.Message, null)).Result;
            }
        }

        /// <summary>
        /// Stops the clock timer and the display's socket when the component is removed.
        /// </summary>
        public void Dispose()
        {
            // The field is taken into a local and nulled first, so a timer callback running after
            // this point finds _Timer null and does not rearm a disposed timer.
            var timer = _Timer;
            _Timer = null;
            timer?.Dispose();
            // Aborting ends any running receive loop; with _Socket then null, that loop's catch
            // shows no error.
            _Socket?.Abort();
            _Socket = null;
        }

        /// <summary>
        /// Service for settings and parkings, both read through synchronous calls with out results.
        /// </summary>
        [Inject]
        public WebViewServices WebViewServices { get; set; } = null!;
        /// <summary>
        /// Browser local storage holding the saved parking and door under the key data.
        /// </summary>
        [Inject]
        private Blazored.LocalStorage.ILocalStorageService LocalStorage { get; set; } = null!;
        /// <summary>
        /// Turns the relative ws path into an absolute URI on the current host for the socket.
        /// </summary>
        [Inject] private NavigationManager Navigator { get; set; } = null!;
        /// <summary>
        /// Opens the settings dialog and the error dialogs.
        /// </summary>
        [Inject] IDialogService DialogService { get; set; } = null!;
    }
}
