/*
 * Renders one text-input tile component for each entry in three XML-derived configuration lists:
 * the blue, green and orange variants. Each entry's type, data type, font size, position, widths,
 * height, tag, text and colours are copied into the child's parameters. The parent page sets the
 * three lists as parameters, and a null holder or a null list skips that variant. Every child's
 * OnClick goes through ButtonClick, which passes the six-value tuple unchanged to OnButtonClick.
 * The parent therefore receives clicks from all tiles, of every variant, through one callback.
 */
using Microsoft.AspNetCore.Components;
using HMI_TextBoxSingle.Components.Pages;

namespace HMI_Base.Components.Tile;
/// <summary>
/// タイル文字入力テキストボックス　動的に生成する共通コンポーネント② （HMI_Base版）
/// </summary>
public class DynamicTileTextBoxRenderer : ComponentBase
{
  /// <summary>
  /// XMLから共通コンポーネントの Plugin の プロパティ へ設定する値を渡すため、
  /// カスタム型(common_customdata.xsdからxsdcsツールで生成したクラス）を介して継承して
  /// Custom対応した`HMI_Base.razor`から設定された値を受け取る。
  /// </summary>
  [Parameter]
  public required HMI_TextBoxSingleWhiteBlue_Xml? Tile_hmiTextBoxSingleWhiteBlueXml { get; set; }
  /// <summary>
  /// Green-variant tile list, handled the same way as the blue one; a null value renders no green
  /// tiles.
  /// </summary>
  [Parameter]
  public required HMI_TextBoxSingleWhiteGreen_Xml? Tile_hmiTextBoxSingleWhiteGreenXml { get; set; }
  /// <summary>
  /// Orange-variant tile list, rendered after blue and green; a null value renders no orange tiles.
  /// </summary>
  [Parameter]
  public required HMI_TextBoxSingleWhiteOrange_Xml? Tile_hmiTextBoxSingleWhiteOrangeXml { get; set; }

  /// <summary>
  /// Mainモジュールにイベントを通知する
  /// </summary>
  [Parameter]
  public EventCallback<(string, string, string, int, object, int)> OnButtonClick { get; set; }

  /// <summary>
  /// Passes the tuple from whichever tile was clicked straight to the parent without changing it.
  /// The returned task is discarded, so this method does not wait for the parent's handler to
  /// finish. Because each callback is created with this component as receiver, Blazor re-renders
  /// this component after the event.
  /// </summary>
  private void ButtonClick((string, string, string, int, object, int) args)
      => OnButtonClick.InvokeAsync(args);

