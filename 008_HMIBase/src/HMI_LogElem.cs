using System.Xml.Serialization;

namespace HMI_Base
{
    /// <summary>
    /// HmiLogTile Elems
    /// </summary>
    public class HMI_LogElem : HMI_TileElem
    {
    }
}
