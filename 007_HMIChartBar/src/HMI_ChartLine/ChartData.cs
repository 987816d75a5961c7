using System.Collections.Generic;

namespace HMI_ChartLine
{
    /// <summary>
    /// The line chart's data sets, of the same shape as the bar chart's: XML ChartDataSet elements,
    /// and the X and Y series built from them.
    /// </summary>
    public class XmlChartDataSets : HMI_ChartBar.XmlChartDataSets
    {
    }

    public class XmlChartDataSet : HMI_ChartBar.XmlChartDataSet
    {
    }

    public class ChartDataSet : HMI_ChartBar.ChartDataSet
    {
    }
}
