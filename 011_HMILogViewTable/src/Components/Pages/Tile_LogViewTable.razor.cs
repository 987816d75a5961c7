/*
 * Renders a scrollable log table from values set by a parent component: a positioned div holds a
 * table built from TileColWidths, TileHeaderLabels and TileRowValues, followed by a style element
 * and a stylesheet link. TileLogViewTableId serves as both the table's id and its class, and every
 * generated CSS rule is prefixed with that class to apply colors, font size and borders. The
 * header labels drive the body: a row is drawn only when its value count matches the label count,
 * and cells under blank labels are dropped.
 */
using HMI_CommonLibrary;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;

namespace HMI_LogViewTable.Components.Pages
{
    /// <summary>
    /// There are no lifecycle overrides, so all output comes from BuildRenderTree, which runs again
    /// whenever the parent supplies new parameters.
    /// </summary>
    public class Tile_LogViewTable : ComponentBase
    {
        #region プロパティ構成

        /// <summary>
        /// 親コンポーネントから渡されるデータ
        /// </summary>
        [Parameter] public string TileComponent { get; set; } = "";
        [Parameter] public string TileTag { get; set; } = "";                  //タグ名称
        [Parameter] public string TileText { get; set; } = "";                 //テキスト
        [Parameter] public string TileFontSize { get; set; } = "1em";          //フォントサイズ
        [Parameter] public string TileLeft { get; set; } = "0px";              //表示位置Left
        [Parameter] public string TileTop { get; set; } = "0px";               //表示位置Top
        [Parameter] public string TileWidth { get; set; } = "200px";           //表示位置Width
        [Parameter] public string TileHeight { get; set; } = "200px";          //表示位置Height
        [Parameter] public string TileHeadForeColor { get; set; } = "#F0F0F0"; //システムタキストの配色：見出し色
        [Parameter] public string TileHeadBackColor { get; set; } = "#1D3854"; //システムタキストの配色：見出し背景色
        [Parameter] public string TileBodyForeColor { get; set; } = "#F0F0F0"; //システムタキストの配色：文字色
        [Parameter] public string TileBodyBackColor { get; set; } = "#2D5680"; //システムタキストの配色：背景色
        [Parameter] public string TileHoverColor { get; set; } = "#4e6e9b";    //システムタキストの配色：ホバー時の背景色
        [Parameter] public string TileBorder { get; set; } = "";               //テーブルの枠線
        [Parameter] public string TileBorderColor { get; set; } = "";          //テーブルの枠線の色

        /// <summary>
        /// This count is not checked against TileHeaderLabels, so each entry yields one col element
        /// even when there are more or fewer headers.
        /// </summary>
        [Parameter] public List<string> TileColWidths { get; set; } = new List<string>();  //ヘッダーの幅一覧
        [Parameter] public List<string> TileHeaderLabels { get; set; } = new List<string>();  //ヘッダーの名称一覧

        /// <summary>
        /// Each row's ColValues must hold exactly as many entries as TileHeaderLabels, and each
        /// cell shows that item's TagValue.
        /// </summary>
        [Parameter] public List<RowValue> TileRowValues { get; set; } = new List<RowValue>();  //テーブルの各行のデータ値一覧

        [Parameter] public string TileLogViewTableId { get; set; } = "";       //テーブル要素を外部から変更させるときのID

        #endregion プロパティ構成

        #region 描画

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The id is reused as the class name, so the selectors in the style block below reach
            // this table through the same string.
            string tableClass = TileLogViewTableId;

            //表示領域
            builder.OpenElement(0, "div");
            // Position and size come straight from the parameters, and overflow-y auto makes this
            // div the scroll container that the sticky header cells stay pinned to.
            builder.AddAttribute(1, "style", "position:absolute; left:" + TileLeft + "; top:" + TileTop + ";width:" + TileWidth + "; height:" + TileHeight + "; overflow-y: auto;");

            //テーブル本体
            builder.OpenElement(2, "table");
            builder.AddAttribute(3, "class", tableClass);
            builder.AddAttribute(4, "id", TileLogViewTableId);
            // TileBorder feeds both this HTML attribute and the CSS border value of every th and
            // td in the style block.
            builder.AddAttribute(5, "border", TileBorder);
            builder.AddAttribute(6, "style", "border-color:" + TileBorderColor);

