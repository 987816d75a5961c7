/*
 * Defines a log table tile with colour, border and id attributes, a nested TableData element, and
 * runtime-only collections for tag names, tag data, rows, column widths and header labels. The
 * constructor sets a blue colour scheme and a 600px by 100px size. It also creates every
 * collection, so none is null after construction or deserialization. Two wrappers list the same
 * tile type under blue and white item names.
 */
using HMI_CommonLibrary;
using System.Xml.Serialization;

namespace HMI_Base
{
    /// <summary>
    /// HmiTableTile Elems
    /// </summary>
    public class HMI_LogViewTableElem : HMI_LogElem
    {
        [XmlAttribute("HeadForeColor")]
        public string HeadForeColor = "";

        [XmlAttribute("HeadBackColor")]
        public string HeadBackColor = "";

        [XmlAttribute("BodyForeColor")]
        public string BodyForeColor = "";

        [XmlAttribute("BodyBackColor")]
        public string BodyBackColor = "";

        [XmlAttribute("HoverColor")]
        public string HoverColor = "";

        /// <summary>
        /// Id, Border and BorderColor get no constructor default and stay empty unless the file
        /// sets them.
        /// </summary>
        [XmlAttribute("LogViewTableId")]
        public String LogViewTableId = "";

        [XmlAttribute("Border")]
        public String Border = "";

        [XmlAttribute("BorderColor")]
        public String BorderColor = "";

        /// <summary>
        /// XmlTableData
        /// </summary>
        [XmlElement("TableData")]
        public HMI_LogViewTable.XmlTableData TableData { get; set; }

        /// <summary>
        /// XmlIgnore keeps this member and the following collections out of the saved XML.
        /// </summary>
        [XmlIgnore]
        public List<string> TagNames { get; set; }

        [XmlIgnore]
        public Dictionary<string, HmiData> LogTagDataDic { get; set; }

        /// <summary>
        /// RowValues
        /// </summary>
        [XmlIgnore]
        public List<HMI_LogViewTable.RowValue> RowValues { get; set; }

        [XmlIgnore]
        public List<string> ColWidths { get; set; } = new List<string>();

        [XmlIgnore]
        public List<string> HeaderLabels { get; set; } = new List<string>();

        /// <summary>
        /// HmiTableTile Elems
        /// </summary>
        public HMI_LogViewTableElem()
        {
            FontSize = "1em";

            // Tag and Text start empty, and a file that sets them overrides this after
            // construction.
            Tag = "";
            Text = "";

            FontSize = "1em";
            Left = "0px";
            Top = "0px";
            Width = "600px";
            Height = "100px";

            // The header (#1D3854) is darker than the body (#2D5680). Both use the same light text
            // colour, and HoverColor is a third blue.
            HeadForeColor = "#F0F0F0";
            HeadBackColor = "#1D3854";
            BodyForeColor = "#F0F0F0";
            BodyBackColor = "#2D5680";
            HoverColor = "#4e6e9b";

            // Gives TableData an empty instance, so a file without a TableData element still
            // yields a non-null value.
            TableData = new HMI_LogViewTable.XmlTableData();
            TagNames = new List<string>();
            LogTagDataDic = new Dictionary<string, HmiData>();

            ColWidths = new List<string>();
            HeaderLabels = new List<string>();

            RowValues = new List<HMI_LogViewTable.RowValue>();
        }
    }

    public class HMI_LogViewTableBlue_Xml
    {
        [XmlArrayItem("HMI_LogViewTableBlue")]
        public List<HMI_LogViewTableElem> HMI_LogViewTableBlues;
    }

    public class HMI_LogViewTableWhite_Xml
    {
        [XmlArrayItem("HMI_LogViewTableWhite")]
        public List<HMI_LogViewTableElem> HMI_LogViewTableWhites;
    }
}
