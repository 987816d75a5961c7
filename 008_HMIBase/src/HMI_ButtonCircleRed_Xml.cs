/*
 * XML form of red round buttons: each HMI_ButtonCircleRed item becomes an HMI_ButtonCircleElem.
 */
using System.Xml.Serialization;
using HMI_CommonLibrary;


namespace HMI_Base
{
    public class HMI_ButtonCircleRed_Xml
    {
        [XmlArrayItem("HMI_ButtonCircleRed")]
        public System.Collections.Generic.List<HMI_ButtonCircleElem> HMI_ButtonCircleReds;
    }
}
