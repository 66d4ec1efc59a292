/*
 * Renders a fixed confirmation page at /Success: a full-width Fluent grid on a forest-green
 * background. Inside are a centered H1 label with a Persian message saying the payment succeeded
 * and a centered, filled 48-pixel checkmark icon, placed among empty full-width grid items. The
 * component has no parameters, state or event handlers, so every render produces the same tree.
 */
namespace Minolin.ParkingManagement.MicroService.Components.Pages;
/// <summary>
/// The route attribute lets the Blazor router map the /Success URL to this component, and Blazor
/// route matching ignores case.
/// </summary>
[Microsoft.AspNetCore.Components.Route("/Success")]
public class Success : Microsoft.AspNetCore.Components.ComponentBase
{
    /// <summary>
    /// The integer given to each builder call is a sequence number that Blazor's diffing uses to
    /// match frames between renders. When elements are added or moved, each number must stay fixed
    /// to its position in the code and unique in the method, and the numbers must keep ascending
    /// order.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The outer grid takes the CSS class fillPage and an inline green background, and its
        // children go in the ChildContent fragment built below.
        __builder.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGrid>(0);
        __builder.AddComponentParameter(1, "Class", "fillPage");
        __builder.AddComponentParameter(2, "Style", "background-color:forestgreen;");
        __builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            // An xs value of 12 makes an item span all 12 grid columns, so this empty item fills a
            // whole row on its own and acts as a spacer, like the empty items further down.
            __builder2.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(4);
            __builder2.AddComponentParameter(5, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(6, "\r\n\r\n    ");
            __builder2.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(7);
            __builder2.AddComponentParameter(8, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12));
            // Centering applies within the full-width item, so the label ends up horizontally
            // centered on the page.
            __builder2.AddComponentParameter(9, "Justify", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.FluentUI.AspNetCore.Components.JustifyContent?>(Microsoft.FluentUI.AspNetCore.Components.JustifyContent.Center));
            __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentLabel>(11);
                // TypeCheck only makes sure at compile time that the argument matches the
                // parameter type, and it passes the value through unchanged.
                __builder3.AddComponentParameter(12, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.FluentUI.AspNetCore.Components.Typography>(Microsoft.FluentUI.AspNetCore.Components.Typography.H1));
                __builder3.AddComponentParameter(13, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.FluentUI.AspNetCore.Components.Color?>(Microsoft.FluentUI.AspNetCore.Components.Color.Lightweight));
                __builder3.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    // The exclamation mark comes first in the string because the text reads right
                    // to left. The text is added as raw markup rather than encoded text, so any
                    // HTML characters added here would be interpreted.
                    __builder4.AddMarkupContent(15, "!پرداخت شما با موفقیت انجام شد ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(16, "\r\n    ");
            __builder2.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(17);
            __builder2.AddComponentParameter(18, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12));
            __builder2.AddComponentParameter(19, "Justify", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.FluentUI.AspNetCore.Components.JustifyContent?>(Microsoft.FluentUI.AspNetCore.Components.JustifyContent.Center));
            __builder2.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // The icon's generic type and the Value instance below both name CheckmarkCircle,
                // so a change to the icon must update both together.
                __builder3.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentIcon<Microsoft.FluentUI.AspNetCore.Components.Icons.Filled.Size48.CheckmarkCircle>>(21);
                // Lightweight matches the label colour so the icon shows up against the green
                // background.
                __builder3.AddComponentParameter(22, "Color", (Microsoft.FluentUI.AspNetCore.Components.Color?)Microsoft.FluentUI.AspNetCore.Components.Color.Lightweight);
                __builder3.AddComponentParameter(23, "Value", new Microsoft.FluentUI.AspNetCore.Components.Icons.Filled.Size48.CheckmarkCircle());
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(24, "\r\n\r\n    ");
            __builder2.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(25);
            __builder2.AddComponentParameter(26, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(27, "\r\n    ");
            __builder2.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(28);
            __builder2.AddComponentParameter(29, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(30, "\r\n    ");
            __builder2.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(31);
            __builder2.AddComponentParameter(32, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(33, "\r\n    ");
            __builder2.OpenComponent<Microsoft.FluentUI.AspNetCore.Components.FluentGridItem>(34);
            __builder2.AddComponentParameter(35, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(12));
            __builder2.CloseComponent();
        }
        ));
        // This closes the grid opened at the top, and every OpenComponent must be matched by a
        // CloseComponent or the render tree is malformed.
        __builder.CloseComponent();
    }
}
