using System.Xml.Serialization;

namespace HMI_Base
{
    /// <summary>
    /// HmiChartTile Elems
    /// </summary>
    public class HMI_ChartElem : HMI_TileElem
    {
    }
}
