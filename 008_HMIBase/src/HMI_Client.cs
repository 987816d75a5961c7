/*
 * Exchanges tag messages with a named-pipe server on the local machine over two pipes: tag reads
 * use m_clPipeIn and tag writes use m_clPipeOut. A caller opens the pipes, connects them with a
 * timeout, fills a tag list, then runs EntryReadTag or EntryWriteTag. Each exchange sends a head,
 * waits for its ack, sends the data and waits for its ack; a read then receives a response head
 * and data and acknowledges both. Each step reports a uint code, 0 meaning success, and the first
 * failing step ends the exchange, leaving its code in m_dwLastErr and its text in m_srLastMsg.
 */
using HMI_Container;
using System.IO.Pipes;

#region 親プロセスより情報取得クラス

// Namespace
namespace HMI_Base
{
    public class HMI_Client
    {
        #region <<< データ項目 >>>

        /// <summary>
        /// Code of the most recent operation, 0 on success. Small codes come from the pipe checks
        /// (1, 2, 5, 6, 7), 0x1001 from an empty read, and others from exception HResults or ack
        /// judgements.
        /// </summary>
        public uint m_dwLastErr;

        /// <summary>
        /// Used in both directions for the whole read-tag exchange, request and response. It is
        /// null until OpenIn and becomes null again after CloseIn.
        /// </summary>
        public NamedPipeClientStream? m_clPipeIn;

        /// <summary>
        /// Used in both directions for the write-tag exchange. It is null until OpenOut and becomes
        /// null again after CloseOut.
        /// </summary>
        public NamedPipeClientStream? m_clPipeOut;

        /// <summary>
        /// Holds the heads and acks of the read-tag exchange, rewritten on each EntryReadTag.
        /// Afterwards the response head still holds the last message number and data size.
        /// </summary>
        public HMI_MngMsg m_clMngMsgIn;

        /// <summary>
        /// Holds the tag names to request and, after EntryReadTag gets its data, the response data
        /// deserialized from m_byResData.
        /// </summary>
        public HMI_MngMsgReadTag m_clMngMsgReadTag;

        /// <summary>
        /// Holds the heads and acks of the write-tag exchange on m_clPipeOut, the counterpart of
        /// m_clMngMsgIn.
        /// </summary>
        public HMI_MngMsg? m_clMngMsgOut;

        public HMI_MngMsgWriteTag? m_clMngMsgWriteTag;

        /// <summary>
        /// Text for m_dwLastErr. Failing exchange steps prefix it with a bracketed tag that names
        /// the step, such as [Recv ReqReadTag HeadAck].
        /// </summary>
        public string m_srLastMsg = "";

        #endregion <<< データ項目 >>>

        #region <<< 特殊メソッド >>>

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HMI_Client()
        {
            // 初期化
            m_clMngMsgIn = new HMI_MngMsg();
            m_clMngMsgReadTag = new HMI_MngMsgReadTag();

            m_clMngMsgOut = new HMI_MngMsg();
            m_clMngMsgWriteTag = new HMI_MngMsgWriteTag();
        }

        #endregion コンストラクタ

        #region デストラクタ

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~HMI_Client()
        {
            // Runs Dispose when the object is collected, which closes any pipe still open. A pipe
            // that is already closed leaves code 5 in m_dwLastErr.
            Dispose();
        }

        #endregion デストラクタ

        #endregion <<< <<< 特殊メソッド >>>

        #region <<< 内部処理メソッド >>>

        #region OpenPipe

        /// <summary>
        /// Creates the client stream for srName on the local machine (".") without connecting it;
        /// ConnectPipe does that later. If the reference already holds a stream, it returns code 1,
        /// so a pipe must be closed before it can be opened again.
        /// </summary>
        public void OpenPipe(string srName, ref NamedPipeClientStream? clPipe, ref uint dwRet, ref string srMsg)
        {
            dwRet = 0;
            srMsg = "";

            try
            {
                if (clPipe != null)
                {
                    dwRet = 1;
                    srMsg = "Already create pipe. " + srName;

                    return;
                }

                // PipeOptions.Asynchronous opens the handle for overlapped I/O. The
                // token-cancelled ReadAsync in ReadPipeClientWithCancel relies on this to stop a
                // waiting read.
                clPipe = new NamedPipeClientStream(
                    ".",
                    srName,
                    PipeDirection.InOut,
                    PipeOptions.Asynchronous
                );

            }
            catch (Exception clExp)
            {
                // A negative HResult becomes a code at or above 0x80000000. For example,
                // -2146232800 becomes 0x80131620, so it cannot clash with the small codes set
                // above.
                dwRet = (uint)clExp.HResult;
                srMsg = clExp.Message;
            }
        }

