using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace HMI_Container
{
    /// <summary>
    /// The pipe protocol between HMI_Client (web HMI) and edgeCode (HMI_Serv). Tag reads go over the
    /// in pipe, writes over the out pipe. Every head, ack and data block is sent in one write, and a
    /// reader takes a read shorter than 1024 bytes as its end, so no block is a multiple of 1024 bytes.
    /// </summary>
    public static class HMI_Static
    {
        public const string HMI_PIPE_IN_NAME = "HMI_PIPE_IN";
        public const string HMI_PIPE_OUT_NAME = "HMI_PIPE_OUT";
        public const string HMI_PIPE_IN_BASE_MUTEX_NAME = "HMI_PIPE_IN_BASE_MUTEX";
        public const int HMI_PIPE_BLOCK = 1024;

        /// <summary>SHORT when the block is shorter than size, MAGIC when it does not start with magic, else OK.</summary>
        internal static int JudgeBlock(byte[] block, ushort magic, int size)
        {
            if (block == null || block.Length < size)
            {
                return (int)E_HMI_JUDGE.SHORT;
            }
            return BitConverter.ToUInt16(block, 0) == magic ? (int)E_HMI_JUDGE.OK : (int)E_HMI_JUDGE.MAGIC;
        }

        internal static byte[] Block(Action<BinaryWriter> write)
        {
            using (var ms = new MemoryStream())
            {
                using (var bw = new BinaryWriter(ms, Encoding.UTF8, true))
                {
                    write(bw);
                }
                if (ms.Length % HMI_PIPE_BLOCK == 0)
                {
                    ms.WriteByte(0);
                }
                return ms.ToArray();
            }
        }
    }

    public enum E_HMI_MSGTYPE : ushort
    {
        E_HMI_MSGTYPE_READTAG_REQDATA = 0x8001,
        E_HMI_MSGTYPE_WRITETAG_REQDATA = 0x8011,
        E_HMI_MSGTYPE_READTAG_RESDATA = 0x9001
    }

    /// <summary>Judge results: 0 is good.</summary>
    public enum E_HMI_JUDGE
    {
        OK = 0,
        SHORT = 1,
        MAGIC = 2,
        MSGNO = 3
    }

    public class HMI_Head
    {
        public ushort m_woMsgNo;
        public uint m_dwDataSize;
    }

    public class HMI_Ack
    {
        public ushort m_woMsgNo;
        public uint m_dwStatus;
    }

    /// <summary>A head: magic, message number and the size of the data block that follows.</summary>
    public class HMI_MsgHead
    {
        public const ushort MAGIC = 0x4D48;
        public const int SIZE = 8;

        public HMI_Head m_clHead = new HMI_Head();
        public byte[] m_byHead = new byte[0];

        public void UpdateHead(ushort woMsgNo, uint dwDataSize)
        {
            m_clHead.m_woMsgNo = woMsgNo;
            m_clHead.m_dwDataSize = dwDataSize;
        }

        public void SerializeHead()
        {
            m_byHead = HMI_Static.Block(bw => { bw.Write(MAGIC); bw.Write(m_clHead.m_woMsgNo); bw.Write(m_clHead.m_dwDataSize); });
        }

        public void DeserializeHead()
        {
            m_clHead = new HMI_Head();
            if (JudgeHead() != (int)E_HMI_JUDGE.SHORT)
            {
                m_clHead.m_woMsgNo = BitConverter.ToUInt16(m_byHead, 2);
                m_clHead.m_dwDataSize = BitConverter.ToUInt32(m_byHead, 4);
            }
        }

        public int JudgeHead()
        {
            int judge = HMI_Static.JudgeBlock(m_byHead, MAGIC, SIZE);
            if (judge != (int)E_HMI_JUDGE.OK)
            {
                return judge;
            }
            return Enum.IsDefined(typeof(E_HMI_MSGTYPE), BitConverter.ToUInt16(m_byHead, 2)) ? (int)E_HMI_JUDGE.OK : (int)E_HMI_JUDGE.MSGNO;
        }
    }

    /// <summary>An ack: magic, the message number it answers and a status (0 is good).</summary>
    public class HMI_MsgAck
    {
        public const ushort MAGIC = 0x4B41;
        public const int SIZE = 8;

        public HMI_Ack m_clAck = new HMI_Ack();
        public byte[] m_byAck = new byte[0];

        /// <summary>
        /// Bytes read after the ack: the next message, when its writer sent it before this ack was
        /// read (the pipe keeps no message bounds under Mono/.NET on Unix). Empty otherwise.
        /// </summary>
        public byte[] m_byNext = new byte[0];

        public void UpdateAck(ushort woMsgNo, uint dwStatus)
        {
            m_clAck.m_woMsgNo = woMsgNo;
            m_clAck.m_dwStatus = dwStatus;
        }

        public void SerializeAck()
        {
            m_byAck = HMI_Static.Block(bw => { bw.Write(MAGIC); bw.Write(m_clAck.m_woMsgNo); bw.Write(m_clAck.m_dwStatus); });
        }

        public void DeserializeAck()
        {
            m_clAck = new HMI_Ack();
            m_byNext = new byte[Math.Max(0, (m_byAck?.Length ?? 0) - SIZE)];
            if (m_byNext.Length != 0)
            {
                Array.Copy(m_byAck, SIZE, m_byNext, 0, m_byNext.Length);
            }
            if (JudgeAck() == (int)E_HMI_JUDGE.OK)
            {
                m_clAck.m_woMsgNo = BitConverter.ToUInt16(m_byAck, 2);
                m_clAck.m_dwStatus = BitConverter.ToUInt32(m_byAck, 4);
            }
        }

        public int JudgeAck()
        {
            return HMI_Static.JudgeBlock(m_byAck, MAGIC, SIZE);
        }
    }

    /// <summary>The heads and acks of one pipe's exchanges.</summary>
    public class HMI_MngMsg
    {
        public HMI_MsgHead m_clReqHead = new HMI_MsgHead();
        public HMI_MsgHead m_clResHead = new HMI_MsgHead();
        public HMI_MsgAck m_clReqHeadAck = new HMI_MsgAck();
        public HMI_MsgAck m_clReqDataAck = new HMI_MsgAck();
        public HMI_MsgAck m_clResHeadAck = new HMI_MsgAck();
        public HMI_MsgAck m_clResDataAck = new HMI_MsgAck();
    }

    /// <summary>A tag's name, type code and value; on the wire the value is invariant text.</summary>
    public class MsgDataTagValue
    {
        private static readonly Type[] s_types = { null, typeof(bool), typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(string) };

        public string m_srName = "";
        public ushort m_woType;
        public object m_obVal;

        /// <summary>
        /// The value as exactly the CLR type of the type code (1 bool … 11 double, 12 string); a value
        /// that does not convert, or an unknown code, gives the value unchanged.
        /// </summary>
        public static object ConvertValue(ushort woType, object obVal)
        {
            if (obVal == null || woType == 0 || woType >= s_types.Length)
            {
                return obVal;
            }
            try
            {
                if (woType == 1 && obVal is string text)
                {
                    text = text.Trim();
                    return text == "1" || (text != "0" && bool.Parse(text));
                }
                return Convert.ChangeType(obVal, s_types[woType], CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return obVal;
            }
        }

        public object GetConvertObjValue()
        {
            return ConvertValue(m_woType, m_obVal);
        }

        internal void Write(BinaryWriter bw)
        {
            bw.Write(m_srName ?? "");
            bw.Write(m_woType);
            bw.Write(m_obVal != null);
            if (m_obVal != null)
            {
                bw.Write(m_obVal is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : m_obVal is double d ? d.ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(m_obVal, CultureInfo.InvariantCulture));
            }
        }

        internal static MsgDataTagValue Read(BinaryReader br)
        {
            var tag = new MsgDataTagValue { m_srName = br.ReadString(), m_woType = br.ReadUInt16() };
            tag.m_obVal = br.ReadBoolean() ? br.ReadString() : null;
            return tag;
        }
    }

    internal static class HMI_Data
    {
        public static byte[] Write<T>(List<T> tags, Action<BinaryWriter, T> write)
        {
            return HMI_Static.Block(bw =>
            {
                bw.Write(tags.Count);
                foreach (T tag in tags)
                {
                    write(bw, tag);
                }
            });
        }

        /// <summary>Fills tags anew from the block; a block cut short keeps what was read.</summary>
        public static void Read<T>(byte[] data, List<T> tags, Func<BinaryReader, T> read)
        {
            tags.Clear();
            try
            {
                using (var br = new BinaryReader(new MemoryStream(data ?? new byte[0]), Encoding.UTF8))
                {
                    for (int count = br.ReadInt32(); count > 0; count--)
                    {
                        tags.Add(read(br));
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
        }
    }

    /// <summary>A read: the request names the tags, the response carries their values.</summary>
    public class HMI_MngMsgReadTag
    {
        public class MsgDataTagName
        {
            public string m_srName = "";
        }

        public class ReqData
        {
            public List<MsgDataTagName> m_lsTags = new List<MsgDataTagName>();
        }

        public class ResData
        {
            public List<MsgDataTagValue> m_lsTags = new List<MsgDataTagValue>();
        }

        public ReqData m_clReqData = new ReqData();
        public ResData m_clResData = new ResData();
        public byte[] m_byReqData = new byte[0];
        public byte[] m_byResData = new byte[0];

        public void AllocReqData(uint dwSize)
        {
            m_byReqData = new byte[dwSize];
        }

        public void ClearReqDataTags()
        {
            m_clReqData.m_lsTags.Clear();
        }

        public void AddReqDataTag(string srName)
        {
            m_clReqData.m_lsTags.Add(new MsgDataTagName { m_srName = srName });
        }

        public void SerializeReqData()
        {
            m_byReqData = HMI_Data.Write(m_clReqData.m_lsTags, (bw, tag) => bw.Write(tag.m_srName ?? ""));
        }

        public void DeserializeReqData()
        {
            HMI_Data.Read(m_byReqData, m_clReqData.m_lsTags, br => new MsgDataTagName { m_srName = br.ReadString() });
        }

        public void SerializeResData()
        {
            m_byResData = HMI_Data.Write(m_clResData.m_lsTags, (bw, tag) => tag.Write(bw));
        }

        /// <summary>Values come back typed by their type code.</summary>
        public void DeserializeResData()
        {
            HMI_Data.Read(m_byResData, m_clResData.m_lsTags, br =>
            {
                MsgDataTagValue tag = MsgDataTagValue.Read(br);
                tag.m_obVal = tag.GetConvertObjValue();
                return tag;
            });
        }
    }

    /// <summary>A write: the request carries the tags and their values as text.</summary>
    public class HMI_MngMsgWriteTag
    {
        public class ReqData
        {
            public List<MsgDataTagValue> m_lsTags = new List<MsgDataTagValue>();
        }

        public ReqData m_clReqData = new ReqData();
        public byte[] m_byReqData = new byte[0];

        public void AllocReqData(uint dwSize)
        {
            m_byReqData = new byte[dwSize];
        }

        public void ClearReqDataTag()
        {
            m_clReqData.m_lsTags.Clear();
        }

        public void AddReqDataTag(string srName, ushort woType, object obVal)
        {
            m_clReqData.m_lsTags.Add(new MsgDataTagValue { m_srName = srName, m_woType = woType, m_obVal = obVal });
        }

        public void SerializeReqData()
        {
            m_byReqData = HMI_Data.Write(m_clReqData.m_lsTags, (bw, tag) => tag.Write(bw));
        }

        /// <summary>Values stay text until GetConvertObjValue converts them to the tag's type.</summary>
        public void DeserializeReqData()
        {
            HMI_Data.Read(m_byReqData, m_clReqData.m_lsTags, MsgDataTagValue.Read);
        }
    }
}
