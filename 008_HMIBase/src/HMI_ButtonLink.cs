/*
 * Defines circle and rectangle link buttons that extend the button element with an Href and an
 * OpenInNewPage flag held as a string. Their constructors set a 20px font, a silver background and
 * a position at the origin, with a size of 100x100 for the circle and 200x100 for the rectangle.
 * Ten wrapper classes, five per shape, hold nullable lists. Their XmlArrayItem names carry the
 * color variant, so one element class serves the green, red, royalblue, orange and dark-blue-over
 * tags.
 */
using System.Xml.Serialization;

namespace HMI_Base;

public class HMI_ButtonLinkCircleElem : HMI_ButtonElem
{
    [XmlAttribute("Href")]
    public string Href = "";

    /// <summary>
    /// This is kept as a string rather than a bool, so the attribute holds literal text such as
    /// "0".
    /// </summary>
    [XmlAttribute("OpenInNewPage")]
    public string OpenInNewPage = "0";

    public HMI_ButtonLinkCircleElem()
    {
        FontSize = "20px";

        Left = "0px"; Top = "0px"; Width = "100px"; Height = "100px";
        BackColor = "silver";
        // This repeats the field initializer, so the value after construction is "0" either way.
        OpenInNewPage = "0";
    }
}

public class HMI_ButtonLinkCircleGreen_Xml
{
    [XmlArrayItem("HMI_ButtonLinkCircleGreen")]
    public List<HMI_ButtonLinkCircleElem>? HMI_ButtonLinkCircleGreens;
}

public class HMI_ButtonLinkCircleRed_Xml
{
    [XmlArrayItem("HMI_ButtonLinkCircleRed")]
    public List<HMI_ButtonLinkCircleElem>? HMI_ButtonLinkCircleReds;
}

public class HMI_ButtonLinkCircleRoyalblue_Xml
{
    [XmlArrayItem("HMI_ButtonLinkCircleRoyalblue")]
    public List<HMI_ButtonLinkCircleElem>? HMI_ButtonLinkCircleRoyalblues;
}

public class HMI_ButtonLinkCircleOrange_Xml
{
    [XmlArrayItem("HMI_ButtonLinkCircleOrange")]
    public List<HMI_ButtonLinkCircleElem>? HMI_ButtonLinkCircleOranges;
}

public class HMI_ButtonLinkCircleDarkblueOver_Xml
{
    [XmlArrayItem("HMI_ButtonLinkCircleDarkblueOver")]
    public List<HMI_ButtonLinkCircleElem>? HMI_ButtonLinkCircleDarkblueOvers;
}

/// <summary>
/// It has the same members as the circle class; only the constructor's default width of 200px
/// differs.
/// </summary>
public class HMI_ButtonLinkRectElem : HMI_ButtonElem
{
    [XmlAttribute("Href")]
    public string Href = "";

    [XmlAttribute("OpenInNewPage")]
    public string OpenInNewPage = "0";

    public HMI_ButtonLinkRectElem()
    {
        FontSize = "20px";

        Left = "0px"; Top = "0px"; Width = "200px"; Height = "100px";
        BackColor = "silver";
        OpenInNewPage = "0";
    }
}

public class HMI_ButtonLinkRectGreen_Xml
{
    [XmlArrayItem("HMI_ButtonLinkRectGreen")]
    public List<HMI_ButtonLinkRectElem>? HMI_ButtonLinkRectGreens;
}

public class HMI_ButtonLinkRectRed_Xml
{
    [XmlArrayItem("HMI_ButtonLinkRectRed")]
    public List<HMI_ButtonLinkRectElem>? HMI_ButtonLinkRectReds;
}

public class HMI_ButtonLinkRectRoyalblue_Xml
{
    [XmlArrayItem("HMI_ButtonLinkRectRoyalblue")]
    public List<HMI_ButtonLinkRectElem>? HMI_ButtonLinkRectRoyalblues;
}

public class HMI_ButtonLinkRectOrange_Xml
{
    [XmlArrayItem("HMI_ButtonLinkRectOrange")]
    public List<HMI_ButtonLinkRectElem>? HMI_ButtonLinkRectOranges;
}

public class HMI_ButtonLinkRectDarkblueOver_Xml
{
    [XmlArrayItem("HMI_ButtonLinkRectDarkblueOver")]
    public List<HMI_ButtonLinkRectElem>? HMI_ButtonLinkRectDarkblueOvers;
}
