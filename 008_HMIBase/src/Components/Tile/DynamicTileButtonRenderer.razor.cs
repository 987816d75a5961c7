/*
 * Turns XML-loaded button collections into Blazor tile components and sends every tile click back
 * to the hosting screen. There is one parameter per button family and colour. BuildRenderTree
 * reads each one's inner list and passes it to one of six render helpers, in a fixed order. Each
 * helper emits one child tile per element and copies that element's layout, text, colours, value
 * and z-index into child parameters named by string. Every tile gets a click callback that ends in
 * ButtonClick and goes on unchanged through OnButtonClick, so the host handles all families
 * through one event. A null wrapper or list renders nothing for that group.
 */
using HMI_ButtonCircle.Components.Pages;
using HMI_ButtonLampTglCircle.Components.Pages;
using HMI_ButtonLampTglRect.Components.Pages;
using HMI_ButtonLinkCircle.Components.Pages;
using HMI_ButtonLinkRect.Components.Pages;
using HMI_ButtonRect.Components.Pages;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;

namespace HMI_Base.Components.Tile
{
    /// <summary>
    /// Holds no state besides its parameters, so each render rebuilds the whole tile set from the
    /// current collections. Adding or removing tiles means changing a collection and letting this
    /// component render again.
    /// </summary>
    public class DynamicTileButtonRenderer : ComponentBase
    {
        #region HMI Button
        /// <summary>
        /// Each wrapper is read only through its inner list with ?. in BuildRenderTree, so a null
        /// wrapper at render time just drops its group rather than throwing.
        /// </summary>
        [Parameter]
        public required HMI_ButtonCircleGreen_Xml Tile_hmiButtonCircleGreenXml { get; set; }
        [Parameter]
        public required HMI_ButtonCircleRed_Xml Tile_hmiButtonCircleRedXml { get; set; }
        [Parameter]
        public required HMI_ButtonCircleRoyalblue_Xml Tile_hmiButtonCircleRoyalblueXml { get; set; }
        [Parameter]
        public required HMI_ButtonCircleOrange_Xml Tile_hmiButtonCircleOrangeXml { get; set; }
        [Parameter]
        public required HMI_ButtonCircleDarkblueOver_Xml Tile_hmiButtonCircleDarkblueOverXml { get; set; }
        #endregion
        #region HMI Button Lamp Toggle
        /// <summary>
        /// Lamp toggle wrappers feed helpers that forward a ButtonType per element and never a
        /// hover colour.
        /// </summary>
        [Parameter]
        public required HMI_ButtonLampTglCircleGreen_Xml Tile_hmiButtonLampTglCircleGreenXml { get; set; }
        [Parameter]
        public required HMI_ButtonLampTglCircleRed_Xml Tile_hmiButtonLampTglCircleRedXml { get; set; }
        [Parameter]
        public required HMI_ButtonLampTglCircleBlue_Xml Tile_hmiButtonLampTglCircleBlueXml { get; set; }
        [Parameter]
        public required HMI_ButtonLampTglRectGreen_Xml Tile_hmiButtonLampTglRectGreenXml { get; set; }
        [Parameter]
        public required HMI_ButtonLampTglRectRed_Xml Tile_hmiButtonLampTglRectRedXml { get; set; }
        [Parameter]
        public required HMI_ButtonLampTglRectBlue_Xml Tile_hmiButtonLampTglRectBlueXml { get; set; }
        #endregion
        #region HMI Button Link
        /// <summary>
        /// Link wrappers feed helpers that also forward each element's Href and OpenInNewPage.
        /// </summary>
        [Parameter]
        public required HMI_ButtonLinkCircleGreen_Xml Tile_hmiButtonLinkCircleGreenXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkCircleRed_Xml Tile_hmiButtonLinkCircleRedXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkCircleRoyalblue_Xml Tile_hmiButtonLinkCircleRoyalblueXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkCircleOrange_Xml Tile_hmiButtonLinkCircleOrangeXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkCircleDarkblueOver_Xml Tile_hmiButtonLinkCircleDarkblueOverXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkRectGreen_Xml Tile_hmiButtonLinkRectGreenXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkRectRed_Xml Tile_hmiButtonLinkRectRedXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkRectRoyalblue_Xml Tile_hmiButtonLinkRectRoyalblueXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkRectOrange_Xml Tile_hmiButtonLinkRectOrangeXml { get; set; }
        [Parameter]
        public required HMI_ButtonLinkRectDarkblueOver_Xml Tile_hmiButtonLinkRectDarkblueOverXml { get; set; }
        #endregion
        #region HMI Button Rect
        [Parameter]
        public required HMI_ButtonRectGreen_Xml Tile_hmiButtonRectGreenXml { get; set; }
        [Parameter]
        public required HMI_ButtonRectRed_Xml Tile_hmiButtonRectRedXml { get; set; }
        [Parameter]
        public required HMI_ButtonRectRoyalblue_Xml Tile_hmiButtonRectRoyalblueXml { get; set; }
        [Parameter]
        public required HMI_ButtonRectOrange_Xml Tile_hmiButtonRectOrangeXml { get; set; }
        [Parameter]
        public required HMI_ButtonRectDarkblueOver_Xml Tile_hmiButtonRectDarkblueOverXml { get; set; }
        #endregion

