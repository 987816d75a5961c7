/*
 * Polls tag values through the injected EdgeIF on each page refresh and copies them, as text, into
 * the widget models that DynamicPage loaded from XML. It also writes tag values back when a button
 * is clicked. UpdateInputComponent is the per-tick entry point and walks labels, lamps, log
 * tables, charts and frames in turn, skipping any widget set whose model or item list is null.
 * Single reads go through GetTag and Obj2String, while charts and log tables read many tags at
 * once through GetTags into per-widget dictionaries. Lamps, labels and frames compare each new
 * reading with the stored Value, and change and log only when it differs.
 */
using Microsoft.AspNetCore.Components;
using HMI_ButtonLampTglRect.Components.Pages;
using HMI_LampCircle.Components.Pages;
using HMI_LampRect.Components.Pages;
using HMI_ChartLine.Components.Pages;
using HMI_ChartBar.Components.Pages;
using HMI_CommonLibrary;
using HMI_Container;
using System.Xml.Serialization;


namespace HMI_Base.Components.Pages;

partial class DynamicPage
{
    // タグのデータ型
    private const ushort EG_TYPE_BOOL = 1;
    private const ushort EG_TYPE_CHAR = 2;
    private const ushort EG_TYPE_UCHAR = 3;
    private const ushort EG_TYPE_SHORT = 4;
    private const ushort EG_TYPE_USHORT = 5;
    private const ushort EG_TYPE_LONG = 6;
    private const ushort EG_TYPE_ULONG = 7;
    private const ushort EG_TYPE_LONGLONG = 8;
    private const ushort EG_TYPE_ULONGLONG = 9;
    private const ushort EG_TYPE_FLOAT = 10;
    private const ushort EG_TYPE_DOUBLE = 11;

    /// <summary>
    /// All tag reads, writes and debug logging go through this one injected interface. GetTag
    /// reports the tag's type code through a ref argument, and Obj2String matches that code against
    /// the EG_TYPE constants above.
    /// </summary>
    [Inject]
    private EdgeIF egIF { get; set; }

    /// <summary>
    /// Runs on every timer tick from RunTimer, inside InvokeAsync. When UpdateTile is false in the
    /// app settings, nothing is read and the tiles keep their last values.
    /// </summary>
    void UpdateInputComponent()
    {

        if (appSettings.Value.UpdateTile == false)
        {
            return;
        }

        UpdateLabelTag();
        UpdateLamp();
        UpdateLog();
        UpdateChart();
        UpdateIFrame();
    }

    void UpdateLamp()
    {
        UpdateLampRect();
        UpdateLampCircle();
        UpdateButtonLamp();
    }

    /// <summary>
    /// Plain lamps use fixed colours: green or red when on and silver when off. No foreground
    /// colour is passed, so their ForeColor is never touched.
    /// </summary>
    void UpdateLampRect()
    {
        if (hmiLampRectGreenXml != null && hmiLampRectGreenXml.HMI_LampRectGreens != null)
        {
            foreach (var Item in hmiLampRectGreenXml.HMI_LampRectGreens)
            {
                UpdateLamp(Item, "HMI_LampRectGreen", "green", "silver");
            }
        }
        if (hmiLampRectRedXml != null && hmiLampRectRedXml.HMI_LampRectReds != null)
        {
            foreach (var Item in hmiLampRectRedXml.HMI_LampRectReds)
            {
                UpdateLamp(Item, "HMI_LampRectRed", "red", "silver");
            }
        }

    }
    void UpdateLampCircle()
    {
        if (hmiLampCircleGreenXml != null && hmiLampCircleGreenXml.HMI_LampCircleGreens != null)
        {
            foreach (var Item in hmiLampCircleGreenXml.HMI_LampCircleGreens)
            {
                UpdateLamp(Item, "HMI_LampCircleGreen", "green", "silver");
            }
        }
        if (hmiLampCircleRedXml != null && hmiLampCircleRedXml.HMI_LampCircleReds != null)
        {
            foreach (var Item in hmiLampCircleRedXml.HMI_LampCircleReds)
            {
                UpdateLamp(Item, "HMI_LampCircleRed", "red", "silver");
            }
        }

    }

