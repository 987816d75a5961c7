/*
 * Checks the message layer that both ends share, without pipes. Each test serializes on one
 * manager, deserializes the bytes on another or the same one, and checks what comes back.
 */
using HMI_Container;
using Xunit;

namespace HmiTests
{
    /// <summary>The rules both ends of the pipe rest on.</summary>
    public class ProtocolTests
    {
        [Fact]
        public void NoBlockIsAMultipleOf1024Bytes()
        {
            var read = new HMI_MngMsgReadTag();
            read.AddReqDataTag(new string('a', 1018)); // 4 count + 2 length + 1018 = 1024
            read.SerializeReqData();
            var copy = new HMI_MngMsgReadTag { m_byReqData = read.m_byReqData };
            copy.DeserializeReqData();

            // The raw layout comes to exactly 1024 bytes, yet the serialized block must not be a
            // multiple of 1024. The long name must still come back whole.
            Assert.NotEqual(0, read.m_byReqData.Length % 1024);
            Assert.Equal(1018, Assert.Single(copy.m_clReqData.m_lsTags).m_srName.Length);
        }

        [Fact]
        public void ResponseWithNoTagsIsNotEmpty()
        {
            var read = new HMI_MngMsgReadTag();
            read.SerializeResData();

            // Even with no tags, the response serializes to some bytes rather than a zero-length
            // block.
            Assert.NotEmpty(read.m_byResData);
        }

        [Fact]
        public void DeserializeStartsFromACleanList()
        {
            var write = new HMI_MngMsgWriteTag();
            write.AddReqDataTag("A", 6, 1);
            write.SerializeReqData();

            // Deserializing twice leaves one tag, so each call replaces the list rather than
            // appending to it.
            write.DeserializeReqData();
            write.DeserializeReqData();

            Assert.Single(write.m_clReqData.m_lsTags);
        }

        [Fact]
        public void ValuesComeBackAsTheirTypesExactClrType()
        {
            object[] values = { true, (sbyte)-2, (byte)3, (short)-4, (ushort)5, -6, 7u, -8L, 9UL, 0.1f, 0.2, "text" };
            var server = new HMI_MngMsgReadTag();
            for (int i = 0; i < values.Length; i++)
            {
                // Type number i + 1 goes with values[i], so 1 is bool, 6 int, 10 float and 12
                // string. The second assertion checks each value's exact CLR type, for example -6
                // as int.
                server.m_clResData.m_lsTags.Add(new MsgDataTagValue { m_srName = "T" + i, m_woType = (ushort)(i + 1), m_obVal = values[i] });
            }
            server.SerializeResData();
            var client = new HMI_MngMsgReadTag { m_byResData = server.m_byResData };
            client.DeserializeResData();

            Assert.Equal(values, client.m_clResData.m_lsTags.Select(t => t.m_obVal));
            Assert.Equal(values.Select(v => v.GetType()), client.m_clResData.m_lsTags.Select(t => t.m_obVal.GetType()));
        }

        [Fact]
        public void WrittenValueSurvivesTheServerSettingTheTagsType()
        {
            var client = new HMI_MngMsgWriteTag();
            client.AddReqDataTag("Float", 12, "3.5");
            client.AddReqDataTag("Bool", 3, 1);
            client.SerializeReqData();
            var server = new HMI_MngMsgWriteTag { m_byReqData = client.m_byReqData };
            server.DeserializeReqData();
            // The sent types (12 string, 3 byte) are swapped for the tags' own (10 float, 1 bool).
            // GetConvertObjValue must then turn "3.5" into 3.5f and 1 into true.
            server.m_clReqData.m_lsTags[0].m_woType = 10;
            server.m_clReqData.m_lsTags[1].m_woType = 1;

            Assert.Equal(3.5f, server.m_clReqData.m_lsTags[0].GetConvertObjValue());
            Assert.Equal(true, server.m_clReqData.m_lsTags[1].GetConvertObjValue());
        }
    }
}
