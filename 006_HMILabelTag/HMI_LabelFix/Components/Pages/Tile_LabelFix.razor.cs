/*
 * Draws a text label at a fixed spot: an outer flex div placed by TileLeft and TileTop holds a div
 * with the text, sized only in width.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_LabelFix.Components.Pages
{
    /// <summary>
    /// Fixed text label: shows TileText, which never changes with a tag.
    /// </summary>
    public class Tile_LabelFix : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // The 5px margin offsets the label from TileLeft and TileTop.
            __builder.AddAttribute(1, "style", "margin:5px; position:absolute; left:" + TileLeft + "; top:" + TileTop + "; display:flex; z-index: " + TileZindex + ";");
            __builder.OpenElement(2, "div");
            // Text wider than TileWidth stays on one line and is cut with an ellipsis instead of
            // wrapping.
            __builder.AddAttribute(3, "style", "font-size: " + TileFontSize + "; width: " + TileWidth + "; color: " + TileForeColor + "; white-space: nowrap; overflow: hidden; text-overflow: ellipsis;");
            __builder.AddContent(4, TileText);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        /// <summary>
        /// Parameters are CSS values or text inserted as written; a "" default leaves that property
        /// empty.
        /// </summary>
        [Parameter] public string TileComponent { get; set; } = "";
        [Parameter] public string TileFontSize { get; set; } = "";
        [Parameter] public string TileLeft { get; set; } = "";
        [Parameter] public string TileTop { get; set; } = "";
        [Parameter] public string TileWidth { get; set; } = "";
        [Parameter] public string TileText { get; set; } = "";
        [Parameter] public string TileForeColor { get; set; } = "";
        [Parameter] public string TileZindex { get; set; } = "";
    }
}
