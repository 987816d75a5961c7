using HMI_Base;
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
            Assert.Equal(new ushort[] { 10, 12 }, tags.Select(t => t.m_woType));
            Assert.Equal(1.5f, tags[0].m_obVal);
            Assert.Equal("hello", tags[1].m_obVal);
        }

        [Fact]
        public void WriteConvertsTheValueToTheTagsType()
        {
            client.AddReqWriteTagDataTag("T.Byte", 6, 1);
            Assert.Equal(0u, client.EntryWriteTag());
            client.AddReqWriteTagDataTag("T.Float", 12, "3.5");
            Assert.Equal(0u, client.EntryWriteTag());

            Assert.True(HmiServ.WaitFor(() => serv.Tag("T.Byte") is byte b && b == 1 && serv.Tag("T.Float") is float f && f == 3.5f));
        }

        [Fact]
        public void UnknownTagIsLeftOutAndTheConnectionGoesOn()
        {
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

            serv.Api.EgMailboxSendSC("HMI_Serv", "test", 103, null);
            Assert.True(HmiServ.WaitFor(() => serv.Tag("SERVICE.HMI_Serv.Run") is false));
            serv.Api.EgMailboxSendSC("HMI_Serv", "test", 102, null);
            Assert.True(HmiServ.WaitFor(() => serv.Tag("SERVICE.HMI_Serv.Run") is true));
            serv.Api.EgMailboxSendSC("HMI_Serv", "test", 101, null);
            Assert.True(serv.Process.WaitForExit(20000));
        }
    }
}
