using System.Xml.Serialization;

namespace HMI_ChartLine
{
    /// <summary>
    /// The line chart's data sets, of the same shape as the bar chart's: the XML ChartDataSet
    /// elements, and the X and Y series built from them.
    /// </summary>
    [XmlType("LineChartDataSets")]
    public class XmlChartDataSets : HMI_ChartBar.XmlChartDataSets
    {
    }

    public class ChartDataSet : HMI_ChartBar.ChartDataSet
    {
    }
}
