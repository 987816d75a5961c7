/*
 * Renders the sample web pages through Web. WebPageTests need no server: with tag updates off,
 * they check the root and nested pages, the 404 redirect, the settings path and the coordinate
 * overlay. WebTickTests and WebWriteTests each share one running HmiServ fixture and pass its Edge
 * to Web. The page's ticks then read, and its buttons and text box write, that server's tags,
 * checked through HmiServ.Tag.
 */
using Bunit;
using HMI_Base;
using HMI_Base.Components.Layout;
using HMI_Base.Components.Pages;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace HmiTests
{
    public class WebPageTests
    {
        [Fact]
        public void RootShowsItsBackgroundAndEveryTileKind()
        {
            using var web = new Web(updateTile: false);
            var page = web.Open("");

            Assert.Contains("background-color: #dfe6ee", page.Markup);
            // Every rendered component's type name is collected, so a tile kind counts if it
            // appears anywhere in the tree.
            var kinds = page.FindComponents<IComponent>().Select(c => c.Instance.GetType().Name).ToHashSet();
            foreach (string kind in new[] { "Tile_LabelFix", "Tile_LabelTag", "Tile_ButtonCircle", "Tile_ButtonRect", "Tile_ButtonLampTglCircle", "Tile_ButtonLampTglRect",
                "Tile_ButtonLinkCircle", "Tile_ButtonLinkRect", "Tile_LampCircle", "Tile_LampRect", "Tile_LogViewTable", "Tile_ChartLine", "Tile_ChartBar", "Tile_Frame", "Tile_TextBoxSingle" })
            {
                Assert.Contains(kind, kinds);
            }
        }

        [Fact]
        public void NestedPathShowsItsFolderAndOthersGoTo404()
        {
            using (var web = new Web(updateTile: false))
            {
                Assert.Contains("background-color: #f4eedf", web.Open("page2").Markup);
            }
            // An unknown folder and a path that climbs out of the root with .. must both end at
            // /404. The address is checked right after rendering, without waiting for the page to
            // load.
            foreach (string path in new[] { "nope", "a/../../x" })
            {
                using var web = new Web(updateTile: false);
                web.Context.Render<DynamicPage>(p => p.Add(x => x.SetPath, path));
                Assert.EndsWith("/404", web.Uri);
            }
        }

        [Fact]
        public void SettingsFileGivenByItsNameAloneIsReadFromTheWorkingFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hmisettings_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Only the root settings file is copied, and the working folder is then switched to
            // the temp folder, so the bare name resolves against it.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "wwwroot/_xmls/root/HMI_PageSettings.xml"), Path.Combine(dir, "HMI_PageSettings.xml"));
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                using var settings = new PageSettings();
                settings.Initialize("HMI_PageSettings.xml");

                Assert.Equal("#dfe6ee", settings.BackgroundColor);
            }
            finally
            {
                // The working folder is restored in finally, so a failed assertion still puts it
                // back, and this happens before the temp folder is deleted.
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DisplayCoordAddsTheCoordinateOverlay()
        {
            foreach (bool displayCoord in new[] { true, false })
            {
                using var web = new Web(displayCoord: displayCoord);
                // An empty body is enough: the overlay comes from the layout itself, present once
                // with DisplayCoord and absent without it.
                var layout = web.Context.Render<MainLayout>(p => p.Add(x => x.Body, (RenderFragment)(b => { })));
                Assert.Equal(displayCoord ? 1 : 0, layout.FindAll("#coordinates").Count);
            }
        }
    }

    /// <summary>The sample root page on tags that HMI_Serv serves.</summary>
    public class WebTickTests : IClassFixture<HmiServ>
    {
        private readonly HmiServ serv;

        public WebTickTests(HmiServ serv)
        {
            this.serv = serv;
        }

        [Fact]
        public void EachTickUpdatesLabelsLampsLogCellsAndCharts()
        {
            // Default flags, so the page updates tags each tick from the fixture's server.
            using var web = new Web(edge: serv.Edge);
            var page = web.Open("");

            // Retried for 15 s until ticks have filled in the labels, a green circular lamp and
            // both charts, ChartLineBlack_line1 with its data array and ChartBarWhite_bar1.
            page.WaitForAssertion(() =>
            {
                Assert.Contains(">23.5<", page.Markup);
                Assert.Contains(">42<", page.Markup);
                Assert.Contains(">23.46<", page.Markup);
                Assert.Contains(page.FindComponents<HMI_LampCircle.Components.Pages.Tile_LampCircle>(), l => l.Instance.TileBackColor == "green");
                Assert.Contains(web.Context.JSInterop.Invocations["renderChart"], c => (string)c.Arguments[1] == "ChartLineBlack_line1" && ((string)c.Arguments[0]).Contains("[23.5,61.2,38]"));
                Assert.Contains(web.Context.JSInterop.Invocations["renderChart"], c => (string)c.Arguments[1] == "ChartBarWhite_bar1");
            }, TimeSpan.FromSeconds(15));
        }

        [Fact]
        public void ChartPointWithANegativeDigitLeavesTheLaterChartsUpdating()
        {
            // The folder sits under the build output's wwwroot/_xmls, where the page finds it by
            // the path "negative_digit". It holds root's three files with every Digit="1" changed
            // to Digit="-1".
            string root = Path.Combine(AppContext.BaseDirectory, "wwwroot/_xmls");
            string folder = Path.Combine(root, "negative_digit");
            Directory.CreateDirectory(folder);
            foreach (string file in new[] { "HMI_PageSettings.xml", "HMI_ChartLineBlack.xml", "HMI_ChartBarWhite.xml" })
            {
                File.WriteAllText(Path.Combine(folder, file), File.ReadAllText(Path.Combine(root, "root", file)).Replace("Digit=\"1\"", "Digit=\"-1\""));
            }
            try
            {
                using var web = new Web(edge: serv.Edge);
                var page = web.Open("negative_digit");

                // Passing needs the bar chart's call with its full data array, so a negative Digit
                // must not stop that chart from getting its values.
                page.WaitForAssertion(() =>
                    Assert.Contains(web.Context.JSInterop.Invocations["renderChart"], c => (string)c.Arguments[1] == "ChartBarWhite_bar1" && ((string)c.Arguments[0]).Contains("[23.46,61.25,38]")),
                    TimeSpan.FromSeconds(15));
            }
            finally
            {
                // Removed in finally, because it sits inside the build output that the other page
                // tests read from.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void UpdateTileFalseReadsNoTags()
        {
            using var web = new Web(updateTile: false, edge: serv.Edge);
            var page = web.Open("");
            // The page gets 2.5 s, and then the 23.5 that the tick test waits for must still be
            // missing.
            Thread.Sleep(2500);

            Assert.DoesNotContain(">23.5<", page.Markup);
        }
    }

    /// <summary>Buttons and text boxes of the sample root page writing through HMI_Serv.</summary>
    public class WebWriteTests : IClassFixture<HmiServ>
    {
        private readonly HmiServ serv;

        public WebWriteTests(HmiServ serv)
        {
            this.serv = serv;
        }

        [Fact]
        public void PushWritesOneAndToggleWritesTheOppositeOfItsValue()
        {
            using var web = new Web(edge: serv.Edge);
            var page = web.Open("");

            page.Find("button:contains('Push')").Click();
            // Push writes byte 1 to HMI.Push on the server.
            Assert.True(HmiServ.WaitFor(() => serv.Tag("HMI.Push") is byte b && b == 1));

            var toggle = page.FindComponent<HMI_ButtonLampTglCircle.Components.Pages.Tile_ButtonLampTglCircle>();
            // The toggle writes the opposite of its TileValue, so each click first waits for a
            // tick to bring the tag's current value into the tile. An earlier click could act on a
            // stale value.
            page.WaitForAssertion(() => Assert.Equal("0", toggle.Instance.TileValue), TimeSpan.FromSeconds(10));
            toggle.Find("button").Click();
            Assert.True(HmiServ.WaitFor(() => serv.Tag("HMI.Toggle") is byte b && b == 1));
            page.WaitForAssertion(() => Assert.Equal("1", toggle.Instance.TileValue), TimeSpan.FromSeconds(10));
            toggle.Find("button").Click();
            Assert.True(HmiServ.WaitFor(() => serv.Tag("HMI.Toggle") is byte b && b == 0));
        }

        [Fact]
        public void TextBoxWritesItsValueAndRefusesTextThatDoesNotParse()
        {
            using var web = new Web(edge: serv.Edge);
            var box = web.Open("").FindComponent<HMI_TextBoxSingle.Components.Pages.Tile_TextBoxSingle>();

            // Text that does not parse shows a message naming Float and writes nothing: after 0.5
            // s the tag still holds 23.46.
            box.Find("input").Change("abc");
            box.Find("button").Click();
            Assert.Contains("Float", box.Markup);
            Thread.Sleep(500);
            Assert.Equal(23.46f, serv.Tag("HMI.Temperature"));

            box.Find("input").Change("3.75");
            box.Find("button").Click();
            // Text that parses is written and stored as the tag's float.
            Assert.True(HmiServ.WaitFor(() => serv.Tag("HMI.Temperature") is float f && f == 3.75f));
        }
    }
}