    /// <summary>
    /// Toggle button lamps take both their back and fore colours from each item's own ON/OFF
    /// fields, so their XML decides how they look.
    /// </summary>
    void UpdateButtonLamp()
    {
        if (hmiButtonLampTglRectGreenXml != null && hmiButtonLampTglRectGreenXml.HMI_ButtonLampTglRectGreens != null)
        {
            foreach (var Item in hmiButtonLampTglRectGreenXml.HMI_ButtonLampTglRectGreens)
            {
                UpdateLamp(Item, "HMI_ButtonLampTglRectGreen", Item.BackColor_ON, Item.BackColor_OFF, Item.ForeColor_ON, Item.ForeColor_OFF);
            }
        }
        if (hmiButtonLampTglRectRedXml != null && hmiButtonLampTglRectRedXml.HMI_ButtonLampTglRectReds != null)
        {
            foreach (var Item in hmiButtonLampTglRectRedXml.HMI_ButtonLampTglRectReds)
            {
                UpdateLamp(Item, "HMI_ButtonLampTglRectRed", Item.BackColor_ON, Item.BackColor_OFF, Item.ForeColor_ON, Item.ForeColor_OFF);
            }
        }
        if (hmiButtonLampTglRectBlueXml != null && hmiButtonLampTglRectBlueXml.HMI_ButtonLampTglRectBlues != null)
        {
            foreach (var Item in hmiButtonLampTglRectBlueXml.HMI_ButtonLampTglRectBlues)
            {
                UpdateLamp(Item, "HMI_ButtonLampTglRectBlue", Item.BackColor_ON, Item.BackColor_OFF, Item.ForeColor_ON, Item.ForeColor_OFF);
            }
        }

        if (hmiButtonLampTglCircleGreenXml != null && hmiButtonLampTglCircleGreenXml.HMI_ButtonLampTglCircleGreens != null)
        {
            foreach (var Item in hmiButtonLampTglCircleGreenXml.HMI_ButtonLampTglCircleGreens)
            {
                UpdateLamp(Item, "HMI_ButtonLampTglCircleGreen", Item.BackColor_ON, Item.BackColor_OFF, Item.ForeColor_ON, Item.ForeColor_OFF);
            }
        }
        if (hmiButtonLampTglCircleRedXml != null && hmiButtonLampTglCircleRedXml.HMI_ButtonLampTglCircleReds != null)
        {
            foreach (var Item in hmiButtonLampTglCircleRedXml.HMI_ButtonLampTglCircleReds)
            {
                UpdateLamp(Item, "HMI_ButtonLampTglCircleRed", Item.BackColor_ON, Item.BackColor_OFF, Item.ForeColor_ON, Item.ForeColor_OFF);
            }
        }
        if (hmiButtonLampTglCircleBlueXml != null && hmiButtonLampTglCircleBlueXml.HMI_ButtonLampTglCircleBlues != null)
        {
            foreach (var Item in hmiButtonLampTglCircleBlueXml.HMI_ButtonLampTglCircleBlues)
            {
                UpdateLamp(Item, "HMI_ButtonLampTglCircleBlue", Item.BackColor_ON, Item.BackColor_OFF, Item.ForeColor_ON, Item.ForeColor_OFF);
            }
        }
    }

    /// <summary>
    /// Overload for lamps without text colour. The empty fore colours make the six-argument version
    /// leave ForeColor unchanged.
    /// </summary>
    void UpdateLamp(HMI_LampElem Item, string srComponent, string srBackOnColor, string srBackOffColor)
    {
        UpdateLamp(Item, srComponent, srBackOnColor, srBackOffColor, "", "");
    }

