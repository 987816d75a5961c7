/*
 * An empty component class with no markup or members, alongside namespace imports.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace HMI_LogViewTable
{
    public class _Imports : ComponentBase
    {
    }
}
