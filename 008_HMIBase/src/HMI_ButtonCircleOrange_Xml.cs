/*
 * Wraps circle button elements for XML serialization.
 */
using System.Xml.Serialization;
using HMI_CommonLibrary;


namespace HMI_Base
{
    public class HMI_ButtonCircleOrange_Xml
    {
        /// <summary>
        /// Each entry in the list uses this element name.
        /// </summary>
        [XmlArrayItem("HMI_ButtonCircleOrange")]
        public System.Collections.Generic.List<HMI_ButtonCircleElem> HMI_ButtonCircleOranges;
    }
}
