/*
 * Turns four lamp models into Tile_LampCircle and Tile_LampRect components, one per list entry.
 * Green and red lamps of the same shape share a component type and the same eleven copied fields,
 * and differ only in the TileComponent string. The components come out in a fixed order: circle
 * green, circle red, rect green, rect red. Each block has its own range of sequence numbers, so
 * Blazor's diff keeps the four groups apart from render to render. A null model or a null list
 * skips just that group.
 */
using HMI_LampRect.Components.Pages;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using HMI_LampCircle.Components.Pages;

namespace HMI_Base.Components.Tile
{
    public class DynamicTileLampRenderer:ComponentBase
    {
        /// <summary>
        /// The parameters are declared rect first, but BuildRenderTree emits circles first; the
        /// order of the blocks in that method, not this order, decides the output order.
        /// </summary>
        [Parameter]
        public required HMI_LampRectGreen_Xml Tile_hmiLampRectGreenXml { get; set; }

        [Parameter]
        public required HMI_LampRectRed_Xml Tile_hmiLampRectRedXml { get; set; }

        [Parameter]
        public required HMI_LampCircleGreen_Xml Tile_hmiLampCircleGreenXml { get; set; }

        [Parameter]
        public required HMI_LampCircleRed_Xml Tile_hmiLampCircleRedXml { get; set; }

        /// <summary>
        /// Every render rebuilds the full set from the current parameter values; no lamp state is
        /// held in this class, so a new lamp value only shows once the parent passes changed models
        /// and this component renders again.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (Tile_hmiLampCircleGreenXml?.HMI_LampCircleGreens != null)
            {
                foreach (var lamp in Tile_hmiLampCircleGreenXml.HMI_LampCircleGreens)
                {
                    // Sequence numbers are constants reused on each loop pass, so Blazor matches
                    // lamps by their position in the list; inserting an entry shifts the values of
                    // all later components instead of adding a fresh one.
                    builder.OpenComponent<Tile_LampCircle>(0);
                    // Tile_LampCircle gets the same fields for green and red, so this string is
                    // what sets the variant apart.
                    builder.AddComponentParameter(1, "TileComponent", "HMI_LampCircleGreen");
                    builder.AddComponentParameter(2, "TileFontSize", lamp.FontSize);
                    builder.AddComponentParameter(3, "TileLeft", lamp.Left);
                    builder.AddComponentParameter(4, "TileTop", lamp.Top);
                    builder.AddComponentParameter(5, "TileWidth", lamp.Width);
                    builder.AddComponentParameter(6, "TileHeight", lamp.Height);
                    builder.AddComponentParameter(7, "TileTag", lamp.Tag);
                    builder.AddComponentParameter(8, "TileText", lamp.Text);
                    builder.AddComponentParameter(9, "TileBackColor", lamp.BackColor);
                    builder.AddComponentParameter(10, "TileForeColor", lamp.ForeColor);
                    // Each name here must match a [Parameter] property on Tile_LampCircle, or
                    // Blazor throws when it applies the parameters.
                    builder.AddComponentParameter(11, "TileZindex", lamp.Zindex);
                    builder.CloseComponent();
                }
            }

            if (Tile_hmiLampCircleRedXml?.HMI_LampCircleReds != null)
            {
                foreach (var lamp in Tile_hmiLampCircleRedXml.HMI_LampCircleReds)
                {
                    // This range, 12 to 23, follows straight on from the green circle block's 0 to
                    // 11, and no two blocks share a number.
                    builder.OpenComponent<Tile_LampCircle>(12);
                    builder.AddComponentParameter(13, "TileComponent", "HMI_LampCircleRed");
                    builder.AddComponentParameter(14, "TileFontSize", lamp.FontSize);
                    builder.AddComponentParameter(15, "TileLeft", lamp.Left);
                    builder.AddComponentParameter(16, "TileTop", lamp.Top);
                    builder.AddComponentParameter(17, "TileWidth", lamp.Width);
                    builder.AddComponentParameter(18, "TileHeight", lamp.Height);
                    builder.AddComponentParameter(19, "TileTag", lamp.Tag);
                    builder.AddComponentParameter(20, "TileText", lamp.Text);
                    builder.AddComponentParameter(21, "TileBackColor", lamp.BackColor);
                    builder.AddComponentParameter(22, "TileForeColor", lamp.ForeColor);
                    builder.AddComponentParameter(23, "TileZindex", lamp.Zindex);
                    builder.CloseComponent();
                }
            }

            if (Tile_hmiLampRectGreenXml?.HMI_LampRectGreens != null)
            {
                foreach (var lamp in Tile_hmiLampRectGreenXml.HMI_LampRectGreens)
                {
                    // The rect blocks use 24 to 35 and 36 to 47. Reusing a range already taken
                    // would let the diff mistake one group's components for another's when a list
                    // grows or shrinks.
                    builder.OpenComponent<Tile_LampRect>(24);
                    builder.AddComponentParameter(25, "TileComponent", "HMI_LampRectGreen");
                    builder.AddComponentParameter(26, "TileFontSize", lamp.FontSize);
                    builder.AddComponentParameter(27, "TileLeft", lamp.Left);
                    builder.AddComponentParameter(28, "TileTop", lamp.Top);
                    builder.AddComponentParameter(29, "TileWidth", lamp.Width);
                    builder.AddComponentParameter(30, "TileHeight", lamp.Height);
                    builder.AddComponentParameter(31, "TileTag", lamp.Tag);
                    builder.AddComponentParameter(32, "TileText", lamp.Text);
                    builder.AddComponentParameter(33, "TileBackColor", lamp.BackColor);
                    builder.AddComponentParameter(34, "TileForeColor", lamp.ForeColor);
                    builder.AddComponentParameter(35, "TileZindex", lamp.Zindex);
                    builder.CloseComponent();
                }
            }

            if (Tile_hmiLampRectRedXml?.HMI_LampRectReds != null)
            {
                foreach (var lamp in Tile_hmiLampRectRedXml.HMI_LampRectReds)
                {
                    // The red rect block is emitted last, so its components come after every other
                    // lamp in the output.
                    builder.OpenComponent<Tile_LampRect>(36);
                    builder.AddComponentParameter(37, "TileComponent", "HMI_LampRectRed");
                    builder.AddComponentParameter(38, "TileFontSize", lamp.FontSize);
                    builder.AddComponentParameter(39, "TileLeft", lamp.Left);
                    builder.AddComponentParameter(40, "TileTop", lamp.Top);
                    builder.AddComponentParameter(41, "TileWidth", lamp.Width);
                    builder.AddComponentParameter(42, "TileHeight", lamp.Height);
                    builder.AddComponentParameter(43, "TileTag", lamp.Tag);
                    builder.AddComponentParameter(44, "TileText", lamp.Text);
                    builder.AddComponentParameter(45, "TileBackColor", lamp.BackColor);
                    builder.AddComponentParameter(46, "TileForeColor", lamp.ForeColor);
                    builder.AddComponentParameter(47, "TileZindex", lamp.Zindex);
                    builder.CloseComponent();
                }
            }
        }
    }
}
