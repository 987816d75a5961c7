/*
 * Defines a single-line text box tile made of an input part and a button part, each with its own
 * width and colours. Three list wrappers expose it under blue, green and orange XML item names and
 * differ in nothing else. The constructor sizes the two parts separately and leaves the inherited
 * Width unset.
 */
using System.Xml.Serialization;

namespace HMI_Base
{
    public class HMI_TextBoxSingleElem : HMI_TextBoxElem
    {
        /// <summary>
        /// An int attribute that the constructor leaves at 0. A non-integer value in the file makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute("InputDataType")]
        public int InputDataType = 0;

        [XmlAttribute("InputWidth")]
        public string InputWidth = "";

        [XmlAttribute("ButtonWidth")]
        public string ButtonWidth = "";

        [XmlAttribute("InputBackColor")]
        public string InputBackColor = "";

        [XmlAttribute("InputForeColor")]
        public string InputForeColor = "";

        [XmlAttribute("ButtonBackColor")]
        public string ButtonBackColor = "";

        [XmlAttribute("ButtonForeColor")]
        public string ButtonForeColor = "";

        /// <summary>
        /// Also an int; both the initializer and the constructor give it 3.
        /// </summary>
        [XmlAttribute("ButtonType")]
        public int ButtonType = 3;

        public HMI_TextBoxSingleElem()
        {
            FontSize = "20px";

            Left = "0px";
            Top = "0px";

            // Both parts default to 200px, and the inherited Width stays "".
            InputWidth = "200px";
            ButtonWidth = "200px";

            Height = "100px";

            // The default scheme is a white input with black text next to a blue button with white
            // text.
            InputBackColor = "white";
            InputForeColor = "black";
            ButtonBackColor = "blue";
            ButtonForeColor = "white";

            ButtonType = 3;
        }
    }

    // HMI_TextBoxSingle
    public class HMI_TextBoxSingleWhiteBlue_Xml
    {
        [XmlArrayItem("HMI_TextBoxSingleWhiteBlue")]
        public List<HMI_TextBoxSingleElem> HMI_TextBoxSingleWhiteBlues;
    }

    public class HMI_TextBoxSingleWhiteGreen_Xml
    {
        [XmlArrayItem("HMI_TextBoxSingleWhiteGreen")]
        public List<HMI_TextBoxSingleElem> HMI_TextBoxSingleWhiteGreens;
    }

    public class HMI_TextBoxSingleWhiteOrange_Xml
    {
        [XmlArrayItem("HMI_TextBoxSingleWhiteOrange")]
        public List<HMI_TextBoxSingleElem> HMI_TextBoxSingleWhiteOranges;
    }

    /// <summary>
    /// HmiTextBox Elems
    /// </summary>
    public class HMI_TextBoxElem : HMI_TileElem
    {
    }
}
