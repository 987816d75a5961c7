/*
 * Draws a square push button from the base tile's parameters. A positioned div holds a styled
 * button. Hover colours change in the browser through inline script, while a click goes back to
 * the server and raises OnClick with the tile's values.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using HMI_ButtonCircle.Components.Pages;

namespace HMI_ButtonRect.Components.Pages
{
    /// <summary>
    /// Square push-button tile: Tile_ButtonCircle's parameters, hover script and click, with square
    /// corners.
    /// </summary>
    public class Tile_ButtonRect : Tile_ButtonCircle
    {
        /// <summary>
        /// Replaces the base render outright, so only this markup appears; the sequence numbers
        /// stay fixed literals because Blazor matches elements between renders by them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", "position:absolute; top:" + TileTop + "; left:" + TileLeft + "; z-index: " + TileZindex + ";");
            __builder.OpenElement(2, "button");
            // A parameter left empty gives a declaration such as "width: ;", which the browser
            // ignores.
            __builder.AddAttribute(3, "style", "\r\n        font-size: " + TileFontSize + ";\r\n        width: " + TileWidth + ";\r\n        height: " + TileHeight + ";\r\n        color: " + TileForeColor + ";\r\n        background-color: " + TileBackColor + ";\r\n        text-align: center;\r\n        border-radius: 5px;\r\n        box-shadow: 0 5px 0 0 #000000;\r\n        margin: 10px;");
            // The hover functions come from HMI_ButtonCircle's TileButton.js, which the base class
            // imports.
            __builder.AddAttribute(4, "onmouseover", "HMI_ButtonCircle.changeBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColorOver + "')");
            // Leaving the button puts TileBackColor back.
            __builder.AddAttribute(5, "onmouseout", "HMI_ButtonCircle.resetBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColor + "')");
            __builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync((TileComponent, TileTag, TileText, TileButtonType, TileValue, 12))));
            __builder.AddContent(7, TileText);
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
