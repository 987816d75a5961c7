/*
 * Renders a fixed sample div saying it comes from the HMI_LogViewTable library; it takes no
 * parameters and keeps no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace HMI_LogViewTable
{
    /// <summary>
    /// Component1はサンプル
    /// </summary>
    public class Component1 : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole fragment goes in as one raw markup frame at sequence 0.
            builder.AddMarkupContent(0,
                "<div class=\"my-component\" b-f43kbwjs7c>\r\n" +
                "    This component is defined in the <strong b-f43kbwjs7c>HMI_LogViewTable</strong> library.\r\n" +
                "</div>");
        }
    }
}
