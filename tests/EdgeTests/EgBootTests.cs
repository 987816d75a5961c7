/*
 * Each test starts one EgBoot process from its own copy folder and waits until the shared syslog
 * shows "Initialize Finished.". It then checks the tag files and mailbox folders that edge_API
 * keeps under Dir. StubStore sets EDGE_STUB_DIR before Start runs, and the child inherits it, so
 * EgBoot, the services it launches and the test's Api all use one folder. Dispose kills an EgBoot
 * that is still running before the base class deletes that folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using RTedge;
using Xunit;

namespace EdgeTests
{
    /// <summary>Runs EgBoot.exe under Mono (inside xvfb-run) from a copy of its files beside a chosen EgBoot.xml.</summary>
    public class EgBootTests : StubStore
    {
        private static readonly string BuildDir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Empty lists for every section of a service entry. NoLists.Substring(8) drops the leading
        /// "&lt;Tags /&gt;", which is 8 characters, for entries that bring their own Tags element.
        /// </summary>
        private const string NoLists = "<Tags /><Datasets /><TagRefs /><TagRefs_OUT /><TagRefs_IN /><Collectors /><CollectorRefs /><MailBoxes /><TagTriggers />";
        private Process boot;

        private static string Xml(string tags, string services, string before = "") =>
            "<RTedge><Tags>" + tags + "</Tags><Datasets />" +
            "<Services>" + before + "<Service Name=\"EgBoot\" Argument=\"RTCD=EGRTCD;TagMaxNum=1000\">" + NoLists + "</Service>" + services + "</Services></RTedge>";

        /// <summary>A service entry with one int tag; without a name and a path it only holds settings.</summary>
        private static string Entry(string name, string tag, int value) =>
            "<Service" + (name == null ? "" : " Name=\"" + name + "\"") + "><Tags><Tag Name=\"" + tag + "\" Type=\"6\" Value=\"" + value + "\" /></Tags>" + NoLists.Substring(8) + "</Service>";

        /// <summary>
        /// Copies every DLL, plus EgBoot.exe and EgSysDef.xml, into Dir/boot. A null egBootXml uses
        /// the shipped EgBoot.xml. File.Copy does not overwrite, so Start runs only once per test.
        /// </summary>
        private void Start(string egBootXml)
        {
            string folder = Path.Combine(Dir, "boot");
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(BuildDir, "*.dll").Concat(new[] { "EgBoot.exe", "EgSysDef.xml" }.Select(f => Path.Combine(BuildDir, f))))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            File.WriteAllText(Path.Combine(folder, "EgBoot.xml"), egBootXml ?? File.ReadAllText(Path.Combine(BuildDir, "EgBoot.xml")));
            var info = new ProcessStartInfo("mono", "EgBoot.exe") { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            boot = Process.Start(info);
            // Standard output is redirected and read with an empty handler, so the child never
            // blocks on a full pipe.
            boot.OutputDataReceived += (s, e) => { };
            boot.BeginOutputReadLine();
            // Waits up to 60 seconds; on failure the whole syslog is the assertion message.
            Assert.True(WaitFor(() => SysLog.Contains("Initialize Finished."), 60), SysLog);
        }

        private string SysLog => File.Exists(Path.Combine(Dir, "syslog.log")) ? File.ReadAllText(Path.Combine(Dir, "syslog.log")) : "";

        [Fact]
        public void BootCreatesTheShippedTagsAndKeepsItsHeartbeat()
        {
            Start(null);

            Assert.Equal(true, Tag("HMI.Lamp"));
            Assert.Equal(42, Tag("HMI.Counter"));
            Assert.Equal(23.5f, Tag("HMI.Temperature"));
            Assert.Equal("Hello edge", Tag("HMI.Message"));
            Assert.Equal((ushort)361, Tag("EDGESYSTEM.EdgeVersion"));
            // Live is created as type 7 and reads back as uint. A second, larger reading shows
            // that EgBoot keeps updating it after the start.
            Assert.True(WaitFor(() => Tag("SERVICE.EgBoot.Live") is uint live && live > 0));
            uint first = (uint)Tag("SERVICE.EgBoot.Live");
            Assert.True(WaitFor(() => (uint)Tag("SERVICE.EgBoot.Live") > first));
            Assert.Equal(true, Tag("SERVICE.EgBoot.Run"));
        }

        [Fact]
        public void StartsListedServicesAndTimesOutOnesThatNeverComeUp()
        {
            // EdgeTests.exe is started for both services, and the checks read the fake_<name>.log
            // files that FakeService writes. Svc2 gets "nostatus" and a one-second Timeout, so it
            // never sets Status 1 and EgBoot must log the timeout.
            string fake = Path.Combine(BuildDir, "EdgeTests.exe");
            Start(Xml("", "<Service Name=\"Svc1\" Path=\"" + fake + "\" Timeout=\"20\"><Tags><Tag Name=\"Svc1.Tag\" Type=\"6\" Value=\"5\" /></Tags>" + NoLists.Substring(8) + "</Service>" +
                "<Service Name=\"Svc2\" Path=\"" + fake + "\" Argument=\"nostatus\" Timeout=\"1\">" + NoLists + "</Service>"));

            string log = Path.Combine(Dir, "fake_Svc1.log");
            Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("msg 1002")));
            // The order is checked. "-name Svc1" is what EgInit takes as the name. EgInit itself
            // delivers 102 after 500 ms, and EgBoot then sends 1003 and 1002.
            Assert.Matches("^args -name Svc1 msg 102 msg 1003 msg 1002", File.ReadAllText(log));
            Assert.Equal(5, Tag("Svc1.Tag"));
            Assert.Contains("EgServiceCreate Time Out ERROR", SysLog);
            Assert.DoesNotContain("msg 1003", File.ReadAllText(Path.Combine(Dir, "fake_Svc2.log")));
        }

        [Fact]
        public void ReconfigureCreatesWhatTheFileDefinesAndAnswersFinish()
        {
            // Entries without a name, ahead of EgBoot's own and of a named one, hold settings only.
            Start(Xml("", "", Entry(null, "Boot.Shared", 3)));
            Assert.Equal(3, Tag("Boot.Shared"));
            string extra = Path.Combine(Dir, "extra.xml");
            File.WriteAllText(extra, "<RTedge><Tags><Tag Name=\"Extra.Tag\" Type=\"11\" Value=\"2.5\" /></Tags><Datasets /><Services>" +
                Entry(null, "Extra.Shared", 4) + Entry("Svc", "Svc.Tag", 5) + "</Services></RTedge>");
            var tester = Receive("Tester");
            byte[] param = null;
            // The 256-character ANSI field holding extra's path, marshalled into the parameter
            // bytes of message 1000.
            egCommonFunc.fnObjToBy(new EGDEFINE.RGMSPRAMTSTRING1 { stParam = extra }, ref param);

            Api.EgMailboxSendSC("EgBoot", "Tester", 1000, param);

            Assert.True(WaitFor(() => tester.Any(m => m.Item1 == "EgBoot" && m.Item2 == (int)EDGE_API.ServiceResult.Finish)));
            Assert.Equal(2.5, Tag("Extra.Tag"));
            Assert.Equal(4, Tag("Extra.Shared"));
            Assert.Equal(5, Tag("Svc.Tag"));
        }

        [Fact]
        public void EgShDownNamingEgBootEndsIt()
        {
            Start(Xml("", ""));
            File.WriteAllText(Path.Combine(Dir, "EgShDown.xml"),
                "<ArrayOfAnyType xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><anyType xsi:type=\"xsd:string\">EgBoot</anyType></ArrayOfAnyType>");
            // EgShDown reads EgShDown.xml from the current directory; Dispose sets it back to
            // BuildDir.
            Environment.CurrentDirectory = Dir;
            Assembly.Load("EgShDown").EntryPoint.Invoke(null, new object[] { new string[0] });

            Assert.True(boot.WaitForExit(20000));
        }

        [Fact]
        public void TagValueThatDoesNotParseIsLoggedAndBootGoesOn()
        {
            // "abc" does not convert to type 6. Good.Int, the tag after it, shows that EgBoot goes
            // on with the next tag.
            Start(Xml("<Tag Name=\"Bad.Int\" Type=\"6\" Value=\"abc\" /><Tag Name=\"Good.Int\" Type=\"6\" Value=\"7\" />", ""));

            Assert.Contains("Value is Invalid Data. Name : Bad.Int, Value : abc", SysLog);
            Assert.Equal(7, Tag("Good.Int"));
        }

        public override void Dispose()
        {
            if (boot != null && !boot.HasExited)
            {
                boot.Kill();
                // Waits so the process lets go of its files before base.Dispose deletes the
                // folder.
                boot.WaitForExit(5000);
            }
            Environment.CurrentDirectory = BuildDir;
            base.Dispose();
        }
    }
}