        #endregion OpenPipe

        #region ClosePipe

        /// <summary>
        /// Closes the stream and nulls the caller's reference, which is what lets OpenPipe create
        /// it again. A null reference gives code 5 and nothing else happens.
        /// </summary>
        private void ClosePipe(ref NamedPipeClientStream? clPipe, ref uint dwRet, ref string srMsg)
        {
            dwRet = 0;
            srMsg = "";

            if (clPipe == null)
            {
                dwRet = 5;
                srMsg = "Already close pipe. ";

                return;
            }

            clPipe.Close();
            clPipe = null;
        }

        #endregion ClosePipe

        #region ConnectPipe

        /// <summary>
        /// Connects a created stream, waiting at most inTout milliseconds. It returns code 2 if the
        /// stream was never created and 6 if it is already connected. When the wait runs out,
        /// Connect throws TimeoutException, whose HResult becomes the code.
        /// </summary>
        private void ConnectPipe(ref NamedPipeClientStream? clPipe, int inTout, ref uint dwRet, ref string srMsg)
        {
            dwRet = 0;
            srMsg = "";

            try
            {
                if (clPipe == null)
                {
                    dwRet = 2;
                    srMsg = "Not create pipe.";

                    return;
                }

                if (clPipe.IsConnected)
                {
                    dwRet = 6;
                    srMsg = "Already connect pipe.";

                    return;
                }

                clPipe.Connect(inTout);

            }
            catch (Exception ex)
            {
                dwRet = (uint)ex.HResult;
                srMsg = ex.Message;
            }
        }

        #endregion ConnectPipe

        #region WritePipe

        /// <summary>
        /// Checks that the stream exists (code 2) and is connected (code 7) before sending. The
        /// whole array goes out in one Write call, and a failing write comes back as the
        /// exception's HResult.
        /// </summary>
        private void WritePipe(ref NamedPipeClientStream? clPipe, byte[] byData, ref uint dwRet, ref string srMsg)
        {
            dwRet = 0;
            srMsg = "";

            try
            {
                if (clPipe == null)
                {
                    dwRet = 2;
                    srMsg = "Not create pipe.";

                    return;
                }

                if (!clPipe.IsConnected)
                {
                    dwRet = 7;
                    srMsg = "Not connect pipe.";

                    return;
                }

                //送信
                clPipe.Write(byData);
            }
            catch (Exception  clExp)
            {
                dwRet = (uint)clExp.HResult;
                srMsg = clExp.Message;
            }
        }

        #endregion WritePipe

        #region ReadPipe

