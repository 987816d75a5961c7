/*
 * Builds a Blazor render tree by hand, with no Razor markup, placing one chart tile component for
 * every entry in four XML-backed lists. Line entries from the black and white line lists become
 * Tile_ChartLine instances, and bar entries from the black and white bar lists become
 * Tile_ChartBar instances. Each entry's properties are copied one-to-one into same-named component
 * parameters, plus a literal tag naming the list it came from. After each child is created, its
 * instance is written into a parent-supplied dictionary keyed by the entry's ChartId, so the owner
 * can later find a specific chart tile by id.
 */
using HMI_ChartBar.Components.Pages;
using HMI_ChartLine.Components.Pages;
using HMI_CommonLibrary;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;

namespace HMI_Base.Components.Tile
{
    /// <summary>
    /// Derives straight from ComponentBase and overrides BuildRenderTree, so every re-render of
    /// this component re-runs all four loops. The children then get fresh parameter sets and may
    /// re-render as well. Nothing is cached between renders; the output depends only on the current
    /// parameter values.
    /// </summary>
    public class DynamicTileChartRenderer : ComponentBase
    {
        /// <summary>
        /// Each of the four XML parameters is marked required, but BuildRenderTree still checks
        /// each one and its inner list for null. A missing or empty source only skips its own group
        /// of tiles, while the other groups still render.
        /// </summary>
        [Parameter] public required HMI_ChartLineBlack_Xml Tile_hmiChartLineBlackXml { get; set; }
        [Parameter] public required HMI_ChartLineWhite_Xml Tile_hmiChartLineWhiteXml { get; set; }
        /// <summary>
        /// The bar sources feed Tile_ChartBar instead of Tile_ChartLine, yet they pass exactly the
        /// same parameter names. Both child components must therefore expose every one of those
        /// names as a [Parameter].
        /// </summary>
        [Parameter] public required HMI_ChartBarBlack_Xml Tile_hmiChartBarBlackXml { get; set; }
        [Parameter] public required HMI_ChartBarWhite_Xml Tile_hmiChartBarWhiteXml { get; set; }
        /// <summary>
        /// This dictionary is owned by the parent and filled by reference capture for both line
        /// groups, black and white. Writes go through the indexer, so a ChartId seen twice
        /// overwrites the earlier entry, and only the last captured instance stays reachable. The
        /// dictionary must exist before the first render, because the capture lambda writes into it
        /// without a null check.
        /// </summary>
        [Parameter] public Dictionary<string, Tile_ChartLine> chartLineRefs { get; set; }
        /// <summary>
        /// This dictionary is filled the same way as chartLineRefs, but only from the two bar
        /// groups. A line chart and a bar chart that share a ChartId do not collide, because they
        /// land in different dictionaries.
        /// </summary>
        [Parameter] public Dictionary<string, Tile_ChartBar> chartBarRefs { get; set; }

        /// <summary>
        /// The parent handler gets a six-element tuple. The element meanings are not fixed by this
        /// file; they are whatever the caller of ButtonClick puts in.
        /// </summary>
        [Parameter] public EventCallback<(string, string, string, int, object, int)> OnButtonClick { get; set; }

        // 버튼 클릭 처리 메서드
        private void ButtonClick((string, string, string, int, object, int) args)
        {
            // InvokeAsync returns a Task that is not awaited here. The method returns right away,
            // without waiting for the parent's handler to finish, and any exception from that
            // handler is not observed at this point.
            OnButtonClick.InvokeAsync(args);
        }

