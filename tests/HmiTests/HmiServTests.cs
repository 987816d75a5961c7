/*
 * Runs the pipe protocol between HMI_Client and HMI_Serv end to end. HmiServPipeTests share one
 * HmiServ fixture and its client, so their reads and writes go over one connection in turn.
 * HmiServStatusTests start a server each, because they stop it, slow it or write the pipe by hand.
 * FakeHost takes the server's place with scripted handlers on both pipes for HmiClientTests. Each
 * exchange traced here is head, ack, data block, ack, then a response head and data block acked
 * the same way.
 */
using HMI_Base;
using System.IO.Pipes;
using HMI_Container;
using Xunit;

namespace HmiTests
{
    public class HmiServPipeTests : IClassFixture<HmiServ>
    {
        private readonly HmiServ serv;
        private readonly HMI_Client client;

        /// <summary>One connection for the class, as the web HMI keeps one.</summary>
        public HmiServPipeTests(HmiServ serv)
        {
            this.serv = serv;
            client = serv.Client;
        }

        /// <summary>
        /// Runs one read exchange on the shared client and fails with the client's last message
        /// unless it returns 0. It hands back the client's own tag list, not a copy.
        /// </summary>
        private List<MsgDataTagValue> Read(params string[] names)
        {
            client.AddReqReadTagDataTags(names.ToList());
            Assert.True(client.EntryReadTag() == 0, client.m_srLastMsg);
            return client.m_clMngMsgReadTag.m_clResData.m_lsTags;
        }

        [Fact]
        public void ReadsTwoTagsInOneRequestWithTheirTypes()
        {
            var tags = Read("T.Float", "T.String");

            Assert.Equal(new[] { "T.Float", "T.String" }, tags.Select(t => t.m_srName));
            // By the type numbers in ProtocolTests, 10 is float and 12 is string.
            Assert.Equal(new ushort[] { 10, 12 }, tags.Select(t => t.m_woType));
            Assert.Equal(1.5f, tags[0].m_obVal);
            Assert.Equal("hello", tags[1].m_obVal);
        }

        [Fact]
        public void WriteConvertsTheValueToTheTagsType()
        {
            // Sent as type 6 (int) yet stored as byte 1, and below sent as type 12 (string) "3.5"
            // yet stored as float 3.5, so the server converts each value to the tag's own type.
            client.AddReqWriteTagDataTag("T.Byte", 6, 1);
            Assert.Equal(0u, client.EntryWriteTag());
            client.AddReqWriteTagDataTag("T.Float", 12, "3.5");
            Assert.Equal(0u, client.EntryWriteTag());

            Assert.True(HmiServ.WaitFor(() => serv.Tag("T.Byte") is byte b && b == 1 && serv.Tag("T.Float") is float f && f == 3.5f));
        }

        [Fact]
        public void UnknownTagIsLeftOutAndTheConnectionGoesOn()
        {
            // The unknown name is left out of the response rather than failing it. The second read
            // shows the same connection still answers, with T.Int as int -42.
            var tags = Read("T.Missing", "T.Int");

            Assert.Equal("T.Int", Assert.Single(tags).m_srName);
            Assert.Equal(-42, Read("T.Int")[0].m_obVal);
        }
    }

    public class HmiServStatusTests
    {
        [Fact]
        public void StatusLivePauseResumeAndStop()
        {
            using var serv = new HmiServ();
            uint live = (uint)serv.Tag("SERVICE.HMI_Serv.Live");
            Assert.True(HmiServ.WaitFor(() => (uint)serv.Tag("SERVICE.HMI_Serv.Live") > live));

            // Judged by what the test waits for, 103 clears Run, 102 sets it again and 101 ends
            // the process within 20 s.
            serv.Api.EgMailboxSendSC("HMI_Serv", "test", 103, null);
            Assert.True(HmiServ.WaitFor(() => serv.Tag("SERVICE.HMI_Serv.Run") is false));
            serv.Api.EgMailboxSendSC("HMI_Serv", "test", 102, null);
            Assert.True(HmiServ.WaitFor(() => serv.Tag("SERVICE.HMI_Serv.Run") is true));
            serv.Api.EgMailboxSendSC("HMI_Serv", "test", 101, null);
            Assert.True(serv.Process.WaitForExit(20000));
        }

        [Fact]
        public void StartsWhileItsCycleIsLong()
        {
            // The fixture waits up to 20 s for Status 1 and Run; the first cycle's wait is 30 s.
            using var serv = new HmiServ(30000);

            Assert.Equal((byte)1, serv.Tag("SERVICE.HMI_Serv.Status"));
        }

        [Fact]
        public void RequestDataThatArrivesInTwoPartsIsReadWhole()
        {
            using var serv = new HmiServ();
            // Written by hand, not through HMI_Client, so the data block can be split with a pause
            // inside it.
            using var pipe = new NamedPipeClientStream(".", HMI_Static.HMI_PIPE_IN_NAME, PipeDirection.InOut, PipeOptions.Asynchronous);
            pipe.Connect(10000);
            var read = new HMI_MngMsgReadTag();
            read.AddReqDataTag("T.Int");
            read.AddReqDataTag("T.String");
            read.SerializeReqData();
            var head = new HMI_MsgHead();
            head.UpdateHead(0x8001, (uint)read.m_byReqData.Length);
            head.SerializeHead();

            pipe.Write(head.m_byHead);
            pipe.ReadExactly(new byte[HMI_MsgAck.SIZE]);
            int half = read.m_byReqData.Length / 2;
            pipe.Write(read.m_byReqData, 0, half);
            // The pause lets the server read the first half on its own. It must still wait for the
            // length the head announced before decoding.
            Thread.Sleep(500);
            pipe.Write(read.m_byReqData, half, read.m_byReqData.Length - half);
            pipe.ReadExactly(new byte[HMI_MsgAck.SIZE]);
            // The response arrives as its own head, acked with 0x9001, followed by a data block of
            // the size that head gives.
            var resHead = new HMI_MsgHead { m_byHead = new byte[HMI_MsgHead.SIZE] };
            pipe.ReadExactly(resHead.m_byHead);
            resHead.DeserializeHead();
            pipe.Write(FakeHost.Ack(0x9001, 0));
            read.m_byResData = new byte[resHead.m_clHead.m_dwDataSize];
            pipe.ReadExactly(read.m_byResData);
            read.DeserializeResData();

            Assert.Equal(new[] { "T.Int", "T.String" }, read.m_clResData.m_lsTags.Select(t => t.m_srName));
        }
    }

