/*
 * Runs the edge runtime from a tray-resident form and keeps its service alive. The constructor
 * reads an XML definition named after the executable and initializes it through MnConvertDefFile.
 * It then calls EgInit with UserMessageHandler, and on success creates system tags, starts
 * logging, fills listTagTriggers and starts two one-second timers: one writes a live counter and
 * run flag, the other counts down before triggers are attached. Message 1000 reruns the conversion
 * on a thread-pool task and replies Finish. A stop request or the tray menu item finalizes the API
 * and exits.
 */
using RTedge;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using RTedgeXmlObj;
using System.IO;
using System.Xml.Serialization;

namespace EgBoot
{
    /// <summary>
    /// Per-service trigger record; the list of these is passed by ref into the MnConvertDefFile
    /// calls that fill and attach triggers.
    /// </summary>
    public struct TagTriggerInfo
    {
        public UInt16 mgrNo;
        public string ServiceName;
        public List<Tuple<string, bool>> TagTriggers;

        /// <summary>
        /// The int argument is ignored; it only gives the struct a constructor that sets these
        /// starting values, since default(TagTriggerInfo) would leave mgrNo 0 and TagTriggers null.
        /// </summary>
        public TagTriggerInfo(int dummy)
        {
            mgrNo = 0xFFFF;
            ServiceName = "";
            TagTriggers = new List<Tuple<string, bool>>();
        }
    }

    public partial class MainForm : Form
    {
        private edge_API EGAPI;
        private MnConvertDefFile CNV;

        /// <summary>
        /// Passed by ref to the MnConvertDefFile constructor, so it may be set there; CloseProcess
        /// deletes the mailbox it describes.
        /// </summary>
        private edge_API.RTCDMEMINFO m_LogMBoxInfo;

        /// <summary>
        /// Incremented before each write, so the first value written to SERVICE.EgBoot.Live is 1.
        /// </summary>
        private uint Live = 0;

        public List<TagTriggerInfo> listTagTriggers;

        public const UInt16 EDGE_VER_MAJER = 3;
        public const UInt16 EDGE_VER_MINER = 6;
        public const UInt16 EDGE_VER_REVISION = 1;
        /// <summary>
        /// Reset to 60000, which fits below the UInt16 maximum of 65535.
        /// </summary>
        public UInt16 limitEntryDist;

        /// <summary>
        /// Fires every second until the Elapsed handler has counted limitEntryDist down and
        /// disables it. Elapsed runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer lastTagTrigEntry = new System.Timers.Timer(1000);//1sec

        public MainForm()
        {
            listTagTriggers = new List<TagTriggerInfo>();
            InitializeComponent();

            EGAPI = new RTedge.edge_API();
            // CNV needs EGAPI before Initialize runs, because Initialize reads and applies the XML
            // through it.
            CNV = new MnConvertDefFile(ref EGAPI, ref m_LogMBoxInfo);

            Initialize();

        }

