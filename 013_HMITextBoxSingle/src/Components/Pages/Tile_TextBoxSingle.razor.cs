/*
 * Renders an absolutely positioned text input and a button, whose layout and colors come from
 * string parameters spliced into inline styles. The input's change binder writes the typed text
 * back into TileInputValue. A button click parses that text according to TileInputDataType. Only
 * when parsing yields a value does it raise OnClick with the tile's identifying parameters, the
 * parsed value and the type as an int. A failed parse leaves an error message that the next render
 * shows in red. After the first render a script module is imported and kept so DisposeAsync can
 * release it.
 */
using HMI_CommonLibrary;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace HMI_TextBoxSingle.Components.Pages;

public class Tile_TextBoxSingle : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Opaque to this component: it is only passed through unchanged in the OnClick payload.
    /// </summary>
    [Parameter] public int TileButtonType { get; set; }

    [Parameter]
    public string TileInputValue { get; set; } = "";

    /// <summary>
    /// With the default STRING, any text, including an empty one, passes validation unchanged.
    /// </summary>
    [Parameter]
    public egTagDataType TileInputDataType { get; set; } = egTagDataType.STRING;

    /// <summary>
    /// Reassigned on every click, so it holds the last successfully parsed value, or null after a
    /// failed parse.
    /// </summary>
    public object? LocalValue;

    /// <summary>
    /// Non-empty only after a failed validation; it decides whether the error paragraph is
    /// rendered.
    /// </summary>
    private string ErrorMessage { get; set; } = "";

    [Parameter]
    public string TileComponent { get; set; } = "";

    [Parameter]
    public string TileTag { get; set; } = "";

    [Parameter]
    public string TileText { get; set; } = "";

    [Parameter]
    public string TileFontSize { get; set; } = "";

    [Parameter]
    public string TileLeft { get; set; } = "";

    [Parameter]
    public string TileTop { get; set; } = "";

    [Parameter]
    public string TileInputWidth { get; set; } = "";

    [Parameter]
    public string TileButtonWidth { get; set; } = "";

    [Parameter]
    public string TileHeight { get; set; } = "";

    [Parameter]
    public string TileInputForeColor { get; set; } = "";

    [Parameter]
    public string TileButtonForeColor { get; set; } = "";

    [Parameter]
    public string TileInputBackColor { get; set; } = "";

    [Parameter]
    public string TileButtonBackColor { get; set; } = "";

    [Parameter]
    public string TileDefaultPlaceholder { get; set; } = "";

    [Parameter]
    public string TileZindex { get; set; } = "";

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// The payload order matches the tuple built in ButtonClick. LocalValueType carries the enum as
    /// its underlying int value.
    /// </summary>
    [Parameter]
    public EventCallback<(string TileComponent, string TileTag, string TileText, int TileButtonType, object? LocalValue, int LocalValueType)> OnClick { get; set; }

    /// <summary>
    /// Stays null until the first-render import succeeds; it is never invoked here, only disposed.
    /// </summary>
    private IJSObjectReference module;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Every style value is inserted verbatim, so callers must supply complete CSS values such
        // as "120px".
        builder.AddAttribute(1, "style", $"position:absolute; top:{TileTop}; left:{TileLeft}; z-index: {TileZindex};");

        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", "text");
        builder.AddAttribute(4, "style",
            $"font-size: {TileFontSize}; width: {TileInputWidth}; color: {TileInputForeColor}; height: {TileHeight}; " +
            $"background-color: {TileInputBackColor}; text-align: right; border-radius: 10px; margin: 10px; " +
            "box-sizing: border-box; vertical-align: middle; box-shadow: 0 5px 0 0 #000000;");
        builder.AddAttribute(5, "placeholder", TileDefaultPlaceholder);
        // FormatValue on a string returns it as is, so the input shows exactly the current
        // parameter text.
        builder.AddAttribute(6, "value", BindConverter.FormatValue(TileInputValue));
        // The change event fires when the edit is committed (on blur or Enter), not on every
        // keystroke. The text is then stored in the parameter property itself, so a later parent
        // re-render that passes TileInputValue replaces what was typed.
        builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder(this, (string? value) => { TileInputValue = value!; }, TileInputValue));
        // Marks value as the attribute this binder updates, so Blazor's diffing keeps its recorded
        // value in step with the browser's after a change event.
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        builder.AddMarkupContent(8, "\n    ");

        builder.OpenElement(9, "button");
        builder.AddAttribute(10, "style",
            $"font-size: {TileFontSize}; color: {TileButtonForeColor}; width: {TileButtonWidth}; height: {TileHeight}; " +
            $"background-color: {TileButtonBackColor}; text-align: center; border-radius: 10px; margin: 10px; " +
            $"box-sizing: border-box; vertical-align: middle; box-shadow: 0 5px 0 0 #000000; line-height: {TileHeight};");
        // Because the callback is bound to this component, Blazor re-renders it after ButtonClick
        // finishes, which is how a new ErrorMessage becomes visible.
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonClick));
        builder.AddContent(12, TileText);
        builder.CloseElement();

        // The fixed sequence numbers 13 to 15 let the diff add or remove this paragraph cleanly as
        // the error appears or clears.
        if (!string.IsNullOrEmpty(ErrorMessage))
        {
            builder.OpenElement(13, "p");
            builder.AddAttribute(14, "style", "color: red;");
            builder.AddContent(15, ErrorMessage);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private async Task ButtonClick()
    {
        // Validation runs on whatever text the last change event stored, not on a live read of the
        // input.
        LocalValue = ValidateInput();

        // Null means parsing failed, so the parent is not notified and only the error message
        // results.
        if (LocalValue != null)
        {
            await OnClick.InvokeAsync((TileComponent, TileTag, TileText, TileButtonType, LocalValue, (int)TileInputDataType));
        }
    }

    private object? ValidateInput()
    {
        // The field LocalValue is set only from the return value in ButtonClick.
        object? parsedValue = null;

        // Clearing first means a successful click removes an error shown by an earlier failed one.
        ErrorMessage = "";

        try
        {
            // Each numeric case uses TryParse with the current culture and that type's range. For
            // example, BYTE with "300" fails because a byte holds only 0 to 255, so the error is
            // set and null is returned. With "42" it returns the boxed byte 42.
            switch (TileInputDataType)
            {
                case egTagDataType.BOOL:
                    bool booleanValue = false;
                    // bool.TryParse accepts only "true" or "false" in any letter case, with
                    // surrounding whitespace allowed, so inputs like "1" or "on" are rejected.
                    if (!bool.TryParse(TileInputValue, out booleanValue))
                    {
                        ErrorMessage = "Boolean型の値を入力してください";
                    } else
                    {
                        parsedValue = booleanValue;
                    }
                    break;
                case egTagDataType.CHAR:
                    sbyte sbyteValue = 0;
                    // CHAR is read as a signed byte number in the range -128 to 127, not as a
                    // character, so "A" fails.
                    if (!sbyte.TryParse(TileInputValue, out sbyteValue))
                    {
                        ErrorMessage = "SByte型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = sbyteValue;
                    }
                    break;
                case egTagDataType.BYTE:
                    byte byteValue = 0;
                    if (!byte.TryParse(TileInputValue, out byteValue))
                    {
                        ErrorMessage = "Byte型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = byteValue;
                    }
                    break;
                case egTagDataType.SHORT:
                    short shortValue = 0;
                    if (!short.TryParse(TileInputValue, out shortValue))
                    {
                        ErrorMessage = "Int16型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = shortValue;
                    }
                    break;
                case egTagDataType.USHORT:
                    ushort ushortValue = 0;
                    if (!ushort.TryParse(TileInputValue, out ushortValue))
                    {
                        ErrorMessage = "UInt16型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = ushortValue;
                    }
                    break;
                case egTagDataType.INT:
                    int intValue = 0;
                    if (!int.TryParse(TileInputValue, out intValue))
                    {
                        ErrorMessage = "Int32型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = intValue;
                    }
                    break;
                case egTagDataType.UINT:
                    uint uintValue = 0;
                    if (!uint.TryParse(TileInputValue, out uintValue))
                    {
                        ErrorMessage = "UInt32型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = uintValue;
                    }
                    break;
                case egTagDataType.LONG:
                    long longValue = 0;
                    if (!long.TryParse(TileInputValue, out longValue))
                    {
                        ErrorMessage = "Int64型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = longValue;
                    }
                    break;
                case egTagDataType.ULONG:
                    ulong ulongValue = 0;
                    if (!ulong.TryParse(TileInputValue, out ulongValue))
                    {
                        ErrorMessage = "UInt64型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = ulongValue;
                    }
                    break;
                case egTagDataType.FLOAT:
                    float floatValue = 0;
                    // Parsing uses the current culture, so the accepted decimal separator depends
                    // on the server's culture settings.
                    if (!float.TryParse(TileInputValue, out floatValue))
                    {
                        ErrorMessage = "Float型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = floatValue;
                    }
                    break;
                case egTagDataType.DOUBLE:
                    double doubleValue = 0;
                    if (!double.TryParse(TileInputValue, out doubleValue))
                    {
                        ErrorMessage = "Double型の値を入力してください";
                    }
                    else
                    {
                        parsedValue = doubleValue;
                    }
                    break;
                case egTagDataType.STRING:
                    // 文字列として処理
                    parsedValue = TileInputValue;
                    break;
                default:
                    // 未定義の型の場合
                    ErrorMessage = "未定義の型です";
                    break;
            }
        }
        catch
        {
            ErrorMessage = "入力エラーが発生しました"; // 全体的なエラーメッセージ
        }

        // Holds a value only on the path that succeeded; every error path leaves it null.
        return parsedValue;
    }

    /// <summary>
    /// Releases the imported script module when the tile leaves the page; once the circuit is gone
    /// there is nothing to release.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        // Null when the tile is disposed before its first render or when the import failed.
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
    /// Script interop is unavailable until the component has rendered, so the import happens here
    /// and only on the first render.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // JavaScriptが読み込まれていない場合
        if (firstRender)
        {
            try
            {
                // JavaScriptファイルをインポート
                module = await JSRuntime.InvokeAsync<IJSObjectReference>(
                    "import", "./_content/HMI_TextBoxSingle/js/TileButton.js");
            }
            catch (Exception ex)
            {
                // The failure is only logged; module stays null and the tile keeps working without
                // it.
                Console.WriteLine("スクリプトのインポート失敗: " + ex.Message);
            }
        }
    }
}
