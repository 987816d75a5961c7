/*
 * Renders an absolutely positioned circular button whose position, size, colours, text and
 * stacking order come from string parameters written straight into inline CSS. Hover colouring
 * runs in the browser through inline handlers that call functions which the page-level script
 * module places on window. Clicks go through Blazor to ButtonClick, which first reports the tile's
 * identity and value to the parent through OnClick. It then navigates to TileHref in the way
 * TileOpenInNewPage selects. The same script module is also imported through JS interop after the
 * first render, and that reference is released when the component is disposed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace HMI_ButtonLinkCircle.Components.Pages
{
    public class Tile_ButtonLinkCircle : ComponentBase, IAsyncDisposable
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Parameter text is concatenated verbatim, so callers must include CSS units; for
            // example, TileTop "40px" and TileLeft "10px" give "top:40px; left:10px".
            __builder.AddAttribute(1, "style", "position:absolute; top:" + TileTop + "; left:" + TileLeft + "; z-index: " + TileZindex + ";");
            __builder.OpenElement(2, "button");
            // A border-radius of 50% gives a circle only when TileWidth equals TileHeight; unequal
            // values give an ellipse.
            __builder.AddAttribute(3, "style", "\r\n       display: inline-block;\r\n       font-size: " + TileFontSize + ";\r\n       width: " + TileWidth + ";\r\n       height: " + TileHeight + ";\r\n       color: " + TileForeColor + ";\r\n       background-color: " + TileBackColor + ";\r\n       text-align: center;\r\n       border-radius: 50%;\r\n       box-shadow: 0 5px 0 0 #000000;\r\n       margin: 10px;");
            // These handlers are plain HTML attribute strings run by the browser, not Blazor
            // events, and they rely on window.HMI_ButtonLinkCircle, which the script block below
            // assigns; the colour values are embedded inside single-quoted JavaScript literals.
            __builder.AddAttribute(4, "onmouseover", "HMI_ButtonLinkCircle.changeBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColorOver + "')");
            __builder.AddAttribute(5, "onmouseout", "HMI_ButtonLinkCircle.resetBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColor + "')");
            __builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonClick));
            __builder.AddContent(7, TileText);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n");
            __builder.AddMarkupContent(9, "<script type=\"module\">\r\n    import * as HMI_ButtonLinkCircle from './_content/HMI_ButtonLinkCircle/js/TileButton.js';\r\n    window.HMI_ButtonLinkCircle = HMI_ButtonLinkCircle;\r\n</script>");
        }

        [Parameter]
        public string TileComponent { get; set; } = "";

        [Parameter]
        public string TileTag { get; set; } = "";

        [Parameter]
        public string TileHref { get; set; } = "";

        [Parameter]
        public string TileText { get; set; } = "";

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
        public string TileBackColorOver { get; set; } = "";

        [Parameter]
        public string TileValue { get; set; } = "0";

        [Parameter]
        public string TileOpenInNewPage { get; set; } = "";

        [Parameter]
        public string TileZindex { get; set; } = "";

        [Parameter]
        public int TileButtonType { get; set; } = 0;

        /// <summary>
        /// ボタンがクリックされた時に発生するイベント
        /// </summary>
        [Parameter]
        public EventCallback<(string, string, string, int, object, int)> OnClick { get; set; } = default!;

        /// <summary>
        /// The parent is notified and awaited before any navigation starts, so its handler runs
        /// while this page is still loaded.
        /// </summary>
        private async Task ButtonClick()
        {
            // The sixth tuple element is always 12 for this tile type.
            // 親コンポーネントにイベント通知
            await OnClick.InvokeAsync((TileComponent, TileTag, TileText, TileButtonType, TileValue, 12));

            // パスの設定
            switch (TileOpenInNewPage)
            {
                // Forcing a full load replaces the current page, "1" opens a new tab, and "2"
                // opens a separate 800x600 window without opener access. Any other value,
                // including the default, takes the same path as "0".
                case "0":
                    NavigationManager.NavigateTo(TileHref, true);
                    break;
                case "1":
                    await JSRuntime.InvokeVoidAsync("window.open", TileHref, "_blank");
                    break;
                case "2":
                    await JSRuntime.InvokeVoidAsync("window.open", TileHref, "_blank", "noopener,noreferrer,width=800,height=600");
                    break;
                default:
                    NavigationManager.NavigateTo(TileHref, true);
                    break;
            }
        }

        //JSファイルを参照
        private IJSObjectReference? module; // JavaScriptモジュールの参照

        /// <summary>
        /// Releases the imported script module when the tile leaves the page; once the circuit is gone
        /// there is nothing to release.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // module stays null if the import in OnAfterRenderAsync failed or never ran, so in
            // that case there is nothing to release.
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

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Importing only on the first render keeps a single module reference for the
            // component's lifetime; a failed import is logged and leaves module null.
            if (firstRender)
            {
                try
                {
                    module = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/HMI_ButtonLinkCircle/js/TileButton.js");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("スクリプトのインポート失敗: " + ex.Message);
                }
            }
        }
        
        //文字列をboolean型へ変更
        private bool GetBoolean(string str)
        {
            // The match ignores case: "True" and "TRUE" give true, while "yes", "1" or any other
            // text give false.
            if (String.Compare(str, "true", true) == 0)
            {
                return true;
            }
            return false;
        }

        #region インジェクト
        [Inject]
        private NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        private IJSRuntime JSRuntime { get; set; } = default!;
        #endregion
    }
}
