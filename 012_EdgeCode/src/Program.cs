using System.Threading;

namespace EdgeCode
{
    class Program
    {
        /// <summary>
        /// Runs the service until its stop message (101) closes it.
        /// </summary>
        static void Main(string[] args)
        {
            using (ManualResetEvent closed = new ManualResetEvent(false))
            {
                edgeCode service = new edgeCode();
                service.mInstMainClose = () => closed.Set();
                service.InitService();

                closed.WaitOne();
                service.Release();
            }
        }
    }
}
