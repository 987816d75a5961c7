using System;
using System.IO;
using System.Threading;
using RTedge;

namespace EdgeTests
{
    /// <summary>
    /// A service for EgBoot to start: writes its arguments and every message number it receives to
    /// fake_&lt;name&gt;.log in the store, and reports Status 1 unless its arguments say "nostatus".
    /// </summary>
    public static class FakeService
    {
        public static void Main(string[] args)
        {
            var api = new edge_API();
            var cfg = api.EDGE_CONFIG_DEFAULT;
            string log = null;
            cfg.mInstMessFunc = (sender, no, bytes) => { File.AppendAllText(log, " msg " + no); return 0; };
            api.EgInit(cfg);
            log = Path.Combine(Environment.GetEnvironmentVariable("EDGE_STUB_DIR"), "fake_" + api.EGFW.ServiceName + ".log");
            File.AppendAllText(log, "args " + string.Join(" ", args));
            if (Array.IndexOf(args, "nostatus") < 0)
            {
                api.EgTagWrite("SERVICE." + api.EGFW.ServiceName + ".Status", 1);
            }
            Thread.Sleep(20000);
        }
    }
}
