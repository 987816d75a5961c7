/*
 * Extends the tile element with one XML attribute, BackColorOver, which defaults to an empty
 * string.
 */
using System.Xml.Serialization;

namespace HMI_Base;

public class HMI_ButtonElem : HMI_TileElem
{
    [XmlAttribute("BackColorOver")]
    public string BackColorOver = "";

    public HMI_ButtonElem()
    {
    }
}
