/*
 * XML form of royal blue round buttons: each HMI_ButtonCircleRoyalblue item becomes an
 * HMI_ButtonCircleElem.
 */
using System.Xml.Serialization;
using HMI_CommonLibrary;


namespace HMI_Base
{
    public class HMI_ButtonCircleRoyalblue_Xml
    {
        [XmlArrayItem("HMI_ButtonCircleRoyalblue")]
        public System.Collections.Generic.List<HMI_ButtonCircleElem> HMI_ButtonCircleRoyalblues;
    }
}
