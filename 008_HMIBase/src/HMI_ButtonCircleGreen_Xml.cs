/*
 * XML form of green round buttons: each HMI_ButtonCircleGreen item becomes an
 * HMI_ButtonCircleElem.
 */
using System.Xml.Serialization;
using HMI_CommonLibrary;


namespace HMI_Base
{
    public class HMI_ButtonCircleGreen_Xml
    {
        [XmlArrayItem("HMI_ButtonCircleGreen")]
        public System.Collections.Generic.List<HMI_ButtonCircleElem> HMI_ButtonCircleGreens;
    }
}
