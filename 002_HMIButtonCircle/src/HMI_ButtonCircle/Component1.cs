/*
 * Renders one fixed div of static markup carrying a scoped-style attribute. It takes no parameters
 * and has no state or event handling.
 */
using Microsoft.AspNetCore.Components;
using System.Runtime.CompilerServices;

namespace HMI_ButtonCircle
{
    public class Component1 : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<div class=\"my-component\" b-w7ofrf2r15>\r\n    This component is defined in the <strong b-w7ofrf2r15>HMI_LampCircle</strong> library.\r\n</div>");
        }
    }
}
