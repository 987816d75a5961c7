/*
 * Wraps a list of circle button elements for XML serialization.
 */
using System.Xml.Serialization;
using HMI_CommonLibrary;


namespace HMI_Base
{
    public class HMI_ButtonCircleDarkblueOver_Xml
    {
        /// <summary>
        /// Each list entry is written and read under this element name.
        /// </summary>
        [XmlArrayItem("HMI_ButtonCircleDarkblueOver")]
        public System.Collections.Generic.List<HMI_ButtonCircleElem> HMI_ButtonCircleDarkblueOvers;
    }
}
