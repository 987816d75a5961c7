/*
 * Defines the XML-serializable settings of a line chart tile: options for up to three data series,
 * the title, tooltip, one X and two Y scales, grid and legend, all stored as strings. It also
 * holds runtime-only lists and a dictionary for tags and chart data, which are not written to XML.
 * XmlSerializer builds each element with the constructor and then overwrites only the attributes
 * present in the file, so the defaults here fill every attribute a file leaves out. The two
 * wrapper classes at the end read and write lists of this same element under different XML item
 * names.
 */
using HMI_CommonLibrary;
using System.Xml.Serialization;

namespace HMI_Base
{
    public class HMI_ChartLineElem : HMI_ChartElem
    {
        /// <summary>
        /// Stays empty unless the XML supplies it, because the constructor does not set it.
        /// </summary>
        [XmlAttribute("ChartId")]
        public string ChartId = "";

        /// <summary>
        /// The initializer is empty, but the constructor always sets "line", so a file without this
        /// attribute still loads as a line chart.
        /// </summary>
        [XmlAttribute("ChartType")]
        public string ChartType = "";

        /// <summary>
        /// Each of the three series has the same six attributes: label, axis id, border colour,
        /// background colour, border width and fill. Series 1 and 2 default to axis "y1" and series
        /// 3 to "y2".
        /// </summary>
        [XmlAttribute("ChartData1_Label")]
        public string ChartData1_Label = "Data1";

        [XmlAttribute("ChartData1_YAxisID")]
        public string ChartData1_YAxisID = "y1";

        /// <summary>
        /// All three series default to the same red. The border uses alpha 0.4 and the background
        /// alpha 1.
        /// </summary>
        [XmlAttribute("ChartData1_BorderColor")]
        public string ChartData1_BorderColor = "rgba(255, 0, 0, 0.4)";

        [XmlAttribute("ChartData1_BackgroundColor")]
        public string ChartData1_BackgroundColor = "rgba(255, 0, 0, 1)";

        /// <summary>
        /// Numbers and booleans are held as text, for example "1" and "false". XmlSerializer writes
        /// them as given and does no range or type check on them.
        /// </summary>
        [XmlAttribute("ChartData1_BorderWidth")]
        public string ChartData1_BorderWidth = "1";

        [XmlAttribute("ChartData1_Fill")]
        public string ChartData1_Fill = "false";

        [XmlAttribute("ChartData2_Label")]
        public string ChartData2_Label = "Data2";

        [XmlAttribute("ChartData2_YAxisID")]
        public string ChartData2_YAxisID = "y1";

        [XmlAttribute("ChartData2_BorderColor")]
        public string ChartData2_BorderColor = "rgba(255, 0, 0, 0.4)";

        [XmlAttribute("ChartData2_BackgroundColor")]
        public string ChartData2_BackgroundColor = "rgba(255, 0, 0, 1)";

        [XmlAttribute("ChartData2_BorderWidth")]
        public string ChartData2_BorderWidth = "1";

        [XmlAttribute("ChartData2_Fill")]
        public string ChartData2_Fill = "false";

        [XmlAttribute("ChartData3_Label")]
        public string ChartData3_Label = "Data3";

        [XmlAttribute("ChartData3_YAxisID")]
        public string ChartData3_YAxisID = "y2";

        [XmlAttribute("ChartData3_BorderColor")]
        public string ChartData3_BorderColor = "rgba(255, 0, 0, 0.4)";

        [XmlAttribute("ChartData3_BackgroundColor")]
        public string ChartData3_BackgroundColor = "rgba(255, 0, 0, 1)";

        [XmlAttribute("ChartData3_BorderWidth")]
        public string ChartData3_BorderWidth = "1";

        [XmlAttribute("ChartData3_Fill")]
        public string ChartData3_Fill = "false";

        /// <summary>
        /// Each option field from here on is set again in the constructor, to the same value as its
        /// initializer.
        /// </summary>
        [XmlAttribute("ChartOpt_responsive")]
        public string ChartOpt_responsive = "true";

