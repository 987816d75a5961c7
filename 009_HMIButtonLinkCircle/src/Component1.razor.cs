/*
 * Renders one fixed block of markup, a div naming the library, and takes no parameters, holds no
 * state and handles no events.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_ButtonLinkCircle;

public class Component1 : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<div class=\"my-component\" b-z1cxn5ciwb>\r\n    This component is defined in the <strong b-z1cxn5ciwb>HMI_ButtonLinkCircle</strong> library.\r\n</div>");
    }
}