        /// <summary>
        /// Collects one message in 1024-byte chunks: size bytes when size is given (a data block,
        /// whose size its head tells), else up to a short chunk. Reading also stops on end of
        /// stream, or after timeoutMilliseconds without data.
        /// </summary>
        public static byte[] ReadPipeClientWithCancel(NamedPipeClientStream? pipeClient, int size = 0)
        {
            using MemoryStream ms = new MemoryStream();
            // Chunk buffer; its length of 1024 is also the threshold for the end-of-message test
            // when no size is given.
            byte[] buffer = new byte[1024];

            // pipeClient must not be null, and ReadPipe checks this first. If the pipe is or
            // becomes disconnected, the loop ends and the bytes collected so far are returned, as
            // an empty array when none arrived.
            while (pipeClient.IsConnected)
            {
                int bytesRead;
                // The wait is bounded by cancelling the read itself, so that no read is left
                // pending to consume bytes meant for the next message.
                using var cts = new CancellationTokenSource(timeoutMilliseconds);
                try
                {
                    // With a size, each read asks for no more than the bytes still missing, so no
                    // bytes of a following message are taken. For size 2500 the requests are 1024,
                    // 1024 and 452, after which ms.Length is 2500 and the loop stops.
                    bytesRead = pipeClient.ReadAsync(buffer, 0, size > 0 ? (int)Math.Min(buffer.Length, size - ms.Length) : buffer.Length, cts.Token).GetAwaiter().GetResult();
                    // Zero bytes means the server closed its end of the pipe.
                    if (bytesRead <= 0)
                    {
                        break;
                    }
                    ms.Write(buffer, 0, bytesRead);
                }
                catch (OperationCanceledException)
                {
                    // A timeout keeps the bytes already collected. ReadPipe turns the result into
                    // code 0x1001 only when no bytes arrived.
                    Console.WriteLine("Read operation timed out.");
                    break;
                }

                // Without a size, a chunk smaller than the buffer is taken as the end of the
                // message. This depends on the host sending each message in a single write.
                if (size > 0 ? ms.Length >= size : bytesRead < buffer.Length)
                {
                    // Example without a size: chunks of 1024 and then 300 bytes give a 1324-byte
                    // message. A message of exactly 1024 bytes is returned only after the next
                    // read waits the full timeout and is cancelled.
                    break;
                }
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Reads one message into byData through ReadPipeClientWithCancel, after the same stream
        /// checks as WritePipe. When size is above 0, it is the exact byte count to collect. byData
        /// is replaced only when the checks pass, so after code 2 or 7 it still holds the previous
        /// message.
        /// </summary>
        private void ReadPipe(ref NamedPipeClientStream? clPipe, ref byte[] byData, ref uint dwRet, ref string srMsg, int size = 0)
        {
            dwRet = 0;
            srMsg = "";

            try
            {
                if (clPipe == null)
                {
                    dwRet = 2;
                    srMsg = "Not create pipe.";

                    return;
                }

                if (!clPipe.IsConnected)
                {
                    dwRet = 7;
                    srMsg = "Not connect pipe.";

                    return;
                }

                //受信

                byData = ReadPipeClientWithCancel(clPipe, size);

                // An empty result comes from a timeout with no data, from end of stream, or from a
                // disconnect before any byte arrived. It is reported as 0x1001 rather than 0.
                if (byData.Length == 0)
                {
                    dwRet = 0x1001;
                    srMsg = "データの取得に失敗しました。";
                }
            }
            catch (Exception clExp)
            {
                dwRet = (uint)clExp.HResult;
                srMsg = clExp.Message;
            }
        }

        #endregion ReadPipe

        #endregion <<< <<< 内部処理メソッド 


        #region <<< 外部処理メソッド >>>

        /// <summary>
        /// Closes both pipes. Each ClosePipe call resets and then rewrites m_dwLastErr, so the
        /// value left afterwards reflects the out pipe only.
        /// </summary>
        public void Dispose()
        {
            ClosePipe(ref m_clPipeIn, ref m_dwLastErr, ref m_srLastMsg);
            ClosePipe(ref m_clPipeOut, ref m_dwLastErr, ref m_srLastMsg);
        }

        /// <summary>
        /// Creates the in pipe and then the out pipe, stopping at the first failure. If the out
        /// pipe fails, the in pipe stays created, and a later Open returns code 1 from it until it
        /// is closed.
        /// </summary>
        public uint Open()
        {
            string srMsg = "";

            m_dwLastErr = OpenIn(ref srMsg);
            if (m_dwLastErr != 0)
            {
                return m_dwLastErr;
            }

            m_dwLastErr = OpenOut(ref srMsg);

            return m_dwLastErr;
        }

        public uint OpenIn(ref string srMsg)
        {
            OpenPipe(HMI_Static.HMI_PIPE_IN_NAME, ref m_clPipeIn, ref m_dwLastErr, ref m_srLastMsg);

            return m_dwLastErr;
        }

        public uint OpenOut(ref string srMsg)
        {
            OpenPipe(HMI_Static.HMI_PIPE_OUT_NAME, ref m_clPipeOut, ref m_dwLastErr, ref m_srLastMsg);

            return m_dwLastErr;
        }

        /// <summary>
        /// Closes both pipes; if the in pipe was already closed (code 5), that code is returned.
        /// </summary>
        public uint Close()
        {
            // CloseIn's code is saved before CloseOut runs, because CloseOut resets m_dwLastErr.
            // The out pipe's code is returned only when the in pipe closed with 0.
            uint dwIn = CloseIn();

            m_dwLastErr = CloseOut();
            if (dwIn != 0)
            {
                m_dwLastErr = dwIn;
            }

            return m_dwLastErr;
        }

        public uint CloseIn()
        {
            ClosePipe(ref m_clPipeIn, ref m_dwLastErr, ref m_srLastMsg);

            return m_dwLastErr;
        }

        public uint CloseOut()
        {
            ClosePipe(ref m_clPipeOut, ref m_dwLastErr, ref m_srLastMsg);

            return m_dwLastErr;
        }

        /// <summary>
        /// Connects the in pipe and then the out pipe, each waiting up to inTout milliseconds. If
        /// the out pipe fails, the in pipe stays connected, and a repeated Connect stops at once
        /// with code 6 from it.
        /// </summary>
        public uint Connect(int inTout)
        {
            ConnectPipe(ref m_clPipeIn, inTout, ref m_dwLastErr, ref m_srLastMsg);
            if (m_dwLastErr != 0)
            {
                return m_dwLastErr;
            }

            ConnectPipe(ref m_clPipeOut, inTout, ref m_dwLastErr, ref m_srLastMsg);

            return m_dwLastErr;
        }

        /// <summary>
        /// Unlike Connect, this writes the message to the caller's srMsg and leaves m_srLastMsg
        /// unchanged. The code still goes to m_dwLastErr.
        /// </summary>
        public uint ConnectIn(int inTout, ref string srMsg)
        {
            ConnectPipe(ref m_clPipeIn, inTout, ref m_dwLastErr, ref srMsg);

            return m_dwLastErr;
        }

        public uint ConnectOut(int inTout, ref string srMsg)
        {
            ConnectPipe(ref m_clPipeOut, inTout, ref m_dwLastErr, ref srMsg);

            return m_dwLastErr;
        }

        /// <summary>
        /// Replaces the request list with this single tag, so the next EntryReadTag asks for just
        /// that name.
        /// </summary>
        public void AddReqReadTagDataTag(string srName)
        {
            m_clMngMsgReadTag.ClearReqDataTags();
            m_clMngMsgReadTag.AddReqDataTag(srName);
        }

        /// <summary>
        /// Replaces the request list with every name in Names, in list order. An empty list leaves
        /// no tags requested.
        /// </summary>
        public void AddReqReadTagDataTags(List<string> Names)
        {
            m_clMngMsgReadTag.ClearReqDataTags();
            foreach (string tagName in Names)
            {
                m_clMngMsgReadTag.AddReqDataTag(tagName);
            }

        }

        public void ClearReqReadTagData()
        {
            m_clMngMsgReadTag.ClearReqDataTags();
        }

        /// <summary>
        /// Runs a full read-tag exchange on the in pipe. On 0 the requested values are in
        /// m_clMngMsgReadTag; otherwise m_dwLastErr and m_srLastMsg name the failing step.
        /// </summary>
        public uint EntryReadTag()
        {
            EntryReqReadTag(ref m_dwLastErr, ref m_srLastMsg);
            if (m_dwLastErr != 0)
            {
                return m_dwLastErr;
            }

            EntryResReadTag(ref m_dwLastErr, ref m_srLastMsg);

            return m_dwLastErr;
        }

        /// <summary>
        /// Limits each single ReadAsync in ReadPipeClientWithCancel, not a whole message. A new
        /// token is made for each chunk, so a message that arrives in three slow chunks may take
        /// close to three seconds.
        /// </summary>
        public const int timeoutMilliseconds = 1000;

        /// <summary>
        /// Runs this order on m_clPipeIn: send the request head, then read and judge its ack; send
        /// the request data, then read and judge its ack; take the response head and answer it with
        /// an ack; read the response data and answer it with an ack. Each step's code goes to
        /// dwSend. The first nonzero code is copied to dwRet with a step tag, and the method ends.
        /// </summary>
        private void EntryReqReadTag(ref uint dwRet, ref string srMsg)
        {
            uint dwSend = 0;
            string srSendMsg = "";
            int inJudge = 0;
            dwRet = 0;
            srMsg = "";

            // ReadReqData シリアライズ
            m_clMngMsgReadTag.SerializeReqData();

            // ReadReqHead シリアライズ
            m_clMngMsgIn.m_clReqHead.UpdateHead(
                (ushort)E_HMI_MSGTYPE.E_HMI_MSGTYPE_READTAG_REQDATA,
                (uint)m_clMngMsgReadTag.m_byReqData.Length);

            // The head is serialized only after UpdateHead has set its type and the byte length of
            // the request data. The data must therefore be serialized first, or the head would
            // carry the length of the previous data.
            m_clMngMsgIn.m_clReqHead.SerializeHead();


            // **REQ データ送信：Head
            WritePipe(ref m_clPipeIn, m_clMngMsgIn.m_clReqHead.m_byHead, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ReqReadTag Head]" + srSendMsg; return; }

            // **REQ データ受信：Head Ack
            ReadPipe(ref m_clPipeIn, ref m_clMngMsgIn.m_clReqHeadAck.m_byAck, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ReqReadTag HeadAck]" + srSendMsg; return; }

            // ReadReqHeadAck デシリアライズ
            m_clMngMsgIn.m_clReqHeadAck.DeserializeAck();

            // JUDGE
            inJudge = m_clMngMsgIn.m_clReqHeadAck.JudgeAck();
            // Each ack gets two separate checks: first a nonzero result from JudgeAck, then a
            // nonzero m_dwStatus carried in the ack. Whichever is found first becomes the returned
            // code.
            if (inJudge != 0) { dwRet = (uint)inJudge; srMsg = "[Judge ReqReadTag HeadAck] ErrCode[" + dwRet.ToString() + "]"; return; }
            if (m_clMngMsgIn.m_clReqHeadAck.m_clAck.m_dwStatus != 0)
            {
                dwRet = m_clMngMsgIn.m_clReqHeadAck.m_clAck.m_dwStatus;
                srMsg = "[Judge ReqReadTag HeadAck] ErrCode[" + dwRet.ToString() + "]";
                return;
            }

            // **REQ データ送信：Data
            WritePipe(ref m_clPipeIn, m_clMngMsgReadTag.m_byReqData, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ReqReadTag Data]" + srSendMsg; return; }



            // *REQ データ受信：Data Ack
            ReadPipe(ref m_clPipeIn, ref m_clMngMsgIn.m_clReqDataAck.m_byAck, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ReqReadTag DataAck]" + srSendMsg; return; }

            // ReqDataAck デシリアライズ
            m_clMngMsgIn.m_clReqDataAck.DeserializeAck();

            // JUDGE
            inJudge = m_clMngMsgIn.m_clReqDataAck.JudgeAck();
            if (inJudge != 0) { dwRet = (uint)inJudge; srMsg = "[Judge ReqReadTag HeadAck] ErrCode[" + dwRet.ToString() + "]"; return; }
            if (m_clMngMsgIn.m_clReqDataAck.m_clAck.m_dwStatus != 0)
            {
                dwRet = m_clMngMsgIn.m_clReqDataAck.m_clAck.m_dwStatus;
                srMsg = "[Judge ReqReadTag HeadAck] ErrCode[" + dwRet.ToString() + "]";
                return;
            }

            //
            // RES
            //


            // ReadResHead シリアライズ
            m_clMngMsgIn.m_clResHead.SerializeHead();

            //
            // *RES データ受信：Head
            //
            // The host sends the head right after the data ack, so it may have come with the ack.
            if (m_clMngMsgIn.m_clReqDataAck.m_byNext.Length != 0)
            {
                m_clMngMsgIn.m_clResHead.m_byHead = m_clMngMsgIn.m_clReqDataAck.m_byNext;
            }
            else
            {
                // Otherwise the head is read on its own. Since no size is given, the read ends at
                // the first chunk under 1024 bytes.
                ReadPipe(ref m_clPipeIn, ref m_clMngMsgIn.m_clResHead.m_byHead, ref dwSend, ref srSendMsg);
            }
            // When the head came with the ack, dwSend still holds 0 from the data ack step. This
            // check can therefore fail only after a separate read.
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ResReadTag Head]" + srSendMsg; return; }

            // ReadResHead デシリアライズ
            m_clMngMsgIn.m_clResHead.DeserializeHead();

            // JUDGE
            inJudge = m_clMngMsgIn.m_clResHead.JudgeHead();
            // The head ack carries the response's message number and the judge result. It is sent
            // before inJudge is checked, so the server learns of a rejected head even though the
            // exchange then ends.
            m_clMngMsgIn.m_clResHeadAck.UpdateAck(m_clMngMsgIn.m_clResHead.m_clHead.m_woMsgNo, (uint)inJudge);

            // ReadResHeadAck シリアライズ
            m_clMngMsgIn.m_clResHeadAck.SerializeAck();

            // RES データ送信：Head Ack
            WritePipe(ref m_clPipeIn, m_clMngMsgIn.m_clResHeadAck.m_byAck, ref dwSend, ref srSendMsg);
            // The judge result is tested before the send result, so a rejected head is reported
            // with its judge code even if sending the ack also failed.
            if (inJudge != 0) { dwRet = (uint)inJudge; srMsg = "[Judge ReqReadTag HeadAck] ErrCode[" + dwRet.ToString() + "]"; return; }
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ResReadTag HeadAck]" + srSendMsg; return; }

            //
            // *RES データ受信：Data
            //

            // RES データ受信：Data
            ReadPipe(ref m_clPipeIn, ref m_clMngMsgReadTag.m_byResData, ref dwSend, ref srSendMsg, (int)m_clMngMsgIn.m_clResHead.m_clHead.m_dwDataSize);
            // The data read above is bounded by m_dwDataSize from the response head, so it stops
            // at the exact length even beyond 1024 bytes. A size of 0 falls back to the
            // end-of-message test used when no size is given.
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ResReadTag Data]" + srSendMsg; return; }

