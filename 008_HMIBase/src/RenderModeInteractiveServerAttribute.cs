using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace HMI_Base;

/// <summary>
/// Renders the component interactively on the server.
/// </summary>
public class RenderModeInteractiveServerAttribute : RenderModeAttribute
{
    public override IComponentRenderMode Mode => RenderMode.InteractiveServer;
}
