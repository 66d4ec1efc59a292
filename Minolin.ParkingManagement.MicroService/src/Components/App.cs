/*
 * Builds the HTML shell page that hosts the app. The head links the stylesheets and a HeadOutlet,
 * and the right-to-left body holds the Routes component. Both components run in interactive server
 * mode, and the page ends by loading blazor.web.js.
 */
namespace Minolin.ParkingManagement.MicroService.Components
{
    public class App:Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<!DOCTYPE html>\r\n");
            __builder.OpenElement(1, "html");
            __builder.AddAttribute(2, "lang", "en");
            __builder.AddAttribute(3, "style", "height:95%;");
            __builder.OpenElement(4, "head");
            // The base href of "/" makes the relative stylesheet links and the script path resolve
            // from the site root, whatever the current route.
            __builder.AddMarkupContent(5, "<meta charset=\"utf-8\">\r\n    <meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">\r\n    <base href=\"/\">\r\n    <link rel=\"stylesheet\" href=\"app.css\">\r\n    <link rel=\"stylesheet\" href=\"Minolin.ParkingManagement.MicroService.styles.css\">\r\n    ");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Web.HeadOutlet>(6);
            // HeadOutlet gets the same interactive server mode as Routes, so page components can
            // change head content after the first render.
            Microsoft.AspNetCore.Components.IComponentRenderMode __renderMode_0 = Microsoft.AspNetCore.Components.Web.RenderMode.InteractiveServer;
            __builder.AddComponentRenderMode(__renderMode_0);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(7, "\r\n\r\n");
            __builder.OpenElement(8, "body");
            __builder.AddAttribute(9, "style", "font-family:Tahoma;height:95%;");
            __builder.AddAttribute(10, "dir", "rtl");
            __builder.OpenComponent<Routes>(11);
            Microsoft.AspNetCore.Components.IComponentRenderMode __renderMode_1 = Microsoft.AspNetCore.Components.Web.RenderMode.InteractiveServer;
            __builder.AddComponentRenderMode(__renderMode_1);
            __builder.CloseComponent();
            // The Blazor script is placed after Routes, so it loads once the body's markup exists.
            __builder.AddMarkupContent(12, "\r\n    <script src=\"_framework/blazor.web.js\"></script>");
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
