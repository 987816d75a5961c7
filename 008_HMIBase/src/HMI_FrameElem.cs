/*
 * Defines the XML settings of a frame tile: eight string attributes on top of the base tile, all
 * empty by default except IsTag. One wrapper lists these tiles under the item name HMI_FrameGray.
 */
using System.Xml.Serialization;

namespace HMI_Base
{
    /// <summary>
    /// HmiFrameTile Elems
    /// </summary>
    public class HMI_FrameElem : HMI_TileElem
    {
        [XmlAttribute("Source")]
        public string Source = "";

        [XmlAttribute("Id")]
        public string Id = "";

        [XmlAttribute("Border")]
        public string Border = "";

        [XmlAttribute("Scrolling")]
        public string Scrolling = "";

        [XmlAttribute("Backgroundcolor")]
        public string Backgroundcolor = "";

        [XmlAttribute("Transform")]
        public string Transform = "";

        [XmlAttribute("Position")]
        public string Position = "";

        /// <summary>
        /// Held as the text "false" rather than a bool, so any string round-trips through XML
        /// unchanged.
        /// </summary>
        [XmlAttribute("IsTag")]
        public string IsTag = "false";
    }

    public class HMI_FrameGray_Xml
    {
        [XmlArrayItem("HMI_FrameGray")]
        public List<HMI_FrameElem> HMI_FrameGrays;
    }
}