            // ReadResData デシリアライズ
            m_clMngMsgReadTag.DeserializeResData();
            // inJudge is always 0 here, because a nonzero value returned above. The data ack
            // therefore reports status 0 with the response's message number.
            m_clMngMsgIn.m_clResDataAck.UpdateAck(m_clMngMsgIn.m_clResHead.m_clHead.m_woMsgNo, (uint)inJudge);

            // ReadResDataAck シリアライズ
            m_clMngMsgIn.m_clResDataAck.SerializeAck();

            // RES データ送信：Data
            WritePipe(ref m_clPipeIn, m_clMngMsgIn.m_clResDataAck.m_byAck, ref dwSend, ref srSendMsg);
            // If sending the data ack fails, the deserialized response data is still in
            // m_clMngMsgReadTag, even though the code is nonzero.
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ResReadTag DataAck]" + srSendMsg; return; }
        }
    

        private void EntryResReadTag(ref uint dwRet, ref string srMsg)
        {
            uint dwSend = 0;
            string srSendMsg = "";
            dwRet = 0;
            srMsg = "";

            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ResReadTag Head]" + srSendMsg; return; }

            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ResReadTag HeadAck]" + srSendMsg; return; }

            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ResReadTag Data]" + srSendMsg; return; }

            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ResReadTag DataAck]" + srSendMsg; return; }
        }

        /// <summary>
        /// Replaces the write list with one tag: its name, the type code woType and the value
        /// object val.
        /// </summary>
        public void AddReqWriteTagDataTag(string srName, ushort woType, object val)
        {
            m_clMngMsgWriteTag.ClearReqDataTag();
            m_clMngMsgWriteTag.AddReqDataTag(srName, woType, val);
        }

        /// <summary>
        /// Replaces the write list with every entry of tags, in list order.
        /// </summary>
        public void AddReqWriteTagDataTags(List<MsgDataTagValue> tags)
        {
            m_clMngMsgWriteTag.ClearReqDataTag();
            foreach (MsgDataTagValue tag in tags)
            {
                m_clMngMsgWriteTag.AddReqDataTag(tag.m_srName, tag.m_woType, tag.m_obVal);
            }

        }

        /// <summary>
        /// Returns after the data ack arrives; an ack that is malformed or reports a failure is
        /// returned as the error code.
        /// </summary>
        public uint EntryWriteTag()
        {
            EntryReqWriteTag(ref m_dwLastErr, ref m_srLastMsg);

            return m_dwLastErr;
        }

        /// <summary>
        /// Follows the same request steps as EntryReqReadTag, but on m_clPipeOut with the write-tag
        /// message type and m_clMngMsgOut. No response head or data follows, so the exchange ends
        /// with the judged data ack.
        /// </summary>
        private void EntryReqWriteTag(ref uint dwRet, ref string srMsg)
        {
            uint dwSend = 0;
            string srSendMsg = "";
            int inJudge = 0;
            dwRet = 0;
            srMsg = "";

            // ReadReqData シリアライズ
            m_clMngMsgWriteTag.SerializeReqData();

            // ReadReqHead シリアライズ
            m_clMngMsgOut.m_clReqHead.UpdateHead(
                (ushort)E_HMI_MSGTYPE.E_HMI_MSGTYPE_WRITETAG_REQDATA,
                (uint)m_clMngMsgWriteTag.m_byReqData.Length);

            // As for reads, the data is serialized before the head so that the head carries its
            // current length.
            m_clMngMsgOut.m_clReqHead.SerializeHead();


            // **REQ データ送信：Head
            WritePipe(ref m_clPipeOut, m_clMngMsgOut.m_clReqHead.m_byHead, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ReqWriteTag Head]" + srSendMsg; return; }

            // **REQ データ受信：Head Ack
            ReadPipe(ref m_clPipeOut, ref m_clMngMsgOut.m_clReqHeadAck.m_byAck, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ReqWriteTag HeadAck]" + srSendMsg; return; }

            // ReadReqHeadAck デシリアライズ
            m_clMngMsgOut.m_clReqHeadAck.DeserializeAck();

            // JUDGE
            inJudge = m_clMngMsgOut.m_clReqHeadAck.JudgeAck();
            if (inJudge != 0) { dwRet = (uint)inJudge; srMsg = "[Judge ReqWriteTag HeadAck] ErrCode[" + dwRet.ToString() + "]"; return; }
            if (m_clMngMsgOut.m_clReqHeadAck.m_clAck.m_dwStatus != 0)
            {
                dwRet = m_clMngMsgOut.m_clReqHeadAck.m_clAck.m_dwStatus;
                srMsg = "[Judge ReqWriteTag HeadAck] ErrCode[" + dwRet.ToString() + "]";
                return;
            }

            // **REQ データ送信：Data
            WritePipe(ref m_clPipeOut, m_clMngMsgWriteTag.m_byReqData, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Send ReqWriteTag Data]" + srSendMsg; return; }

            // *REQ データ受信：Data Ack
            ReadPipe(ref m_clPipeOut, ref m_clMngMsgOut.m_clReqDataAck.m_byAck, ref dwSend, ref srSendMsg);
            if (dwSend != 0) { dwRet = dwSend; srMsg = "[Recv ReqWriteTag DataAck]" + srSendMsg; return; }

            // ReqDataAck デシリアライズ
            m_clMngMsgOut.m_clReqDataAck.DeserializeAck();

            // JUDGE
            inJudge = m_clMngMsgOut.m_clReqDataAck.JudgeAck();
            // The data ack is the last step. A zero JudgeAck result and zero status leave dwRet at
            // the 0 set at the start.
            if (inJudge != 0) { dwRet = (uint)inJudge; srMsg = "[Judge ReqWriteTag DataAck] ErrCode[" + dwRet.ToString() + "]"; return; }
            if (m_clMngMsgOut.m_clReqDataAck.m_clAck.m_dwStatus != 0)
            {
                dwRet = m_clMngMsgOut.m_clReqDataAck.m_clAck.m_dwStatus;
                srMsg = "[Judge ReqWriteTag DataAck] ErrCode[" + dwRet.ToString() + "]";
                return;
            }

        }



        #endregion <<< 外部処理メソッド 
    }
}
#endregion 親プロセスより情報取得クラス
