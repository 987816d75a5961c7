using HMI_Base;
using HMI_Container;

namespace HMI_CommonLibrary;

/// <summary>
/// The pages' way to the edge runtime's tags: one shared HMI_Client over HMI_Serv's pipes. Each call
/// is one exchange under the named mutex; the pipes are opened and connected when they are not,
/// and closed after a failed exchange so that the next call starts anew.
/// </summary>
public class EdgeIF
{
    public const int LOG_DEBUG = 0;
    public const int LOG_ERROR = 1;

    /// <summary>How long a connect waits for HMI_Serv, in milliseconds.</summary>
    public const int CONNECT_TIMEOUT = 1000;

    private readonly HMI_Client client = new HMI_Client();
    private readonly ILogger<EdgeIF> logger;

    public EdgeIF(ILogger<EdgeIF> logger)
    {
        this.logger = logger;
    }

    private uint Exchange(Func<uint> exchange)
    {
        using (var mutex = new Mutex(false, HMI_Static.HMI_PIPE_IN_BASE_MUTEX_NAME))
        {
            mutex.WaitOne();
            try
            {
                uint ret = 0;
                if (client.m_clPipeIn?.IsConnected != true || client.m_clPipeOut?.IsConnected != true)
                {
                    client.Dispose();
                    ret = client.Open();
                    if (ret == 0)
                    {
                        ret = client.Connect(CONNECT_TIMEOUT);
                    }
                }
                if (ret == 0)
                {
                    ret = exchange();
                }
                if (ret != 0)
                {
                    LOG(LOG_ERROR, "HMI_Serv exchange failed (0x" + ret.ToString("X8") + ") " + client.m_srLastMsg);
                    client.Dispose();
                }
                return ret;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }
    }

    /// <summary>The tag's value, typed by its type code, which comes back in type; null when it cannot be read.</summary>
    public object GetTag(string name, ref ushort type)
    {
        MsgDataTagValue tag = GetTags(new List<string> { name })?.Find(t => t.m_srName == name);
        type = tag?.m_woType ?? 0;
        return tag?.m_obVal;
    }

    /// <summary>The tags that could be read, or null when the exchange failed.</summary>
    public List<MsgDataTagValue> GetTags(List<string> names)
    {
        List<MsgDataTagValue> tags = null;
        Exchange(() =>
        {
            client.AddReqReadTagDataTags(names);
            uint ret = client.EntryReadTag();
            tags = ret == 0 ? new List<MsgDataTagValue>(client.m_clMngMsgReadTag.m_clResData.m_lsTags) : null;
            return ret;
        });
        return tags;
    }

    /// <summary>Writes the value, given as type (a tag type code); HMI_Serv converts it to the tag's type. 0 or the error code.</summary>
    public int SetTag(string name, int type, object value)
    {
        return (int)Exchange(() =>
        {
            client.AddReqWriteTagDataTag(name, (ushort)type, value);
            return client.EntryWriteTag();
        });
    }

    public void LOG(int level, string text)
    {
        if (level == LOG_ERROR)
        {
            logger.LogError(text);
        }
        else
        {
            logger.LogDebug(text);
        }
    }
}
