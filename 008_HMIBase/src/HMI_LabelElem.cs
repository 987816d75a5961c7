/*
 * Defines two label tiles on the shared label base, a fixed-text label and a tag label. Each has
 * black and red list wrappers that differ only in their XML item names. The constructors set
 * position, size and font defaults, which XmlSerializer keeps for any attribute a file omits.
 */
using System.Xml.Serialization;

namespace HMI_Base
{
    public class HMI_LabelFixElem : HMI_LabelElem
    {
        public HMI_LabelFixElem()
        {
            FontSize = "20px";

            Left = "0px";
            Top = "0px";
            // Height is not set here, so it keeps the base default "".
            Width = "400px";
        }
    }

    public class HMI_LabelFixBlack_Xml
    {
        [XmlArrayItem("HMI_LabelFixBlack")]
        public List<HMI_LabelFixElem> HMI_LabelFixBlacks;
    }

    public class HMI_LabelFixRed_Xml
    {
        [XmlArrayItem("HMI_LabelFixRed")]
        public List<HMI_LabelFixElem> HMI_LabelFixReds;
    }

    public class HMI_LabelTagElem : HMI_LabelElem
    {
        /// <summary>
        /// Unlike the string fields, this is an int attribute, so a non-integer value in the file
        /// makes deserialization fail. The constructor replaces the 0 with 3.
        /// </summary>
        [XmlAttribute("Digit")]
        public int Digit = 0;

        public HMI_LabelTagElem()
        {
            FontSize = "20px";

            Left = "0px";
            Top = "0px";
            Width = "200px";
            Height = "100px";

            Digit = 3;
            Zindex = "1";
        }
    }

    public class HMI_LabelTagBlack_Xml
    {
        [XmlArrayItem("HMI_LabelTagBlack")]
        public List<HMI_LabelTagElem> HMI_LabelTagBlacks;
    }

    public class HMI_LabelTagRed_Xml
    {
        [XmlArrayItem("HMI_LabelTagRed")]
        public List<HMI_LabelTagElem> HMI_LabelTagReds;
    }

    /// <summary>
    /// HmiLabelTile Elems
    /// </summary>
    public class HMI_LabelElem : HMI_TileElem
    {
    }
}
