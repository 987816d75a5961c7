/*
 * Base of the EdgeTests classes. Every instance gets its own empty temp folder and points
 * EDGE_STUB_DIR at it, so edge_API and any process started afterwards share that store. The
 * variable is process-wide, which is why the assembly turns off parallel tests. Dispose removes
 * the folder and ignores an IOException.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using RTedge;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EdgeTests
{
    /// <summary>A fresh EDGE_STUB_DIR for each test, and a way to receive a service's messages.</summary>
    public abstract class StubStore : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "edgetest_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Never passed to EgInit; it is used only to read tags.
        /// </summary>
        protected readonly edge_API Api = new edge_API();

        protected StubStore()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("EDGE_STUB_DIR", Dir);
        }

        /// <summary>Calls EgInit under the given name; every delivered message lands in the returned queue.</summary>
        protected ConcurrentQueue<Tuple<string, int, byte[]>> Receive(string name, edge_API api = null)
        {
            var got = new ConcurrentQueue<Tuple<string, int, byte[]>>();
            // Each call without an api gets a new edge_API, whose EgInit starts its own background
            // thread polling mbox/<name>.
            api = api ?? new edge_API();
            api.EGFW.ServiceName = name;
            var cfg = api.EDGE_CONFIG_DEFAULT;
            cfg.mInstMessFunc = (sender, no, bytes) => { got.Enqueue(Tuple.Create(sender, no, bytes)); return 0; };
            Assert.Equal(0, api.EgInit(cfg));
            return got;
        }

        protected static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
            {
                if (condition())
                {
                    return true;
                }
            }
            // One last check after the deadline, so a condition met during the final sleep still
            // counts.
            return condition();
        }

        protected object Tag(string name)
        {
            object value = null;
            return Api.EgTagRead(name, ref value, false) == 0 ? value : null;
        }

        public virtual void Dispose()
        {
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