        [XmlAttribute("ChartOpt_Plugins_Title_Display")]
        public string ChartOpt_Plugins_Title_Display = "false";

        [XmlAttribute("ChartOpt_Plugins_Title_Text")]
        public string ChartOpt_Plugins_Title_Text = "N/A";

        [XmlAttribute("ChartOpt_Plugins_Title_Color")]
        public string ChartOpt_Plugins_Title_Color = "rgba(80, 80, 80, 1)";

        [XmlAttribute("ChartOpt_Plugins_Title_FontSize")]
        public string ChartOpt_Plugins_Title_FontSize = "18";

        [XmlAttribute("ChartOpt_Tooltip_Mode")]
        public string ChartOpt_Tooltip_Mode = "point";

        [XmlAttribute("ChartOpt_Tooltip_Intersect")]
        public string ChartOpt_Tooltip_Intersect = "true";

        [XmlAttribute("ChartOpt_Scales_X_Type")]
        public string ChartOpt_Scales_X_Type = "category";

        [XmlAttribute("ChartOpt_Scales_X_Id")]
        public string ChartOpt_Scales_X_Id = "N/A";

        [XmlAttribute("ChartOpt_Scales_X_Position")]
        public string ChartOpt_Scales_X_Position = "bottom";

        [XmlAttribute("ChartOpt_Scales_X_Ticks_Display")]
        public string ChartOpt_Scales_X_Ticks_Display = "true";

        [XmlAttribute("ChartOpt_Scales_X_Ticks_FontSize")]
        public string ChartOpt_Scales_X_Ticks_FontSize = "14";

        [XmlAttribute("ChartOpt_Scales_X_Ticks_Color")]
        public string ChartOpt_Scales_X_Ticks_Color = "#000";

        [XmlAttribute("ChartOpt_Scales_X_Ticks_StepSize")]
        public string ChartOpt_Scales_X_Ticks_StepSize = "1";

        /// <summary>
        /// The two Y scales differ only in ID ("Y1" or "Y2") and position ("left" or "right"). Both
        /// default to beginning at zero with a step size of "1".
        /// </summary>
        [XmlAttribute("ChartOpt_Scales_Y1_ID")]
        public string ChartOpt_Scales_Y1_ID = "Y1";

        [XmlAttribute("ChartOpt_Scales_Y1_Type")]
        public string ChartOpt_Scales_Y1_Type = "linear";

        [XmlAttribute("ChartOpt_Scales_Y1_Position")]
        public string ChartOpt_Scales_Y1_Position = "left";

        [XmlAttribute("ChartOpt_Scales_Y1_Ticks_FontSize")]
        public string ChartOpt_Scales_Y1_Ticks_FontSize = "14";

        [XmlAttribute("ChartOpt_Scales_Y1_Ticks_Color")]
        public string ChartOpt_Scales_Y1_Ticks_Color = "#000";

        [XmlAttribute("ChartOpt_Scales_Y1_BeginAtZero")]
        public string ChartOpt_Scales_Y1_BeginAtZero = "true";

        [XmlAttribute("ChartOpt_Scales_Y1_Ticks_Display")]
        public string ChartOpt_Scales_Y1_Ticks_Display = "true";

        [XmlAttribute("ChartOpt_Scales_Y1_Ticks_StepSize")]
        public string ChartOpt_Scales_Y1_Ticks_StepSize = "1";

        [XmlAttribute("ChartOpt_Scales_Y2_ID")]
        public string ChartOpt_Scales_Y2_ID = "Y2";

        [XmlAttribute("ChartOpt_Scales_Y2_Type")]
        public string ChartOpt_Scales_Y2_Type = "linear";

        [XmlAttribute("ChartOpt_Scales_Y2_Position")]
        public string ChartOpt_Scales_Y2_Position = "right";

        [XmlAttribute("ChartOpt_Scales_Y2_Ticks_FontSize")]
        public string ChartOpt_Scales_Y2_Ticks_FontSize = "14";

