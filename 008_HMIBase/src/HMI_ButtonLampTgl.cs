/*
 * Defines circle and rectangle toggle-lamp elements on top of the lamp element, each with a
 * ButtonType and ON/OFF fore and back colors stored as XML attributes. Their constructors set a
 * 20px font, a silver background and a position at the origin, with a size of 100x100 for the
 * circle and 200x100 for the rectangle. Six wrapper classes each hold a nullable list of one
 * shape, and XmlArrayItem names the items, so green, red and blue variants share one element class
 * and differ only in their XML tag.
 */
using System.Xml.Serialization;

namespace HMI_Base;

public class HMI_ButtonLampTglCircleElem : HMI_LampElem
{
    /// <summary>
    /// Defaults to 2 unless the XML attribute supplies another value.
    /// </summary>
    [XmlAttribute("ButtonType")]
    public int ButtonType = 2;

    /// <summary>
    /// The ON and OFF colors start empty, and the constructor sets none of them; it sets only the
    /// inherited BackColor.
    /// </summary>
    [XmlAttribute("ForeColor_ON")]
    public string ForeColor_ON = "";
    [XmlAttribute("ForeColor_OFF")]
    public string ForeColor_OFF = "";

    [XmlAttribute("BackColor_ON")]
    public string BackColor_ON = "";

    [XmlAttribute("BackColor_OFF")]
    public string BackColor_OFF = "";
    public HMI_ButtonLampTglCircleElem()
    {
        FontSize = "20px";

        Left = "0px"; Top = "0px"; Width = "100px"; Height = "100px";
        BackColor = "silver";
    }
}

/// <summary>
/// The list is nullable, so any reader of it must handle null.
/// </summary>
public class HMI_ButtonLampTglCircleGreen_Xml
{
    [XmlArrayItem("HMI_ButtonLampTglCircleGreen")]
    public List<HMI_ButtonLampTglCircleElem>? HMI_ButtonLampTglCircleGreens;
}

public class HMI_ButtonLampTglCircleRed_Xml
{
    [XmlArrayItem("HMI_ButtonLampTglCircleRed")]
    public List<HMI_ButtonLampTglCircleElem>? HMI_ButtonLampTglCircleReds;
}

public class HMI_ButtonLampTglCircleBlue_Xml
{
    [XmlArrayItem("HMI_ButtonLampTglCircleBlue")]
    public List<HMI_ButtonLampTglCircleElem>? HMI_ButtonLampTglCircleBlues;
}

public class HMI_ButtonLampTglRectElem : HMI_LampElem
{
    [XmlAttribute("ButtonType")]
    public int ButtonType = 2;

    [XmlAttribute("ForeColor_ON")]
    public string ForeColor_ON = "";
    [XmlAttribute("ForeColor_OFF")]
    public string ForeColor_OFF = "";

    [XmlAttribute("BackColor_ON")]
    public string BackColor_ON = "";

    [XmlAttribute("BackColor_OFF")]
    public string BackColor_OFF = "";
    public HMI_ButtonLampTglRectElem()
    {
        FontSize = "20px";

        Left = "0px"; Top = "0px"; Width = "200px"; Height = "100px";
        BackColor = "silver";
    }
}

public class HMI_ButtonLampTglRectGreen_Xml
{
    [XmlArrayItem("HMI_ButtonLampTglRectGreen")]
    public List<HMI_ButtonLampTglRectElem>? HMI_ButtonLampTglRectGreens;
}

public class HMI_ButtonLampTglRectRed_Xml
{
    [XmlArrayItem("HMI_ButtonLampTglRectRed")]
    public List<HMI_ButtonLampTglRectElem>? HMI_ButtonLampTglRectReds;
}

public class HMI_ButtonLampTglRectBlue_Xml
{
    [XmlArrayItem("HMI_ButtonLampTglRectBlue")]
    public List<HMI_ButtonLampTglRectElem>? HMI_ButtonLampTglRectBlues;
}