        /// <summary>
        /// Frames are emitted in a fixed group order: black lines, white lines, black bars, then
        /// white bars. Inside each group they follow list order, so the children appear in that
        /// same sequence. Each group owns its own contiguous block of sequence numbers: 0–64,
        /// 65–129, 130–194 and 195–259.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // HMI_ChartLineBlack_Xml 처리
            if (Tile_hmiChartLineBlackXml != null && Tile_hmiChartLineBlackXml.HMI_ChartLineBlacks != null)
            {
                // The same sequence numbers are reused for every item in this loop, and no key is
                // set. Blazor's diff therefore pairs old and new child components by their
                // position in the list. For example, with entries [A, B] becoming [B], the
                // instance created for A is kept and receives B's parameters.
                foreach (var item in Tile_hmiChartLineBlackXml.HMI_ChartLineBlacks)
                {
                    // Sequence 0 marks where this group's component frame starts in the source.
                    // Blazor expects these numbers to stay constant for the same code position. A
                    // new parameter needs a fresh number that is not used anywhere else in the
                    // method, rather than renumbering the existing ones.
                    __builder.OpenComponent<Tile_ChartLine>(0);
                    // This literal tag is the only value telling the shared Tile_ChartLine which
                    // list the entry came from. The white line group passes a different literal at
                    // sequence 66, and the bar groups do the same with their own tags.
                    __builder.AddComponentParameter(1, "TileComponent", "HMI_ChartLineBlack");
                    // Each parameter name is a plain string that must exactly match a public
                    // [Parameter] property on the child component. If a name is misspelled, or the
                    // child lacks that property, Blazor throws when it assigns parameters at
                    // runtime. The compiler cannot catch it.
                    __builder.AddComponentParameter(2, "Tile_ChartType", item.ChartType);
                    // The values are passed as object, so no compile-time check ties an item
                    // property's type to the child property's type. A mismatch, say an int here
                    // and a string on the child, only fails when Blazor assigns the parameter.
                    __builder.AddComponentParameter(3, "Tile_ChartData1_Label", item.ChartData1_Label);
                    __builder.AddComponentParameter(4, "Tile_ChartData1_BorderColor", item.ChartData1_BorderColor);
                    __builder.AddComponentParameter(5, "Tile_ChartData1_BackgroundColor", item.ChartData1_BackgroundColor);
                    __builder.AddComponentParameter(6, "Tile_ChartData1_BorderWidth", item.ChartData1_BorderWidth);
                    __builder.AddComponentParameter(7, "Tile_ChartData1_Fill", item.ChartData1_Fill);
                    // Data series 2 and 3 repeat series 1's five settings: label, border color,
                    // background color, border width and fill. All three series are always passed,
                    // whether or not the entry actually uses them.
                    __builder.AddComponentParameter(8, "Tile_ChartData2_Label", item.ChartData2_Label);
                    __builder.AddComponentParameter(9, "Tile_ChartData2_BorderColor", item.ChartData2_BorderColor);
                    __builder.AddComponentParameter(10, "Tile_ChartData2_BackgroundColor", item.ChartData2_BackgroundColor);
                    __builder.AddComponentParameter(11, "Tile_ChartData2_BorderWidth", item.ChartData2_BorderWidth);
                    __builder.AddComponentParameter(12, "Tile_ChartData2_Fill", item.ChartData2_Fill);
                    __builder.AddComponentParameter(13, "Tile_ChartData3_Label", item.ChartData3_Label);
                    __builder.AddComponentParameter(14, "Tile_ChartData3_BorderColor", item.ChartData3_BorderColor);
                    __builder.AddComponentParameter(15, "Tile_ChartData3_BackgroundColor", item.ChartData3_BackgroundColor);
                    __builder.AddComponentParameter(16, "Tile_ChartData3_BorderWidth", item.ChartData3_BorderWidth);
                    __builder.AddComponentParameter(17, "Tile_ChartData3_Fill", item.ChartData3_Fill);
                    // This option and everything after it, down to the legend font size, is copied
                    // from the item's ChartOpt_ properties. The only change is the Tile_ prefix on
                    // each parameter name; no value is converted or defaulted here.
                    __builder.AddComponentParameter(18, "Tile_ChartOpt_responsive", item.ChartOpt_responsive);
                    __builder.AddComponentParameter(19, "Tile_ChartOpt_Plugins_Title_Display", item.ChartOpt_Plugins_Title_Display);
                    __builder.AddComponentParameter(20, "Tile_ChartOpt_Plugins_Title_Text", item.ChartOpt_Plugins_Title_Text);
                    __builder.AddComponentParameter(21, "Tile_ChartOpt_Plugins_Title_Color", item.ChartOpt_Plugins_Title_Color);
                    __builder.AddComponentParameter(22, "Tile_ChartOpt_Plugins_Title_FontSize", item.ChartOpt_Plugins_Title_FontSize);
                    __builder.AddComponentParameter(23, "Tile_ChartOpt_Tooltip_Mode", item.ChartOpt_Tooltip_Mode);
                    __builder.AddComponentParameter(24, "Tile_ChartOpt_Tooltip_Intersect", item.ChartOpt_Tooltip_Intersect);
                    // The X axis settings are type, id, position, tick display, tick font size,
                    // tick color and tick step size. The casing differs from the Y axes, which use
                    // _ID rather than _Id. The string must match the child's property exactly, so
                    // this casing has to be kept as it is.
                    __builder.AddComponentParameter(25, "Tile_ChartOpt_Scales_X_Type", item.ChartOpt_Scales_X_Type);
                    __builder.AddComponentParameter(26, "Tile_ChartOpt_Scales_X_Id", item.ChartOpt_Scales_X_Id);
                    __builder.AddComponentParameter(27, "Tile_ChartOpt_Scales_X_Position", item.ChartOpt_Scales_X_Position);
                    __builder.AddComponentParameter(28, "Tile_ChartOpt_Scales_X_Ticks_Display", item.ChartOpt_Scales_X_Ticks_Display);
                    __builder.AddComponentParameter(29, "Tile_ChartOpt_Scales_X_Ticks_FontSize", item.ChartOpt_Scales_X_Ticks_FontSize);
                    __builder.AddComponentParameter(30, "Tile_ChartOpt_Scales_X_Ticks_Color", item.ChartOpt_Scales_X_Ticks_Color);
                    __builder.AddComponentParameter(31, "Tile_ChartOpt_Scales_X_Ticks_StepSize", item.ChartOpt_Scales_X_Ticks_StepSize);
                    // The Y1 axis gets id, type, position, tick font size, tick color,
                    // BeginAtZero, tick display and tick step size. This is a different order from
                    // the X axis group, but order does not matter to Blazor as long as the
                    // sequence numbers keep rising.
                    __builder.AddComponentParameter(32, "Tile_ChartOpt_Scales_Y1_ID", item.ChartOpt_Scales_Y1_ID);
                    __builder.AddComponentParameter(33, "Tile_ChartOpt_Scales_Y1_Type", item.ChartOpt_Scales_Y1_Type);
                    __builder.AddComponentParameter(34, "Tile_ChartOpt_Scales_Y1_Position", item.ChartOpt_Scales_Y1_Position);
                    __builder.AddComponentParameter(35, "Tile_ChartOpt_Scales_Y1_Ticks_FontSize", item.ChartOpt_Scales_Y1_Ticks_FontSize);
                    __builder.AddComponentParameter(36, "Tile_ChartOpt_Scales_Y1_Ticks_Color", item.ChartOpt_Scales_Y1_Ticks_Color);
                    __builder.AddComponentParameter(37, "Tile_ChartOpt_Scales_Y1_BeginAtZero", item.ChartOpt_Scales_Y1_BeginAtZero);
                    __builder.AddComponentParameter(38, "Tile_ChartOpt_Scales_Y1_Ticks_Display", item.ChartOpt_Scales_Y1_Ticks_Display);
                    __builder.AddComponentParameter(39, "Tile_ChartOpt_Scales_Y1_Ticks_StepSize", item.ChartOpt_Scales_Y1_Ticks_StepSize);
                    // The Y2 axis passes the same eight settings as Y1, in the same order, taken
                    // from the item's Y2 properties. All of them are sent even when the entry only
                    // uses one Y axis.
                    __builder.AddComponentParameter(40, "Tile_ChartOpt_Scales_Y2_ID", item.ChartOpt_Scales_Y2_ID);
                    __builder.AddComponentParameter(41, "Tile_ChartOpt_Scales_Y2_Type", item.ChartOpt_Scales_Y2_Type);
                    __builder.AddComponentParameter(42, "Tile_ChartOpt_Scales_Y2_Position", item.ChartOpt_Scales_Y2_Position);
                    __builder.AddComponentParameter(43, "Tile_ChartOpt_Scales_Y2_Ticks_FontSize", item.ChartOpt_Scales_Y2_Ticks_FontSize);
                    __builder.AddComponentParameter(44, "Tile_ChartOpt_Scales_Y2_Ticks_Color", item.ChartOpt_Scales_Y2_Ticks_Color);
                    __builder.AddComponentParameter(45, "Tile_ChartOpt_Scales_Y2_BeginAtZero", item.ChartOpt_Scales_Y2_BeginAtZero);
                    __builder.AddComponentParameter(46, "Tile_ChartOpt_Scales_Y2_Ticks_Display", item.ChartOpt_Scales_Y2_Ticks_Display);
                    __builder.AddComponentParameter(47, "Tile_ChartOpt_Scales_Y2_Ticks_StepSize", item.ChartOpt_Scales_Y2_Ticks_StepSize);
                    // The grid settings are one set shared by all scales, since no axis appears in
                    // these names. The legend settings follow, with display, position, label box
                    // width and label font size.
                    __builder.AddComponentParameter(48, "Tile_ChartOpt_Scales_Grid_Display", item.ChartOpt_Scales_Grid_Display);
                    __builder.AddComponentParameter(49, "Tile_ChartOpt_Scales_Grid_BorderColor", item.ChartOpt_Scales_Grid_BorderColor);
                    __builder.AddComponentParameter(50, "Tile_ChartOpt_Scales_Grid_Color", item.ChartOpt_Scales_Grid_Color);
                    __builder.AddComponentParameter(51, "Tile_ChartOpt_Scales_Grid_TickColor", item.ChartOpt_Scales_Grid_TickColor);
                    __builder.AddComponentParameter(52, "Tile_ChartOpt_Plugins_Legend_Display", item.ChartOpt_Plugins_Legend_Display);
                    __builder.AddComponentParameter(53, "Tile_ChartOpt_Plugins_Legend_Position", item.ChartOpt_Plugins_Legend_Position);
                    __builder.AddComponentParameter(54, "Tile_ChartOpt_Plugins_Legend_Labels_BoxWidth", item.ChartOpt_Plugins_Legend_Labels_BoxWidth);
                    __builder.AddComponentParameter(55, "Tile_ChartOpt_Plugins_Legend_Labels_FontSize", item.ChartOpt_Plugins_Legend_Labels_FontSize);
                    // Both the X dataset and the Y dataset list are handed over by reference as
                    // the item holds them. The child receives the same instances, not copies, so
                    // changes to those collections are visible on both sides.
                    __builder.AddComponentParameter(56, "TileChart_X_DataSet", item.Chart_X_DataSet);
                    __builder.AddComponentParameter(57, "TileChart_Y_DataSetList", item.Chart_Y_DataSetList);
                    // The placement and size values, left, top, width and height, are forwarded
                    // unchanged from the XML entry. Any unit or layout meaning is decided by the
                    // child component.
                    __builder.AddComponentParameter(58, "TileLeft", item.Left);
                    __builder.AddComponentParameter(59, "TileTop", item.Top);
                    __builder.AddComponentParameter(60, "TileWidth", item.Width);
                    __builder.AddComponentParameter(61, "TileHeight", item.Height);
                    // ChartId is passed to the child and also used as the key in the reference
                    // capture just below. The same value therefore names the tile inside the child
                    // and finds it in chartLineRefs.
                    __builder.AddComponentParameter(62, "TileChartId", item.ChartId);
                    __builder.AddComponentParameter(63, "TileBackColor", item.BackColor);
                    // Blazor calls this lambda with the child instance once the component exists.
                    // The cast is safe because the frame was opened as Tile_ChartLine. The foreach
                    // variable is a fresh variable on each iteration, so each lambda keys on its
                    // own item's ChartId and not on the last item's.
                    __builder.AddComponentReferenceCapture(64, __value => chartLineRefs[item.ChartId] = (Tile_ChartLine)__value);
                    // This closes the frame opened at sequence 0. Every OpenComponent needs a
                    // matching CloseComponent, or the render tree is malformed and later frames
                    // end up nested inside this child.
                    __builder.CloseComponent();
                }

            }