        private void Initialize()
        {
            try
            {
                // For example, EgBoot.exe in a folder gives EgBoot.xml in the same folder.
                string xmlPath = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".xml");

                RTedgeXmlObj.RTedge srcXML = CNV.ReadXmlFile(xmlPath);

                int result = CNV.InitEgBootXml(srcXML);
                // A non-zero result here shows the error but does not stop the method; EgInit is
                // still called below.
                if (result != 0)
                {
                    // x8 prints eight lowercase hex digits, so a result of -1 shows as 0xffffffff.
                    MessageBox.Show("Failed to initialize." + Environment.NewLine +
                        "Please check the environment." + Environment.NewLine +
                        "EgInit error: 0x" + result.ToString("x8"),
                        "EgBoot error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                edge_API.EDGECONFIG cfg = EGAPI.EDGE_CONFIG_DEFAULT;
                cfg.bReadXmlF = 0;
                // The API delivers incoming instance messages to UserMessageHandler, which is how
                // message 1000 and stop requests arrive.
                cfg.mInstMessFunc = new RTedge.edge_API.InstanceMessageHandler(this.UserMessageHandler);
                result = EGAPI.EgInit(cfg);

                // On EgInit failure no tags, logging, conversion or timers are set up, so the form
                // stays open without a live signal.
                if (result != 0)
                {
                    edge_FW._PrintSysLog("EgBoot", "ERR", "Failed to initialize. Please check the environment.");
                    MessageBox.Show("Failed to initialize." + Environment.NewLine +
                        "Please check the environment." + Environment.NewLine +
                        "EgInit error: 0x" + result.ToString("x8"),
                        "EgBoot error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    EgBootTagAdd();

                    CNV.StartEgLog(srcXML, ref listTagTriggers);

                    CNV.ConvertEgBootXml2Obj(srcXML, ref listTagTriggers);

                    // Runs after the two CNV calls have filled listTagTriggers, so the countdown
                    // starts with those entries already present.
                    TagTrigTimerInit();

                    // A Windows Forms timer, so Tick runs on the UI thread, unlike the
                    // System.Timers countdown.
                    System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer()
                    {
                        Interval = 1000
                    };
                    tm.Tick += new EventHandler((ss, ee) =>
                    {
                        EGAPI.EgTagWrite("SERVICE.EgBoot.Live", ++Live);
                        EGAPI.EgTagWrite("SERVICE.EgBoot.Run", true);
                    });
                    tm.Enabled = true;
                }

                edge_FW._PrintSysLog("EgBoot", "DBG", "Initialize Finished.");
            }
            catch (Exception ex)
            {
                // Any exception in the steps above ends up here and is only logged with the method
                // name, so construction of the form still completes.
                edge_FW._PrintSysLog("EgBoot", "FER", "{0}", MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates the system version and log-lost-count tags; any exception from these calls is
        /// caught and ignored so Initialize carries on.
        /// </summary>
        private void EgBootTagAdd()
        {
            try
            {
                UInt16 edgeVersion = 361;
                EGAPI.EgTagCreate("EDGESYSTEM.EdgeVersion", 5, 1, "", "RT-edge version");
                EGAPI.EgTagWrite("EDGESYSTEM.EdgeVersion", edgeVersion);
                EGAPI.EgTagCreate("EDGESYSTEM.LogLostCnt", 7, 4, "", "LogMsg Lost Count");
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Finish is sent to the sender only after the conversion and
        /// any trigger attachment are done, also when they fail. limitEntryDist is reset to 60000 here.
        /// </summary>
        private async Task ConvertXml2ObjAsync(string senderName, byte[] paramArray)
        {
            // The conversion runs inside Task.Run; an exception is logged, and the Finish reply
            // below is still sent.
            await Task.Run(() =>
            {
                try
                {
                    CNV.ConvertXml2Obj(senderName, paramArray, ref listTagTriggers);
                    limitEntryDist = 60000;

                    if (listTagTriggers.Count > 0)
                    {
                        // The false argument is used here, while the countdown timer attaches with
                        // true.
                        CNV.AttachServiceTagTrigger(ref listTagTriggers, false);
                    }
                }
                catch (Exception ex)
                {
                    edge_FW._PrintSysLog("EgBoot", "FER", "{0}", nameof(ConvertXml2ObjAsync) + " : " + ex.Message);
                }

                // The reply goes from this service's name to the sender of message 1000.
                EGAPI.EgMailboxSendSC(senderName, EGAPI.EGFW.ServiceName, (int)EDGE_API.ServiceResult.Finish, null);
            });
            return;
        }

        /// <summary>
        /// Returns 0 for every message number, including unhandled ones; -1 only when fnStop or
        /// starting the conversion throws.
        /// </summary>
        public int UserMessageHandler(string senderName, Int32 messNo, byte[] paramArray)
        {
            try
            {
                switch (messNo)
                {
                    case (Int32)EDGE_API.ServiceResult.StopRequest:
                        fnStop();
                        break;
                    case 1000:
                        // Not awaited, so 0 is returned before the conversion finishes; the Finish
                        // mailbox message signals completion to the sender.
                        ConvertXml2ObjAsync(senderName, paramArray);
                        break;
                }
                return 0;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }


        /// <summary>
        /// Same steps as the tray menu item: release the API, hide the tray icon, then exit the
        /// message loop.
        /// </summary>
        void fnStop()
        {
            CloseProcess();
            notifyIcon1.Visible = false;
            Application.Exit();
        }

        private void Form_Closing(object sender, FormClosedEventArgs e)
        {
            CloseProcess();
        }
        /// <summary>
        /// Sets the starting value before subscribing and starting, so the first tick already
        /// counts down from 60000.
        /// </summary>
        private void TagTrigTimerInit()
        {
            limitEntryDist = 60000;
            lastTagTrigEntry.Elapsed += delegate
            {
                // Counts limitEntryDist down by 1000 each second until it reaches zero; from 60000
                // that takes 60 seconds, and a reconfiguration sets it back to 60000. Triggers are
                // then attached with true.
                limitEntryDist -= 1000;

                if (limitEntryDist != 0)
                {
                    return;
                }

                if (listTagTriggers.Count > 0)
                {
                    CNV.AttachServiceTagTrigger(ref listTagTriggers, true);
                }
                lastTagTrigEntry.Enabled = false;
            };
            lastTagTrigEntry.Start();
        }


        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseProcess();
            notifyIcon1.Visible = false;
            Application.Exit();
        }

        /// <summary>
        /// Reached from fnStop, the menu item and FormClosed; the mailbox is deleted before
        /// EgFinalize, and any exception from either call is discarded.
        /// </summary>
        private void CloseProcess()
        {
            try
            {
                EGAPI.EgMailboxDelete(m_LogMBoxInfo);
                EGAPI.EgFinalize();
            }
            catch (Exception e)
            {
            }
        }
    }
}
