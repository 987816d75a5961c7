/*
 * Renders one fixed block of static markup naming this library; it takes no parameters and has no
 * state, and the scope attribute ties the markup to its isolated stylesheet.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace HMI_ButtonLampTglCircle;

public partial class Component1 : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"my-component\" b-ntkvn6cc57>\r\n    This component is defined in the <strong b-ntkvn6cc57>HMI_ButtonLampTglCircle</strong> library.\r\n</div>");
    }
}
