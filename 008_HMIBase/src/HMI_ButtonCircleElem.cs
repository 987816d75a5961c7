namespace HMI_Base;

/// <summary>
/// Round push button, with the same defaults as the other circle buttons.
/// </summary>
public class HMI_ButtonCircleElem : HMI_ButtonElem
{
    public HMI_ButtonCircleElem()
    {
        FontSize = "20px";

        Left = "0px"; Top = "0px"; Width = "100px"; Height = "100px";
        BackColor = "silver";
    }
}
