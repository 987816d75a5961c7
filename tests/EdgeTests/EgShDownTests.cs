/*
 * Runs EgShDown's entry point inside the test process, with the per-test store as its current
 * directory, and then checks the mailbox files it leaves. Each name in EgShDown.xml must get
 * message 101, and with no such file no mbox folder may appear.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace EdgeTests
{
    public class EgShDownTests : StubStore
    {
        private static void RunMain(string folder)
        {
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                Assembly.Load("EgShDown").EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }

        [Fact]
        public void SendsStopRequestToEveryListedService()
        {
            File.WriteAllText(Path.Combine(Dir, "EgShDown.xml"),
                "<ArrayOfAnyType xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                "<anyType xsi:type=\"xsd:string\">SvcA</anyType><anyType xsi:type=\"xsd:string\">SvcB</anyType></ArrayOfAnyType>");

            RunMain(Dir);

            var a = Receive("SvcA");
            var b = Receive("SvcB");
            Assert.True(WaitFor(() => a.Any(m => m.Item2 == 101) && b.Any(m => m.Item2 == 101)));
        }

        [Fact]
        public void WithoutItsXmlSendsNothing()
        {
            RunMain(Dir);

            // EgMailboxSendSC creates mbox/<service> before writing, so a missing mbox folder
            // means nothing was sent.
            Assert.False(Directory.Exists(Path.Combine(Dir, "mbox")));
        }
    }
}
