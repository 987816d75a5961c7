/*
 * Describes a bar chart element whose settings are string attributes laid out like a chart
 * configuration. There are three data sets, each with a label, axis id, colors, border width and
 * fill, followed by options for the title, tooltip, an X scale, two Y scales, the grid and the
 * legend. Data sets read from XML go into the ChartDataSets element. Tag names, tag data and the X
 * and Y data sets are XmlIgnore and exist only at runtime. The constructor sets ChartType to
 * "bar", restates the option defaults and creates empty collections. Two wrapper classes hold
 * lists named as black and white variants.
 */
using HMI_ChartBar;
using HMI_CommonLibrary;
using System.Xml.Serialization;

namespace HMI_Base;

public class HMI_ChartBarElem : HMI_ChartElem
{
    /// <summary>
    /// It starts as an empty instance from the constructor, and a ChartDataSets element in the XML
    /// replaces it.
    /// </summary>
    [XmlElement("ChartDataSets")]
    public XmlChartDataSets? XmlDataSets { get; set; }

    /// <summary>
    /// These are runtime-only: XmlIgnore keeps them out of saved XML, and the constructor gives
    /// each an empty value, so callers can add to them without null checks.
    /// </summary>
    [XmlIgnore]
    public List<string> TagNames { get; set; }
    /// <summary>
    /// It is keyed by string and created empty by the constructor, so a lookup made before anything
    /// fills it finds nothing.
    /// </summary>
    [XmlIgnore]
    public Dictionary<string, HmiData> ChartTagDataDic { get; set; }

    /// <summary>
    /// There is one X data set and a list of Y data sets. The constructor creates both empty, and
    /// neither is written to XML.
    /// </summary>
    [XmlIgnore]
    public ChartDataSet Chart_X_DataSet { get; set; }
    [XmlIgnore]
    public List<ChartDataSet> Chart_Y_DataSetList { get; set; }

    /// <summary>
    /// ChartId starts empty. ChartType's empty initializer is overwritten with "bar" by the
    /// constructor, and a ChartType attribute in the XML replaces that after construction.
    /// </summary>
    [XmlAttribute("ChartId")]
    public string ChartId = "";
    [XmlAttribute("ChartType")]
    public string ChartType = "";

    //Chart DataSet 1
    [XmlAttribute("ChartData1_Label")]
    public string ChartData1_Label = "Data1";
    /// <summary>
    /// Data sets 1 and 2 default to axis id "y1", and data set 3 defaults to "y2".
    /// </summary>
    [XmlAttribute("ChartData1_YAxisID")]
    public string ChartData1_YAxisID = "y1";

    /// <summary>
    /// All three data sets default to the same red, with the border at alpha 0.4 and the background
    /// at alpha 1, so they look alike until the XML gives other colors.
    /// </summary>
    [XmlAttribute("ChartData1_BorderColor")]
    public string ChartData1_BorderColor = "rgba(255, 0, 0, 0.4)";
    [XmlAttribute("ChartData1_BackgroundColor")]
    public string ChartData1_BackgroundColor = "rgba(255, 0, 0, 1)";
    /// <summary>
    /// Border width and fill hold numeric and boolean values as text ("1", "false"), as every
    /// option here does.
    /// </summary>
    [XmlAttribute("ChartData1_BorderWidth")]
    public string ChartData1_BorderWidth = "1";
    [XmlAttribute("ChartData1_Fill")]
    public string ChartData1_Fill = "false";
    //Chart DataSet 2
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

    //Chart DataSet 3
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

    //Chart Options	
    [XmlAttribute("ChartOpt_responsive")]
    public string ChartOpt_responsive = "true";

    /// <summary>
    /// The title is hidden by default, with the placeholder text "N/A". Its font size "18" has no
    /// unit, unlike the element's "20px" FontSize.
    /// </summary>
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

    /// <summary>
    /// The X scale defaults to a category axis at the bottom with the placeholder id "N/A". Each Y
    /// scale has its own id.
    /// </summary>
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
    /// Y1 defaults to the left and Y2 to the right. Both are linear, begin at zero and use a tick
    /// step of "1".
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
    /// The grid border, line and tick colors all default to the same opaque gray as the title.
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
    /// The legend is hidden by default; when shown, it sits at the top with box width "40" and font
    /// size "14".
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
    /// This reassigns every option to the value its field initializer already gives. Changing a
    /// default therefore needs both places edited, because the constructor runs after the
    /// initializers and its value wins. ChartId and the ChartData1–3 fields are not reassigned and
    /// keep only their initializers.
    /// </summary>
    public HMI_ChartBarElem()
    {
        ChartType = "bar";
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

        // Each XML-ignored property and XmlDataSets get an empty instance here, so none of them
        // starts null.
        XmlDataSets = new XmlChartDataSets();
        Chart_X_DataSet = new ChartDataSet();
        Chart_Y_DataSetList = new List<ChartDataSet>();
        ChartTagDataDic = new Dictionary<string, HmiData>();
        TagNames = new List<string>();

        FontSize = "20px";

        // Height takes Width's value at this moment, "100px", which makes the default square. A
        // later change to Width leaves Height unchanged.
        Left = "0px"; Top = "0px"; Width = "100px"; Height = Width;
        BackColor = "silver";
    }
}

/// <summary>
/// The black and white variants share HMI_ChartBarElem and differ only in the XML item name.
/// </summary>
public class HMI_ChartBarBlack_Xml
{
    [XmlArrayItem("HMI_ChartBarBlack")]
    public List<HMI_ChartBarElem>? HMI_ChartBarBlacks;
}

public class HMI_ChartBarWhite_Xml
{
    [XmlArrayItem("HMI_ChartBarWhite")]
    public List<HMI_ChartBarElem>? HMI_ChartBarWhites;
}
