/*
 * Renders one absolutely positioned tile. An outer flex div is placed by the left, top and z-index
 * parameters, and an inner div shows TileValue on one right-aligned line, cut off with an ellipsis
 * when it is too long. Each visual value comes in as a string parameter and is joined into inline
 * CSS exactly as given, with no units added, so "12px" yields left:12px. The render code never
 * reads TileComponent or TileTag.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using HMI_LabelTag;

namespace HMI_LabelTag.Components.Pages
{
    public class Tile_LabelTag : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // An empty parameter yields a declaration such as "left:;", which browsers ignore.
            var outerStyle = "margin:5px; position:absolute; left:" + TileLeft
                + "; top:" + TileTop
                + "; display:flex; z-index: " + TileZindex + ";";

            // line-height equals height, so one line of text sits vertically centred. For example,
            // TileHeight "30px" gives height:30px and line-height:30px. The embedded \r\n and
            // spaces are only whitespace inside the attribute.
            var innerStyle = "\r\n        font-size: " + TileFontSize
                + ";\r\n        line-height: " + TileHeight
                + ";\r\n        width: " + TileWidth
                + ";\r\n        height: " + TileHeight
                + ";\r\n        color: " + TileForeColor
                + ";\r\n        background-color: " + TileBackColor
                + ";\r\n        white-space: nowrap;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n        text-align: right";

            // Sequence numbers 0–4 let the renderer match frames between renders, so they must
            // stay fixed per position.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", outerStyle);

            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "style", innerStyle);
            // AddContent writes TileValue as text, so any markup in it is escaped rather than
            // parsed.
            __builder.AddContent(4, TileValue);
            __builder.CloseElement();

            __builder.CloseElement();
        }

        [Parameter]
        public string TileComponent { get; set; } = "";
        [Parameter]
        public string TileTag { get; set; } = "";
        [Parameter]
        public string TileFontSize { get; set; } = "";
        [Parameter]
        public string TileLeft { get; set; } = "";
        [Parameter]
        public string TileTop { get; set; } = "";
        [Parameter]
        public string TileWidth { get; set; } = "";
        [Parameter]
        public string TileHeight { get; set; } = "";
        [Parameter]
        public string TileForeColor { get; set; } = "";
        [Parameter]
        public string TileBackColor { get; set; } = "";
        [Parameter]
        public string TileValue { get; set; } = "";
        [Parameter]
        public string TileZindex { get; set; } = "";
    }
}
