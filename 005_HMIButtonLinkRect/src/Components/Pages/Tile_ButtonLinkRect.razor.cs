/*
 * Renders an absolutely positioned button tile whose position, size, colors and text come from
 * string parameters placed as-is into inline CSS and JavaScript handler strings. A click first
 * raises OnClick with a tuple describing the tile, then navigates to TileHref in the way
 * TileOpenInNewPage selects. Hover colors are swapped by inline handlers that call functions on
 * window.HMI_ButtonLinkRect, which the module script emitted after the button assigns. After the
 * first render the same script file is also imported through JS interop, and DisposeAsync releases
 * that reference.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace HMI_ButtonLinkRect.Components.Pages
{
    public class Tile_ButtonLinkRect : ComponentBase, IAsyncDisposable
    {
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// Set only by the first-render import; stays null if that import throws, which
        /// DisposeAsync checks for.
        /// </summary>
        private IJSObjectReference module;

        [Parameter] public string TileComponent { get; set; } = "";
        [Parameter] public string TileTag { get; set; } = "";
        [Parameter] public string TileHref { get; set; } = "";
        [Parameter] public string TileText { get; set; } = "";
        [Parameter] public string TileFontSize { get; set; } = "";
        /// <summary>
        /// CSS values such as "100px" inserted directly into the style attribute; an empty string
        /// leaves that declaration with no value.
        /// </summary>
        [Parameter] public string TileLeft { get; set; } = "";
        [Parameter] public string TileTop { get; set; } = "";
        [Parameter] public string TileWidth { get; set; } = "";
        [Parameter] public string TileHeight { get; set; } = "";
        [Parameter] public string TileForeColor { get; set; } = "";
        [Parameter] public string TileBackColor { get; set; } = "";
        [Parameter] public string TileBackColorOver { get; set; } = "";
        /// <summary>
        /// Passed through OnClick unchanged as the object element; defaults to "0".
        /// </summary>
        [Parameter] public string TileValue { get; set; } = "0";
        [Parameter] public int TileButtonType { get; set; }
        /// <summary>
        /// Chooses the navigation mode in ButtonClick: "1" opens a new tab, "2" opens a sized popup
        /// window, and any other value, including the empty default, navigates the current page.
        /// </summary>
        [Parameter] public string TileOpenInNewPage { get; set; } = "";
        [Parameter] public string TileZindex { get; set; } = "";

        /// <summary>
        /// Receives (TileComponent, TileTag, TileText, TileButtonType, TileValue, 12) before
        /// navigation starts; the last element is the literal 12 for every tile.
        /// </summary>
        [Parameter]
        public EventCallback<(string, string, string, int, object, int)> OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals so the renderer can match each element and
            // attribute across renders when diffing.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", $"position:absolute; top:{TileTop}; left:{TileLeft}; z-index: {TileZindex};");
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "style",
                "\r\n       display: inline-block;" +
                $"\r\n       font-size: {TileFontSize};" +
                $"\r\n       width: {TileWidth};" +
                $"\r\n       height: {TileHeight};" +
                $"\r\n       color: {TileForeColor};" +
                $"\r\n       background-color: {TileBackColor};" +
                "\r\n       text-align: center;" +
                "\r\n       border-radius: 10px;" +
                "\r\n       box-shadow: 0 5px 0 0 #000000;" +
                "\r\n       margin: 10px;");
            // Inline handlers need window.HMI_ButtonLinkRect, which only exists after the module
            // script below has run.
            builder.AddAttribute(4, "onmouseover", $"HMI_ButtonLinkRect.changeBackgroundColor(this, '{TileBackColorOver}','{TileBackColorOver}')");
            builder.AddAttribute(5, "onmouseout", $"HMI_ButtonLinkRect.resetBackgroundColor(this, '{TileBackColorOver}','{TileBackColor}')");
            // Unlike the hover handlers, this is a Blazor event binding, so a click runs
            // ButtonClick on the .NET side.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonClick));
            builder.AddContent(7, TileText);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n");
            // Emitted on every render after the tile; browsers evaluate a given module URL once,
            // so several tiles share one module instance.
            builder.AddMarkupContent(9, "<script type=\"module\">\r\n    import * as HMI_ButtonLinkRect from './_content/HMI_ButtonLinkRect/js/TileButton.js';\r\n    window.HMI_ButtonLinkRect = HMI_ButtonLinkRect;\r\n</script>");
        }

        private async Task ButtonClick()
        {
            // Awaited first, so the parent's handler finishes before any navigation; with no
            // handler bound the call completes without doing anything.
            await OnClick.InvokeAsync((TileComponent, TileTag, TileText, TileButtonType, TileValue, 12));

            switch (TileOpenInNewPage)
            {
                case "0":
                    // forceLoad true makes the browser load TileHref as a full page request
                    // instead of routing within the app.
                    NavigationManager.NavigateTo(TileHref, true);
                    break;
                case "1":
                    await JSRuntime.InvokeVoidAsync("window.open", TileHref, "_blank");
                    break;
                case "2":
                    // The feature string opens an 800x600 window that gets no opener reference and
                    // sends no referrer.
                    await JSRuntime.InvokeVoidAsync("window.open", TileHref, "_blank", "noopener,noreferrer,width=800,height=600");
                    break;
                default:
                    // Catches empty and unrecognised values, behaving the same as "0".
                    NavigationManager.NavigateTo(TileHref, true);
                    break;
            }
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
                    // Only a lost circuit is ignored here; any other disposal exception propagates
                    // to the caller.
                    await module.DisposeAsync();
                }
                catch (JSDisconnectedException)
                {
                }
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs once per component instance, after the tile's elements exist in the browser.
            if (firstRender)
            {
                try
                {
                    module = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/HMI_ButtonLinkRect/js/TileButton.js");
                }
                catch (Exception ex)
                {
                    // The failure is only written to the console and module stays null; the hover
                    // handlers rely on the script tag, not on this import.
                    Console.WriteLine("スクリプトのインポート失敗: " + ex.Message);
                }
            }
        }
    }
}