            //列幅 空欄または"0"は自動
            builder.OpenElement(7, "colgroup");
            if (TileColWidths != null && TileColWidths.Count > 0)
            {
                foreach (string colWidth in TileColWidths)
                {
                    // Example: widths ["80px", "0", " "] give the col styles width: 80px;, width:
                    // auto; and width: auto;.
                    string width = (string.IsNullOrWhiteSpace(colWidth) || colWidth == "0") ? "auto" : colWidth;
                    builder.OpenElement(8, "col");
                    builder.AddAttribute(9, "style", "width: " + width + ";");
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n        ");

            //ヘッダー
            builder.OpenElement(11, "thead");
            if (TileHeaderLabels != null && TileHeaderLabels.Count > 0)
            {
                builder.OpenElement(12, "tr");
                // Every label gets a th, including blank ones, even though their body cells are
                // skipped below.
                foreach (string label in TileHeaderLabels)
                {
                    builder.OpenElement(13, "th");
                    builder.AddContent(14, label);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n         ");

            //データ行 列数がヘッダーと一致する行のみ表示し、ヘッダー名が空の列は出力しない
            builder.OpenElement(16, "tbody");
            // The no-data row appears only when the labels are null or the row list is null or
            // empty; if rows exist but all of them fail the count check, tbody stays empty.
            if (TileHeaderLabels != null && TileRowValues != null && TileRowValues.Count > 0)
            {
                foreach (RowValue row in TileRowValues)
                {
                    // Example: with three labels, a row holding two or four values is skipped
                    // whole rather than padded or cut.
                    if (row.ColValues.Count != TileHeaderLabels.Count)
                    {
                        continue;
                    }

                    builder.OpenElement(17, "tr");
                    for (int col = 0; col < row.ColValues.Count; col++)
                    {
                        // Indexing by col stays in range because the count check above makes col
                        // less than TileHeaderLabels.Count; with labels ["Time", "", "Value"],
                        // only the first and third values are rendered.
                        if (string.IsNullOrWhiteSpace(TileHeaderLabels[col]))
                        {
                            continue;
                        }
                        builder.OpenElement(18, "td");
                        // TagValue is added as text content, so it is escaped instead of parsed as
                        // markup.
                        builder.AddContent(19, row.ColValues[col].TagValue);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }
            else
            {
                //データなし表示
                builder.OpenElement(20, "tr");
                if (TileHeaderLabels != null && TileHeaderLabels.Count > 0)
                {
                    builder.OpenElement(21, "td");
                    // This point is reached with labels present only when the rows are null or
                    // empty; the message cell spans every label column, so four labels give
                    // colspan "4".
                    builder.AddAttribute(22, "colspan", TileHeaderLabels.Count.ToString());
                    builder.AddAttribute(23, "style", "text-align: center;");
                    builder.AddMarkupContent(24, "データがありません。");
                    builder.CloseElement();
                }
                else
                {
                    // Without labels there is no column count, so a single unspanned cell carries
                    // the message.
                    builder.AddMarkupContent(25, "<td style=\"text-align: center;\">データがありません。</td>");
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            // This closes the outer div, which makes the style element and the link below its
            // siblings rather than part of the scroll area.
            builder.CloseElement();
            builder.AddMarkupContent(26, "    \r\n    \r\n    ");

            //テーブルのスタイル
            builder.OpenElement(27, "style");
            // The style sheet is built by alternating fixed CSS text with AddContent calls that
            // insert the class name and the color and size parameters as text.
            builder.AddMarkupContent(28, "\r\n    .");
            builder.AddContent(29, tableClass);
            builder.AddMarkupContent(30, " {\r\n        width: 100%;\r\n        border-collapse: separate; \r\n        border-spacing: 0px;\r\n        font-size: ");
            builder.AddContent(31, TileFontSize);
            builder.AddMarkupContent(32, ";\r\n        font-family: Arial, sans-serif; \r\n        box-shadow: 0 0 20px rgba(0, 0, 0, 0.15);\r\n    }\r\n\r\n    .");
            builder.AddContent(33, tableClass);
            builder.AddMarkupContent(34, " thead tr {\r\n        background-color:");
            builder.AddContent(35, TileHeadBackColor);
            builder.AddMarkupContent(36, ";\r\n        color: ");
            builder.AddContent(37, TileHeadForeColor);
            builder.AddMarkupContent(38, "; \r\n        text-align: center; \r\n    }\r\n    .");
            builder.AddContent(39, tableClass);
            builder.AddMarkupContent(40, " thead th {\r\n        background-color: ");
            builder.AddContent(41, TileHeadBackColor);
            builder.AddMarkupContent(42, ";\r\n        color: ");
            builder.AddContent(43, TileHeadForeColor);
            // Sticky positioning at top 0 keeps the header cells in view while the body scrolls
            // inside the div, and z-index 1 lifts them above the body rows.
            builder.AddMarkupContent(44, ";\r\n        text-align: center;\r\n        position: sticky; /* ヘッダーを固定 */\r\n        top: 0; /* 上部に固定 */\r\n        left: 0;\r\n        z-index: 1; /* ヘッダーの上位に表示 */\r\n    }\r\n\r\n    /* 左上端を重なり順一番前へ */\r\n    .");
            builder.AddContent(45, tableClass);
            builder.AddMarkupContent(46, " thead tr:first-of-type th:first-of-type {\r\n        z-index: 2;\r\n    }\r\n    .");
            builder.AddContent(47, tableClass);
            builder.AddContent(48, " th, .");
            builder.AddContent(49, tableClass);
            builder.AddMarkupContent(50, " td {\r\n        padding: 12px 15px; \r\n        text-align: center;\r\n        border: ");
            builder.AddContent(51, TileBorder);
            builder.AddMarkupContent(52, ";\r\n    }\r\n\r\n    .");
            builder.AddContent(53, tableClass);
            builder.AddMarkupContent(54, " tbody tr {\r\n        background-color: ");
            builder.AddContent(55, TileBodyBackColor);
            builder.AddMarkupContent(56, ";\r\n        color: ");
            builder.AddContent(57, TileBodyForeColor);
            builder.AddMarkupContent(58, "; \r\n    }\r\n\r\n    .");
            builder.AddContent(59, tableClass);
            builder.AddMarkupContent(60, " tbody tr:hover {\r\n        background-color: ");
            builder.AddContent(61, TileHoverColor);
            builder.AddMarkupContent(62, ";\r\n    }\r\n    \r\n");
            builder.CloseElement();

            builder.CloseElement();
            // A static stylesheet from the css folder is linked after the inline rules.
            builder.AddMarkupContent(63, "\r\n<link href=\"css/Tile_LogViewTable.css\" rel=\"stylesheet\">");
        }

        #endregion 描画
    }
}