        /// <summary>
        /// Receives the same tuple shape from every tile family. If the host binds no handler,
        /// InvokeAsync on it does nothing and completes at once.
        /// </summary>
        [Parameter]
        public EventCallback<(string tag, string componentName, string hmiVar, int valueType, object value, int zindex)> OnButtonClick { get; set; }

        /// <summary>
        /// Forwards the tuple raised by a tile to the hosting screen unchanged, and completes when
        /// the host's handler has.
        /// </summary>
        private Task ButtonClick((string tag, string componentName, string hmiVar, int valueType, object value, int zindex) args)
        {
            // Returning the task rather than awaiting it here still lets Blazor wait for the host
            // handler before it finishes handling this component's event.
            return OnButtonClick.InvokeAsync(args);
        }

        /// <summary>
        /// Groups are drawn in a fixed sequence: plain circles, lamp toggle circles, lamp toggle
        /// rects, link circles, link rects, then plain rects, so markup order follows these calls.
        /// Every helper opens its tiles at sequence 0 with no key. The diff therefore pairs old and
        /// new tiles by position, and adding one element to an early group shifts later tiles onto
        /// existing instances whose parameters are updated.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The ?. yields null for a null wrapper, and the helper returns early. An empty list
            // gives no tiles because the loop never runs.
            RenderButtonCircles(builder, "HMI_ButtonCircleGreen", Tile_hmiButtonCircleGreenXml?.HMI_ButtonCircleGreens, false);
            RenderButtonCircles(builder, "HMI_ButtonCircleRed", Tile_hmiButtonCircleRedXml?.HMI_ButtonCircleReds, false);
            RenderButtonCircles(builder, "HMI_ButtonCircleRoyalblue", Tile_hmiButtonCircleRoyalblueXml?.HMI_ButtonCircleRoyalblues, false);
            RenderButtonCircles(builder, "HMI_ButtonCircleOrange", Tile_hmiButtonCircleOrangeXml?.HMI_ButtonCircleOranges, false);
            // Only the DarkblueOver groups pass true, so only their elements' BackColorOver ever
            // reaches a tile.
            RenderButtonCircles(builder, "HMI_ButtonCircleDarkblueOver", Tile_hmiButtonCircleDarkblueOverXml?.HMI_ButtonCircleDarkblueOvers, true);

