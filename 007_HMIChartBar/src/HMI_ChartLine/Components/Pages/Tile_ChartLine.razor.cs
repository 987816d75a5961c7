using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using HMI_ChartBar.Components.Pages;

namespace HMI_ChartLine.Components.Pages;

/// <summary>
/// Line chart tile. It takes the same parameters as Tile_ChartBar, with the line chart's own data
/// sets, and draws through Tile_ChartBar, whose chart type comes from Tile_ChartType ("line").
/// </summary>
public class Tile_ChartLine : ComponentBase
{
    private Tile_ChartBar chart;

    [Parameter] public ChartDataSet TileChart_X_DataSet { get; set; } = new ChartDataSet();
    [Parameter] public List<ChartDataSet> TileChart_Y_DataSetList { get; set; } = new List<ChartDataSet>();

    /// <summary>Every other Tile_ChartBar parameter (TileChartId, Tile_ChartType, Tile_ChartOpt_*, ...), handed on as it is.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> ChartParameters { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Tile_ChartBar>(0);
        builder.AddMultipleAttributes(1, ChartParameters);
        builder.AddComponentParameter(2, "TileChart_X_DataSet", TileChart_X_DataSet);
        // The same data set objects, so the page's updates to their values reach the chart.
        builder.AddComponentParameter(3, "TileChart_Y_DataSetList", TileChart_Y_DataSetList.Cast<HMI_ChartBar.ChartDataSet>().ToList());
        builder.AddComponentReferenceCapture(4, value => chart = (Tile_ChartBar)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Draws the chart anew from the current data set values.
    /// </summary>
    public Task UpdateChart()
    {
        return chart == null ? Task.CompletedTask : chart.UpdateChart();
    }
}
