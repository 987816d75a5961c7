using HMI_LampCircle.Components.Pages;

namespace HMI_LampRect.Components.Pages
{
    /// <summary>
    /// Square lamp tile: the round lamp with square corners.
    /// </summary>
    public class Tile_LampRect : Tile_LampCircle
    {
        protected override string TileShape => "border-radius: 5px;";
    }
}
