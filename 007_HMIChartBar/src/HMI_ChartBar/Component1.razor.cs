/*
 * Renders one fixed block of markup text, with no parameters, state or event handling.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace HMI_ChartBar;

public class Component1 : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"my-component\" b-vl76s84fly>\r\n    This component is defined in the <strong b-vl76s84fly>HMI_ChartBar</strong> library.\r\n</div>");
    }
}
