/*
 * Brings these namespaces into scope for every component in the library, and the class itself
 * renders no output.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using HMI_ButtonLampTglCircle;
using HMI_ButtonLampTglCircle.Components.Pages;

namespace HMI_ButtonLampTglCircle;

public class _Imports : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
