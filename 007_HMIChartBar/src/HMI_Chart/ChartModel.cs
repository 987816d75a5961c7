/*
 * Plain property classes form a nested chart configuration. ChartModel holds a type string,
 * ChartData with labels and datasets, and ChartOptions, whose interaction, tooltip, scales and
 * plugins branches lead down to axes, ticks, grids, legend, title and font. Property names are
 * lowercase so the default System.Text.Json serializer writes JSON keys in exactly that casing.
 * The classes hold no logic; their consumer fills a whole tree in one expression and then
 * serializes it.
 */
using System.Collections.Generic;
using Microsoft.JSInterop;

namespace HMI_Chart
{
    /// <summary>
    /// Root of the serialized object; type is copied unchanged from the caller's string.
    /// </summary>
    public class ChartModel
    {
        public string? type { get; set; }
        public ChartData? data { get; set; }
        public ChartOptions? options { get; set; }
    }
    public class ChartData
    {
        public string[]? labels { get; set; }
        public Dataset[]? datasets { get; set; }
    }
    public class Dataset
    {
        public string? label { get; set; }
        public string? borderColor { get; set; }
        public string? backgroundColor { get; set; }
        public int borderWidth { get; set; }
        public string? yAxisID { get; set; }
        public bool fill { get; set; }
        /// <summary>
        /// The consumer assigns a float array here, which the serializer writes as a JSON array of
        /// numbers.
        /// </summary>
        public IEnumerable<float>? data { get; set; }
    }
    public class Plugins
    {
        public Legend? legend { get; set; }
        public Title? title { get; set; }
    }
    public class ChartOptions
    {
        /// <summary>
        /// Because it is nested, it is written as ChartOptions.Interaction in C#, but the
        /// serialized key is still just interaction.
        /// </summary>
        public class Interaction
        {
            public string? mode { get; set; }
            public bool intersect { get; set; }
        }
        public Interaction? interaction { get; set; }
        public bool responsive { get; set; }
        public Tooltip? tooltip { get; set; }
        public Scales? scales { get; set; }
        public Plugins? plugins { get; set; }
        public bool animation { get; set; }
        public bool maintainAspectRatio { get; set; }
    }
    public class Title
    {
        public bool display { get; set; }
        public string? text { get; set; }
        public string? color { get; set; }
        public Font? font { get; set; }
    }
    public class Tooltip
    {
        public string? mode { get; set; }
        public bool intersect { get; set; }
    }
    public class Legend
    {
        public bool display { get; set; }
        public string? position { get; set; }
        public Labels? labels { get; set; }
    }
    public class Labels
    {
        public int boxWidth { get; set; }
        public Font? font { get; set; }
    }
    /// <summary>
    /// There are exactly three axis slots: x, y1 and y2. A slot left null is still written as a
    /// null key under default serializer options.
    /// </summary>
    public class Scales
    {
        public ChartAxis? x { get; set; }
        public ChartAxis? y1 { get; set; }
        public ChartAxis? y2 { get; set; }
    }
    public class ChartAxis
    {
        public string? type { get; set; }
        public string? id { get; set; }
        public string? position { get; set; }
        public Ticks? ticks { get; set; }
        public bool beginAtZero { get; set; }
        public Grid? grid { get; set; }
    }
    public class Ticks
    {
        public Font? font { get; set; }
        public string? color { get; set; }
        /// <summary>
        /// max, min and stepSize are floats, so when left unset they are written as 0 rather than
        /// omitted.
        /// </summary>
        public float max { get; set; }
        public float min { get; set; }
        public float stepSize { get; set; }
        public bool display { get; set; }
    }
    public class Grid
    {
        public bool display { get; set; }
        public string? borderColor { get; set; }
        public string? color { get; set; }
        public string? tickColor { get; set; }
    }
    public class Font
    {
        public int size { get; set; }
    }
}
