/*
 * Draws a lamp as a positioned div holding a coloured box whose outline comes from TileShape. It
 * only displays and has no event handler, so the page changes its colour or text by setting new
 * parameter values, and the tile then renders again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_LampCircle.Components.Pages
{
    /// <summary>
    /// Round lamp tile: shows TileText on TileBackColor, which the page sets from the lamp's tag.
    /// It has no click.
    /// </summary>
    public class Tile_LampCircle : ComponentBase
    {
        /// <summary>The lamp's outline; the square lamp overrides it.</summary>
        protected virtual string TileShape => "border-radius: 50%;";

        /// <summary>
        /// Literal sequence numbers let Blazor match the two divs across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", "position:absolute; top:" + TileTop + "; left:" + TileLeft + "; z-index: " + TileZindex + ";");
            __builder.OpenElement(2, "div");
            // Setting line-height to TileHeight centres one line of text vertically; TileShape is
            // appended at the end, so a subclass changes only the outline.
            __builder.AddAttribute(3, "style", "font-size: " + TileFontSize + "; width: " + TileWidth + "; height: " + TileHeight + "; line-height: " + TileHeight
                + "; color: " + TileForeColor + "; background-color: " + TileBackColor + "; text-align: center; margin: 10px; box-shadow: 0 0 4px 0 #000000; " + TileShape);
            __builder.AddContent(4, TileText);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Each parameter is a CSS value or text pasted in as written, so sizes need their unit,
        /// such as "100px"; the "" default leaves that property empty.
        /// </summary>
        [Parameter] public string TileComponent { get; set; } = "";
        [Parameter] public string TileTag { get; set; } = "";
        [Parameter] public string TileText { get; set; } = "";
        [Parameter] public string TileFontSize { get; set; } = "";
        [Parameter] public string TileLeft { get; set; } = "";
        [Parameter] public string TileTop { get; set; } = "";
        [Parameter] public string TileWidth { get; set; } = "";
        [Parameter] public string TileHeight { get; set; } = "";
        [Parameter] public string TileForeColor { get; set; } = "";
        [Parameter] public string TileBackColor { get; set; } = "";
        [Parameter] public string TileZindex { get; set; } = "";
    }
}
