/*
 * Test fixture that fills a fresh store with tags of several types, starts HMI_Serv.exe under Mono
 * and waits until the service reports Status 1 and Run true. Tests read tags through Tag, reach
 * the service through Client, which opens and connects on first use, or go through Edge. Dispose
 * closes the client and asks HMI_Serv to stop with message 101. It kills the service if it is
 * still running after 10 seconds, then deletes the folder.
 */
using System.Diagnostics;
using HMI_Base;
using HMI_CommonLibrary;
using RTedge;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HmiTests
{
    /// <summary>HMI_Serv under Mono on a fresh EDGE_STUB_DIR holding tags of several types.</summary>
    public sealed class HmiServ : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "hmitest_" + Guid.NewGuid().ToString("N"));
        public readonly edge_API Api = new edge_API();
        public readonly Process Process;
        private HMI_Client client;

        /// <summary>The web HMI's one shared way to the tags, for the pages under test.</summary>
        public readonly EdgeIF Edge = new EdgeIF(Microsoft.Extensions.Logging.Abstractions.NullLogger<EdgeIF>.Instance);

        public HMI_Client Client
        {
            get
            {
                if (client == null)
                {
                    client = new HMI_Client();
                    Assert.Equal(0u, client.Open());
                    Assert.Equal(0u, client.Connect(10000));
                }
                return client;
            }
        }

        private static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            // Walks up from the test binary's folder until one holds EdgeSystem.slnx; the HMI_Serv
            // path is taken relative to that folder.
            while (!File.Exists(Path.Combine(dir, "EdgeSystem.slnx")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        public HmiServ() : this(0)
        {
        }

        /// <summary>With a cycle other than 0, SERVICE.HMI_Serv.Cycle is set to it before the start.</summary>
        internal HmiServ(uint cycle)
        {
            Directory.CreateDirectory(Dir);
            // Set before any tag is created, because edge_API's Store looks up its folder through
            // this variable on every access.
            Environment.SetEnvironmentVariable("EDGE_STUB_DIR", Dir);
            Create("T.Bool", 1, 0, true);
            Create("T.Byte", 3, 0, 7);
            Create("T.Int", 6, 0, -42);
            Create("T.Float", 10, 0, 1.5f);
            Create("T.Double", 11, 0, 2.25);
            Create("T.String", 12, 32, "hello");
            // The tags of the sample pages (wwwroot/_xmls), as EgBoot.xml creates them.
            Create("HMI.Lamp", 1, 0, true);
            Create("HMI.Toggle", 3, 0, 0);
            Create("HMI.Push", 3, 0, 0);
            Create("HMI.Counter", 6, 0, 42);
            Create("HMI.Temperature", 10, 0, 23.46f);
            Create("HMI.Pressure", 10, 0, 61.25f);
            Create("HMI.Level", 10, 0, 38f);
            Create("HMI.Message", 12, 64, "Hello edge");
            if (cycle != 0)
            {
                // EgInit writes its default Cycle of 1000 only when the tag is missing, so a value
                // created here is the one HMI_Serv starts with.
                Create("SERVICE.HMI_Serv.Cycle", 7, 0, cycle);
            }

            var info = new ProcessStartInfo("mono", Path.Combine(Root, "012_EdgeCode/src/bin/Debug/net48/HMI_Serv.exe")) { UseShellExecute = false, RedirectStandardOutput = true };
            info.Environment["MONO_IOMAP"] = "all";
            Process = Process.Start(info);
            // Output is drained with an empty handler so the service never blocks on a full pipe.
            Process.OutputDataReceived += (s, e) => { };
            Process.BeginOutputReadLine();
            // Status is type 3 and reads back as byte; Run is type 1 and reads back as bool. Waits
            // up to 20 seconds.
            Assert.True(WaitFor(() => Tag("SERVICE.HMI_Serv.Status") is byte status && status == 1 && Tag("SERVICE.HMI_Serv.Run") is true));
        }

        private void Create(string name, ushort type, ushort size, object value)
        {
            // EgTagCreate stores only 0, an empty string or empty bytes. The write then converts
            // value to the tag's type, for example 7 to byte for type 3.
            Assert.Equal(0, Api.EgTagCreate(name, type, size, "", ""));
            Assert.Equal(0, Api.EgTagWrite(name, value));
        }

        public object Tag(string name)
        {
            object value = null;
            return Api.EgTagRead(name, ref value, false) == 0 ? value : null;
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
            {
                if (condition())
                {
                    return true;
                }
            }
            return condition();
        }

        public void Dispose()
        {
            client?.Dispose();
            if (!Process.HasExited)
            {
                Api.EgMailboxSendSC("HMI_Serv", "test", 101, null);
                if (!Process.WaitForExit(10000))
                {
                    Process.Kill();
                }
            }
            Directory.Delete(Dir, true);
        }
    }
}
