/*
 * Defines circle and rectangle lamp tiles on a shared, empty lamp base. Each has green and red
 * list wrappers that differ only in their XML item names. Both constructors place the lamp at the
 * top-left corner with a "silver" background.
 */
using System.Xml.Serialization;

namespace HMI_Base
{
    public class HMI_LampCircleElem : HMI_LampElem
    {
        public HMI_LampCircleElem()
        {
            FontSize = "20px";

            Left = "0px";
            Top = "0px";
            Width = "100px";
            // Takes the Width value set just above, so the circle's box is 100px by 100px.
            Height = Width;

            BackColor = "silver";
        }
    }

    public class HMI_LampCircleGreen_Xml
    {
        [XmlArrayItem("HMI_LampCircleGreen")]
        public List<HMI_LampCircleElem> HMI_LampCircleGreens;
    }

    public class HMI_LampCircleRed_Xml
    {
        [XmlArrayItem("HMI_LampCircleRed")]
        public List<HMI_LampCircleElem> HMI_LampCircleReds;
    }

    public class HMI_LampRectElem : HMI_LampElem
    {
        public HMI_LampRectElem()
        {
            FontSize = "20px";

            Left = "0px";
            Top = "0px";
            Width = "200px";
            // The rectangle defaults to 200px wide by 100px high, unlike the square circle lamp.
            Height = "100px";
            
            BackColor = "silver";
        }
    }

    public class HMI_LampRectGreen_Xml
    {
        [XmlArrayItem("HMI_LampRectGreen")]
        public List<HMI_LampRectElem> HMI_LampRectGreens;
    }

    public class HMI_LampRectRed_Xml
    {
        [XmlArrayItem("HMI_LampRectRed")]
        public List<HMI_LampRectElem> HMI_LampRectReds;
    }

    public class HMI_LampElem : HMI_TileElem
    {
    }
}