            // HMI_ChartLineWhite_Xml 처리
            if (Tile_hmiChartLineWhiteXml != null && Tile_hmiChartLineWhiteXml.HMI_ChartLineWhites != null)
            {
                // The white line loop mirrors the black one step by step. Only the sequence range
                // (65–129) and the tag literal are different. Any parameter added to one line
                // group has to be added to the other to keep the tiles consistent.
                foreach (var item in Tile_hmiChartLineWhiteXml.HMI_ChartLineWhites)
                {
                    // A new starting sequence number is needed even though the component type
                    // matches the black group. If 0 were reused, the diff could pair black and
                    // white tiles with each other whenever the list counts change.
                    __builder.OpenComponent<Tile_ChartLine>(65);
                    // This is the tag that lets the shared Tile_ChartLine tell a white-list entry
                    // apart from a black-list one. Everything else about the two groups is
                    // identical.
                    __builder.AddComponentParameter(66, "TileComponent", "HMI_ChartLineWhite");
                    __builder.AddComponentParameter(67, "Tile_ChartType", item.ChartType);
                    __builder.AddComponentParameter(68, "Tile_ChartData1_Label", item.ChartData1_Label);
                    __builder.AddComponentParameter(69, "Tile_ChartData1_BorderColor", item.ChartData1_BorderColor);
                    __builder.AddComponentParameter(70, "Tile_ChartData1_BackgroundColor", item.ChartData1_BackgroundColor);
                    __builder.AddComponentParameter(71, "Tile_ChartData1_BorderWidth", item.ChartData1_BorderWidth);
                    __builder.AddComponentParameter(72, "Tile_ChartData1_Fill", item.ChartData1_Fill);
                    __builder.AddComponentParameter(73, "Tile_ChartData2_Label", item.ChartData2_Label);
                    __builder.AddComponentParameter(74, "Tile_ChartData2_BorderColor", item.ChartData2_BorderColor);
                    __builder.AddComponentParameter(75, "Tile_ChartData2_BackgroundColor", item.ChartData2_BackgroundColor);
                    __builder.AddComponentParameter(76, "Tile_ChartData2_BorderWidth", item.ChartData2_BorderWidth);
                    __builder.AddComponentParameter(77, "Tile_ChartData2_Fill", item.ChartData2_Fill);
                    __builder.AddComponentParameter(78, "Tile_ChartData3_Label", item.ChartData3_Label);
                    __builder.AddComponentParameter(79, "Tile_ChartData3_BorderColor", item.ChartData3_BorderColor);
                    __builder.AddComponentParameter(80, "Tile_ChartData3_BackgroundColor", item.ChartData3_BackgroundColor);
                    __builder.AddComponentParameter(81, "Tile_ChartData3_BorderWidth", item.ChartData3_BorderWidth);
                    __builder.AddComponentParameter(82, "Tile_ChartData3_Fill", item.ChartData3_Fill);
                    __builder.AddComponentParameter(83, "Tile_ChartOpt_responsive", item.ChartOpt_responsive);
                    __builder.AddComponentParameter(84, "Tile_ChartOpt_Plugins_Title_Display", item.ChartOpt_Plugins_Title_Display);
                    __builder.AddComponentParameter(85, "Tile_ChartOpt_Plugins_Title_Text", item.ChartOpt_Plugins_Title_Text);
                    __builder.AddComponentParameter(86, "Tile_ChartOpt_Plugins_Title_Color", item.ChartOpt_Plugins_Title_Color);
                    __builder.AddComponentParameter(87, "Tile_ChartOpt_Plugins_Title_FontSize", item.ChartOpt_Plugins_Title_FontSize);
                    __builder.AddComponentParameter(88, "Tile_ChartOpt_Tooltip_Mode", item.ChartOpt_Tooltip_Mode);
                    __builder.AddComponentParameter(89, "Tile_ChartOpt_Tooltip_Intersect", item.ChartOpt_Tooltip_Intersect);
                    __builder.AddComponentParameter(90, "Tile_ChartOpt_Scales_X_Type", item.ChartOpt_Scales_X_Type);
                    __builder.AddComponentParameter(91, "Tile_ChartOpt_Scales_X_Id", item.ChartOpt_Scales_X_Id);
                    __builder.AddComponentParameter(92, "Tile_ChartOpt_Scales_X_Position", item.ChartOpt_Scales_X_Position);
                    __builder.AddComponentParameter(93, "Tile_ChartOpt_Scales_X_Ticks_Display", item.ChartOpt_Scales_X_Ticks_Display);
                    __builder.AddComponentParameter(94, "Tile_ChartOpt_Scales_X_Ticks_FontSize", item.ChartOpt_Scales_X_Ticks_FontSize);
                    __builder.AddComponentParameter(95, "Tile_ChartOpt_Scales_X_Ticks_Color", item.ChartOpt_Scales_X_Ticks_Color);
                    __builder.AddComponentParameter(96, "Tile_ChartOpt_Scales_X_Ticks_StepSize", item.ChartOpt_Scales_X_Ticks_StepSize);
                    __builder.AddComponentParameter(97, "Tile_ChartOpt_Scales_Y1_ID", item.ChartOpt_Scales_Y1_ID);
                    __builder.AddComponentParameter(98, "Tile_ChartOpt_Scales_Y1_Type", item.ChartOpt_Scales_Y1_Type);
                    __builder.AddComponentParameter(99, "Tile_ChartOpt_Scales_Y1_Position", item.ChartOpt_Scales_Y1_Position);
                    __builder.AddComponentParameter(100, "Tile_ChartOpt_Scales_Y1_Ticks_FontSize", item.ChartOpt_Scales_Y1_Ticks_FontSize);
                    __builder.AddComponentParameter(101, "Tile_ChartOpt_Scales_Y1_Ticks_Color", item.ChartOpt_Scales_Y1_Ticks_Color);
                    __builder.AddComponentParameter(102, "Tile_ChartOpt_Scales_Y1_BeginAtZero", item.ChartOpt_Scales_Y1_BeginAtZero);
                    __builder.AddComponentParameter(103, "Tile_ChartOpt_Scales_Y1_Ticks_Display", item.ChartOpt_Scales_Y1_Ticks_Display);
                    __builder.AddComponentParameter(104, "Tile_ChartOpt_Scales_Y1_Ticks_StepSize", item.ChartOpt_Scales_Y1_Ticks_StepSize);
                    __builder.AddComponentParameter(105, "Tile_ChartOpt_Scales_Y2_ID", item.ChartOpt_Scales_Y2_ID);
                    __builder.AddComponentParameter(106, "Tile_ChartOpt_Scales_Y2_Type", item.ChartOpt_Scales_Y2_Type);
                    __builder.AddComponentParameter(107, "Tile_ChartOpt_Scales_Y2_Position", item.ChartOpt_Scales_Y2_Position);
                    __builder.AddComponentParameter(108, "Tile_ChartOpt_Scales_Y2_Ticks_FontSize", item.ChartOpt_Scales_Y2_Ticks_FontSize);
                    __builder.AddComponentParameter(109, "Tile_ChartOpt_Scales_Y2_Ticks_Color", item.ChartOpt_Scales_Y2_Ticks_Color);
                    __builder.AddComponentParameter(110, "Tile_ChartOpt_Scales_Y2_BeginAtZero", item.ChartOpt_Scales_Y2_BeginAtZero);
                    __builder.AddComponentParameter(111, "Tile_ChartOpt_Scales_Y2_Ticks_Display", item.ChartOpt_Scales_Y2_Ticks_Display);
                    __builder.AddComponentParameter(112, "Tile_ChartOpt_Scales_Y2_Ticks_StepSize", item.ChartOpt_Scales_Y2_Ticks_StepSize);
                    __builder.AddComponentParameter(113, "Tile_ChartOpt_Scales_Grid_Display", item.ChartOpt_Scales_Grid_Display);
                    __builder.AddComponentParameter(114, "Tile_ChartOpt_Scales_Grid_BorderColor", item.ChartOpt_Scales_Grid_BorderColor);
                    __builder.AddComponentParameter(115, "Tile_ChartOpt_Scales_Grid_Color", item.ChartOpt_Scales_Grid_Color);
                    __builder.AddComponentParameter(116, "Tile_ChartOpt_Scales_Grid_TickColor", item.ChartOpt_Scales_Grid_TickColor);
                    __builder.AddComponentParameter(117, "Tile_ChartOpt_Plugins_Legend_Display", item.ChartOpt_Plugins_Legend_Display);
                    __builder.AddComponentParameter(118, "Tile_ChartOpt_Plugins_Legend_Position", item.ChartOpt_Plugins_Legend_Position);
                    __builder.AddComponentParameter(119, "Tile_ChartOpt_Plugins_Legend_Labels_BoxWidth", item.ChartOpt_Plugins_Legend_Labels_BoxWidth);
                    __builder.AddComponentParameter(120, "Tile_ChartOpt_Plugins_Legend_Labels_FontSize", item.ChartOpt_Plugins_Legend_Labels_FontSize);
                    __builder.AddComponentParameter(121, "TileChart_X_DataSet", item.Chart_X_DataSet);
                    __builder.AddComponentParameter(122, "TileChart_Y_DataSetList", item.Chart_Y_DataSetList);
                    __builder.AddComponentParameter(123, "TileLeft", item.Left);
                    __builder.AddComponentParameter(124, "TileTop", item.Top);
                    __builder.AddComponentParameter(125, "TileWidth", item.Width);
                    __builder.AddComponentParameter(126, "TileHeight", item.Height);
                    __builder.AddComponentParameter(127, "TileChartId", item.ChartId);
                    __builder.AddComponentParameter(128, "TileBackColor", item.BackColor);
                    // White line tiles go into the same chartLineRefs dictionary as black line
                    // tiles. A ChartId used in both lists therefore keeps only the instance
                    // captured last, which is the white one, since this group renders after the
                    // black group.
                    __builder.AddComponentReferenceCapture(129, __value => chartLineRefs[item.ChartId] = (Tile_ChartLine)__value);
                    __builder.CloseComponent();
                }

            }

