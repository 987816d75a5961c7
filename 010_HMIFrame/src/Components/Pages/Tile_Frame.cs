/*
 * Renders one positioned iframe whose source, id, border, scrolling and inline CSS placement all
 * come from string parameters, each with a default. OnInitialized runs before the first render, so
 * a null or "(null)" source is replaced with the "/404" route before BuildRenderTree writes the
 * src attribute. The style attribute joins the parameters into one CSS declaration string, so each
 * value must already be valid CSS text, such as "111px" or "scale(1.0)".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_Frame.Components.Pages
{
    public class Tile_Frame : ComponentBase
    {
        [Parameter]
        public string TileComponent { get; set; } = "";

        [Parameter]
        public string TileSource { get; set; } = "http://203.0.113.10:8088";

        [Parameter]
        public string TileId { get; set; } = "ContentPlaceHolder1_iframe2";

        [Parameter]
        public string TileBorder { get; set; } = "no";

        [Parameter]
        public string TileScrolling { get; set; } = "no";

        [Parameter]
        public string TileBackgroundcolor { get; set; } = "#808080";

        [Parameter]
        public string TileTransform { get; set; } = "scale(1.0)";

        [Parameter]
        public string TilePosition { get; set; } = "absolute";

        [Parameter]
        public string TileTop { get; set; } = "111px";

        [Parameter]
        public string TileLeft { get; set; } = "111px";

        [Parameter]
        public string TileHeight { get; set; } = "450px";

        [Parameter]
        public string TileWidth { get; set; } = "572px";

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The sequence numbers 0 to 6 are fixed literals, which lets the renderer match
            // attributes across renders, so they must stay constant and in increasing order.
            __builder.OpenElement(0, "iframe");
            __builder.AddAttribute(1, "src", TileSource);
            __builder.AddAttribute(2, "id", TileId);
            __builder.AddAttribute(3, "frameborder", TileBorder);
            __builder.AddAttribute(4, "scrolling", TileScrolling);
            // With the defaults this yields "background-color: #808080; transform: scale(1.0);
            // position: absolute; top: 111px; left: 111px; Height: 450px; width: 572px;".
            __builder.AddAttribute(5, "style",
                "background-color: " + TileBackgroundcolor +
                "; transform: " + TileTransform +
                "; position: " + TilePosition +
                "; top: " + TileTop +
                "; left: " + TileLeft +
                "; Height: " + TileHeight +
                "; width: " + TileWidth + ";");
            // This text appears only in browsers that do not display inline frames.
            __builder.AddMarkupContent(6, "このページでは、インラインフレームを使用しています。 対応しているブラウザで表示願います。 ");
            __builder.CloseElement();
        }

        /// <summary>
        /// 外部ページのurlが設定されていない場合、404ページへ遷移
        /// </summary>
        protected override void OnInitialized()
        {
            if (TileSource == null || TileSource == "(null)")
            {
                TileSource = "/404";
            }
        }
    }
}
