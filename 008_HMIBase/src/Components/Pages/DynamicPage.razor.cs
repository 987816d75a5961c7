/*
 * Serves every URL not matched elsewhere as a Blazor Server page built from XML files under
 * wwwroot/_xmls. The URL path picks a folder. On first render that folder is checked to lie inside
 * the base and to exist, HMI_PageSettings.xml is read, each widget kind's XML is loaded into its
 * own field, and a timer starts. Each tick runs UpdateInputComponent on the component's dispatcher
 * and re-renders. BuildRenderTree hands the loaded models to one renderer component per widget
 * family, with ButtonClick as the click callback. When the connection handler runs the registered
 * cleanup, the timer and the settings are released.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Server;
using Microsoft.AspNetCore.Components.Web;
using HMI_LabelFix.Components.Pages;
using HMI_LabelTag.Components.Pages;
using HMI_ButtonCircle.Components.Pages;
using HMI_ButtonRect.Components.Pages;
using HMI_ButtonLampTglRect.Components.Pages;
using HMI_ButtonLampTglCircle.Components.Pages;
using HMI_ButtonLinkRect.Components.Pages;
using HMI_ButtonLinkCircle.Components.Pages;
using HMI_LampCircle.Components.Pages;
using HMI_LampRect.Components.Pages;
using HMI_LogViewTable.Components.Pages;
using HMI_ChartLine.Components.Pages;
using HMI_ChartBar.Components.Pages;
using HMI_Frame.Components.Pages;
using HMI_TextBoxSingle.Components.Pages;

using System.Xml.Serialization;
using Microsoft.Extensions.Options;

using HMI_CommonLibrary;
using HMI_Container;
using HMI_Base.Components.Tile;
using Microsoft.AspNetCore.Hosting.Server;

namespace HMI_Base.Components.Pages;

[Route("/{*SetPath}")]
[RenderModeInteractiveServer]
public partial class DynamicPage : ComponentBase
{
    /// <summary>
    /// Because of the catch-all route, this captures the whole path after the first "/", slashes
    /// included. Empty means the root folder.
    /// </summary>
    [Parameter]
    public string SetPath { get; set; } = "";

    [Inject]
    private IpAddressService IpService { get; set; }
    /// <summary>
    /// Its UpdateTile flag gates every tag refresh in UpdateInputComponent.
    /// </summary>
    [Inject]
    private IOptions<AppSettings> appSettings { get; set; }

    [Inject]
    NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// Supplies the current circuit id; HandleCleanupRequested is registered with it under that id.
    /// </summary>
    [Inject]
    private ClientConnectionHandler ClientConnectionHandler { get; set; }

    // Blazor Server Interactive Component 内で保存可能な変数
    private string folderName;

    /// <summary>
    /// One deserialized model per widget kind and colour, null until InitTile runs, and checked for
    /// null by every reader. BuildRenderTree passes these same objects to the renderers, and the
    /// Tags partial updates the tag-driven ones in place, so the renderers and the tick loop share
    /// them.
    /// </summary>
    private HMI_LabelFixBlack_Xml hmiLabelFixBlackXml;
    private HMI_LabelFixRed_Xml hmiLabelFixRedXml;
    private HMI_LabelTagBlack_Xml hmiLabelTagBlackXml;
    private HMI_LabelTagRed_Xml hmiLabelTagRedXml;
    private HMI_ButtonCircleGreen_Xml hmiButtonCircleGreenXml;
    private HMI_ButtonCircleRed_Xml hmiButtonCircleRedXml;
    private HMI_ButtonCircleRoyalblue_Xml hmiButtonCircleRoyalblueXml;
    private HMI_ButtonCircleOrange_Xml hmiButtonCircleOrangeXml;
    private HMI_ButtonCircleDarkblueOver_Xml hmiButtonCircleDarkblueOverXml;
    private HMI_ButtonRectGreen_Xml hmiButtonRectGreenXml;
    private HMI_ButtonRectRed_Xml hmiButtonRectRedXml;
    private HMI_ButtonRectRoyalblue_Xml hmiButtonRectRoyalblueXml;
    private HMI_ButtonRectOrange_Xml hmiButtonRectOrangeXml;
    private HMI_ButtonRectDarkblueOver_Xml hmiButtonRectDarkblueOverXml;
    private HMI_LampCircleGreen_Xml hmiLampCircleGreenXml;
    private HMI_LampCircleRed_Xml hmiLampCircleRedXml;
    private HMI_LampRectGreen_Xml hmiLampRectGreenXml;
    private HMI_LampRectRed_Xml hmiLampRectRedXml;
    private HMI_LogViewTableBlue_Xml hmiLogViewTableBlueXml;
    private HMI_LogViewTableWhite_Xml hmiLogViewTableWhiteXml;
    private HMI_ChartLineBlack_Xml hmiChartLineBlackXml;
    private HMI_ChartLineWhite_Xml hmiChartLineWhiteXml;
    private HMI_ChartBarBlack_Xml hmiChartBarBlackXml;
    private HMI_ChartBarWhite_Xml hmiChartBarWhiteXml;
    private HMI_FrameGray_Xml hmiFrameGrayXml;
    private HMI_ButtonLampTglRectGreen_Xml hmiButtonLampTglRectGreenXml;
    private HMI_ButtonLampTglRectRed_Xml hmiButtonLampTglRectRedXml;
    private HMI_ButtonLampTglRectBlue_Xml hmiButtonLampTglRectBlueXml;
    private HMI_ButtonLampTglCircleGreen_Xml hmiButtonLampTglCircleGreenXml;
    private HMI_ButtonLampTglCircleRed_Xml hmiButtonLampTglCircleRedXml;
    private HMI_ButtonLampTglCircleBlue_Xml hmiButtonLampTglCircleBlueXml;
    private HMI_ButtonLinkRectGreen_Xml hmiButtonLinkRectGreenXml;
    private HMI_ButtonLinkRectRed_Xml hmiButtonLinkRectRedXml;
    private HMI_ButtonLinkRectRoyalblue_Xml hmiButtonLinkRectRoyalblueXml;
    private HMI_ButtonLinkRectOrange_Xml hmiButtonLinkRectOrangeXml;
    private HMI_ButtonLinkRectDarkblueOver_Xml hmiButtonLinkRectDarkblueOverXml;
    private HMI_ButtonLinkCircleGreen_Xml hmiButtonLinkCircleGreenXml;
    private HMI_ButtonLinkCircleRed_Xml hmiButtonLinkCircleRedXml;
    private HMI_ButtonLinkCircleRoyalblue_Xml hmiButtonLinkCircleRoyalblueXml;
    private HMI_ButtonLinkCircleOrange_Xml hmiButtonLinkCircleOrangeXml;
    private HMI_ButtonLinkCircleDarkblueOver_Xml hmiButtonLinkCircleDarkblueOverXml;
    private HMI_TextBoxSingleWhiteBlue_Xml hmiTextBoxSingleWhiteBlueXml;
    private HMI_TextBoxSingleWhiteGreen_Xml hmiTextBoxSingleWhiteGreenXml;
    private HMI_TextBoxSingleWhiteOrange_Xml hmiTextBoxSingleWhiteOrangeXml;

    /// <summary>
    /// Keyed by ChartId. The same dictionary instances are passed to DynamicTileChartRenderer and
    /// read by Call_Update_ChartLine and Call_Update_ChartBar to reach the tiles.
    /// </summary>
    private Dictionary<string, Tile_ChartLine> chartLineRefs = new Dictionary<string, Tile_ChartLine>();
    private Dictionary<string, Tile_ChartBar> chartBarRefs = new Dictionary<string, Tile_ChartBar>();

    /// <summary>
    /// Stays true until OnAfterRender finds a settings file. While it is true, the page renders
    /// only the loading text.
    /// </summary>
    private bool IsLoading = true;
    private string UserIpAddress = "";

    /// <summary>
    /// Created up front so BuildRenderTree never sees null, and filled from HMI_PageSettings.xml in
    /// OnAfterRender.
    /// </summary>
    private PageSettings _pageSettings = new PageSettings();

    /// <summary>
    /// Set on first render and used only to register and log the cleanup action.
    /// </summary>
    private string CircuitId;
    /// <summary>
    /// Created by RunTimer, then stopped, disposed and cleared by HandleCleanupRequested.
    /// </summary>
    private System.Timers.Timer timer;

    // Blazorのレンダリングツリーを構築するメソッド
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // This is a hand-written render tree. Blazor diffs elements by sequence number, so each
        // call keeps a literal number that increases in source order. A new parameter needs its
        // own unused number rather than one computed at run time.
        if (IsLoading)
        {
            // ローディング中はローディングメッセージを表示する
            __builder.AddMarkupContent(0, "<p>Loading...</p>");
            return;
        }

        __builder.OpenElement(1, "div");
        // Example: BackgroundColor "white", no image and an empty PageHeight_Px give
        // "background-color: white; ... height: auto;". The image, size and position parts appear
        // only when BackgroundImage is set.
        __builder.AddAttribute(2, "style",
            "background-color: " + _pageSettings.BackgroundColor + "; \r\n    " +
            (string.IsNullOrEmpty(_pageSettings.BackgroundImage)
                ? ""
                : "background-image: url('" + _pageSettings.BackgroundImage + "'); background-size: " + _pageSettings.BackgroundSize + "; background-position: " + _pageSettings.BackgroundPosition + ";") +
            " \r\n    height: " +
            (string.IsNullOrEmpty(_pageSettings.PageHeight_Px)
                ? "auto"
                : _pageSettings.PageHeight_Px) + ";");

        // The button renderer gets every push, toggle-lamp and link button model, plus the click
        // callback.
        __builder.OpenComponent<DynamicTileButtonRenderer>(3);
        __builder.AddComponentParameter(4, "Tile_hmiButtonCircleGreenXml", this.hmiButtonCircleGreenXml);
        __builder.AddComponentParameter(5, "Tile_hmiButtonCircleRedXml", this.hmiButtonCircleRedXml);
        __builder.AddComponentParameter(6, "Tile_hmiButtonCircleRoyalblueXml", this.hmiButtonCircleRoyalblueXml);
        __builder.AddComponentParameter(7, "Tile_hmiButtonCircleOrangeXml", this.hmiButtonCircleOrangeXml);
        __builder.AddComponentParameter(8, "Tile_hmiButtonCircleDarkblueOverXml", this.hmiButtonCircleDarkblueOverXml);
        __builder.AddComponentParameter(9, "Tile_hmiButtonLampTglCircleGreenXml", this.hmiButtonLampTglCircleGreenXml);
        __builder.AddComponentParameter(10, "Tile_hmiButtonLampTglCircleRedXml", this.hmiButtonLampTglCircleRedXml);
        __builder.AddComponentParameter(11, "Tile_hmiButtonLampTglCircleBlueXml", this.hmiButtonLampTglCircleBlueXml);
        __builder.AddComponentParameter(12, "Tile_hmiButtonLampTglRectGreenXml", this.hmiButtonLampTglRectGreenXml);
        __builder.AddComponentParameter(13, "Tile_hmiButtonLampTglRectRedXml", this.hmiButtonLampTglRectRedXml);
        __builder.AddComponentParameter(14, "Tile_hmiButtonLampTglRectBlueXml", this.hmiButtonLampTglRectBlueXml);
        __builder.AddComponentParameter(15, "Tile_hmiButtonLinkCircleGreenXml", this.hmiButtonLinkCircleGreenXml);
        __builder.AddComponentParameter(16, "Tile_hmiButtonLinkCircleRedXml", this.hmiButtonLinkCircleRedXml);
        __builder.AddComponentParameter(17, "Tile_hmiButtonLinkCircleRoyalblueXml", this.hmiButtonLinkCircleRoyalblueXml);
        __builder.AddComponentParameter(18, "Tile_hmiButtonLinkCircleOrangeXml", this.hmiButtonLinkCircleOrangeXml);
        __builder.AddComponentParameter(19, "Tile_hmiButtonLinkCircleDarkblueOverXml", this.hmiButtonLinkCircleDarkblueOverXml);
        __builder.AddComponentParameter(20, "Tile_hmiButtonLinkRectGreenXml", this.hmiButtonLinkRectGreenXml);
        __builder.AddComponentParameter(21, "Tile_hmiButtonLinkRectRedXml", this.hmiButtonLinkRectRedXml);
        __builder.AddComponentParameter(22, "Tile_hmiButtonLinkRectRoyalblueXml", this.hmiButtonLinkRectRoyalblueXml);
        __builder.AddComponentParameter(23, "Tile_hmiButtonLinkRectOrangeXml", this.hmiButtonLinkRectOrangeXml);
        __builder.AddComponentParameter(24, "Tile_hmiButtonLinkRectDarkblueOverXml", this.hmiButtonLinkRectDarkblueOverXml);
        __builder.AddComponentParameter(25, "Tile_hmiButtonRectGreenXml", this.hmiButtonRectGreenXml);
        __builder.AddComponentParameter(26, "Tile_hmiButtonRectRedXml", this.hmiButtonRectRedXml);
        __builder.AddComponentParameter(27, "Tile_hmiButtonRectRoyalblueXml", this.hmiButtonRectRoyalblueXml);
        __builder.AddComponentParameter(28, "Tile_hmiButtonRectOrangeXml", this.hmiButtonRectOrangeXml);
        __builder.AddComponentParameter(29, "Tile_hmiButtonRectDarkblueOverXml", this.hmiButtonRectDarkblueOverXml);
        // The callback is built with this page as receiver, so after ButtonClick returns, Blazor
        // re-renders this page as it does for any event handler.
        __builder.AddComponentParameter(30, "OnButtonClick", EventCallback.Factory.Create<(string WindowId, string TagName, string Caption, int ButtonType, object Value, int Digit)>(this, ButtonClick));
        __builder.CloseComponent();

        __builder.AddMarkupContent(31, "\r\n        ");

        // The chart renderer receives the ref dictionaries themselves, which are the same
        // instances the chart update code looks tiles up in.
        __builder.OpenComponent<DynamicTileChartRenderer>(32);
        __builder.AddComponentParameter(33, "Tile_hmiChartLineBlackXml", this.hmiChartLineBlackXml);
        __builder.AddComponentParameter(34, "Tile_hmiChartLineWhiteXml", this.hmiChartLineWhiteXml);
        __builder.AddComponentParameter(35, "Tile_hmiChartBarBlackXml", this.hmiChartBarBlackXml);
        __builder.AddComponentParameter(36, "Tile_hmiChartBarWhiteXml", this.hmiChartBarWhiteXml);
        __builder.AddComponentParameter(37, "chartLineRefs", this.chartLineRefs);
        __builder.AddComponentParameter(38, "chartBarRefs", this.chartBarRefs);
        __builder.CloseComponent();

        __builder.AddMarkupContent(39, "\r\n        ");

        // The frame model passed here is the one UpdateIFrame sets Value on each tick.
        __builder.OpenComponent<DynamicTileFrameRenderer>(40);
        __builder.AddComponentParameter(41, "Tile_hmiFrameGrayXml", this.hmiFrameGrayXml);
        __builder.CloseComponent();

        __builder.AddMarkupContent(42, "\r\n        ");

        // Fixed and tag labels share one renderer; only the tag labels change between ticks.
        __builder.OpenComponent<DynamicTileLabelRenderer>(43);
        __builder.AddComponentParameter(44, "Tile_hmiLabelFixBlackXml", this.hmiLabelFixBlackXml);
        __builder.AddComponentParameter(45, "Tile_hmiLabelFixRedXml", this.hmiLabelFixRedXml);
        __builder.AddComponentParameter(46, "Tile_hmiLabelTagBlackXml", this.hmiLabelTagBlackXml);
        __builder.AddComponentParameter(47, "Tile_hmiLabelTagRedXml", this.hmiLabelTagRedXml);
        __builder.CloseComponent();

        __builder.AddMarkupContent(48, "\r\n       ");

        // The lamp models here are the same objects that UpdateLamp recolours on each tick.
        __builder.OpenComponent<DynamicTileLampRenderer>(49);
        __builder.AddComponentParameter(50, "Tile_hmiLampCircleGreenXml", this.hmiLampCircleGreenXml);
        __builder.AddComponentParameter(51, "Tile_hmiLampCircleRedXml", this.hmiLampCircleRedXml);
        __builder.AddComponentParameter(52, "Tile_hmiLampRectGreenXml", this.hmiLampRectGreenXml);
        __builder.AddComponentParameter(53, "Tile_hmiLampRectRedXml", this.hmiLampRectRedXml);
        __builder.CloseComponent();

        __builder.AddMarkupContent(54, "\r\n        ");

        // The log tables show the cells that UpdateLogData fills.
        __builder.OpenComponent<DynamicTileLogRenderer>(55);
        __builder.AddComponentParameter(56, "Tile_hmiLogViewTableBlueXml", this.hmiLogViewTableBlueXml);
        __builder.AddComponentParameter(57, "Tile_hmiLogViewTableWhiteXml", this.hmiLogViewTableWhiteXml);
        __builder.CloseComponent();

        __builder.AddMarkupContent(58, "\r\n        ");

        // Text boxes reuse ButtonClick, and their Value and Digit arrive in the same tuple as a
        // button's.
        __builder.OpenComponent<DynamicTileTextBoxRenderer>(59);
        __builder.AddComponentParameter(60, "Tile_hmiTextBoxSingleWhiteBlueXml", this.hmiTextBoxSingleWhiteBlueXml);
        __builder.AddComponentParameter(61, "Tile_hmiTextBoxSingleWhiteGreenXml", this.hmiTextBoxSingleWhiteGreenXml);
        __builder.AddComponentParameter(62, "Tile_hmiTextBoxSingleWhiteOrangeXml", this.hmiTextBoxSingleWhiteOrangeXml);
        __builder.AddComponentParameter(63, "OnButtonClick", EventCallback.Factory.Create<(string WindowId, string TagName, string Caption, int ButtonType, object Value, int Digit)>(this, ButtonClick));
        __builder.CloseComponent();
        __builder.CloseElement();
    }

    // フォルダー存在チェック
    private bool FolderExists(string folderName)
    {
        return Directory.Exists(folderName);
    }

    // パスが基準フォルダー内にあるかチェック
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        // Appending the separator stops a sibling such as "_xmls2" from passing as inside "_xmls",
        // while the base itself still counts. The comparison is ordinal, so case must match
        // exactly.
        string prefix = Path.EndsInDirectorySeparator(baseFolder) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
        return path.StartsWith(prefix, StringComparison.Ordinal) || string.Equals(path, baseFolder, StringComparison.Ordinal);
    }

    // 404ページかチェックするメソッド
    private bool Is404Page(string path)
    {
        // Trims slashes from both ends and ignores case, so "/404/" and "404" both match.
        return path.Trim('/').Equals("404", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Collapses repeated and edge slashes: "a//b/" becomes "a/b".
    /// </summary>
    string GetFolderNameFromPath(string path)
    {
        // スラッシュ（/）で分割し、空の要素を除いて再結合する
        string[] pathParts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

        return string.Join("/", pathParts);
    }

    /// <summary>
    /// Only logs here; all loading waits for the first OnAfterRender.
    /// </summary>
    protected override void OnInitialized()
    {
        egIF.LOG(EdgeIF.LOG_DEBUG, "Home: OnInitialized");
    }

    /// <summary>
    /// Sets the page up once, after the first render has already shown "Loading...". Every early
    /// return leaves IsLoading true and starts no timer, so the page stays on the loading text.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "CALL OnAfterRender Start");


            // "(null)" is handled like an empty path and maps to the "root" folder.
            if (string.IsNullOrEmpty(SetPath) || SetPath == "(null)")
            {
                folderName = "root";
            }
            else
            {
                folderName = GetFolderNameFromPath(SetPath);
            }
        
            // GetFullPath resolves ".." segments before the check, so a path such as "../other"
            // lands outside baseFolder and is sent to /404.
            string baseFolder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "wwwroot/_xmls"));
            folderName = Path.GetFullPath(Path.Combine(baseFolder, folderName));

            if (!IsInsideFolder(baseFolder, folderName))
            {
                NavigationManager.NavigateTo("/404");
                return;
            }


            // A last segment with an extension, such as "x.css", ends setup without a redirect,
            // and the page stays on the loading text.
            if (Path.HasExtension(folderName))
            {
                return;
            }

            // Check directory exists
            if (!FolderExists(folderName))
            {
                NavigationManager.NavigateTo("/404");
                return;
            }


            // HMI PageSettings
            string settingsFile = folderName + "/HMI_PageSettings.xml";
            // Check File exists
            if (!System.IO.File.Exists(settingsFile))
            {
                // Without HMI_PageSettings.xml the folder is not set up as a page: nothing is
                // loaded and the loading text remains.
                return;
            }

            egIF.LOG(EdgeIF.LOG_DEBUG, "CALL OnAfterRender Start Go");
            // OnAfterRender does not re-render by itself, so this change shows at the next render,
            // which the first timer tick's StateHasChanged triggers one interval later.
            IsLoading = false;

            // PageSettings Initialized
            _pageSettings.Initialize(settingsFile);

            // NowCircuitId is read during this circuit's first render, and the cleanup action is
            // registered under it.
            CircuitId = ClientConnectionHandler.NowCircuitId;
            egIF.LOG(EdgeIF.LOG_DEBUG, "Circuit ID: " + CircuitId);
            ClientConnectionHandler.RegisterCleanupAction(CircuitId, HandleCleanupRequested);

            // The models must be loaded before RunTimer starts, because every tick reads them.
            InitTile();
            RunTimer();

            // The address is only written to the debug log.
            UserIpAddress = IpService.GetIpAddress();

            egIF.LOG(EdgeIF.LOG_DEBUG, "CALL OnAfterRender IPAddress : " + UserIpAddress);


        }

    }

    /// <summary>
    /// Loads every widget family from folderName. Each loader writes only its own fields, so a
    /// missing file for one kind does not affect the others.
    /// </summary>
    void InitTile()
    {
        LoadLabelFix_Xml();
        LoadLabelTag_Xml();
        LoadButtonCircle_Xml();
        LoadButtonRect_Xml();
        LoadButtonLampRect_Xml();
        LoadButtonLampCircle_Xml();
        LoadButtonLinkRect_Xml();
        LoadButtonLinkCircle_Xml();
        LoadLampCircle_Xml();
        LoadLampRect_Xml();
        LoadLog_Xml();
        LoadChart_Xml();
        LoadFrame_Xml();
        LoadTextBox_Xml();

    }

    /// <summary>
    /// Releases per-circuit resources when the connection handler asks: first the timer, so no
    /// further tick touches the page, then the settings object. Any exception is logged at debug
    /// level and not rethrown.
    /// </summary>
    private void HandleCleanupRequested()
    {
        egIF.LOG(EdgeIF.LOG_DEBUG, "Cleanup resources for Circuit ID: " + CircuitId);

        try
        {
            // タイマを停止
            if (timer != null)
            {
                // Stop, then Dispose, then null, so a second cleanup call skips this block.
                timer.Stop();
                timer.Dispose();       // オブジェクトを解放する
                timer = null;          // 参照を解除する
            }

            // The settings file is no longer watched.
            _pageSettings.Dispose();

            if (egIF != null)
            {
                // The named mutex is system-wide. WaitOne blocks until it is free, and the finally
                // block releases it even when the body throws.
                using (var mutex = new Mutex(false, HMI_Static.HMI_PIPE_IN_BASE_MUTEX_NAME))
                {
                    mutex.WaitOne();

                    try
                    {
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }


        }
        catch (Exception ex)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "エラー: " + ex.Message);
        }

    }


    // タイマールーチン
    private void RunTimer()
    {
        // A non-zero UpdateTime from the page settings overrides the default, while 0 keeps it.
        // For example, an UpdateTime of 500 polls twice a second.
        double interval = 1000; // default：1000ms = 1sec
        if (_pageSettings != null && _pageSettings.UpdateTime != 0)
        {
            interval = _pageSettings.UpdateTime;
        }

        timer = new System.Timers.Timer(interval);
        // Elapsed fires on a thread-pool thread. InvokeAsync moves the update and StateHasChanged
        // onto the component's dispatcher, where Blazor requires rendering to happen and where
        // they cannot interleave with ButtonClick.
        timer.Elapsed += (sender, args) =>
        {
            InvokeAsync(() =>
            {
                UpdateInputComponent();

                StateHasChanged();
            });
        };

        // The timer repeats by default (AutoReset) until HandleCleanupRequested stops it.
        timer.Start();

    }
    /// <summary>
    /// Each Load*_Xml method follows one pattern: HMI_LoadXml fills the field by ref from
    /// folderName, then a debug line reports NULL when the model or its item list is missing, and
    /// OK otherwise. Fixed labels are only rendered; no per-tick update touches them.
    /// </summary>
    void LoadLabelFix_Xml()
    {
        HMI_LoadXml.Load_HMI_LabelFixBlack_Xml(folderName, ref hmiLabelFixBlackXml);
        if (hmiLabelFixBlackXml == null || hmiLabelFixBlackXml.HMI_LabelFixBlacks == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelFixBlackXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelFixBlackXml == OK");
        }

        // The red fixed labels follow the same pattern as the black ones.
        HMI_LoadXml.Load_HMI_LabelFixRed_Xml(folderName, ref hmiLabelFixRedXml);
        if (hmiLabelFixRedXml == null || hmiLabelFixRedXml.HMI_LabelFixReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelFixRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelFixRedXml == OK");
        }

    }

    /// <summary>
    /// Tag labels are the ones UpdateLabelTag refreshes each tick, formatted with each item's
    /// Digit.
    /// </summary>
    void LoadLabelTag_Xml()
    {
        HMI_LoadXml.Load_HMI_LabelTagBlack_Xml(folderName, ref hmiLabelTagBlackXml);
        if (hmiLabelTagBlackXml == null || hmiLabelTagBlackXml.HMI_LabelTagBlacks == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelTagBlackXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelTagBlackXml == OK");
        }

        HMI_LoadXml.Load_HMI_LabelTagRed_Xml(folderName, ref hmiLabelTagRedXml);
        if (hmiLabelTagRedXml == null || hmiLabelTagRedXml.HMI_LabelTagReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelTagRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLabelTagRedXml == OK");
        }

    }

    /// <summary>
    /// Circle push buttons are only rendered and clicked; the tick loop does not read them, and
    /// their clicks arrive at ButtonClick.
    /// </summary>
    void LoadButtonCircle_Xml()
    {
        HMI_LoadXml.Load_HMI_ButtonCircleGreen_Xml(folderName, ref hmiButtonCircleGreenXml);
        if (hmiButtonCircleGreenXml == null || hmiButtonCircleGreenXml.HMI_ButtonCircleGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleGreenXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonCircleRed_Xml(folderName, ref hmiButtonCircleRedXml);
        if (hmiButtonCircleRedXml == null || hmiButtonCircleRedXml.HMI_ButtonCircleReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleRedXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonCircleRoyalblue_Xml(folderName, ref hmiButtonCircleRoyalblueXml);
        if (hmiButtonCircleRoyalblueXml == null || hmiButtonCircleRoyalblueXml.HMI_ButtonCircleRoyalblues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleRoyalblueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleRoyalblueXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonCircleOrange_Xml(folderName, ref hmiButtonCircleOrangeXml);
        if (hmiButtonCircleOrangeXml == null || hmiButtonCircleOrangeXml.HMI_ButtonCircleOranges == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleOrangeXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleOrangeXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonCircleDarkblueOver_Xml(folderName, ref hmiButtonCircleDarkblueOverXml);
        if (hmiButtonCircleDarkblueOverXml == null || hmiButtonCircleDarkblueOverXml.HMI_ButtonCircleDarkblueOvers == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleDarkblueOverXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonCircleDarkblueOverXml == OK");
        }

    }

    /// <summary>
    /// Rect push buttons behave like the circle ones: they are rendered, and clicks go to
    /// ButtonClick.
    /// </summary>
    void LoadButtonRect_Xml()
    {
        HMI_LoadXml.Load_HMI_ButtonRectGreen_Xml(folderName, ref hmiButtonRectGreenXml);
        if (hmiButtonRectGreenXml == null || hmiButtonRectGreenXml.HMI_ButtonRectGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectGreenXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonRectRed_Xml(folderName, ref hmiButtonRectRedXml);
        if (hmiButtonRectRedXml == null || hmiButtonRectRedXml.HMI_ButtonRectReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectRedXml == OK");

        }

        HMI_LoadXml.Load_HMI_ButtonRectRoyalblue_Xml(folderName, ref hmiButtonRectRoyalblueXml);
        if (hmiButtonRectRoyalblueXml == null || hmiButtonRectRoyalblueXml.HMI_ButtonRectRoyalblues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectRoyalblueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectRoyalblueXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonRectOrange_Xml(folderName, ref hmiButtonRectOrangeXml);
        if (hmiButtonRectOrangeXml == null || hmiButtonRectOrangeXml.HMI_ButtonRectOranges == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectOrangeXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectOrangeXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonRectDarkblueOver_Xml(folderName, ref hmiButtonRectDarkblueOverXml);
        if (hmiButtonRectDarkblueOverXml == null || hmiButtonRectDarkblueOverXml.HMI_ButtonRectDarkblueOvers == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectDarkblueOverXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonRectDarkblueOverXml == OK");
        }

    }

    /// <summary>
    /// Circle link buttons are passed only to the button renderer; no tag code in this class reads
    /// them.
    /// </summary>
    void LoadButtonLinkCircle_Xml()
    {
        HMI_LoadXml.Load_HMI_ButtonLinkCircleGreen_Xml(folderName, ref hmiButtonLinkCircleGreenXml);
        if (hmiButtonLinkCircleGreenXml == null || hmiButtonLinkCircleGreenXml.HMI_ButtonLinkCircleGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleGreenXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLinkCircleRed_Xml(folderName, ref hmiButtonLinkCircleRedXml);
        if (hmiButtonLinkCircleRedXml == null || hmiButtonLinkCircleRedXml.HMI_ButtonLinkCircleReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleRedXml == OK");

        }

        HMI_LoadXml.Load_HMI_ButtonLinkCircleRoyalblue_Xml(folderName, ref hmiButtonLinkCircleRoyalblueXml);
        if (hmiButtonLinkCircleRoyalblueXml == null || hmiButtonLinkCircleRoyalblueXml.HMI_ButtonLinkCircleRoyalblues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleRoyalblueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleRoyalblueXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLinkCircleOrange_Xml(folderName, ref hmiButtonLinkCircleOrangeXml);
        if (hmiButtonLinkCircleOrangeXml == null || hmiButtonLinkCircleOrangeXml.HMI_ButtonLinkCircleOranges == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleOrangeXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleOrangeXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLinkCircleDarkblueOver_Xml(folderName, ref hmiButtonLinkCircleDarkblueOverXml);
        if (hmiButtonLinkCircleDarkblueOverXml == null || hmiButtonLinkCircleDarkblueOverXml.HMI_ButtonLinkCircleDarkblueOvers == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleDarkblueOverXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkCircleDarkblueOverXml == OK");
        }

    }

    /// <summary>
    /// Rect link buttons are likewise passed only to the button renderer.
    /// </summary>
    void LoadButtonLinkRect_Xml()
    {
        HMI_LoadXml.Load_HMI_ButtonLinkRectGreen_Xml(folderName, ref hmiButtonLinkRectGreenXml);
        if (hmiButtonLinkRectGreenXml == null || hmiButtonLinkRectGreenXml.HMI_ButtonLinkRectGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectGreenXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLinkRectRed_Xml(folderName, ref hmiButtonLinkRectRedXml);
        if (hmiButtonLinkRectRedXml == null || hmiButtonLinkRectRedXml.HMI_ButtonLinkRectReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectRedXml == OK");

        }

        HMI_LoadXml.Load_HMI_ButtonLinkRectRoyalblue_Xml(folderName, ref hmiButtonLinkRectRoyalblueXml);
        if (hmiButtonLinkRectRoyalblueXml == null || hmiButtonLinkRectRoyalblueXml.HMI_ButtonLinkRectRoyalblues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectRoyalblueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectRoyalblueXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLinkRectOrange_Xml(folderName, ref hmiButtonLinkRectOrangeXml);
        if (hmiButtonLinkRectOrangeXml == null || hmiButtonLinkRectOrangeXml.HMI_ButtonLinkRectOranges == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectOrangeXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectOrangeXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLinkRectDarkblueOver_Xml(folderName, ref hmiButtonLinkRectDarkblueOverXml);
        if (hmiButtonLinkRectDarkblueOverXml == null || hmiButtonLinkRectDarkblueOverXml.HMI_ButtonLinkRectDarkblueOvers == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectDarkblueOverXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLinkRectDarkblueOverXml == OK");
        }

    }

    /// <summary>
    /// Rect toggle lamp buttons are clicked through ButtonClick and also recoloured each tick by
    /// UpdateButtonLamp.
    /// </summary>
    void LoadButtonLampRect_Xml()
    {
        HMI_LoadXml.Load_HMI_ButtonLampTglRectGreen_Xml(folderName, ref hmiButtonLampTglRectGreenXml);
        if (hmiButtonLampTglRectGreenXml == null || hmiButtonLampTglRectGreenXml.HMI_ButtonLampTglRectGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglRectGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglRectGreenXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLampTglRectRed_Xml(folderName, ref hmiButtonLampTglRectRedXml);
        if (hmiButtonLampTglRectRedXml == null || hmiButtonLampTglRectRedXml.HMI_ButtonLampTglRectReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglRectRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglRectRedXml == OK");

        }

        HMI_LoadXml.Load_HMI_ButtonLampTglRectBlue_Xml(folderName, ref hmiButtonLampTglRectBlueXml);
        if (hmiButtonLampTglRectBlueXml == null || hmiButtonLampTglRectBlueXml.HMI_ButtonLampTglRectBlues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglRectBlueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglRectBlueXml == OK");
        }
    }

    /// <summary>
    /// Circle toggle lamp buttons follow the same two paths as the rect ones.
    /// </summary>
    void LoadButtonLampCircle_Xml()
    {
        HMI_LoadXml.Load_HMI_ButtonLampTglCircleGreen_Xml(folderName, ref hmiButtonLampTglCircleGreenXml);
        if (hmiButtonLampTglCircleGreenXml == null || hmiButtonLampTglCircleGreenXml.HMI_ButtonLampTglCircleGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglCircleGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglCircleGreenXml == OK");
        }

        HMI_LoadXml.Load_HMI_ButtonLampTglCircleRed_Xml(folderName, ref hmiButtonLampTglCircleRedXml);
        if (hmiButtonLampTglCircleRedXml == null || hmiButtonLampTglCircleRedXml.HMI_ButtonLampTglCircleReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglCircleRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglCircleRedXml == OK");

        }

        HMI_LoadXml.Load_HMI_ButtonLampTglCircleBlue_Xml(folderName, ref hmiButtonLampTglCircleBlueXml);
        if (hmiButtonLampTglCircleBlueXml == null || hmiButtonLampTglCircleBlueXml.HMI_ButtonLampTglCircleBlues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglCircleBlueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiButtonLampTglCircleBlueXml == OK");
        }

    }

    /// <summary>
    /// Circle lamps, which UpdateLampCircle recolours green or red against silver.
    /// </summary>
    void LoadLampCircle_Xml()
    {
        HMI_LoadXml.Load_HMI_LampCircleGreen_Xml(folderName, ref hmiLampCircleGreenXml);
        if (hmiLampCircleGreenXml == null || hmiLampCircleGreenXml.HMI_LampCircleGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampCircleGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampCircleGreenXml == OK");
        }

        // Load HMI_LampCircleRedXml
        HMI_LoadXml.Load_HMI_LampCircleRed_Xml(folderName, ref hmiLampCircleRedXml);
        if (hmiLampCircleRedXml == null || hmiLampCircleRedXml.HMI_LampCircleReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampCircleRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampCircleRedXml == OK");
        }
    }

    /// <summary>
    /// Rect lamps, which UpdateLampRect recolours green or red against silver.
    /// </summary>
    void LoadLampRect_Xml()
    {
        HMI_LoadXml.Load_HMI_LampRectGreen_Xml(folderName, ref hmiLampRectGreenXml);
        if (hmiLampRectGreenXml == null || hmiLampRectGreenXml.HMI_LampRectGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampRectGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampRectGreenXml == OK");
        }

        HMI_LoadXml.Load_HMI_LampRectRed_Xml(folderName, ref hmiLampRectRedXml);
        if (hmiLampRectRedXml == null || hmiLampRectRedXml.HMI_LampRectReds == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampRectRedXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLampRectRedXml == OK");
        }
    }

    /// <summary>
    /// Log tables, whose cells UpdateLogData fills one by one.
    /// </summary>
    void LoadLog_Xml()
    {
        HMI_LoadXml.Load_HMI_LogViewTableBlue_Xml(folderName, ref hmiLogViewTableBlueXml);
        if (hmiLogViewTableBlueXml == null || hmiLogViewTableBlueXml.HMI_LogViewTableBlues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLogViewTableBlueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLogViewTableBlueXml == OK");
        }

        HMI_LoadXml.Load_HMI_LogViewTableWhite_Xml(folderName, ref hmiLogViewTableWhiteXml);
        if (hmiLogViewTableWhiteXml == null || hmiLogViewTableWhiteXml.HMI_LogViewTableWhites == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLogViewTableWhiteXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiLogViewTableWhiteXml == OK");
        }
    }

    /// <summary>
    /// Chart models. Their ChartId values key the tile dictionaries used for redraws.
    /// </summary>
    void LoadChart_Xml()
    {
        // Load HMI_ChartLineBlackXml
        HMI_LoadXml.Load_HMI_ChartLineBlack_Xml(folderName, ref hmiChartLineBlackXml);
        if (hmiChartLineBlackXml == null || hmiChartLineBlackXml.HMI_ChartLineBlacks == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartLineBlackXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartLineBlackXml == OK");
        }

        // Load HMI_ChartLineWhiteXml
        HMI_LoadXml.Load_HMI_ChartLineWhite_Xml(folderName, ref hmiChartLineWhiteXml);
        if (hmiChartLineWhiteXml == null || hmiChartLineWhiteXml.HMI_ChartLineWhites == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartLineWhiteXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartLineWhiteXml == OK");
        }

        // Load HMI_ChartBarBlackXml
        HMI_LoadXml.Load_HMI_ChartBarBlack_Xml(folderName, ref hmiChartBarBlackXml);
        if (hmiChartBarBlackXml == null || hmiChartBarBlackXml.HMI_ChartBarBlacks == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartBarBlackXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartBarBlackXml == OK");
        }

        // Load HMI_ChartBarWhiteXml
        HMI_LoadXml.Load_HMI_ChartBarWhite_Xml(folderName, ref hmiChartBarWhiteXml);
        if (hmiChartBarWhiteXml == null || hmiChartBarWhiteXml.HMI_ChartBarWhites == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartBarWhiteXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiChartBarWhiteXml == OK");
        }

    }

    /// <summary>
    /// The frame model, whose Value UpdateIFrame sets each tick either from Source or from the tag
    /// that Source names.
    /// </summary>
    void LoadFrame_Xml()
    {
        // Load HMI_FrameGrayXml
        HMI_LoadXml.Load_HMI_FrameGray_Xml(folderName, ref hmiFrameGrayXml);
        if (hmiFrameGrayXml == null || hmiFrameGrayXml.HMI_FrameGrays == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiFrameGrayXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiFrameGrayXml == OK");
        }
    }

    /// <summary>
    /// Text boxes, rendered with the shared ButtonClick callback and not refreshed by the tick
    /// loop.
    /// </summary>
    void LoadTextBox_Xml()
    {
        // Load HMI_TextBoxSingleWhiteBlue_Xml
        HMI_LoadXml.Load_HMI_TextBoxSingleWhiteBlue_Xml(folderName, ref hmiTextBoxSingleWhiteBlueXml);
        if (hmiTextBoxSingleWhiteBlueXml == null || hmiTextBoxSingleWhiteBlueXml.HMI_TextBoxSingleWhiteBlues == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiTextBoxSingleWhiteBlueXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiTextBoxSingleWhiteBlueXml == OK");
        }

        // Load HMI_TextBoxSingleWhiteGreen_Xml
        HMI_LoadXml.Load_HMI_TextBoxSingleWhiteGreen_Xml(folderName, ref hmiTextBoxSingleWhiteGreenXml);
        if (hmiTextBoxSingleWhiteGreenXml == null || hmiTextBoxSingleWhiteGreenXml.HMI_TextBoxSingleWhiteGreens == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiTextBoxSingleWhiteGreenXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiTextBoxSingleWhiteGreenXml == OK");
        }

        // Load HMI_TextBoxSingleWhiteOrange_Xml
        HMI_LoadXml.Load_HMI_TextBoxSingleWhiteOrange_Xml(folderName, ref hmiTextBoxSingleWhiteOrangeXml);
        if (hmiTextBoxSingleWhiteOrangeXml == null || hmiTextBoxSingleWhiteOrangeXml.HMI_TextBoxSingleWhiteOranges == null)
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiTextBoxSingleWhiteOrangeXml == NULL");
        }
        else
        {
            egIF.LOG(EdgeIF.LOG_DEBUG, "hmiTextBoxSingleWhiteOrangeXml == OK");
        }
    }
}