        [XmlAttribute("ChartOpt_Scales_Y2_Ticks_Color")]
        public string ChartOpt_Scales_Y2_Ticks_Color = "#000";

        [XmlAttribute("ChartOpt_Scales_Y2_BeginAtZero")]
        public string ChartOpt_Scales_Y2_BeginAtZero = "true";

        [XmlAttribute("ChartOpt_Scales_Y2_Ticks_Display")]
        public string ChartOpt_Scales_Y2_Ticks_Display = "true";

        [XmlAttribute("ChartOpt_Scales_Y2_Ticks_StepSize")]
        public string ChartOpt_Scales_Y2_Ticks_StepSize = "1";

        /// <summary>
        /// The three grid colours default to the same grey as the title colour.
        /// </summary>
        [XmlAttribute("ChartOpt_Scales_Grid_Display")]
        public string ChartOpt_Scales_Grid_Display = "true";

        [XmlAttribute("ChartOpt_Scales_Grid_BorderColor")]
        public string ChartOpt_Scales_Grid_BorderColor = "rgba(80, 80, 80, 1)";

        [XmlAttribute("ChartOpt_Scales_Grid_Color")]
        public string ChartOpt_Scales_Grid_Color = "rgba(80, 80, 80, 1)";

        [XmlAttribute("ChartOpt_Scales_Grid_TickColor")]
        public string ChartOpt_Scales_Grid_TickColor = "rgba(80, 80, 80, 1)";

        /// <summary>
        /// The legend defaults to "false" with position "top". Box width "40" and font size "14"
        /// are stored whatever the display value is.
        /// </summary>
        [XmlAttribute("ChartOpt_Plugins_Legend_Display")]
        public string ChartOpt_Plugins_Legend_Display = "false";

        [XmlAttribute("ChartOpt_Plugins_Legend_Position")]
        public string ChartOpt_Plugins_Legend_Position = "top";

        [XmlAttribute("ChartOpt_Plugins_Legend_Labels_BoxWidth")]
        public string ChartOpt_Plugins_Legend_Labels_BoxWidth = "40";

        [XmlAttribute("ChartOpt_Plugins_Legend_Labels_FontSize")]
        public string ChartOpt_Plugins_Legend_Labels_FontSize = "14";

        /// <summary>
        /// This is the only nested element of the tile and is written as a ChartDataSets child
        /// element rather than as an attribute. The constructor gives it an empty instance, which
        /// stays in place if the file has no such element.
        /// </summary>
        [XmlElement("ChartDataSets")]
        public HMI_ChartLine.XmlChartDataSets XmlDataSets { get; set; }

        /// <summary>
        /// XmlIgnore keeps this member and the three below out of the XML. They start empty after
        /// construction or loading, so callers must fill them afterwards.
        /// </summary>
        [XmlIgnore]
        public List<string> TagNames { get; set; }

        /// <summary>
        /// Keyed by string. The constructor creates an empty dictionary, so lookups made before it
        /// is filled find nothing.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, HmiData> ChartTagDataDic { get; set; }

        /// <summary>
        /// The runtime X series, created empty in the constructor.
        /// </summary>
        [XmlIgnore]
        public HMI_ChartLine.ChartDataSet Chart_X_DataSet { get; set; }

        /// <summary>
        /// The runtime Y series, created as an empty list so callers can add to it without a null
        /// check.
        /// </summary>
        [XmlIgnore]
        public List<HMI_ChartLine.ChartDataSet> Chart_Y_DataSetList { get; set; }