            // HMI_ChartBarBlack_Xml 처리
            if (Tile_hmiChartBarBlackXml != null && Tile_hmiChartBarBlackXml.HMI_ChartBarBlacks != null)
            {
                // The bar groups use the same set of parameter names as the line groups, the Fill
                // and Y2 settings included. The only differences are the component type, the tag
                // literal, the sequence range 130–194 and the target dictionary.
                foreach (var item in Tile_hmiChartBarBlackXml.HMI_ChartBarBlacks)
                {
                    // Opening Tile_ChartBar rather than Tile_ChartLine is what selects the bar
                    // renderer for these entries. The HMI_ChartBarBlack source type does not
                    // choose it on its own.
                    __builder.OpenComponent<Tile_ChartBar>(130);
                    // This tag lets Tile_ChartBar tell black-list entries apart from white-list
                    // ones, in the same way the line groups do for Tile_ChartLine.
                    __builder.AddComponentParameter(131, "TileComponent", "HMI_ChartBarBlack");
                    __builder.AddComponentParameter(132, "Tile_ChartType", item.ChartType);
                    __builder.AddComponentParameter(133, "Tile_ChartData1_Label", item.ChartData1_Label);
                    __builder.AddComponentParameter(134, "Tile_ChartData1_BorderColor", item.ChartData1_BorderColor);
                    __builder.AddComponentParameter(135, "Tile_ChartData1_BackgroundColor", item.ChartData1_BackgroundColor);
                    __builder.AddComponentParameter(136, "Tile_ChartData1_BorderWidth", item.ChartData1_BorderWidth);
                    __builder.AddComponentParameter(137, "Tile_ChartData1_Fill", item.ChartData1_Fill);
                    __builder.AddComponentParameter(138, "Tile_ChartData2_Label", item.ChartData2_Label);
                    __builder.AddComponentParameter(139, "Tile_ChartData2_BorderColor", item.ChartData2_BorderColor);
                    __builder.AddComponentParameter(140, "Tile_ChartData2_BackgroundColor", item.ChartData2_BackgroundColor);
                    __builder.AddComponentParameter(141, "Tile_ChartData2_BorderWidth", item.ChartData2_BorderWidth);
                    __builder.AddComponentParameter(142, "Tile_ChartData2_Fill", item.ChartData2_Fill);
                    __builder.AddComponentParameter(143, "Tile_ChartData3_Label", item.ChartData3_Label);
                    __builder.AddComponentParameter(144, "Tile_ChartData3_BorderColor", item.ChartData3_BorderColor);
                    __builder.AddComponentParameter(145, "Tile_ChartData3_BackgroundColor", item.ChartData3_BackgroundColor);
                    __builder.AddComponentParameter(146, "Tile_ChartData3_BorderWidth", item.ChartData3_BorderWidth);
                    __builder.AddComponentParameter(147, "Tile_ChartData3_Fill", item.ChartData3_Fill);
                    __builder.AddComponentParameter(148, "Tile_ChartOpt_responsive", item.ChartOpt_responsive);
                    __builder.AddComponentParameter(149, "Tile_ChartOpt_Plugins_Title_Display", item.ChartOpt_Plugins_Title_Display);
                    __builder.AddComponentParameter(150, "Tile_ChartOpt_Plugins_Title_Text", item.ChartOpt_Plugins_Title_Text);
                    __builder.AddComponentParameter(151, "Tile_ChartOpt_Plugins_Title_Color", item.ChartOpt_Plugins_Title_Color);
                    __builder.AddComponentParameter(152, "Tile_ChartOpt_Plugins_Title_FontSize", item.ChartOpt_Plugins_Title_FontSize);
                    __builder.AddComponentParameter(153, "Tile_ChartOpt_Tooltip_Mode", item.ChartOpt_Tooltip_Mode);
                    __builder.AddComponentParameter(154, "Tile_ChartOpt_Tooltip_Intersect", item.ChartOpt_Tooltip_Intersect);
                    __builder.AddComponentParameter(155, "Tile_ChartOpt_Scales_X_Type", item.ChartOpt_Scales_X_Type);
                    __builder.AddComponentParameter(156, "Tile_ChartOpt_Scales_X_Id", item.ChartOpt_Scales_X_Id);
                    __builder.AddComponentParameter(157, "Tile_ChartOpt_Scales_X_Position", item.ChartOpt_Scales_X_Position);
                    __builder.AddComponentParameter(158, "Tile_ChartOpt_Scales_X_Ticks_Display", item.ChartOpt_Scales_X_Ticks_Display);
                    __builder.AddComponentParameter(159, "Tile_ChartOpt_Scales_X_Ticks_FontSize", item.ChartOpt_Scales_X_Ticks_FontSize);
                    __builder.AddComponentParameter(160, "Tile_ChartOpt_Scales_X_Ticks_Color", item.ChartOpt_Scales_X_Ticks_Color);
                    __builder.AddComponentParameter(161, "Tile_ChartOpt_Scales_X_Ticks_StepSize", item.ChartOpt_Scales_X_Ticks_StepSize);
                    __builder.AddComponentParameter(162, "Tile_ChartOpt_Scales_Y1_ID", item.ChartOpt_Scales_Y1_ID);
                    __builder.AddComponentParameter(163, "Tile_ChartOpt_Scales_Y1_Type", item.ChartOpt_Scales_Y1_Type);
                    __builder.AddComponentParameter(164, "Tile_ChartOpt_Scales_Y1_Position", item.ChartOpt_Scales_Y1_Position);
                    __builder.AddComponentParameter(165, "Tile_ChartOpt_Scales_Y1_Ticks_FontSize", item.ChartOpt_Scales_Y1_Ticks_FontSize);
                    __builder.AddComponentParameter(166, "Tile_ChartOpt_Scales_Y1_Ticks_Color", item.ChartOpt_Scales_Y1_Ticks_Color);
                    __builder.AddComponentParameter(167, "Tile_ChartOpt_Scales_Y1_BeginAtZero", item.ChartOpt_Scales_Y1_BeginAtZero);
                    __builder.AddComponentParameter(168, "Tile_ChartOpt_Scales_Y1_Ticks_Display", item.ChartOpt_Scales_Y1_Ticks_Display);
                    __builder.AddComponentParameter(169, "Tile_ChartOpt_Scales_Y1_Ticks_StepSize", item.ChartOpt_Scales_Y1_Ticks_StepSize);
                    __builder.AddComponentParameter(170, "Tile_ChartOpt_Scales_Y2_ID", item.ChartOpt_Scales_Y2_ID);
                    __builder.AddComponentParameter(171, "Tile_ChartOpt_Scales_Y2_Type", item.ChartOpt_Scales_Y2_Type);
                    __builder.AddComponentParameter(172, "Tile_ChartOpt_Scales_Y2_Position", item.ChartOpt_Scales_Y2_Position);
                    __builder.AddComponentParameter(173, "Tile_ChartOpt_Scales_Y2_Ticks_FontSize", item.ChartOpt_Scales_Y2_Ticks_FontSize);
                    __builder.AddComponentParameter(174, "Tile_ChartOpt_Scales_Y2_Ticks_Color", item.ChartOpt_Scales_Y2_Ticks_Color);
                    __builder.AddComponentParameter(175, "Tile_ChartOpt_Scales_Y2_BeginAtZero", item.ChartOpt_Scales_Y2_BeginAtZero);
                    __builder.AddComponentParameter(176, "Tile_ChartOpt_Scales_Y2_Ticks_Display", item.ChartOpt_Scales_Y2_Ticks_Display);
                    __builder.AddComponentParameter(177, "Tile_ChartOpt_Scales_Y2_Ticks_StepSize", item.ChartOpt_Scales_Y2_Ticks_StepSize);
                    __builder.AddComponentParameter(178, "Tile_ChartOpt_Scales_Grid_Display", item.ChartOpt_Scales_Grid_Display);
                    __builder.AddComponentParameter(179, "Tile_ChartOpt_Scales_Grid_BorderColor", item.ChartOpt_Scales_Grid_BorderColor);
                    __builder.AddComponentParameter(180, "Tile_ChartOpt_Scales_Grid_Color", item.ChartOpt_Scales_Grid_Color);
                    __builder.AddComponentParameter(181, "Tile_ChartOpt_Scales_Grid_TickColor", item.ChartOpt_Scales_Grid_TickColor);
                    __builder.AddComponentParameter(182, "Tile_ChartOpt_Plugins_Legend_Display", item.ChartOpt_Plugins_Legend_Display);
                    __builder.AddComponentParameter(183, "Tile_ChartOpt_Plugins_Legend_Position", item.ChartOpt_Plugins_Legend_Position);
                    __builder.AddComponentParameter(184, "Tile_ChartOpt_Plugins_Legend_Labels_BoxWidth", item.ChartOpt_Plugins_Legend_Labels_BoxWidth);
                    __builder.AddComponentParameter(185, "Tile_ChartOpt_Plugins_Legend_Labels_FontSize", item.ChartOpt_Plugins_Legend_Labels_FontSize);
                    __builder.AddComponentParameter(186, "TileChart_X_DataSet", item.Chart_X_DataSet);
                    __builder.AddComponentParameter(187, "TileChart_Y_DataSetList", item.Chart_Y_DataSetList);
                    __builder.AddComponentParameter(188, "TileLeft", item.Left);
                    __builder.AddComponentParameter(189, "TileTop", item.Top);
                    __builder.AddComponentParameter(190, "TileWidth", item.Width);
                    __builder.AddComponentParameter(191, "TileHeight", item.Height);
                    __builder.AddComponentParameter(192, "TileChartId", item.ChartId);
                    __builder.AddComponentParameter(193, "TileBackColor", item.BackColor);
                    // The cast here is to Tile_ChartBar, which matches the type opened at sequence
                    // 130. The instance is stored in chartBarRefs under this item's ChartId, and a
                    // repeated id overwrites the earlier entry.
                    __builder.AddComponentReferenceCapture(194, __value => chartBarRefs[item.ChartId] = (Tile_ChartBar)__value);
                    __builder.CloseComponent();
                }

            }

