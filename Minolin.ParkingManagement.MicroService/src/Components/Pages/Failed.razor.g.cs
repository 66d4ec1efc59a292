#pragma warning disable 1591

namespace Minolin.ParkingManagement.MicroService.Components.Pages
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
#nullable restore
#nullable disable
    [global::Microsoft.AspNetCore.Components.RouteAttribute("/Failed")]
    public class Failed : global::Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGrid>(0);
            __builder.AddComponentParameter(1, "Class", "fillPage");

            __builder.AddComponentParameter(2, "Style", "background-color:red;");
            __builder.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(4);
                __builder2.AddComponentParameter(5, "xs", (global::System.Object)(
#nullable restore
#line 2 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                       global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12)

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(6, "\r\n\r\n    ");
                __builder2.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(7);
                __builder2.AddComponentParameter(8, "xs", (object)(
#nullable restore
#line 4 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                       global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12)

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(9, "Justify", (object)(
#nullable restore
#line 5 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                           global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.FluentUI.AspNetCore.Components.JustifyContent?>(global::Microsoft.FluentUI.AspNetCore.Components.JustifyContent.Center)

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddAttribute(10, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentLabel>(11);
                    __builder3.AddComponentParameter(12, "Typo", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.FluentUI.AspNetCore.Components.Typography>(global::Microsoft.FluentUI.AspNetCore.Components.Typography.H1)));
                    __builder3.AddComponentParameter(13, "Color", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.FluentUI.AspNetCore.Components.Color?>(global::Microsoft.FluentUI.AspNetCore.Components.Color.Lightweight)));
                    __builder3.AddAttribute(14, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(15, "عملیات پرداخت با خطا مواجه شد");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(16, "\r\n    ");
                __builder2.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(17);
                __builder2.AddComponentParameter(18, "xs", (object)(
#nullable restore
#line 8 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                       global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12)

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(19, "Justify", (object)(
#nullable restore
#line 9 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                           global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.FluentUI.AspNetCore.Components.JustifyContent?>(global::Microsoft.FluentUI.AspNetCore.Components.JustifyContent.Center)

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    global::__Blazor.Minolin.ParkingManagement.MicroService.Components.Pages.Failed.TypeInference.CreateFluentIcon_0<global::Microsoft.FluentUI.AspNetCore.Components.Icons.Regular.Size24.ShieldError>(__builder3, 21, 22, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.FluentUI.AspNetCore.Components.Color?>(global::Microsoft.FluentUI.AspNetCore.Components.Color.Lightweight)
                    , 23, new global::Microsoft.FluentUI.AspNetCore.Components.Icons.Regular.Size24.ShieldError());
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(24, "\r\n\r\n    ");
                __builder2.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(25);
                __builder2.AddComponentParameter(26, "xs", (object)(
#nullable restore
#line 13 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                       global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12)

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(27, "\r\n    ");
                __builder2.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(28);
                __builder2.AddComponentParameter(29, "xs", (object)(
#nullable restore
#line 14 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                       global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12)

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(30, "\r\n    ");
                __builder2.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(31);
                __builder2.AddComponentParameter(32, "xs", (object)(
#nullable restore
#line 15 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                       global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12)

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(33, "\r\n    ");
                __builder2.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(34);
                __builder2.AddComponentParameter(35, "xs", (object)(
#nullable restore
#line 16 "E:\GitMinolinProject\Park\ParkingManagement.MicroService\Components\Pages\Failed.razor"
                       global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12)

#line default
#line hidden
#nullable disable
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
