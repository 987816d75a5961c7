/*
 * Turns four separate label models into Tile_LabelFix and Tile_LabelTag components, one component
 * per list entry, appended in a fixed order: fixed black, fixed red, tag black, tag red. Black and
 * red entries of the same kind go to the same component type and differ only in the TileComponent
 * string passed with them. Each entry's fields are copied into component parameters by name, with
 * no conversion or checking here. The whole tree is rebuilt from the current parameter values on
 * every render.
 */
using HMI_LabelFix.Components.Pages;
using HMI_LabelTag.Components.Pages;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_Base.Components.Tile
{
    public class DynamicTileLabelRenderer:ComponentBase
    {
        /// <summary>
        /// The four models are independent: any of them may be null or hold a null list, and only
        /// that group is skipped while the others still render.
        /// </summary>
        [Parameter]
        public required HMI_LabelFixBlack_Xml Tile_hmiLabelFixBlackXml { get; set; }

        [Parameter]
        public required HMI_LabelFixRed_Xml Tile_hmiLabelFixRedXml { get; set; }

        [Parameter]
        public required HMI_LabelTagBlack_Xml Tile_hmiLabelTagBlackXml { get; set; }

        [Parameter]
        public required HMI_LabelTagRed_Xml Tile_hmiLabelTagRedXml { get; set; }

        /// <summary>
        /// The order of the four blocks is the order the components appear in the output, so moving
        /// a block changes the markup order of the labels.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Tile_hmiLabelFixBlackXml?.HMI_LabelFixBlacks != null)
            {
                foreach (var label in Tile_hmiLabelFixBlackXml.HMI_LabelFixBlacks)
                {
                    // Sequence numbers are literal and reused on every loop pass; Blazor's diff
                    // then pairs entries by position, so reordering a list reuses existing
                    // components with new values rather than moving them.
                    builder.OpenComponent<Tile_LabelFix>(0);
                    // This literal is the only thing that tells Tile_LabelFix it is drawing the
                    // black variant, since the red block passes exactly the same fields.
                    builder.AddComponentParameter(1, "TileComponent", "HMI_LabelFixBlack");
                    builder.AddComponentParameter(2, "TileFontSize", label.FontSize);
                    builder.AddComponentParameter(3, "TileLeft", label.Left);
                    builder.AddComponentParameter(4, "TileTop", label.Top);
                    builder.AddComponentParameter(5, "TileWidth", label.Width);
                    builder.AddComponentParameter(6, "TileText", label.Text);
                    builder.AddComponentParameter(7, "TileForeColor", label.ForeColor);
                    // The parameter names must match Tile_LabelFix's [Parameter] properties
                    // exactly, or Blazor throws when it applies them.
                    builder.AddComponentParameter(8, "TileZindex", label.Zindex);
                    builder.CloseComponent();
                }
            }

            if (Tile_hmiLabelFixRedXml?.HMI_LabelFixReds != null)
            {
                foreach (var label in Tile_hmiLabelFixRedXml.HMI_LabelFixReds)
                {
                    // This block starts at 9 because the black block uses 0 to 8; keeping the
                    // ranges apart lets the diff tell the two groups apart when one of them
                    // changes length or becomes empty.
                    builder.OpenComponent<Tile_LabelFix>(9);
                    builder.AddComponentParameter(10, "TileComponent", "HMI_LabelFixRed");
                    builder.AddComponentParameter(11, "TileFontSize", label.FontSize);
                    builder.AddComponentParameter(12, "TileLeft", label.Left);
                    builder.AddComponentParameter(13, "TileTop", label.Top);
                    builder.AddComponentParameter(14, "TileWidth", label.Width);
                    builder.AddComponentParameter(15, "TileText", label.Text);
                    builder.AddComponentParameter(16, "TileForeColor", label.ForeColor);
                    builder.AddComponentParameter(17, "TileZindex", label.Zindex);
                    builder.CloseComponent();
                }
            }

            if (Tile_hmiLabelTagBlackXml?.HMI_LabelTagBlacks != null)
            {
                foreach (var label in Tile_hmiLabelTagBlackXml.HMI_LabelTagBlacks)
                {
                    // Tag labels carry Height, Tag, BackColor and Value but no Text, so they take
                    // a separate component from the fixed labels; this block uses sequence numbers
                    // 18 to 29.
                    builder.OpenComponent<Tile_LabelTag>(18);
                    builder.AddComponentParameter(19, "TileComponent", "HMI_LabelTagBlack");
                    builder.AddComponentParameter(20, "TileFontSize", label.FontSize);
                    builder.AddComponentParameter(21, "TileLeft", label.Left);
                    builder.AddComponentParameter(22, "TileTop", label.Top);
                    builder.AddComponentParameter(23, "TileWidth", label.Width);
                    builder.AddComponentParameter(24, "TileHeight", label.Height);
                    builder.AddComponentParameter(25, "TileTag", label.Tag);
                    builder.AddComponentParameter(26, "TileBackColor", label.BackColor);
                    builder.AddComponentParameter(27, "TileForeColor", label.ForeColor);
                    builder.AddComponentParameter(28, "TileZindex", label.Zindex);
                    builder.AddComponentParameter(29, "TileValue", label.Value);
                    builder.CloseComponent();
                }
            }

            if (Tile_hmiLabelTagRedXml?.HMI_LabelTagReds != null)
            {
                foreach (var label in Tile_hmiLabelTagRedXml.HMI_LabelTagReds)
                {
                    // The last block continues at 30 to 41; a new block added after it would need
                    // to start at 42 to keep every range separate.
                    builder.OpenComponent<Tile_LabelTag>(30);
                    builder.AddComponentParameter(31, "TileComponent", "HMI_LabelTagRed");
                    builder.AddComponentParameter(32, "TileFontSize", label.FontSize);
                    builder.AddComponentParameter(33, "TileLeft", label.Left);
                    builder.AddComponentParameter(34, "TileTop", label.Top);
                    builder.AddComponentParameter(35, "TileWidth", label.Width);
                    builder.AddComponentParameter(36, "TileHeight", label.Height);
                    builder.AddComponentParameter(37, "TileTag", label.Tag);
                    builder.AddComponentParameter(38, "TileBackColor", label.BackColor);
                    builder.AddComponentParameter(39, "TileForeColor", label.ForeColor);
                    builder.AddComponentParameter(40, "TileZindex", label.Zindex);
                    builder.AddComponentParameter(41, "TileValue", label.Value);
                    builder.CloseComponent();
                }
            }
        }
    }
}