    /// <summary>
    /// Reduces the tag to "1" or "0" and compares it with the Item.Value kept from the previous
    /// tick. Only on a difference does it set BackColor (and ForeColor, when a non-empty colour was
    /// given) and log the ON/OFF change. Item.Value therefore doubles as the change detector; on
    /// the first tick it is compared with whatever the XML held.
    /// </summary>
    void UpdateLamp(HMI_LampElem Item, string srComponent, string srBackOnColor, string srBackOffColor, string srForeOnColor, string srForeOffColor)
    {
        string srDispBack = "";
        string srDispFore = "";
        string srMsg = "";

        egIF.LOG(EdgeIF.LOG_DEBUG, "CALL UpdateLamp");

        string tag = GetTag(Item.Tag, 0);
        string strMsg = "CALL GetTag Name = " + Item.Tag + " _ Value = (" + tag + ")";

        egIF.LOG(EdgeIF.LOG_DEBUG, strMsg);

        // Only "1" and the bool text "True" count as on. For example, "1" stays "1" and "True"
        // becomes "1", while "False", "0", "2", "(null)" and "Notsupport" all become "0".
        if (tag != "1")
        {
            if (tag == "True")
            {
                tag = "1";
            }
            else
            {
                tag = "0";
            }
        }
        // When the state is unchanged, nothing is written or logged until the next flip.
        if (tag == Item.Value)
        {
            return;
        }

        Item.Value = tag;
        if (Item.Value == "1")
        {
            srDispBack = srBackOnColor;
            if (srForeOnColor != "")
            {
                srDispFore = srForeOnColor;
            }
            srMsg = "[" + srComponent + ">" + Item.Tag + "]" + Item.Text + ":ON";
        }
        else
        {
            srDispBack = srBackOffColor;
            if (srForeOffColor != "")
            {
                srDispFore = srForeOffColor;
            }
            srMsg = "[" + srComponent + ">" + Item.Tag + "]" + Item.Text + ":OFF";

        }
        Item.BackColor = srDispBack;
        if (srDispFore != "")
        {
            Item.ForeColor = srDispFore;
        }

        egIF.LOG(EdgeIF.LOG_DEBUG, srMsg);
    }


    /// <summary>
    /// Frames marked IsTag "true" (in any case) treat Source as a tag name and show that tag's
    /// value. Every other frame copies Source into Value on each tick.
    /// </summary>
    void UpdateIFrame()
    {
        if (hmiFrameGrayXml != null && hmiFrameGrayXml.HMI_FrameGrays != null)
        {
            foreach (var Item in hmiFrameGrayXml.HMI_FrameGrays)
            {
                if (Item.IsTag != null && string.Compare(Item.IsTag, "true", true) == 0)
                {
                    UpdateIFrameSource(Item, "HMI_FrameGrays");
                }
                else
                {
                    Item.Value = Item.Source;
                }
            }
        }

    }


    void UpdateIFrameSource(HMI_FrameElem Item, string srComponent)
    {
        string strMsg = "";
        string ssValue = "";


        // A frame with no Source keeps its previous Value and reads no tag.
        if (Item.Source == null || Item.Source == "")
        {
            return;
        }
        ssValue = GetTag(Item.Source, 0);
        // Value is replaced and logged only when the tag's text has changed.
        if (ssValue == Item.Value)
        {
            return;
        }
        strMsg = "[" + srComponent + ">" + Item.Source + "] -> " + ssValue;
        egIF.LOG(EdgeIF.LOG_DEBUG, strMsg);

        Item.Value = ssValue;
    }

    void UpdateChart()
    {
        UpdateChartLine();
        UpdateChartBar();
    }

