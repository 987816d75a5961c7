/*
 * Defines a component whose render tree is empty, so placing it outputs no markup.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;

namespace HMI_LabelTag
{
    public class _Imports : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// No frames are added, so each render produces nothing.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }
    }
}
