/*
 * Serves the /404 route with a fixed page of one heading and one paragraph, written as static
 * markup with no parameters or state.
 */
using Microsoft.AspNetCore.Components;
using HMI_Base.Components.Tile;

namespace HMI_Base.Components.Pages;
/// <summary>
/// Page not found（404 error）
/// </summary>
[Route("/404")]
public class _404 : ComponentBase
{
  protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
  {
    __builder.AddMarkupContent(0, "<h1>404 - ページが見つかりません</h1>\r\n");
    __builder.AddMarkupContent(1, "<p>指定されたページは存在しません。</p>");
  }
}