  /// <summary>
  /// Emits the variants in a fixed order of blue, then green, then orange, so their tiles appear in
  /// that order in the render tree. Each variant uses its own block of sequence numbers: 0–16 plus
  /// 51, 17–33 plus 52, and 34–50 plus 53. All tiles from one loop reuse the same numbers, which
  /// the Blazor diff treats as repeats of a single source position.
  /// </summary>
  protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
  {
    // -------------------------------------------------------------------------------
    // タイル文字入力テキストボックス　動的に生成する共通コンポーネント② （HMI_Base版）
    // -------------------------------------------------------------------------------
    if (this.Tile_hmiTextBoxSingleWhiteBlueXml != null)
    {
      // Both the holder and its list must be non-null before anything renders; an empty list
      // passes this check but produces no tiles.
      if (this.Tile_hmiTextBoxSingleWhiteBlueXml.HMI_TextBoxSingleWhiteBlues != null)
      {
        // Each config entry becomes one child component. For example, two entries give two blue
        // tiles, both with TileComponent set to the blue variant name, and each with its own
        // position, tag and text.
        foreach (var config in this.Tile_hmiTextBoxSingleWhiteBlueXml.HMI_TextBoxSingleWhiteBlues)
        {
          // -------------------------------------------------------
          // タイル文字入力テキストボックス　共通コンポーネント
          // -------------------------------------------------------
          __builder.OpenComponent<HMI_TextBoxSingle.Components.Pages.Tile_TextBoxSingle>(0);
          // TileComponent パラメータ
          __builder.AddAttribute(1, "TileComponent", "HMI_TextBoxSingleWhiteBlue");
          // TileButtonType パラメータ
          __builder.AddAttribute(2, "TileButtonType", config.ButtonType);
          // TileInputDataType パラメータ: the text is checked and written as this type
          __builder.AddAttribute(51, "TileInputDataType", (HMI_CommonLibrary.egTagDataType)config.InputDataType);
          // TileFontSize パラメータ
          __builder.AddAttribute(3, "TileFontSize", config.FontSize);
          // TileLeft パラメータ
          __builder.AddAttribute(4, "TileLeft", config.Left);
          // TileTop パラメータ
          __builder.AddAttribute(5, "TileTop", config.Top);
          // TileInputWidth パラメータ
          __builder.AddAttribute(6, "TileInputWidth", config.InputWidth);
          // TileButtonWidth パラメータ
          __builder.AddAttribute(7, "TileButtonWidth", config.ButtonWidth);
          // TileHeight パラメータ
          __builder.AddAttribute(8, "TileHeight", config.Height);
          // TileTag パラメータ
          __builder.AddAttribute(9, "TileTag", config.Tag);
          // TileText パラメータ
          __builder.AddAttribute(10, "TileText", config.Text);
          // TileInputForeColor パラメータ
          __builder.AddAttribute(11, "TileInputForeColor", config.InputForeColor);
          // TileInputBackColor パラメータ
          __builder.AddAttribute(12, "TileInputBackColor", config.InputBackColor);
          // TileButtonForeColor パラメータ
          __builder.AddAttribute(13, "TileButtonForeColor", config.ButtonForeColor);
          // TileButtonBackColor パラメータ
          __builder.AddAttribute(14, "TileButtonBackColor", config.ButtonBackColor);
          // TileZindex パラメータ
          __builder.AddAttribute(15, "TileZindex", config.Zindex);
          //ButtonClick イベント登録
          __builder.AddAttribute(16, "OnClick", EventCallback.Factory.Create<(string, string, string, int, object, int)>(this, ButtonClick));

          // Closes the component opened at the top of this iteration. Every OpenComponent needs
          // exactly one matching CloseComponent, or the render tree frames become unbalanced.
          __builder.CloseComponent();
        }
      }
    }
    // Green block, using the same parameter mapping as blue, with its own sequence numbers 17–33
    // and 52.
    if (this.Tile_hmiTextBoxSingleWhiteGreenXml != null)
    {
      // As with blue, a null green list is skipped and an empty one renders nothing.
      if (this.Tile_hmiTextBoxSingleWhiteGreenXml.HMI_TextBoxSingleWhiteGreens != null)
      {
        // Only the TileComponent value differs from the blue mapping, so the child is told it
        // belongs to the green variant.
        foreach (var config in this.Tile_hmiTextBoxSingleWhiteGreenXml.HMI_TextBoxSingleWhiteGreens)
        {
          // -------------------------------------------------------
          // タイル文字入力テキストボックス　共通コンポーネント
          // -------------------------------------------------------
          __builder.OpenComponent<HMI_TextBoxSingle.Components.Pages.Tile_TextBoxSingle>(17);
          // TileComponent パラメータ
          __builder.AddAttribute(18, "TileComponent", "HMI_TextBoxSingleWhiteGreen");
          // TileButtonType パラメータ
          __builder.AddAttribute(19, "TileButtonType", config.ButtonType);
          // TileInputDataType パラメータ: the text is checked and written as this type
          __builder.AddAttribute(52, "TileInputDataType", (HMI_CommonLibrary.egTagDataType)config.InputDataType);
          // TileFontSize パラメータ
          __builder.AddAttribute(20, "TileFontSize", config.FontSize);
          // TileLeft パラメータ
          __builder.AddAttribute(21, "TileLeft", config.Left);
          // TileTop パラメータ
          __builder.AddAttribute(22, "TileTop", config.Top);
          // TileInputWidth パラメータ
          __builder.AddAttribute(23, "TileInputWidth", config.InputWidth);
          // TileButtonWidth パラメータ
          __builder.AddAttribute(24, "TileButtonWidth", config.ButtonWidth);
          // TileHeight パラメータ
          __builder.AddAttribute(25, "TileHeight", config.Height);
          // TileTag パラメータ
          __builder.AddAttribute(26, "TileTag", config.Tag);
          // TileText パラメータ
          __builder.AddAttribute(27, "TileText", config.Text);
          // TileInputForeColor パラメータ
          __builder.AddAttribute(28, "TileInputForeColor", config.InputForeColor);
          // TileInputBackColor パラメータ
          __builder.AddAttribute(29, "TileInputBackColor", config.InputBackColor);
          // TileButtonForeColor パラメータ
          __builder.AddAttribute(30, "TileButtonForeColor", config.ButtonForeColor);
          // TileButtonBackColor パラメータ
          __builder.AddAttribute(31, "TileButtonBackColor", config.ButtonBackColor);
          // TileZindex パラメータ
          __builder.AddAttribute(32, "TileZindex", config.Zindex);
          //ButtonClick イベント登録
          __builder.AddAttribute(33, "OnClick", EventCallback.Factory.Create<(string, string, string, int, object, int)>(this, ButtonClick));

          // Ends the green child opened in this iteration, which keeps the open and close calls
          // paired.
          __builder.CloseComponent();
        }
      }
    }
    // Orange block, the last of the three, with sequence numbers 34–50 and 53.
    if (this.Tile_hmiTextBoxSingleWhiteOrangeXml != null)
    {
      // A null orange list is skipped; an empty one renders nothing.
      if (this.Tile_hmiTextBoxSingleWhiteOrangeXml.HMI_TextBoxSingleWhiteOranges != null)
      {
        // One orange tile is rendered per entry, with TileComponent set to the orange variant
        // name.
        foreach (var config in this.Tile_hmiTextBoxSingleWhiteOrangeXml.HMI_TextBoxSingleWhiteOranges)
        {
          // -------------------------------------------------------
          // タイル文字入力テキストボックス　共通コンポーネント
          // -------------------------------------------------------
          __builder.OpenComponent<HMI_TextBoxSingle.Components.Pages.Tile_TextBoxSingle>(34);
          // TileComponent パラメータ
          __builder.AddAttribute(35, "TileComponent", "HMI_TextBoxSingleWhiteOrange");
          // TileButtonType パラメータ
          __builder.AddAttribute(36, "TileButtonType", config.ButtonType);
          // TileInputDataType パラメータ: the text is checked and written as this type
          __builder.AddAttribute(53, "TileInputDataType", (HMI_CommonLibrary.egTagDataType)config.InputDataType);
          // TileFontSize パラメータ
          __builder.AddAttribute(37, "TileFontSize", config.FontSize);
          // TileLeft パラメータ
          __builder.AddAttribute(38, "TileLeft", config.Left);
          // TileTop パラメータ
          __builder.AddAttribute(39, "TileTop", config.Top);
          // TileInputWidth パラメータ
          __builder.AddAttribute(40, "TileInputWidth", config.InputWidth);
          // TileButtonWidth パラメータ
          __builder.AddAttribute(41, "TileButtonWidth", config.ButtonWidth);
          // TileHeight パラメータ
          __builder.AddAttribute(42, "TileHeight", config.Height);
          // TileTag パラメータ
          __builder.AddAttribute(43, "TileTag", config.Tag);
          // TileText パラメータ
          __builder.AddAttribute(44, "TileText", config.Text);
          // TileInputForeColor パラメータ
          __builder.AddAttribute(45, "TileInputForeColor", config.InputForeColor);
          // TileInputBackColor パラメータ
          __builder.AddAttribute(46, "TileInputBackColor", config.InputBackColor);
          // TileButtonForeColor パラメータ
          __builder.AddAttribute(47, "TileButtonForeColor", config.ButtonForeColor);
          // TileButtonBackColor パラメータ
          __builder.AddAttribute(48, "TileButtonBackColor", config.ButtonBackColor);
          // TileZindex パラメータ
          __builder.AddAttribute(49, "TileZindex", config.Zindex);
          //ButtonClick イベント登録
          __builder.AddAttribute(50, "OnClick", EventCallback.Factory.Create<(string, string, string, int, object, int)>(this, ButtonClick));

          // Ends the orange child; after this loop the method returns with every opened component
          // closed.
          __builder.CloseComponent();
        }
      }
    }
  }
}
