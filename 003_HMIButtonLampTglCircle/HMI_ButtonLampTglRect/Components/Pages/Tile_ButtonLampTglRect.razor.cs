/*
 * Draws a square toggle lamp button: a positioned div holds a styled button. Hover colours switch
 * in the browser by inline script, and a click returns to the server, where OnClick receives the
 * component, tag, text, button type, value and 12.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using HMI_ButtonLampTglCircle.Components.Pages;

namespace HMI_ButtonLampTglRect.Components.Pages;

/// <summary>
/// Square toggle lamp button: Tile_ButtonLampTglCircle's parameters, hover script and click, with
/// square corners.
/// </summary>
public class Tile_ButtonLampTglRect : Tile_ButtonLampTglCircle
{
    /// <summary>
    /// Overrides the base render entirely, so the base's round markup is never produced; keep the
    /// sequence numbers as fixed literals.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "position:absolute; top:" + TileTop + "; left:" + TileLeft + "; z-index: " + TileZindex + ";");
        builder.OpenElement(2, "button");
        // Each style value is pasted in as written, so units must be part of the parameter.
        builder.AddAttribute(3, "style", "\r\n        font-size: " + TileFontSize + ";\r\n        width: " + TileWidth + ";\r\n        height: " + TileHeight + ";\r\n        color: " + TileForeColor + ";\r\n        background-color: " + TileBackColor + ";\r\n        text-align: center;\r\n        border-radius: 5px;\r\n        box-shadow: 0 5px 0 0 #000000;\r\n        margin: 10px;");
        // The hover functions come from HMI_ButtonLampTglCircle's TileButton.js, which the base
        // class imports.
        builder.AddAttribute(4, "onmouseover", "HMI_ButtonLampTglCircle.changeBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColorOver + "')");
        // Leaving the button puts TileBackColor back; entering it uses TileBackColorOver.
        builder.AddAttribute(5, "onmouseout", "HMI_ButtonLampTglCircle.resetBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColor + "')");
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync((TileComponent, TileTag, TileText, TileButtonType, TileValue, 12))));
        builder.AddContent(7, TileText);
        builder.CloseElement();
        builder.CloseElement();
    }
}
