/*
 * Base class of the tile element types in these files. It holds position, size, colours, font
 * size, stacking order, tag and text, each as a string XML attribute that is empty by default;
 * subclass constructors fill in the defaults.
 */
using System.Xml.Serialization;

namespace HMI_Base
{
    public class HMI_TileElem
    {
        [XmlAttribute("Tag")]
        public string Tag = "";

        [XmlAttribute("Text")]
        public string Text = "";

        [XmlAttribute("BackColor")]
        public string BackColor = "";

        [XmlAttribute("ForeColor")]
        public string ForeColor = "";

        /// <summary>
        /// 폰트 Text 크기 뒤에 px 또는 em 등으로 끝나야 한다.
        /// </summary>
        [XmlAttribute("FontSize")]
        public string FontSize = "";

        /// <summary>
        /// Position and size strings include their unit, as in the "0px" and "200px" values the
        /// subclasses set.
        /// </summary>
        [XmlAttribute("Top")]
        public string Top = "";

        [XmlAttribute("Left")]
        public string Left = "";

        [XmlAttribute("Width")]
        public string Width = "";

        [XmlAttribute("Height")]
        public string Height = "";

        [XmlAttribute("Zindex")]
        public string Zindex = "";

        /// <summary>
        /// This field has no XmlAttribute, so XmlSerializer writes it as a child element named
        /// Value rather than as an attribute.
        /// </summary>
        public string Value = "";
    }
}