        /// <summary>
        /// Sets defaults before XmlSerializer applies the attributes from the file. The same
        /// defaults apply to tiles created in code.
        /// </summary>
        public HMI_ChartLineElem()
        {
            ChartType = "line";
            ChartOpt_responsive = "true";

            ChartOpt_Plugins_Title_Display = "false";
            ChartOpt_Plugins_Title_Text = "N/A";
            ChartOpt_Plugins_Title_Color = "rgba(80, 80, 80, 1)";
            ChartOpt_Plugins_Title_FontSize = "18";

            ChartOpt_Tooltip_Mode = "point";
            ChartOpt_Tooltip_Intersect = "true";

            ChartOpt_Scales_X_Type = "category";
            ChartOpt_Scales_X_Id = "N/A";
            ChartOpt_Scales_X_Position = "bottom";
            ChartOpt_Scales_X_Ticks_Display = "true";
            ChartOpt_Scales_X_Ticks_FontSize = "14";
            ChartOpt_Scales_X_Ticks_Color = "#000";
            ChartOpt_Scales_X_Ticks_StepSize = "1";

            ChartOpt_Scales_Y1_ID = "Y1";
            ChartOpt_Scales_Y1_Type = "linear";
            ChartOpt_Scales_Y1_Position = "left";
            ChartOpt_Scales_Y1_Ticks_FontSize = "14";
            ChartOpt_Scales_Y1_Ticks_Color = "#000";
            ChartOpt_Scales_Y1_BeginAtZero = "true";
            ChartOpt_Scales_Y1_Ticks_Display = "true";
            ChartOpt_Scales_Y1_Ticks_StepSize = "1";

            ChartOpt_Scales_Y2_ID = "Y2";
            ChartOpt_Scales_Y2_Type = "linear";
            ChartOpt_Scales_Y2_Position = "right";
            ChartOpt_Scales_Y2_Ticks_FontSize = "14";
            ChartOpt_Scales_Y2_Ticks_Color = "#000";
            ChartOpt_Scales_Y2_BeginAtZero = "true";
            ChartOpt_Scales_Y2_Ticks_Display = "true";
            ChartOpt_Scales_Y2_Ticks_StepSize = "1";

            ChartOpt_Scales_Grid_Display = "true";
            ChartOpt_Scales_Grid_BorderColor = "rgba(80, 80, 80, 1)";
            ChartOpt_Scales_Grid_Color = "rgba(80, 80, 80, 1)";
            ChartOpt_Scales_Grid_TickColor = "rgba(80, 80, 80, 1)";

            ChartOpt_Plugins_Legend_Display = "false";
            ChartOpt_Plugins_Legend_Position = "top";
            ChartOpt_Plugins_Legend_Labels_BoxWidth = "40";
            ChartOpt_Plugins_Legend_Labels_FontSize = "14";

            // These objects are created here so that no runtime member is null right after
            // construction or deserialization.
            XmlDataSets = new HMI_ChartLine.XmlChartDataSets();
            Chart_X_DataSet = new HMI_ChartLine.ChartDataSet();
            Chart_Y_DataSetList = new List<HMI_ChartLine.ChartDataSet>();
            ChartTagDataDic = new Dictionary<string, HmiData>();
            TagNames = new List<string>();

            // Inherited tile settings carry their unit inside the string, for example "20px".
            FontSize = "20px";

            Left = "0px";
            Top = "0px";
            Width = "100px";
            // Copies the string already in Width, so Height becomes "100px" and the default tile
            // is square. Moving this line above the Width assignment would copy the base default
            // "" instead.
            Height = Width;

            BackColor = "silver";
        }
    }

    public class HMI_ChartLineBlack_Xml
    {
        /// <summary>
        /// XmlArrayItem names each list entry: the list is written as an HMI_ChartLineBlacks
        /// element holding HMI_ChartLineBlack children, each one a full HMI_ChartLineElem.
        /// </summary>
        [XmlArrayItem("HMI_ChartLineBlack")]
        public List<HMI_ChartLineElem> HMI_ChartLineBlacks;
    }

    public class HMI_ChartLineWhite_Xml
    {
        /// <summary>
        /// Uses the same element type as the black wrapper and differs only in the XML names. The
        /// item names in a file therefore decide which wrapper it must be loaded with.
        /// </summary>
        [XmlArrayItem("HMI_ChartLineWhite")]
        public List<HMI_ChartLineElem> HMI_ChartLineWhites;
    }
}
