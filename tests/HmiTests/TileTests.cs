/*
 * Renders single tiles with bUnit and checks the markup, the OnClick arguments and the chart JS
 * call that each produces from its parameters.
 */
using Bunit;
using HMI_ButtonLampTglRect.Components.Pages;
using HMI_ButtonRect.Components.Pages;
using HMI_ChartLine;
using HMI_ChartLine.Components.Pages;
using HMI_LabelFix.Components.Pages;
using HMI_LampCircle.Components.Pages;
using HMI_LampRect.Components.Pages;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace HmiTests
{
    /// <summary>The tiles that the web HMI's first files name, rendered with the renderers' parameters.</summary>
    public class TileTests : BunitContext
    {
        public TileTests()
        {
            // Loose mode answers JS calls that no test has set up instead of throwing, and still
            // records them for the chart test.
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddScoped(sp => new HttpClient());
        }

        [Fact]
        public void FixedLabelShowsItsText()
        {
            Assert.Contains(">Line 1<", Render<Tile_LabelFix>(p => p.Add(x => x.TileText, "Line 1")).Markup);
        }

        [Fact]
        public void LampsShowTheirColour()
        {
            // The inner div carries both colour and shape: a 50% radius for the circle and 5px for
            // the rectangle.
            string round = Render<Tile_LampCircle>(p => p.Add(x => x.TileBackColor, "green")).Find("div > div").GetAttribute("style");
            string square = Render<Tile_LampRect>(p => p.Add(x => x.TileBackColor, "red")).Find("div > div").GetAttribute("style");

            Assert.Contains("background-color: green", round);
            Assert.Contains("border-radius: 50%", round);
            Assert.Contains("background-color: red", square);
            Assert.Contains("border-radius: 5px", square);
        }

        [Fact]
        public void SquareButtonsRaiseOnClickWithTheirTag()
        {
            var clicks = new List<string>();
            // The two buttons pass different event arguments, Tag on one and TileTag on the other.
            // Both must report the TileTag set here, in click order.
            Render<Tile_ButtonRect>(p => p.Add(x => x.TileTag, "T.Push").Add(x => x.OnClick, e => clicks.Add(e.Tag))).Find("button").Click();
            Render<Tile_ButtonLampTglRect>(p => p.Add(x => x.TileTag, "T.Toggle").Add(x => x.OnClick, e => clicks.Add(e.TileTag))).Find("button").Click();

            Assert.Equal(new[] { "T.Push", "T.Toggle" }, clicks);
        }

        [Fact]
        public void LineChartDrawsItsDataSetsOnItsCanvas()
        {
            var x = new ChartDataSet();
            x.DataValues.AddRange(new object[] { "a", "b" });
            var y = new ChartDataSet();
            y.DataValues.AddRange(new object[] { 1.5f, 2.5f });

            // TileChartId and Tile_ChartType are passed as unmatched attributes, not declared
            // parameters.
            Render<Tile_ChartLine>(p => p.Add(c => c.TileChart_X_DataSet, x).Add(c => c.TileChart_Y_DataSetList, new List<ChartDataSet> { y })
                .AddUnmatched("TileChartId", "line1").AddUnmatched("Tile_ChartType", "line"));

            // There must be exactly one renderChart call. Its second argument is the canvas id;
            // its first is a JSON config with the type, the X set as labels and the Y set as data,
            // with 1.5f written as 1.5.
            var call = Assert.Single(JSInterop.Invocations["renderChart"]);
            Assert.Equal("line1", call.Arguments[1]);
            Assert.Contains("\"type\":\"line\"", (string)call.Arguments[0]);
            Assert.Contains("\"labels\":[\"a\",\"b\"]", (string)call.Arguments[0]);
            Assert.Contains("\"data\":[1.5,2.5]", (string)call.Arguments[0]);
        }
    }
}