    /// <summary>
    /// Only charts whose tag dictionary has entries are refreshed. Charts without entries keep
    /// their data and are not asked to redraw.
    /// </summary>
    void UpdateChartLine()
    {
        if (hmiChartLineBlackXml != null && hmiChartLineBlackXml.HMI_ChartLineBlacks != null)
        {
            foreach (var Item in hmiChartLineBlackXml.HMI_ChartLineBlacks)
            {
                if (Item.ChartTagDataDic != null && Item.ChartTagDataDic.Count() != 0)
                {
                    UpdateChartData(Item, "HMI_CharLineBlacks");
                }
            }
        }

        if (hmiChartLineWhiteXml != null && hmiChartLineWhiteXml.HMI_ChartLineWhites != null)
        {
            foreach (var Item in hmiChartLineWhiteXml.HMI_ChartLineWhites)
            {
                if (Item.ChartTagDataDic != null && Item.ChartTagDataDic.Count() != 0)
                {
                    UpdateChartData(Item, "HMI_CharLineWhites");
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds a line chart's data from the latest tag values. One GetTags call fills
    /// ChartTagDataDic; then each point in a dataset with IsTag set takes its text from the
    /// matching dictionary entry, while other points keep their configured TagValue. X values stay
    /// strings, and Y values go through str2float with the point's Digit. Both DataValues lists are
    /// cleared first, so they hold exactly one entry per point in Datas order instead of growing on
    /// every tick.
    /// </summary>
    void UpdateChartData(HMI_ChartLineElem Item, string srComponent)
    {
        // The dictionary, the tag name list and the X points must all be non-empty. Otherwise the
        // chart keeps its current data and is not redrawn.
        if (Item.ChartTagDataDic != null && Item.ChartTagDataDic.Count() != 0 &&
            Item.TagNames != null && Item.TagNames.Count() != 0 &&
            Item.Chart_X_DataSet != null && Item.Chart_X_DataSet.Datas.Count() != 0
            )
        {

        }
        else
        {
            return;
        }
        GetTags(Item.TagNames, Item.ChartTagDataDic);

        Item.Chart_X_DataSet.DataValues.Clear();
        foreach (var item in Item.Chart_X_DataSet.Datas)
        {
            // A point whose tag name is missing from the dictionary keeps its previous TagValue.
            if (Item.Chart_X_DataSet.IsTag && Item.ChartTagDataDic.ContainsKey(item.TagName))
            {
                item.TagValue = Item.ChartTagDataDic[item.TagName].TagValue;
            }
            Item.Chart_X_DataSet.DataValues.Add(item.TagValue);
        }
        foreach (var DataSet in Item.Chart_Y_DataSetList)
        {
            DataSet.DataValues.Clear();
            foreach (var item in DataSet.Datas)
            {
                if (DataSet.IsTag && Item.ChartTagDataDic.ContainsKey(item.TagName))
                {
                    item.TagValue = Item.ChartTagDataDic[item.TagName].TagValue;
                }
                // For example, a TagValue of "12.345" with Digit 1 adds 12.3, and text that does
                // not parse adds 0.
                DataSet.DataValues.Add(str2float(item.TagValue, item.Digit));
            }
        }


        // The redraw request goes to the tile registered under this ChartId, after both the X and
        // Y lists are complete.
        Call_Update_ChartLine(Item.ChartId);


    }

    void UpdateChartBar()
    {
        if (hmiChartBarBlackXml != null && hmiChartBarBlackXml.HMI_ChartBarBlacks != null)
        {
            foreach (var Item in hmiChartBarBlackXml.HMI_ChartBarBlacks)
            {
                if (Item.ChartTagDataDic != null && Item.ChartTagDataDic.Count() != 0)
                {
                    UpdateChartBarData(Item, "HMI_CharBarBlacks");
                }
            }
        }

        if (hmiChartBarWhiteXml != null && hmiChartBarWhiteXml.HMI_ChartBarWhites != null)
        {
            foreach (var Item in hmiChartBarWhiteXml.HMI_ChartBarWhites)
            {
                if (Item.ChartTagDataDic != null && Item.ChartTagDataDic.Count() != 0)
                {
                    UpdateChartBarData(Item, "HMI_CharBarWhites");
                }
            }
        }
    }

    /// <summary>
    /// Follows the same steps as UpdateChartData, for bar charts, and ends with a redraw of the bar
    /// tile registered under ChartId.
    /// </summary>
    void UpdateChartBarData(HMI_ChartBarElem Item, string srComponent)
    {
        if (Item.ChartTagDataDic != null && Item.ChartTagDataDic.Count() != 0 &&
            Item.TagNames != null && Item.TagNames.Count() != 0 &&
            Item.Chart_X_DataSet != null && Item.Chart_X_DataSet.Datas.Count() != 0
            )
        {

        }
        else
        {
            return;
        }
        GetTags(Item.TagNames, Item.ChartTagDataDic);

        Item.Chart_X_DataSet.DataValues.Clear();
        foreach (var item in Item.Chart_X_DataSet.Datas)
        {
            if (Item.Chart_X_DataSet.IsTag && Item.ChartTagDataDic.ContainsKey(item.TagName))
            {
                item.TagValue = Item.ChartTagDataDic[item.TagName].TagValue;
            }
            Item.Chart_X_DataSet.DataValues.Add(item.TagValue);
        }
        foreach (var DataSet in Item.Chart_Y_DataSetList)
        {
            DataSet.DataValues.Clear();
            foreach (var item in DataSet.Datas)
            {
                if (DataSet.IsTag && Item.ChartTagDataDic.ContainsKey(item.TagName))
                {
                    item.TagValue = Item.ChartTagDataDic[item.TagName].TagValue;
                }

                DataSet.DataValues.Add(str2float(item.TagValue, item.Digit));
            }
        }


        Call_Update_ChartBar(Item.ChartId);

    }

    void UpdateLog()
    {
        UpdateLogViewTable();
    }

    /// <summary>
    /// A log table is refreshed only when its tag dictionary has entries.
    /// </summary>
    void UpdateLogViewTable()
    {
        if (hmiLogViewTableBlueXml != null && hmiLogViewTableBlueXml.HMI_LogViewTableBlues != null)
        {
            foreach (var Item in hmiLogViewTableBlueXml.HMI_LogViewTableBlues)
            {
                if (Item.LogTagDataDic != null && Item.LogTagDataDic.Count() != 0)
                {
                    UpdateLogData(Item, "HMI_LogViewTableBuled");
                }
            }
        }
        if (hmiLogViewTableWhiteXml != null && hmiLogViewTableWhiteXml.HMI_LogViewTableWhites != null)
        {
            foreach (var Item in hmiLogViewTableWhiteXml.HMI_LogViewTableWhites)
            {
                if (Item.LogTagDataDic != null && Item.LogTagDataDic.Count() != 0)
                {
                    UpdateLogData(Item, "HMI_LogViewTableWhite");
                }
            }
        }
    }

    /// <summary>
    /// Fetches all of the table's tags in one GetTags call, then walks every row and column. Each
    /// cell whose TagName is a key in LogTagDataDic gets the fresh text; cells with other names
    /// keep theirs. The RowValues layout is never resized here, only the cell texts change.
    /// </summary>
    void UpdateLogData(HMI_LogViewTableElem Item, string srComponent)
    {
        if (Item.LogTagDataDic != null && Item.LogTagDataDic.Count() != 0 &&
            Item.TagNames != null && Item.TagNames.Count() != 0
            )
        {

        }
        else
        {
            return;
        }
        GetTags(Item.TagNames, Item.LogTagDataDic);

        string srTagName = "";
        for (int j = 0; j < Item.RowValues.Count; j++)
        {
            for (int k = 0; k < Item.RowValues[j].ColValues.Count; k++)
            {
                srTagName = Item.RowValues[j].ColValues[k].TagName;

                if (Item.LogTagDataDic.ContainsKey(srTagName))
                {
                    Item.RowValues[j].ColValues[k].TagValue = Item.LogTagDataDic[srTagName].TagValue;
                }
            }
        }
    }

    /// <summary>
    /// Reads the tag formatted with the label's Digit. When the text differs from the stored Value,
    /// it logs "old -&gt; new" and stores the new text; equal text leaves the item untouched.
    /// </summary>
    void UpdateLabelTag(string srComponent, HMI_LabelTagElem Item)
    {
        string strMsg = "";
        string ssValue = "";
        ssValue = GetTag(Item.Tag, Item.Digit);
        if (ssValue == Item.Value)
        {
            return;
        }
        strMsg = "[" + srComponent + ">" + Item.Tag + "]" + Item.Value + " -> " + ssValue;
        egIF.LOG(EdgeIF.LOG_DEBUG, strMsg);

        Item.Value = ssValue;

    }
    void UpdateLabelTag()
    {

        if (hmiLabelTagBlackXml != null && hmiLabelTagBlackXml.HMI_LabelTagBlacks != null)
        {
            foreach (var Item in hmiLabelTagBlackXml.HMI_LabelTagBlacks)
            {
                UpdateLabelTag("HMI_LabelTagBlack", Item);
            }
        }

        if (hmiLabelTagRedXml != null && hmiLabelTagRedXml.HMI_LabelTagReds != null)
        {
            foreach (var Item in hmiLabelTagRedXml.HMI_LabelTagReds)
            {
                UpdateLabelTag("HMI_LabelTagRed", Item);
            }
        }
    }

    /// <summary>
    /// Builds the fixed-point format string for float and double tags. Digit 2 gives "F2" (3.14159
    /// becomes "3.14"), Digit 0 gives "F0", and any negative Digit falls back to "F3".
    /// </summary>
    string GetRealFmt(int inDigit)
    {
        string srFmt = "";
        if (inDigit >= 0)
        {
            srFmt = "F" + inDigit.ToString();
        }
        else
        {
            srFmt = "F3";
        }
        return srFmt;
    }

    /// <summary>
    /// Turns a raw tag value into display text using its type code. Null becomes "(null)", and a
    /// string value passes through unchanged whatever the code says. Any other value is unboxed to
    /// the exact .NET type the code names, so a boxed value of a different type throws
    /// InvalidCastException to the caller. An unknown code gives "Notsupport".
    /// </summary>
    string Obj2String(object obVal, UInt16 woType, int inDigit)
    {

        string strVal = "";
        string srFmt = "";



        if (obVal == null)
        {
            strVal = "(null)";
        }
        else if (obVal is string)
        {
            if ((string)obVal == string.Empty)
            {
                strVal = "";
            }
            else
            {
                strVal = (string)obVal;
            }
        }
        else
        {

            switch (woType)
            {
                case EG_TYPE_BOOL:
                    // A bool prints as "True" or "False", which is the text UpdateLamp maps to "1"
                    // or "0".
                    strVal = ((bool)obVal).ToString();
                    break;
                case EG_TYPE_CHAR:
                    strVal = ((sbyte)obVal).ToString();
                    break;
                case EG_TYPE_UCHAR:
                    strVal = ((byte)obVal).ToString();
                    break;
                case EG_TYPE_SHORT:
                    strVal = ((System.Int16)obVal).ToString();
                    break;
                case EG_TYPE_USHORT:
                    strVal = ((System.UInt16)obVal).ToString();
                    break;
                case EG_TYPE_LONG:
                    strVal = ((System.Int32)obVal).ToString();
                    break;
                case EG_TYPE_ULONG:
                    strVal = ((System.UInt32)obVal).ToString();
                    break;
                case EG_TYPE_LONGLONG:
                    strVal = ((System.Int64)obVal).ToString();
                    break;
                case EG_TYPE_ULONGLONG:
                    strVal = ((System.UInt64)obVal).ToString();
                    break;
                // Only the two floating types use Digit; the integer types ignore it.
                case EG_TYPE_FLOAT:
                    srFmt = GetRealFmt(inDigit);
                    strVal = ((float)obVal).ToString(srFmt);
                    break;
                case EG_TYPE_DOUBLE:
                    srFmt = GetRealFmt(inDigit);
                    strVal = ((double)obVal).ToString(srFmt);
                    break;
                default:
                    strVal = "Notsupport";

                    break;
            }
        }
        return strVal;

    }

    /// <summary>
    /// Single-tag read. The interface returns the value and sets wwType, and both go to Obj2String,
    /// so a completed call always yields a string, never null.
    /// </summary>
    string GetTag(string srTag, int inDigit)
    {

        object obVal = null;
        string strVal = "";
        UInt16 wwType = 0;

        obVal = egIF.GetTag(srTag, ref wwType);
        strVal = Obj2String(obVal, wwType, inDigit);
        return strVal;

    }


    /// <summary>
    /// Bulk read for charts and log tables. It requests all names at once and writes each returned
    /// value, formatted with the matching entry's Digit, into that entry's TagValue. Entries that
    /// are null are skipped, and a null reply changes nothing.
    /// </summary>
    void GetTags(List<string> TagNames, Dictionary<string, HmiData> TagDataDic)
    {
        List<MsgDataTagValue> ret = new List<MsgDataTagValue>();

        string strVal = "";

        ret = egIF.GetTags(TagNames);
        if (ret != null)
        {
            foreach (var retItem in ret)
            {
                // A returned name that is not a dictionary key logs the requested list (for
                // example "A,B,") and stops. Entries earlier in the reply are already updated,
                // while later ones keep their old text.
                if (!TagDataDic.ContainsKey(retItem.m_srName))
                {
                    string srReq = "";
                    foreach (var req in TagNames)
                    {
                        srReq = srReq + req + ",";
                    }

                    egIF.LOG(EdgeIF.LOG_ERROR, "FATAL ERROR1 GetTags Request Tag = " + srReq);
                    egIF.LOG(EdgeIF.LOG_ERROR, "FATAL ERROR2 GetTagName = " + retItem.m_srName);
                    return;
                }

                if (TagDataDic[retItem.m_srName] != null)
                {
                    strVal = Obj2String(retItem.m_obVal, retItem.m_woType, TagDataDic[retItem.m_srName].Digit);
                    TagDataDic[retItem.m_srName].TagValue = strVal;
                }

            }
        }
    }

    /// <summary>
    /// Handles clicks from the button and text box renderers, which pass the tuple built in
    /// BuildRenderTree. ButtonType 1, and any unknown type, writes 1 as an unsigned char; type 2
    /// toggles from the current Value; type 3 writes Value itself. A non-zero result is logged as
    /// an error in eight hex digits, so 5 gives "0x00000005". On success, the caption is logged
    /// with ON or OFF.
    /// </summary>
    void ButtonClick((string WindowId, string TagName, string Caption,int ButtonType, object Value, int Digit) args)
    {
        try
        {
            string Comment = "";
            string srComponent = args.WindowId;
            string TagName = args.TagName;
            string srCaption = args.Caption;
            int ButtonType = args.ButtonType;
            object Value = args.Value;
            int DigitX = args.Digit;

            int ret = 0;
            bool bOn = false;

            switch (ButtonType)
            {
                case 1:
                    ret = this.egIF.SetTag(TagName, EG_TYPE_UCHAR, 1);
                    bOn = true;
                    break;
                case 2:
                    if (Value is string)
                    {
                        // Toggle: "0", "false" (lower case only) or an empty string counts as off,
                        // so 1 is written; any other text writes 0. A Value that is not a string
                        // writes nothing, leaves ret at 0 and logs OFF.
                        if ((string)Value == "0" || (string)Value == "false" || (string)Value == "")
                        {
                            ret = this.egIF.SetTag(TagName, EG_TYPE_UCHAR, 1);
                            bOn = true;
                        }
                        else
                        {
                            ret = this.egIF.SetTag(TagName, EG_TYPE_UCHAR, 0);
                            bOn = false;
                        }
                    }
                    break;
                case 3:
                    // Here the Digit field sits where the type code goes. A Digit of 10, for
                    // example, would name EG_TYPE_FLOAT.
                    ret = this.egIF.SetTag(TagName, DigitX, Value);
                    break;
                default:
                    ret = this.egIF.SetTag(TagName, EG_TYPE_UCHAR, 1);
                    bOn = true;
                    break;
            }
            if (ret != 0)
            {
                egIF.LOG(EdgeIF.LOG_ERROR, "E$" + TagName + "(0x" + ret.ToString("X8") + ")");
            }
            else
            {
                if (bOn)
                {
                    Comment = "[" + srComponent + ">" + TagName + "]" + srCaption + ":ON";
                }
                else
                {
                    Comment = "[" + srComponent + ">" + TagName + "]" + srCaption + ":OFF";
                }
                egIF.LOG(EdgeIF.LOG_DEBUG, Comment);


            }
        }
        catch (Exception ex)
        {

            // Any exception, including one from SetTag, is caught and logged at debug level, so it
            // does not propagate out of the event callback.
            egIF.LOG(EdgeIF.LOG_DEBUG, "Error writing to file: " + ex.Message);
        }
    }


    /// <summary>
    /// Converts chart text to float and returns 0 when the text does not parse. float.TryParse uses
    /// the current culture, so the decimal separator in the tag text must match it.
    /// </summary>
    float str2float(string strNumber, int digit)
    {
        bool bRet;
        float retval = 0.0f;
        bRet = float.TryParse(strNumber, out retval);
        if (bRet == true)
        {
            // Digit 0 rounds to a whole number. A digit count below 0 leaves the value as the
            // formatter gave it (three places), as Math.Round takes no count below 0.
            if (digit == 0)
            {
                retval = (float)Math.Round(retval);
            }
            else if (digit > 0)
            {
                retval = (float)Math.Round(retval, digit);
            }
        }
        else
        {
            retval = 0.0f;
        }
        return retval;
    }

    /// <summary>
    /// Returns the chart tile stored under chartId. If the key is absent, it is first added with a
    /// null value, so the key exists afterwards and the result stays null until a tile is stored
    /// there.
    /// </summary>
    Tile_ChartLine GetChartLineRef(string chartId)
    {
        if (!chartLineRefs.ContainsKey(chartId))
        {
            chartLineRefs[chartId] = null; // null で初期化し、後で設定される
        }
        return chartLineRefs[chartId];
    }

    /// <summary>
    /// Looks the tile up by ChartId and awaits its UpdateChart. A ChartId with no key is skipped.
    /// </summary>
    private async Task Call_Update_ChartLine(string key)
    {
        if (chartLineRefs.TryGetValue(key, out var tileChartLine))
        {
            // ここで UpdateChart を呼び出す
            await tileChartLine.UpdateChart();
        }
    }

    /// <summary>
    /// Bar-chart counterpart of GetChartLineRef, which adds a null entry for an unknown chartId
    /// before returning it.
    /// </summary>
    Tile_ChartBar GetChartBarRef(string chartId)
    {
        if (!chartBarRefs.ContainsKey(chartId))
        {
            chartBarRefs[chartId] = null; // null で初期化し、後で設定される
        }
        return chartBarRefs[chartId];
    }
    /// <summary>
    /// Bar-chart counterpart of Call_Update_ChartLine, keyed by the bar chart's ChartId.
    /// </summary>
    private async Task Call_Update_ChartBar(string key)
    {
        if (chartBarRefs.TryGetValue(key, out var tileChartBar))
        {
            // ここで UpdateChart を呼び出す
            await tileChartBar.UpdateChart();
        }
    }
}
