/*
 * An empty component with no markup or state; its render method adds nothing.
 */
using Microsoft.AspNetCore.Components;
using System.Runtime.CompilerServices;

namespace HMI_ButtonCircle
{
    public class _Imports : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }
    }
}
