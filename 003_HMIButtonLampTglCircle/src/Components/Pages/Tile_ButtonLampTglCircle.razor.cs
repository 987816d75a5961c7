/*
 * Draws an absolutely positioned round button whose position, size, colours and label come
 * entirely from string parameters inserted into inline CSS. Hover colouring is done in the browser
 * by inline handlers that call functions a module script puts on the window object. A click is not
 * handled here: it is forwarded through OnClick as a tuple of the tile's parameters, so the parent
 * owns any toggle or lamp state. After the first render the component also imports the same script
 * as a module reference, which DisposeAsync later releases.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace HMI_ButtonLampTglCircle.Components.Pages;

public partial class Tile_ButtonLampTglCircle : ComponentBase, IAsyncDisposable
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; }
    private IJSObjectReference module;

    [Parameter] public string TileComponent { get; set; } = "";
    [Parameter] public int TileButtonType { get; set; } = 2;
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
    public EventCallback<(string TileComponent, string TileTag, string TileText, int TileButtonType, object TileValue, int TileZindex)> OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Parameter values go into the style text verbatim with no units or checks, so an empty
        // TileTop yields "top:;", which the browser drops as an invalid declaration.
        builder.AddAttribute(1, "style", "position:absolute; top:" + TileTop + "; left:" + TileLeft + "; z-index: " + TileZindex + ";");
        builder.OpenElement(2, "button");
        builder.AddAttribute(3, "style", "\r\n        font-size: " + TileFontSize + ";\r\n        width: " + TileWidth + ";\r\n        height: " + TileHeight + ";\r\n        color: " + TileForeColor + ";\r\n        background-color: " + TileBackColor + ";\r\n        text-align: center;\r\n        border-radius: 50%;\r\n        box-shadow: 0 5px 0 0 #000000;\r\n        margin: 10px;");
        // These handlers are plain JavaScript strings rather than Blazor events, and they work
        // only once the script at the end of the markup has set window.HMI_ButtonLampTglCircle.
        builder.AddAttribute(4, "onmouseover", "HMI_ButtonLampTglCircle.changeBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColorOver + "')");
        builder.AddAttribute(5, "onmouseout", "HMI_ButtonLampTglCircle.resetBackgroundColor(this, '" + TileBackColorOver + "','" + TileBackColor + "')");
        // Only the click goes back to .NET, and it is bound to this component so that it
        // re-renders after the callback.
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonClick));
        builder.AddContent(7, TileText);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(8, "\r\n");
        // The inline module exposes the imported functions as a window global because inline
        // attribute handlers cannot see a module's own scope.
        builder.AddMarkupContent(9, "<script type=\"module\">\r\n    import * as HMI_ButtonLampTglCircle from './_content/HMI_ButtonLampTglCircle/js/TileButton.js';\r\n    window.HMI_ButtonLampTglCircle = HMI_ButtonLampTglCircle;\r\n</script>");
    }

    private async Task ButtonClick()
    {
        // The parent receives every identifying value at once and can tell tiles apart by
        // TileComponent and TileTag; TileValue is passed as an object, but here it is always a
        // string.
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

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            try
            {
                // The import waits for the first render because JS interop is not available while
                // the component is being prerendered, and later renders reuse the existing
                // reference.
                module = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/HMI_ButtonLampTglCircle/js/TileButton.js");
            }
            catch (Exception ex)
            {
                // If the import fails, the error is written to the console and module stays null,
                // so DisposeAsync has nothing to release.
                Console.WriteLine("スクリプトのインポート失敗: " + ex.Message);
            }
        }
    }
}
