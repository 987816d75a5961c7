/*
 * Renders a round, absolutely positioned button tile whose position, size, colours and text all
 * come from string parameters concatenated into inline CSS. Hover colouring runs entirely in the
 * browser, through inline onmouseover and onmouseout attributes that call functions on
 * window.HMI_ButtonCircle, which the emitted module script assigns. A click goes through Blazor to
 * ButtonClick, which forwards the tile's identifying parameters to the parent through OnClick.
 * After the first render the same script file is also imported as a JS module reference, which
 * DisposeAsync releases.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace HMI_ButtonCircle.Components.Pages
{
    public class Tile_ButtonCircle : ComponentBase, IAsyncDisposable
    {
        private IJSObjectReference module;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Values are inserted verbatim, so the caller must include units: TileTop "100px",
            // TileLeft "40px" and TileZindex "5" give "position:absolute; top:100px; left:40px;
            // z-index: 5;". An empty default leaves "top:;".
            __builder.AddAttribute(1, "style", "position:absolute; top:" + TileTop + "; left:" + TileLeft + "; z-index: " + TileZindex + ";");
            __builder.OpenElement(2, "button");
            __builder.AddAttribute(3, "style", "\r\n        font-size: " + TileFontSize + ";\r\n        width: " + TileWidth + ";\r\n        height: " + TileHeight + ";\r\n        color: " + TileForeColor + ";\r\n        background-color: " + TileBackColor + ";\r\n        text-align: center;\r\n        border-radius: 50%;\r\n        box-shadow: 0 5px 0 0 #000000;\r\n        margin: 10px;");
            // These are plain string attributes, not delegates, so the browser runs them as inline
            // script. They only work once window.HMI_ButtonCircle has been assigned.
            __builder.AddAttribute(4, "onmouseover", "HMI_ButtonCircle.changeBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColorOver + "')");
            __builder.AddAttribute(5, "onmouseout", "HMI_ButtonCircle.resetBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColor + "')");
            // Only the click goes through Blazor's event system, with this component as receiver,
            // so it re-renders after ButtonClick completes.
            __builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonClick));
            __builder.AddContent(7, TileText);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n");
            __builder.AddMarkupContent(9, "<script type=\"module\">\r\n    import * as HMI_ButtonCircle from './_content/HMI_ButtonCircle/js/TileButton.js';\r\n    window.HMI_ButtonCircle = HMI_ButtonCircle;\r\n</script>");
        }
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
        [Parameter] public string TileBackColorOver { get; set; } = "";
        [Parameter] public string TileValue { get; set; } = "0";
        [Parameter] public string TileZindex { get; set; } = "";

        [Parameter]
        public int TileButtonType { get; set; }
        [Parameter]
        public EventCallback<(string Component, string Tag, string Text, int buttonType, object Value, int Zindex)> OnClick { get; set; }

        private async Task ButtonClick()
        {
            // The Zindex element is the literal 12 rather than TileZindex. Value carries the
            // TileValue string boxed as object.
            await OnClick.InvokeAsync((TileComponent, TileTag, TileText, TileButtonType, TileValue, 12));
        }

        /// <summary>
        /// Releases the imported script module when the tile leaves the page; once the circuit is gone
        /// there is nothing to release.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (module != null)
            {
                try
                {
                    await module.DisposeAsync();
                }
                catch (JSDisconnectedException)
                {
                }
            }
        }

        /// <summary>
        /// Imports only on the first render, so once per instance. A failure is written to the
        /// console and leaves module null, so DisposeAsync then does nothing.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                try
                {
                    module = await JSRuntime.InvokeAsync<IJSObjectReference>(
                        "import", "./_content/HMI_ButtonCircle/js/TileButton.js");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"スクリプトのインポート失敗: {ex.Message}");
                }
            }
        }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }
    }
}
