// The type-inference helper the Razor compiler emits beside Failed.razor.g.cs for its generic FluentIcon.
namespace __Blazor.Minolin.ParkingManagement.MicroService.Components.Pages.Failed
{
    internal static class TypeInference
    {
        /// <summary>
        /// Icon is inferred from the type of __arg1, which must derive from FluentUI's Icon and
        /// have a parameterless constructor, so the page need not name the generic argument.
        /// </summary>
        public static void CreateFluentIcon_0<Icon>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::Microsoft.FluentUI.AspNetCore.Components.Color? __arg0, int __seq1, Icon __arg1)
            where Icon : global::Microsoft.FluentUI.AspNetCore.Components.Icon, new()
        {
            // Color and Value are set at their own sequence numbers, which Blazor's render-tree
            // diffing uses to match frames between renders.
            __builder.OpenComponent<global::Microsoft.FluentUI.AspNetCore.Components.FluentIcon<Icon>>(seq);
            __builder.AddComponentParameter(__seq0, "Color", __arg0);
            __builder.AddComponentParameter(__seq1, "Value", __arg1);
            __builder.CloseComponent();
        }
    }
}
