/*
 * Defines a rectangular button that adds no members to the button element, only constructor
 * defaults: a 20px font, a silver background, and a 200x100 size at the origin. Five wrapper
 * classes hold nullable lists of it, and each names its XML items after a color variant, so the
 * variant lives only in the tag name.
 */
using System.Xml.Serialization;

namespace HMI_Base;

public class HMI_ButtonRectElem : HMI_ButtonElem
{
    public HMI_ButtonRectElem()
    {
        FontSize = "20px";

        Left = "0px"; Top = "0px"; Width = "200px"; Height = "100px";
        BackColor = "silver";
    }
}

public class HMI_ButtonRectGreen_Xml
{
    [XmlArrayItem("HMI_ButtonRectGreen")]
    public List<HMI_ButtonRectElem>? HMI_ButtonRectGreens;
}

public class HMI_ButtonRectRed_Xml
{
    [XmlArrayItem("HMI_ButtonRectRed")]
    public List<HMI_ButtonRectElem>? HMI_ButtonRectReds;
}

public class HMI_ButtonRectRoyalblue_Xml
{
    [XmlArrayItem("HMI_ButtonRectRoyalblue")]
    public List<HMI_ButtonRectElem>? HMI_ButtonRectRoyalblues;
}

public class HMI_ButtonRectOrange_Xml
{
    [XmlArrayItem("HMI_ButtonRectOrange")]
    public List<HMI_ButtonRectElem>? HMI_ButtonRectOranges;
}

public class HMI_ButtonRectDarkblueOver_Xml
{
    [XmlArrayItem("HMI_ButtonRectDarkblueOver")]
    public List<HMI_ButtonRectElem>? HMI_ButtonRectDarkblueOvers;
}
