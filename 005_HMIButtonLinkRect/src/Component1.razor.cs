/*
 * Renders one fixed block of static markup naming the library it comes from, with no parameters,
 * state or events.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_ButtonLinkRect
{
    public class Component1 : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"my-component\" b-9udtrkeuuf>\r\n    This component is defined in the <strong b-9udtrkeuuf>HMI_ButtonLinkRect</strong> library.\r\n</div>");
        }
    }
}