    /// <summary>A host in place of HMI_Serv, answering HMI_Client on both pipes as a test says.</summary>
    public sealed class FakeHost : IDisposable
    {
        /// <summary>
        /// Each name allows only one server instance, so no second server stream of that name can
        /// be made while this one exists. In the tests below, reads arrive on the in pipe and
        /// writes on the out pipe.
        /// </summary>
        private readonly NamedPipeServerStream pipeIn = new NamedPipeServerStream(HMI_Static.HMI_PIPE_IN_NAME, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        private readonly NamedPipeServerStream pipeOut = new NamedPipeServerStream(HMI_Static.HMI_PIPE_OUT_NAME, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        public readonly HMI_Client Client = new HMI_Client();
        public readonly Task Served;

        /// <summary>
        /// Both serving tasks start before the client connects, since each one begins by waiting
        /// for that connection and only then runs its script.
        /// </summary>
        public FakeHost(Action<NamedPipeServerStream> serveIn, Action<NamedPipeServerStream> serveOut)
        {
            // Own threads, so that an answer does not wait for the thread pool longer than the client's 1 s read timeout.
            Served = Task.WhenAll(Serve(pipeIn, serveIn), Serve(pipeOut, serveOut));
            Assert.Equal(0u, Client.Open());
            Assert.Equal(0u, Client.Connect(10000));
        }

        private static Task Serve(NamedPipeServerStream pipe, Action<NamedPipeServerStream> serve)
        {
            return Task.Factory.StartNew(() => { pipe.WaitForConnection(); serve(pipe); }, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Builds the serialized ack for a message number and status. In these tests 0 accepts, and
        /// 4 is a rejection that the client returns.
        /// </summary>
        public static byte[] Ack(ushort msgNo, uint status)
        {
            var ack = new HMI_MsgAck();
            ack.UpdateAck(msgNo, status);
            ack.SerializeAck();
            return ack.m_byAck;
        }

        /// <summary>Reads a head, acks it, and gives the data block it announces.</summary>
        public static byte[] Request(Stream pipe)
        {
            var head = new HMI_MsgHead { m_byHead = new byte[HMI_MsgHead.SIZE] };
            pipe.ReadExactly(head.m_byHead);
            head.DeserializeHead();
            pipe.Write(Ack(head.m_clHead.m_woMsgNo, 0));
            // Sized from the head; ReadExactly throws if the pipe ends before that many bytes
            // arrive.
            byte[] data = new byte[head.m_clHead.m_dwDataSize];
            pipe.ReadExactly(data);
            return data;
        }

        public void Dispose()
        {
            Client.Dispose();
            pipeIn.Dispose();
            pipeOut.Dispose();
        }
    }

    public class HmiClientTests
    {
        [Fact]
        public void WriteThatTheHostRejectsInItsDataAckFails()
        {
            // No read is made, so the in pipe's handler is empty. The out pipe takes the write and
            // answers its data with status 4, which EntryWriteTag must return.
            using var host = new FakeHost(pipe => { }, pipe =>
            {
                FakeHost.Request(pipe);
                pipe.Write(FakeHost.Ack(0x8011, 4));
            });

            host.Client.AddReqWriteTagDataTag("T.Int", 6, 1);
            Assert.Equal(4u, host.Client.EntryWriteTag());
        }

        [Fact]
        public void ResponseOf1024BytesLeavesTheNextExchangeWhole()
        {
            // One serialized tag padded with zeros to exactly 1024 bytes. If the client left any
            // of it unread, those bytes would spoil the second exchange.
            var res = new HMI_MngMsgReadTag();
            res.m_clResData.m_lsTags.Add(new MsgDataTagValue { m_srName = "T.Int", m_woType = 6, m_obVal = 5 });
            res.SerializeResData();
            byte[] data = res.m_byResData;
            Array.Resize(ref data, 1024);
            using var host = new FakeHost(pipe =>
            {
                // Two full read exchanges: the request and its data ack, then a response head and
                // the 1024-byte block, each answered by the client's ack.
                for (int i = 0; i < 2; i++)
                {
                    FakeHost.Request(pipe);
                    pipe.Write(FakeHost.Ack(0x8001, 0));
                    var head = new HMI_MsgHead();
                    head.UpdateHead(0x9001, (uint)data.Length);
                    head.SerializeHead();
                    pipe.Write(head.m_byHead);
                    pipe.ReadExactly(new byte[HMI_MsgAck.SIZE]);
                    pipe.Write(data);
                    pipe.ReadExactly(new byte[HMI_MsgAck.SIZE]);
                }
            }, pipe => { });

            for (int i = 0; i < 2; i++)
            {
                host.Client.AddReqReadTagDataTag("T.Int");
                Assert.True(host.Client.EntryReadTag() == 0, host.Client.m_srLastMsg);
                Assert.Equal(5, Assert.Single(host.Client.m_clMngMsgReadTag.m_clResData.m_lsTags).m_obVal);
            }
        }
    }
}