            // HMI_ChartBarWhite_Xml 처리
            if (Tile_hmiChartBarWhiteXml != null && Tile_hmiChartBarWhiteXml.HMI_ChartBarWhites != null)
            {
                // This is the last group, so its tiles come after all the others in render order.
                // Its sequences run from 195 to 259, which is the highest range in the method; new
                // code after it should start at 260.
                foreach (var item in Tile_hmiChartBarWhiteXml.HMI_ChartBarWhites)
                {
                    // This frame opens Tile_ChartBar at sequence 195. It gets its own range so the
                    // diff never confuses white bar tiles with black bar tiles.
                    __builder.OpenComponent<Tile_ChartBar>(195);
                    // The tag here is the only input that distinguishes this group's tiles from
                    // the black bar group's tiles, since both share Tile_ChartBar.
                    __builder.AddComponentParameter(196, "TileComponent", "HMI_ChartBarWhite");
                    __builder.AddComponentParameter(197, "Tile_ChartType", item.ChartType);
                    __builder.AddComponentParameter(198, "Tile_ChartData1_Label", item.ChartData1_Label);
                    __builder.AddComponentParameter(199, "Tile_ChartData1_BorderColor", item.ChartData1_BorderColor);
                    __builder.AddComponentParameter(200, "Tile_ChartData1_BackgroundColor", item.ChartData1_BackgroundColor);
                    __builder.AddComponentParameter(201, "Tile_ChartData1_BorderWidth", item.ChartData1_BorderWidth);
                    __builder.AddComponentParameter(202, "Tile_ChartData1_Fill", item.ChartData1_Fill);
                    __builder.AddComponentParameter(203, "Tile_ChartData2_Label", item.ChartData2_Label);
                    __builder.AddComponentParameter(204, "Tile_ChartData2_BorderColor", item.ChartData2_BorderColor);
                    __builder.AddComponentParameter(205, "Tile_ChartData2_BackgroundColor", item.ChartData2_BackgroundColor);
                    __builder.AddComponentParameter(206, "Tile_ChartData2_BorderWidth", item.ChartData2_BorderWidth);
                    __builder.AddComponentParameter(207, "Tile_ChartData2_Fill", item.ChartData2_Fill);
                    __builder.AddComponentParameter(208, "Tile_ChartData3_Label", item.ChartData3_Label);
                    __builder.AddComponentParameter(209, "Tile_ChartData3_BorderColor", item.ChartData3_BorderColor);
                    __builder.AddComponentParameter(210, "Tile_ChartData3_BackgroundColor", item.ChartData3_BackgroundColor);
                    __builder.AddComponentParameter(211, "Tile_ChartData3_BorderWidth", item.ChartData3_BorderWidth);
                    __builder.AddComponentParameter(212, "Tile_ChartData3_Fill", item.ChartData3_Fill);
                    __builder.AddComponentParameter(213, "Tile_ChartOpt_responsive", item.ChartOpt_responsive);
                    __builder.AddComponentParameter(214, "Tile_ChartOpt_Plugins_Title_Display", item.ChartOpt_Plugins_Title_Display);
                    __builder.AddComponentParameter(215, "Tile_ChartOpt_Plugins_Title_Text", item.ChartOpt_Plugins_Title_Text);
                    __builder.AddComponentParameter(216, "Tile_ChartOpt_Plugins_Title_Color", item.ChartOpt_Plugins_Title_Color);
                    __builder.AddComponentParameter(217, "Tile_ChartOpt_Plugins_Title_FontSize", item.ChartOpt_Plugins_Title_FontSize);
                    __builder.AddComponentParameter(218, "Tile_ChartOpt_Tooltip_Mode", item.ChartOpt_Tooltip_Mode);
                    __builder.AddComponentParameter(219, "Tile_ChartOpt_Tooltip_Intersect", item.ChartOpt_Tooltip_Intersect);
                    __builder.AddComponentParameter(220, "Tile_ChartOpt_Scales_X_Type", item.ChartOpt_Scales_X_Type);
                    __builder.AddComponentParameter(221, "Tile_ChartOpt_Scales_X_Id", item.ChartOpt_Scales_X_Id);
                    __builder.AddComponentParameter(222, "Tile_ChartOpt_Scales_X_Position", item.ChartOpt_Scales_X_Position);
                    __builder.AddComponentParameter(223, "Tile_ChartOpt_Scales_X_Ticks_Display", item.ChartOpt_Scales_X_Ticks_Display);
                    __builder.AddComponentParameter(224, "Tile_ChartOpt_Scales_X_Ticks_FontSize", item.ChartOpt_Scales_X_Ticks_FontSize);
                    __builder.AddComponentParameter(225, "Tile_ChartOpt_Scales_X_Ticks_Color", item.ChartOpt_Scales_X_Ticks_Color);
                    __builder.AddComponentParameter(226, "Tile_ChartOpt_Scales_X_Ticks_StepSize", item.ChartOpt_Scales_X_Ticks_StepSize);
                    __builder.AddComponentParameter(227, "Tile_ChartOpt_Scales_Y1_ID", item.ChartOpt_Scales_Y1_ID);
                    __builder.AddComponentParameter(228, "Tile_ChartOpt_Scales_Y1_Type", item.ChartOpt_Scales_Y1_Type);
                    __builder.AddComponentParameter(229, "Tile_ChartOpt_Scales_Y1_Position", item.ChartOpt_Scales_Y1_Position);
                    __builder.AddComponentParameter(230, "Tile_ChartOpt_Scales_Y1_Ticks_FontSize", item.ChartOpt_Scales_Y1_Ticks_FontSize);
                    __builder.AddComponentParameter(231, "Tile_ChartOpt_Scales_Y1_Ticks_Color", item.ChartOpt_Scales_Y1_Ticks_Color);
                    __builder.AddComponentParameter(232, "Tile_ChartOpt_Scales_Y1_BeginAtZero", item.ChartOpt_Scales_Y1_BeginAtZero);
                    __builder.AddComponentParameter(233, "Tile_ChartOpt_Scales_Y1_Ticks_Display", item.ChartOpt_Scales_Y1_Ticks_Display);
                    __builder.AddComponentParameter(234, "Tile_ChartOpt_Scales_Y1_Ticks_StepSize", item.ChartOpt_Scales_Y1_Ticks_StepSize);
                    __builder.AddComponentParameter(235, "Tile_ChartOpt_Scales_Y2_ID", item.ChartOpt_Scales_Y2_ID);
                    __builder.AddComponentParameter(236, "Tile_ChartOpt_Scales_Y2_Type", item.ChartOpt_Scales_Y2_Type);
                    __builder.AddComponentParameter(237, "Tile_ChartOpt_Scales_Y2_Position", item.ChartOpt_Scales_Y2_Position);
                    __builder.AddComponentParameter(238, "Tile_ChartOpt_Scales_Y2_Ticks_FontSize", item.ChartOpt_Scales_Y2_Ticks_FontSize);
                    __builder.AddComponentParameter(239, "Tile_ChartOpt_Scales_Y2_Ticks_Color", item.ChartOpt_Scales_Y2_Ticks_Color);
                    __builder.AddComponentParameter(240, "Tile_ChartOpt_Scales_Y2_BeginAtZero", item.ChartOpt_Scales_Y2_BeginAtZero);
                    __builder.AddComponentParameter(241, "Tile_ChartOpt_Scales_Y2_Ticks_Display", item.ChartOpt_Scales_Y2_Ticks_Display);
                    __builder.AddComponentParameter(242, "Tile_ChartOpt_Scales_Y2_Ticks_StepSize", item.ChartOpt_Scales_Y2_Ticks_StepSize);
                    __builder.AddComponentParameter(243, "Tile_ChartOpt_Scales_Grid_Display", item.ChartOpt_Scales_Grid_Display);
                    __builder.AddComponentParameter(244, "Tile_ChartOpt_Scales_Grid_BorderColor", item.ChartOpt_Scales_Grid_BorderColor);
                    __builder.AddComponentParameter(245, "Tile_ChartOpt_Scales_Grid_Color", item.ChartOpt_Scales_Grid_Color);
                    __builder.AddComponentParameter(246, "Tile_ChartOpt_Scales_Grid_TickColor", item.ChartOpt_Scales_Grid_TickColor);
                    __builder.AddComponentParameter(247, "Tile_ChartOpt_Plugins_Legend_Display", item.ChartOpt_Plugins_Legend_Display);
                    __builder.AddComponentParameter(248, "Tile_ChartOpt_Plugins_Legend_Position", item.ChartOpt_Plugins_Legend_Position);
                    __builder.AddComponentParameter(249, "Tile_ChartOpt_Plugins_Legend_Labels_BoxWidth", item.ChartOpt_Plugins_Legend_Labels_BoxWidth);
                    __builder.AddComponentParameter(250, "Tile_ChartOpt_Plugins_Legend_Labels_FontSize", item.ChartOpt_Plugins_Legend_Labels_FontSize);
                    __builder.AddComponentParameter(251, "TileChart_X_DataSet", item.Chart_X_DataSet);
                    __builder.AddComponentParameter(252, "TileChart_Y_DataSetList", item.Chart_Y_DataSetList);
                    __builder.AddComponentParameter(253, "TileLeft", item.Left);
                    __builder.AddComponentParameter(254, "TileTop", item.Top);
                    __builder.AddComponentParameter(255, "TileWidth", item.Width);
                    __builder.AddComponentParameter(256, "TileHeight", item.Height);
                    __builder.AddComponentParameter(257, "TileChartId", item.ChartId);
                    __builder.AddComponentParameter(258, "TileBackColor", item.BackColor);
                    // Black and white bar tiles share chartBarRefs, so a ChartId found in both bar
                    // lists keeps only this white instance. This group is the last to capture
                    // during a render.
                    __builder.AddComponentReferenceCapture(259, __value => chartBarRefs[item.ChartId] = (Tile_ChartBar)__value);
                    // This closes the last child of the white bar group. After this the method
                    // returns, and the builder holds every tile from all four lists in the fixed
                    // group order.
                    __builder.CloseComponent();
                }

            }
        }
    }
}
