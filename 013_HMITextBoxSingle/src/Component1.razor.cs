/*
 * Renders a fixed block of static markup naming the library, with no parameters, state or event
 * handling.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_TextBoxSingle;

public class Component1 : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"my-component\">\n    This component is defined in the <strong>HMI_TextBoxSingle</strong> library.\n</div>");
    }
}