            // Lamp toggle helpers take no hover flag because they forward no BackColorOver at all.
            RenderLampTglCircles(builder, "HMI_ButtonLampTglCircleGreen", Tile_hmiButtonLampTglCircleGreenXml?.HMI_ButtonLampTglCircleGreens);
            RenderLampTglCircles(builder, "HMI_ButtonLampTglCircleRed", Tile_hmiButtonLampTglCircleRedXml?.HMI_ButtonLampTglCircleReds);
            RenderLampTglCircles(builder, "HMI_ButtonLampTglCircleBlue", Tile_hmiButtonLampTglCircleBlueXml?.HMI_ButtonLampTglCircleBlues);

            RenderLampTglRects(builder, "HMI_ButtonLampTglRectGreen", Tile_hmiButtonLampTglRectGreenXml?.HMI_ButtonLampTglRectGreens);
            RenderLampTglRects(builder, "HMI_ButtonLampTglRectRed", Tile_hmiButtonLampTglRectRedXml?.HMI_ButtonLampTglRectReds);
            RenderLampTglRects(builder, "HMI_ButtonLampTglRectBlue", Tile_hmiButtonLampTglRectBlueXml?.HMI_ButtonLampTglRectBlues);

            // Link circles use the same true-only-for-DarkblueOver rule as the plain buttons
            // above.
            RenderLinkCircles(builder, "HMI_ButtonLinkCircleGreen", Tile_hmiButtonLinkCircleGreenXml?.HMI_ButtonLinkCircleGreens, false);
            RenderLinkCircles(builder, "HMI_ButtonLinkCircleRed", Tile_hmiButtonLinkCircleRedXml?.HMI_ButtonLinkCircleReds, false);
            RenderLinkCircles(builder, "HMI_ButtonLinkCircleRoyalblue", Tile_hmiButtonLinkCircleRoyalblueXml?.HMI_ButtonLinkCircleRoyalblues, false);
            RenderLinkCircles(builder, "HMI_ButtonLinkCircleOrange", Tile_hmiButtonLinkCircleOrangeXml?.HMI_ButtonLinkCircleOranges, false);
            RenderLinkCircles(builder, "HMI_ButtonLinkCircleDarkblueOver", Tile_hmiButtonLinkCircleDarkblueOverXml?.HMI_ButtonLinkCircleDarkblueOvers, true);

            RenderLinkRects(builder, "HMI_ButtonLinkRectGreen", Tile_hmiButtonLinkRectGreenXml?.HMI_ButtonLinkRectGreens, false);
            RenderLinkRects(builder, "HMI_ButtonLinkRectRed", Tile_hmiButtonLinkRectRedXml?.HMI_ButtonLinkRectReds, false);
            RenderLinkRects(builder, "HMI_ButtonLinkRectRoyalblue", Tile_hmiButtonLinkRectRoyalblueXml?.HMI_ButtonLinkRectRoyalblues, false);
            RenderLinkRects(builder, "HMI_ButtonLinkRectOrange", Tile_hmiButtonLinkRectOrangeXml?.HMI_ButtonLinkRectOranges, false);
            RenderLinkRects(builder, "HMI_ButtonLinkRectDarkblueOver", Tile_hmiButtonLinkRectDarkblueOverXml?.HMI_ButtonLinkRectDarkblueOvers, true);

            // Plain rects are the last group rendered, so their tiles come last in the markup.
            RenderButtonRects(builder, "HMI_ButtonRectGreen", Tile_hmiButtonRectGreenXml?.HMI_ButtonRectGreens, false);
            RenderButtonRects(builder, "HMI_ButtonRectRed", Tile_hmiButtonRectRedXml?.HMI_ButtonRectReds, false);
            RenderButtonRects(builder, "HMI_ButtonRectRoyalblue", Tile_hmiButtonRectRoyalblueXml?.HMI_ButtonRectRoyalblues, false);
            RenderButtonRects(builder, "HMI_ButtonRectOrange", Tile_hmiButtonRectOrangeXml?.HMI_ButtonRectOranges, false);
            RenderButtonRects(builder, "HMI_ButtonRectDarkblueOver", Tile_hmiButtonRectDarkblueOverXml?.HMI_ButtonRectDarkblueOvers, true);
        }

