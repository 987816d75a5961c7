/*
 * Defines two shapes of a chart series. XmlChartDataSets and XmlChartDataSet mirror an XML layout
 * of ChartDataSet elements, each with Digit, Axis and IsTag attributes and Data child strings.
 * ChartDataSet is the runtime form, holding HmiData items and their values. Both shapes default
 * Axis to y1 and IsTag to true.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using HMI_CommonLibrary;

namespace HMI_ChartBar
{
    public class XmlChartDataSets
    {
        [XmlElement(ElementName = "ChartDataSet")]
        public List<XmlChartDataSet> XmlChartDataSetList { get; set; }
        public XmlChartDataSets()
        {
            XmlChartDataSetList = new List<XmlChartDataSet>();
        }
    }
    public class XmlChartDataSet
    {
        [XmlAttribute(AttributeName = "Digit")]
        public int Digit { get; set; }
        [XmlAttribute(AttributeName = "Axis")]
        public string Axis { get; set; } = "y1";
        [XmlAttribute(AttributeName = "IsTag")]
        public bool IsTag { get; set; } = true;
        [XmlElement(ElementName = "Data")]
        public List<string> XmlDatas { get; set; }
    }
    public class ChartDataSet
    {
        public int Digit { get; set; }
        public List<HmiData> Datas { get; set; }
        /// <summary>
        /// Values are loosely typed; the chart tile reads floats from Y sets and strings from the X
        /// set, and skips every other type.
        /// </summary>
        public List<object> DataValues { get; set; }
        public string Axis { get; set; } = "y1";
        public bool IsTag { get; set; } = true;
        public ChartDataSet()
        {
            Datas = new List<HmiData>();
            DataValues = new List<object>();
        }
    }
}
