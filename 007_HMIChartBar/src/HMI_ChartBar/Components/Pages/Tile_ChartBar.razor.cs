/*
 * A Blazor tile places a canvas on the page and draws a chart into it through a JavaScript
 * function. Every setting arrives as a string parameter. UpdateChart turns these strings into a
 * ChartModel, using GetBoolean for flags and TryParse with fallback defaults for numbers. It takes
 * X labels from TileChart_X_DataSet and up to three series from TileChart_Y_DataSetList, then
 * serializes the model and calls renderChart with the JSON and the canvas id. The last JSON sent
 * is kept in PrevChartString, so an unchanged configuration is not sent again. The first update
 * runs after the first render, when the canvas carrying TileChartId is already in the DOM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using HMI_CommonLibrary;
using HMI_Chart;
namespace HMI_ChartBar.Components.Pages;

public class Tile_ChartBar : ComponentBase
{
    [Parameter] public string[] Labels { get; set; }
    [Parameter] public double[] Data { get; set; }
    /// <summary>
    /// Rebuilt from scratch on each UpdateChart call and used only to produce the JSON.
    /// </summary>
    private ChartModel chartModel;

    // base
    [Parameter] public string? TileChartId { get; set; } = "";
    [Parameter] public string? TileComponent { get; set; } = "";
    /// <summary>
    /// TileLeft and TileTop are inserted verbatim into the CSS left and top of an absolutely
    /// positioned wrapper, so they need units, for example "120px".
    /// </summary>
    [Parameter] public string? TileLeft { get; set; } = "";
    [Parameter] public string? TileTop { get; set; } = "";
    /// <summary>
    /// Used raw in CSS width and inside calc(), so it must be a CSS length; with "400px" the
    /// min-width becomes calc(400px - 100px).
    /// </summary>
    [Parameter] public string? TileWidth { get; set; } = "";
    [Parameter] public string? TileHeight { get; set; } = "";
    [Parameter] public string? TileBackColor { get; set; } = "";
    // chart
    [Parameter] public string? Tile_ChartType { get; set; } = "";
    // chart data 1
    [Parameter] public string? Tile_ChartData1_Label { get; set; } = "";
    /// <summary>
    /// Data set 1 parameters style TileChart_Y_DataSetList[0]; the groups for data sets 2 and 3 map
    /// to indexes 1 and 2 in the same way.
    /// </summary>
    [Parameter] public string? Tile_ChartData1_BorderColor { get; set; } = "";
    [Parameter] public string? Tile_ChartData1_BackgroundColor { get; set; } = "";
    /// <summary>
    /// Parsed as an int in UpdateChart; empty or non-numeric text falls back to 1.
    /// </summary>
    [Parameter] public string? Tile_ChartData1_BorderWidth { get; set; } = "";
    /// <summary>
    /// True only for a case-insensitive "true"; any other text, including empty or null, gives
    /// false.
    /// </summary>
    [Parameter] public string? Tile_ChartData1_Fill { get; set; } = "";
    // chart data 2
    [Parameter] public string? Tile_ChartData2_Label { get; set; } = "";
    [Parameter] public string? Tile_ChartData2_BorderColor { get; set; } = "";
    [Parameter] public string? Tile_ChartData2_BackgroundColor { get; set; } = "";
    [Parameter] public string? Tile_ChartData2_BorderWidth { get; set; } = "";
    [Parameter] public string? Tile_ChartData2_Fill { get; set; } = "";
    // chart data 3
    [Parameter] public string? Tile_ChartData3_Label { get; set; } = "";
    [Parameter] public string? Tile_ChartData3_BorderColor { get; set; } = "";
    [Parameter] public string? Tile_ChartData3_BackgroundColor { get; set; } = "";
    [Parameter] public string? Tile_ChartData3_BorderWidth { get; set; } = "";
    [Parameter] public string? Tile_ChartData3_Fill { get; set; } = "";

    // chart options
    [Parameter] public string? Tile_ChartOpt_responsive { get; set; } = "";
    // chart plugins title
    [Parameter] public string? Tile_ChartOpt_Plugins_Title_Display { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Plugins_Title_Text { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Plugins_Title_Color { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Plugins_Title_FontSize { get; set; } = "";
    // chart opt tool tip
    [Parameter] public string? Tile_ChartOpt_Tooltip_Mode { get; set; } = "";
    /// <summary>
    /// Mode and Intersect feed both options.interaction and options.tooltip, so the two always
    /// carry the same values.
    /// </summary>
    [Parameter] public string? Tile_ChartOpt_Tooltip_Intersect { get; set; } = "";
    // chart opt scale X
    [Parameter] public string? Tile_ChartOpt_Scales_X_Type { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_X_Id { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_X_Position { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_X_Ticks_Display { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_X_Ticks_FontSize { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_X_Ticks_Color { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_X_Ticks_StepSize { get; set; } = "";
    // chart opt scale Y1
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_ID { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_Type { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_Position { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_Ticks_FontSize { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_Ticks_Color { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_BeginAtZero { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_Ticks_Display { get; set; } = "";
    /// <summary>
    /// Parsed as a float using the current culture's number format, falling back to 1; for example,
    /// "5" gives 5 and "" gives 1.
    /// </summary>
    [Parameter] public string? Tile_ChartOpt_Scales_Y1_Ticks_StepSize { get; set; } = "";
    // chart opt scale Y2
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_ID { get; set; } = "";
    /// <summary>
    /// Y2 settings are read only when TileChart_Y_DataSetList has two or more entries; otherwise
    /// the y2 axis is null.
    /// </summary>
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_Type { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_Position { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_Ticks_FontSize { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_Ticks_Color { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_BeginAtZero { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_Ticks_Display { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Y2_Ticks_StepSize { get; set; } = "";
    // chart opt scale Common
    [Parameter] public string? Tile_ChartOpt_Scales_Grid_Display { get; set; } = "";
    /// <summary>
    /// Grid settings are shared by all axes. The x grid gets only display and border color, while
    /// y1 and y2 also get color and tickColor.
    /// </summary>
    [Parameter] public string? Tile_ChartOpt_Scales_Grid_BorderColor { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Grid_Color { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Scales_Grid_TickColor { get; set; } = "";
    // chart opt plugins
    [Parameter] public string? Tile_ChartOpt_Plugins_Legend_Display { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Plugins_Legend_Position { get; set; } = "";
    /// <summary>
    /// BoxWidth falls back to 80, and the legend font size falls back to 14, when the text is not
    /// an integer.
    /// </summary>
    [Parameter] public string? Tile_ChartOpt_Plugins_Legend_Labels_BoxWidth { get; set; } = "";
    [Parameter] public string? Tile_ChartOpt_Plugins_Legend_Labels_FontSize { get; set; } = "";

    /// <summary>
    /// The DataValues of this set supply the X labels, and only string entries are kept.
    /// </summary>
    [Parameter] public ChartDataSet TileChart_X_DataSet { get; set; } = new ChartDataSet();
    /// <summary>
    /// UpdateChart calls Count() on this list without a null check, so it must be non-null by then;
    /// only its first three entries are charted.
    /// </summary>
    [Parameter] public List<ChartDataSet>? TileChart_Y_DataSetList { get; set; } = new List<ChartDataSet>();

    /// <summary>
    /// Used to call the page's renderChart function.
    /// </summary>
    [Inject] private IJSRuntime JSRuntime { get; set; }
    [Inject] private HttpClient Http { get; set; }

    /// <summary>
    /// Serialized output is never an empty string, so starting empty guarantees that the first
    /// update always reaches renderChart.
    /// </summary>
    private string PrevChartString = "";

    public class ChartOneData
    {
        public List<string> Time { get; set; }
        public List<float> Temp1 { get; set; }
        public List<float> Temp2 { get; set; }
        public List<float> Data { get; set; }
        public ChartOneData()
        {
            Time = new List<string>();
            Temp1 = new List<float>();
            Temp2 = new List<float>();
            Data = new List<float>();
        }
    }

    /// <summary>
    /// Builds three nested divs around a canvas. The outer div is absolutely positioned at TileLeft
    /// and TileTop, the middle one carries size, background and rounded corners, and the inner one
    /// clips overflow. The canvas receives TileChartId as its id, which renderChart is given to
    /// find it. The sequence numbers 0 to 8 are constant literals, as Blazor's render tree diffing
    /// expects.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", $"position: absolute; left: {TileLeft}; top: {TileTop};");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", $"min-width: calc({TileWidth} - 100px); width: {TileWidth}; height: {TileHeight}; background-color: {TileBackColor}; border-radius: 5px; margin: 2px;");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "style", $"width: calc(100% - 10px); height: {TileHeight}; overflow: hidden; margin: 2px; box-sizing: border-box;");
        builder.OpenElement(6, "canvas");
        builder.AddAttribute(7, "id", TileChartId);
        builder.AddAttribute(8, "style", $"width: {TileWidth}; height: {TileHeight}; margin: 10px;");
        // The four CloseElement calls close the canvas, inner, middle and outer elements, in
        // reverse order of opening.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Case-insensitive comparison with "true": "TRUE" and "True" give true, while "yes", "1", ""
    /// and null give false, because String.Compare orders null before any string and so never
    /// returns 0 for it.
    /// </summary>
    private bool GetBoolean(string str)
    {
        if (String.Compare(str, "true", true) == 0) return true;
        return false;
    }

    /// <summary>
    /// Draws only once automatically; later parameter changes re-render the markup but do not
    /// redraw the chart unless UpdateChart is called again.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await UpdateChart();
        }
    }

    public async Task UpdateChart()
    {
        List<Dataset> listDataset = new List<Dataset>();
        // Non-string entries in the X DataValues are dropped, so there can be fewer labels than
        // values.
        string[] LabelTimes = TileChart_X_DataSet.DataValues.OfType<string>().ToArray();

        // This count decides whether the y2 axis is built and how many datasets are added, up to
        // three.
        int nDatasetY = TileChart_Y_DataSetList.Count();
        // Every fallback number is applied while this tree is built, when parsing fails: step size
        // 1, font size 14, legend box width 80.
        chartModel = new ChartModel()
        {
            type = Tile_ChartType,
            data = new ChartData()
            {
                labels = LabelTimes,
            },
            options = new ChartOptions()
            {
                maintainAspectRatio = false,
                responsive = GetBoolean(Tile_ChartOpt_responsive),
                interaction = new ChartOptions.Interaction()
                {
                    mode = Tile_ChartOpt_Tooltip_Mode,
                    intersect = GetBoolean(Tile_ChartOpt_Tooltip_Intersect)
                },
                scales = new Scales
                {
                    y1 = new ChartAxis
                    {
                        type = Tile_ChartOpt_Scales_Y1_Type,
                        id = Tile_ChartOpt_Scales_Y1_ID,
                        position = Tile_ChartOpt_Scales_Y1_Position,
                        beginAtZero = GetBoolean(Tile_ChartOpt_Scales_Y1_BeginAtZero),
                        ticks = new Ticks
                        {
                            color = Tile_ChartOpt_Scales_Y1_Ticks_Color,
                            display = GetBoolean(Tile_ChartOpt_Scales_Y1_Ticks_Display),
                            stepSize = float.TryParse(Tile_ChartOpt_Scales_Y1_Ticks_StepSize, out float valY1Step) ? valY1Step : 1,
                            font = new Font { size = int.TryParse(Tile_ChartOpt_Scales_Y1_Ticks_FontSize, out int valY1Font) ? valY1Font : 14 }
                        },
                        grid = new Grid
                        {
                            display = GetBoolean(Tile_ChartOpt_Scales_Grid_Display),
                            borderColor = Tile_ChartOpt_Scales_Grid_BorderColor,
                            color = Tile_ChartOpt_Scales_Grid_Color,
                            tickColor = Tile_ChartOpt_Scales_Grid_TickColor
                        }
                    },
                    y2 = (nDatasetY <= 1) ? null : new ChartAxis
                    {
                        type = Tile_ChartOpt_Scales_Y2_Type,
                        id = Tile_ChartOpt_Scales_Y2_ID,
                        position = Tile_ChartOpt_Scales_Y2_Position,
                        beginAtZero = GetBoolean(Tile_ChartOpt_Scales_Y2_BeginAtZero),
                        ticks = new Ticks
                        {
                            color = Tile_ChartOpt_Scales_Y2_Ticks_Color,
                            display = GetBoolean(Tile_ChartOpt_Scales_Y2_Ticks_Display),
                            stepSize = float.TryParse(Tile_ChartOpt_Scales_Y2_Ticks_StepSize, out float valY2Step) ? valY2Step : 1,
                            font = new Font { size = int.TryParse(Tile_ChartOpt_Scales_Y2_Ticks_FontSize, out int valY2Font) ? valY2Font : 14 }
                        },
                        grid = new Grid
                        {
                            display = GetBoolean(Tile_ChartOpt_Scales_Grid_Display),
                            borderColor = Tile_ChartOpt_Scales_Grid_BorderColor,
                            color = Tile_ChartOpt_Scales_Grid_Color,
                            tickColor = Tile_ChartOpt_Scales_Grid_TickColor
                        }
                    },
                    x = new ChartAxis
                    {
                        type = Tile_ChartOpt_Scales_X_Type,
                        id = Tile_ChartOpt_Scales_X_Id,
                        position = Tile_ChartOpt_Scales_X_Position,
                        ticks = new Ticks
                        {
                            display = GetBoolean(Tile_ChartOpt_Scales_X_Ticks_Display),
                            color = Tile_ChartOpt_Scales_X_Ticks_Color,
                            font = new Font { size = int.TryParse(Tile_ChartOpt_Scales_X_Ticks_FontSize, out int valXFont) ? valXFont : 14 }
                        },
                        grid = new Grid
                        {
                            display = GetBoolean(Tile_ChartOpt_Scales_Grid_Display),
                            borderColor = Tile_ChartOpt_Scales_Grid_BorderColor,
                        }
                    }
                },
                plugins = new Plugins()
                {
                    legend = new Legend
                    {
                        display = GetBoolean(Tile_ChartOpt_Plugins_Legend_Display),
                        position = Tile_ChartOpt_Plugins_Legend_Position,
                        labels = new Labels
                        {
                            font = new Font { size = int.TryParse(Tile_ChartOpt_Plugins_Legend_Labels_FontSize, out int valLegendFont) ? valLegendFont : 14 },
                            boxWidth = int.TryParse(Tile_ChartOpt_Plugins_Legend_Labels_BoxWidth, out int valBoxWidth) ? valBoxWidth : 80,
                        }
                    },
                    title = new Title
                    {
                        display = GetBoolean(Tile_ChartOpt_Plugins_Title_Display),
                        text = Tile_ChartOpt_Plugins_Title_Text,
                        color = Tile_ChartOpt_Plugins_Title_Color,
                        font = new Font { size = int.TryParse(Tile_ChartOpt_Plugins_Title_FontSize, out int valTitleFont) ? valTitleFont : 14 }
                    }
                },
                tooltip = new Tooltip
                {
                    mode = Tile_ChartOpt_Tooltip_Mode,
                    intersect = GetBoolean(Tile_ChartOpt_Tooltip_Intersect)
                }
            }
        };
        // yAxisID comes from the set's Axis value (default "y1"), while styling comes from the
        // numbered parameters. The data keeps only boxed floats, so a DataValues list of {1.5f,
        // 2.0, "x"} yields [1.5], because the double and the string are dropped.
        if (nDatasetY > 0)
        {
            listDataset.Add(
                new Dataset
                {
                    label = Tile_ChartData1_Label,
                    borderColor = Tile_ChartData1_BorderColor,
                    backgroundColor = Tile_ChartData1_BackgroundColor,
                    borderWidth = int.TryParse(Tile_ChartData1_BorderWidth, out int val) ? val : 1,
                    fill = GetBoolean(Tile_ChartData1_Fill),
                    yAxisID = TileChart_Y_DataSetList[0].Axis,
                    data = TileChart_Y_DataSetList[0].DataValues.OfType<float>().ToArray(),
                }
            );
        }
        // The second series uses index 1 and the Data2 parameters, and is added only when at least
        // two sets exist.
        if (nDatasetY > 1)
        {
            listDataset.Add(
                new Dataset
                {
                    label = Tile_ChartData2_Label,
                    borderColor = Tile_ChartData2_BorderColor,
                    backgroundColor = Tile_ChartData2_BackgroundColor,
                    borderWidth = int.TryParse(Tile_ChartData2_BorderWidth, out int val) ? val : 1,
                    fill = GetBoolean(Tile_ChartData2_Fill),
                    yAxisID = TileChart_Y_DataSetList[1].Axis,
                    data = TileChart_Y_DataSetList[1].DataValues.OfType<float>().ToArray(),
                }
            );
        }
        // Any fourth or later entry in the list is ignored, since only three parameter groups
        // exist.
        if (nDatasetY > 2)
        {
            listDataset.Add(
                new Dataset
                {
                    label = Tile_ChartData3_Label,
                    borderColor = Tile_ChartData3_BorderColor,
                    backgroundColor = Tile_ChartData3_BackgroundColor,
                    borderWidth = int.TryParse(Tile_ChartData3_BorderWidth, out int val) ? val : 1,
                    fill = GetBoolean(Tile_ChartData3_Fill),
                    yAxisID = TileChart_Y_DataSetList[2].Axis,
                    data = TileChart_Y_DataSetList[2].DataValues.OfType<float>().ToArray(),
                }
            );
        }
        // Datasets are attached after the model is built because their number depends on
        // nDatasetY.
        chartModel.data.datasets = listDataset.ToArray();
        // Uses default serializer options: names stay as declared, null members such as y2 are
        // written as null, and value-type fields appear even when unset.
        var json = JsonSerializer.Serialize(chartModel);
        // Comparing the whole JSON string skips the script call when nothing changed; two
        // UpdateChart calls with identical parameters and data send only once.
        if (PrevChartString != json)
        {
            // Stored before the call, so if renderChart throws, the same JSON still counts as sent
            // and is not retried until the configuration changes.
            PrevChartString = json;
            // Passes the JSON as text rather than as an object, together with the canvas id; the
            // returned string is discarded.
            await JSRuntime.InvokeAsync<string>("renderChart", json, TileChartId);
        }
    }
}
