/*
 * Empty component class that only brings the Blazor namespaces into scope.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace HMI_ButtonLinkRect
{
    public class _Imports : ComponentBase
    {
    }
}
