/*
 * Turns two log-table models, blue and white, into Tile_LogViewTable components, one per list
 * entry, with blue tables emitted before white ones. Both variants pass the same eighteen fields
 * and differ only in the TileComponent string. Column widths, header labels and row values are
 * handed over as they are, so any rule linking their sizes belongs to Tile_LogViewTable. Each
 * block uses its own range of sequence numbers, 0 to 19 and 20 to 39.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using HMI_LogViewTable.Components.Pages;


namespace HMI_Base.Components.Tile
{
    public class DynamicTileLogRenderer: ComponentBase
    {
        /// <summary>
        /// Either model may be null or hold a null list, and then only that colour's tables are
        /// skipped.
        /// </summary>
        [Parameter]
        public required HMI_LogViewTableBlue_Xml Tile_hmiLogViewTableBlueXml { get; set; }
        
        [Parameter]
        public required HMI_LogViewTableWhite_Xml Tile_hmiLogViewTableWhiteXml { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // An empty list gives no components and no error; the block only writes frames while
            // it iterates.
            if (Tile_hmiLogViewTableBlueXml?.HMI_LogViewTableBlues != null)
            {
                foreach (var table in Tile_hmiLogViewTableBlueXml.HMI_LogViewTableBlues)
                {
                    // The sequence numbers stay fixed across iterations, so Blazor pairs tables by
                    // their index in the list; with several tables, reordering the list moves
                    // values between existing components.
                    builder.OpenComponent<Tile_LogViewTable>(0);
                    // Tile_LogViewTable gets identical fields for both colours, so this literal
                    // alone marks the blue variant.
                    builder.AddComponentParameter(1, "TileComponent", "HMI_LogViewTableBlue");
                    builder.AddComponentParameter(2, "TileFontSize", table.FontSize);
                    builder.AddComponentParameter(3, "TileTag", table.Tag);
                    builder.AddComponentParameter(4, "TileText", table.Text);
                    builder.AddComponentParameter(5, "TileLeft", table.Left);
                    builder.AddComponentParameter(6, "TileTop", table.Top);
                    builder.AddComponentParameter(7, "TileWidth", table.Width);
                    builder.AddComponentParameter(8, "TileHeight", table.Height);
                    builder.AddComponentParameter(9, "TileHeadForeColor", table.HeadForeColor);
                    builder.AddComponentParameter(10, "TileHeadBackColor", table.HeadBackColor);
                    builder.AddComponentParameter(11, "TileBodyForeColor", table.BodyForeColor);
                    builder.AddComponentParameter(12, "TileBodyBackColor", table.BodyBackColor);
                    builder.AddComponentParameter(13, "TileHoverColor", table.HoverColor);
                    // These three values are passed through unchanged, and whether their lengths
                    // agree is not checked here.
                    builder.AddComponentParameter(14, "TileColWidths", table.ColWidths);
                    builder.AddComponentParameter(15, "TileHeaderLabels", table.HeaderLabels);
                    builder.AddComponentParameter(16, "TileRowValues", table.RowValues);
                    // The names must match Tile_LogViewTable's [Parameter] properties exactly;
                    // Blazor throws at render time for any name it cannot find.
                    builder.AddComponentParameter(17, "TileLogViewTableId", table.LogViewTableId);
                    builder.AddComponentParameter(18, "TileBorder", table.Border);
                    builder.AddComponentParameter(19, "TileBorderColor", table.BorderColor);
                    builder.CloseComponent();
                }
            }

            if (Tile_hmiLogViewTableWhiteXml?.HMI_LogViewTableWhites != null)
            {
                foreach (var table in Tile_hmiLogViewTableWhiteXml.HMI_LogViewTableWhites)
                {
                    // The white block starts at 20 because the blue one ends at 19, so the diff
                    // never confuses the two groups when one list changes length.
                    builder.OpenComponent<Tile_LogViewTable>(20);
                    builder.AddComponentParameter(21, "TileComponent", "HMI_LogViewTableWhite");
                    builder.AddComponentParameter(22, "TileFontSize", table.FontSize);
                    builder.AddComponentParameter(23, "TileTag", table.Tag);
                    builder.AddComponentParameter(24, "TileText", table.Text);
                    builder.AddComponentParameter(25, "TileLeft", table.Left);
                    builder.AddComponentParameter(26, "TileTop", table.Top);
                    builder.AddComponentParameter(27, "TileWidth", table.Width);
                    builder.AddComponentParameter(28, "TileHeight", table.Height);
                    builder.AddComponentParameter(29, "TileHeadForeColor", table.HeadForeColor);
                    builder.AddComponentParameter(30, "TileHeadBackColor", table.HeadBackColor);
                    builder.AddComponentParameter(31, "TileBodyForeColor", table.BodyForeColor);
                    builder.AddComponentParameter(32, "TileBodyBackColor", table.BodyBackColor);
                    builder.AddComponentParameter(33, "TileHoverColor", table.HoverColor);
                    builder.AddComponentParameter(34, "TileColWidths", table.ColWidths);
                    builder.AddComponentParameter(35, "TileHeaderLabels", table.HeaderLabels);
                    builder.AddComponentParameter(36, "TileRowValues", table.RowValues);
                    builder.AddComponentParameter(37, "TileLogViewTableId", table.LogViewTableId);
                    builder.AddComponentParameter(38, "TileBorder", table.Border);
                    builder.AddComponentParameter(39, "TileBorderColor", table.BorderColor);
                    builder.CloseComponent();
                }
            }
        }
    }
}
