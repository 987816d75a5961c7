/*
 * Builds one Tile_Frame component for each gray frame entry in the bound XML model, copying the
 * entry's fields into that component's parameters by name. Blazor calls BuildRenderTree on every
 * render and nothing is kept between calls, so the output always follows what Tile_hmiFrameGrayXml
 * holds at that moment.
 */
using HMI_Frame.Components.Pages;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace HMI_Base.Components.Tile
{
    public class DynamicTileFrameRenderer:ComponentBase
    {
        [Parameter]
        public required HMI_FrameGray_Xml Tile_hmiFrameGrayXml { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A null model or a null list renders nothing, and so does an empty list; required is
            // only a compile-time check and does not stop a null arriving here.
            if (Tile_hmiFrameGrayXml?.HMI_FrameGrays != null)
            {
                foreach (var frame in Tile_hmiFrameGrayXml.HMI_FrameGrays)
                {
                    builder.OpenComponent<Tile_Frame>(0);
                    // Every name string must match a public [Parameter] property on Tile_Frame
                    // exactly; Blazor throws at render time for a name it cannot find.
                    builder.AddComponentParameter(1, "TileComponent", "HMI_FrameGray");
                    builder.AddComponentParameter(2, "TileSource", frame.Value);
                    builder.AddComponentParameter(3, "TileId", frame.Id);
                    builder.AddComponentParameter(4, "TileBorder", frame.Border);
                    builder.AddComponentParameter(5, "TileScrolling", frame.Scrolling);
                    builder.AddComponentParameter(6, "TileBackgroundcolor", frame.Backgroundcolor);
                    builder.AddComponentParameter(7, "TileTransform", frame.Transform);
                    builder.AddComponentParameter(8, "TilePosition", frame.Position);
                    builder.AddComponentParameter(9, "TileTop", frame.Top);
                    builder.AddComponentParameter(10, "TileLeft", frame.Left);
                    builder.AddComponentParameter(11, "TileHeight", frame.Height);
                    builder.AddComponentParameter(12, "TileWidth", frame.Width);
                    builder.CloseComponent();
                }
            }
        }
    }
}