        /// <summary>
        /// Builds a separate callback for each tile on every render, all bound to ButtonClick on
        /// this instance.
        /// </summary>
        private EventCallback<(string tag, string componentName, string hmiVar, int valueType, object value, int zindex)> CreateClickCallback()
        {
            // Using this component as the receiver means Blazor re-renders this renderer after
            // ButtonClick completes. The host's own re-render comes from OnButtonClick's receiver.
            return EventCallback.Factory.Create<(string tag, string componentName, string hmiVar, int valueType, object value, int zindex)>(this, ButtonClick);
        }

        /// <summary>
        /// Emits one Tile_ButtonCircle per element. Each string name must match a parameter
        /// property on the child exactly, and each value must suit that property's type, or Blazor
        /// throws when it applies the parameters.
        /// </summary>
        private void RenderButtonCircles(RenderTreeBuilder builder, string componentName, IEnumerable<HMI_ButtonCircleElem>? elements, bool withBackColorOver)
        {
            // Null means the group is absent; returning here keeps the foreach from dereferencing
            // it.
            if (elements == null)
                return;
            foreach (HMI_ButtonCircleElem element in elements)
            {
                // The same literal sequence numbers repeat on every iteration, as Blazor's diff
                // expects for loops; tiles within a group are told apart only by order.
                builder.OpenComponent<Tile_ButtonCircle>(0);
                // TileComponent carries the group name chosen in BuildRenderTree, which is the
                // only value here that tells two colours of the same tile type apart.
                builder.AddComponentParameter(1, "TileComponent", componentName);
                builder.AddComponentParameter(2, "TileFontSize", element.FontSize);
                builder.AddComponentParameter(3, "TileLeft", element.Left);
                builder.AddComponentParameter(4, "TileTop", element.Top);
                builder.AddComponentParameter(5, "TileWidth", element.Width);
                builder.AddComponentParameter(6, "TileHeight", element.Height);
                builder.AddComponentParameter(7, "TileTag", element.Tag);
                builder.AddComponentParameter(8, "TileText", element.Text);
                builder.AddComponentParameter(9, "TileBackColor", element.BackColor);
                // Skipping sequence 10 when the flag is false is allowed because sequence numbers
                // need only increase. The child's TileBackColorOver is then never set by this
                // renderer.
                if (withBackColorOver)
                    builder.AddComponentParameter(10, "TileBackColorOver", element.BackColorOver);
                builder.AddComponentParameter(11, "TileForeColor", element.ForeColor);
                builder.AddComponentParameter(12, "TileValue", element.Value);
                builder.AddComponentParameter(13, "TileZindex", element.Zindex);
                // Wires the tile's click to ButtonClick, which forwards the tile's tuple to the
                // host unchanged.
                builder.AddComponentParameter(14, "OnClick", CreateClickCallback());
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Forwards ButtonType instead of a hover colour and places ForeColor before BackColor. The
        /// sequence order only orders frames and does not change how the child reads them.
        /// </summary>
        private void RenderLampTglCircles(RenderTreeBuilder builder, string componentName, IEnumerable<HMI_ButtonLampTglCircleElem>? elements)
        {
            if (elements == null)
                return;
            foreach (HMI_ButtonLampTglCircleElem element in elements)
            {
                builder.OpenComponent<Tile_ButtonLampTglCircle>(0);
                builder.AddComponentParameter(1, "TileComponent", componentName);
                // ButtonType is passed as read from the element; this renderer does not interpret
                // it.
                builder.AddComponentParameter(2, "TileButtonType", element.ButtonType);
                builder.AddComponentParameter(3, "TileFontSize", element.FontSize);
                builder.AddComponentParameter(4, "TileLeft", element.Left);
                builder.AddComponentParameter(5, "TileTop", element.Top);
                builder.AddComponentParameter(6, "TileWidth", element.Width);
                builder.AddComponentParameter(7, "TileHeight", element.Height);
                builder.AddComponentParameter(8, "TileTag", element.Tag);
                builder.AddComponentParameter(9, "TileText", element.Text);
                builder.AddComponentParameter(10, "TileForeColor", element.ForeColor);
                builder.AddComponentParameter(11, "TileBackColor", element.BackColor);
                builder.AddComponentParameter(12, "TileValue", element.Value);
                builder.AddComponentParameter(13, "TileZindex", element.Zindex);
                // Each lamp tile's click ends in the same ButtonClick as the plain buttons, so the
                // host sees no separate lamp event.
                builder.AddComponentParameter(14, "OnClick", CreateClickCallback());
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Uses the same parameter names and sequence layout as RenderLampTglCircles and differs
        /// only in the tile type opened. Keeping the two in step keeps circle and rect lamp tiles
        /// configured alike.
        /// </summary>
        private void RenderLampTglRects(RenderTreeBuilder builder, string componentName, IEnumerable<HMI_ButtonLampTglRectElem>? elements)
        {
            if (elements == null)
                return;
            foreach (HMI_ButtonLampTglRectElem element in elements)
            {
                builder.OpenComponent<Tile_ButtonLampTglRect>(0);
                builder.AddComponentParameter(1, "TileComponent", componentName);
                builder.AddComponentParameter(2, "TileButtonType", element.ButtonType);
                builder.AddComponentParameter(3, "TileFontSize", element.FontSize);
                builder.AddComponentParameter(4, "TileLeft", element.Left);
                builder.AddComponentParameter(5, "TileTop", element.Top);
                builder.AddComponentParameter(6, "TileWidth", element.Width);
                builder.AddComponentParameter(7, "TileHeight", element.Height);
                builder.AddComponentParameter(8, "TileTag", element.Tag);
                builder.AddComponentParameter(9, "TileText", element.Text);
                builder.AddComponentParameter(10, "TileForeColor", element.ForeColor);
                builder.AddComponentParameter(11, "TileBackColor", element.BackColor);
                builder.AddComponentParameter(12, "TileValue", element.Value);
                builder.AddComponentParameter(13, "TileZindex", element.Zindex);
                builder.AddComponentParameter(14, "OnClick", CreateClickCallback());
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Adds Href and OpenInNewPage to the plain button set. Href comes before Text, so Text and
        /// every later parameter sits one sequence number higher than in RenderButtonCircles,
        /// ending with OnClick at 16.
        /// </summary>
        private void RenderLinkCircles(RenderTreeBuilder builder, string componentName, IEnumerable<HMI_ButtonLinkCircleElem>? elements, bool withBackColorOver)
        {
            if (elements == null)
                return;
            foreach (HMI_ButtonLinkCircleElem element in elements)
            {
                builder.OpenComponent<Tile_ButtonLinkCircle>(0);
                builder.AddComponentParameter(1, "TileComponent", componentName);
                builder.AddComponentParameter(2, "TileFontSize", element.FontSize);
                builder.AddComponentParameter(3, "TileLeft", element.Left);
                builder.AddComponentParameter(4, "TileTop", element.Top);
                builder.AddComponentParameter(5, "TileWidth", element.Width);
                builder.AddComponentParameter(6, "TileHeight", element.Height);
                builder.AddComponentParameter(7, "TileTag", element.Tag);
                // Href is handed to the tile as read; this component performs no navigation of its
                // own.
                builder.AddComponentParameter(8, "TileHref", element.Href);
                builder.AddComponentParameter(9, "TileText", element.Text);
                builder.AddComponentParameter(10, "TileBackColor", element.BackColor);
                if (withBackColorOver)
                    builder.AddComponentParameter(11, "TileBackColorOver", element.BackColorOver);
                builder.AddComponentParameter(12, "TileForeColor", element.ForeColor);
                builder.AddComponentParameter(13, "TileValue", element.Value);
                builder.AddComponentParameter(14, "TileZindex", element.Zindex);
                // OpenInNewPage is forwarded per element, so tiles in one group may differ in how
                // their link opens.
                builder.AddComponentParameter(15, "TileOpenInNewPage", element.OpenInNewPage);
                builder.AddComponentParameter(16, "OnClick", CreateClickCallback());
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Mirrors RenderLinkCircles field for field and sequence for sequence, but opens
        /// Tile_ButtonLinkRect.
        /// </summary>
        private void RenderLinkRects(RenderTreeBuilder builder, string componentName, IEnumerable<HMI_ButtonLinkRectElem>? elements, bool withBackColorOver)
        {
            if (elements == null)
                return;
            foreach (HMI_ButtonLinkRectElem element in elements)
            {
                // Opening at sequence 0 like every other helper means a rect link tile can be
                // diffed against a tile of another type at the same position. Blazor then replaces
                // it instead of updating it.
                builder.OpenComponent<Tile_ButtonLinkRect>(0);
                builder.AddComponentParameter(1, "TileComponent", componentName);
                builder.AddComponentParameter(2, "TileFontSize", element.FontSize);
                builder.AddComponentParameter(3, "TileLeft", element.Left);
                builder.AddComponentParameter(4, "TileTop", element.Top);
                builder.AddComponentParameter(5, "TileWidth", element.Width);
                builder.AddComponentParameter(6, "TileHeight", element.Height);
                builder.AddComponentParameter(7, "TileTag", element.Tag);
                builder.AddComponentParameter(8, "TileHref", element.Href);
                builder.AddComponentParameter(9, "TileText", element.Text);
                builder.AddComponentParameter(10, "TileBackColor", element.BackColor);
                if (withBackColorOver)
                    builder.AddComponentParameter(11, "TileBackColorOver", element.BackColorOver);
                builder.AddComponentParameter(12, "TileForeColor", element.ForeColor);
                builder.AddComponentParameter(13, "TileValue", element.Value);
                builder.AddComponentParameter(14, "TileZindex", element.Zindex);
                builder.AddComponentParameter(15, "TileOpenInNewPage", element.OpenInNewPage);
                builder.AddComponentParameter(16, "OnClick", CreateClickCallback());
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Mirrors RenderButtonCircles field for field but opens Tile_ButtonRect.
        /// </summary>
        private void RenderButtonRects(RenderTreeBuilder builder, string componentName, IEnumerable<HMI_ButtonRectElem>? elements, bool withBackColorOver)
        {
            if (elements == null)
                return;
            foreach (HMI_ButtonRectElem element in elements)
            {
                // The child must declare each named parameter below, including TileBackColorOver,
                // even though that one is only set for the DarkblueOver group.
                builder.OpenComponent<Tile_ButtonRect>(0);
                builder.AddComponentParameter(1, "TileComponent", componentName);
                builder.AddComponentParameter(2, "TileFontSize", element.FontSize);
                builder.AddComponentParameter(3, "TileLeft", element.Left);
                builder.AddComponentParameter(4, "TileTop", element.Top);
                builder.AddComponentParameter(5, "TileWidth", element.Width);
                builder.AddComponentParameter(6, "TileHeight", element.Height);
                builder.AddComponentParameter(7, "TileTag", element.Tag);
                builder.AddComponentParameter(8, "TileText", element.Text);
                builder.AddComponentParameter(9, "TileBackColor", element.BackColor);
                if (withBackColorOver)
                    builder.AddComponentParameter(10, "TileBackColorOver", element.BackColorOver);
                builder.AddComponentParameter(11, "TileForeColor", element.ForeColor);
                builder.AddComponentParameter(12, "TileValue", element.Value);
                builder.AddComponentParameter(13, "TileZindex", element.Zindex);
                builder.AddComponentParameter(14, "OnClick", CreateClickCallback());
                // Closing inside the loop ends this tile's frame before the next element opens
                // another one at the same sequence number.
                builder.CloseComponent();
            }
        }
    }
}
