/*
 * Runs an edge-framework service that answers tag reads and applies tag writes for local clients
 * over two named pipes. InitService registers MsgHandler as the framework callback, loads property
 * tags into STATE and starts three loops. ThreadInService serves read-tag requests on the input
 * pipe, ThreadOutService applies write-tag requests from the output pipe, and ThreadAutoCycle
 * refreshes properties and indicator tags every Cycle milliseconds. Start and pause messages flip
 * STATE.Run, which both pipe loops check before each exchange, and each exchange is a stage
 * machine of heads, acks and data blocks received through ReadPipeWithCancel. Release closes the
 * pipes and cancels the loops.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using RTedge;

using HMI_Container;

namespace EdgeCode
{
    /// <summary>
    /// Holds one service instance: the framework API, its state and constants, the two pipe servers
    /// and the message containers they fill. Framework callbacks arrive through MsgHandler while
    /// three background loops run, so STATE is read and written from several threads; only
    /// MsgHandler takes WMLOCK.
    /// </summary>
    public class edgeCode
    {
        /// <summary>
        /// Framework API object. InitService passes MsgHandler to it through EgInit, and every tag
        /// read, tag write and property read in this class goes through it.
        /// </summary>
        public edge_API EGAPI;
        /// <summary>
        /// Shared runtime state. StartService, PauseService and KillService change Run and State,
        /// GetProperty refreshes Mode and Cycle, the pipe loops set Error, and UpdateIndicator
        /// publishes State, Run, Live and Error as tags.
        /// </summary>
        public MYSTATE STATE;
        /// <summary>
        /// Tag names and defaults. SET_EDGECONST fills it from the framework's service name in
        /// InitService, and LOG falls back to a fixed name while SERVICENAME is null or empty.
        /// </summary>
        public EDGECONST EGCONST;
        /// <summary>
        /// Cancellation sources for the three loops. InitService creates each one just before
        /// starting its loop, and Release cancels and drops them. ThreadAutoCycle checks its token
        /// only before each pass. The pipe loops also pass theirs to WaitForConnectionAsync and
        /// WriteAsync, but not to ReadPipeWithCancel, whose reads end only on data, disconnect or
        /// the timeout.
        /// </summary>
        private CancellationTokenSource mThreadAutoTS;
        private CancellationTokenSource mThreadInServiceTS;
        private CancellationTokenSource mThreadOutServiceTS;

        // 名前付きパイプの宣言
        public NamedPipeServerStream m_clPipeIn;
        /// <summary>
        /// Server ends of the two pipes, each owned by its service loop. A null field means the
        /// next exchange creates a fresh instance. A connected one is reused, so a client may send
        /// many requests over one connection until a stage reaches Disconnect.
        /// </summary>
        public NamedPipeServerStream m_clPipeOut;

        /// <summary>
        /// Head and ack buffers for the input pipe. The object lives as long as the service, so
        /// anything left in it, such as leftover bytes of the last data ack, carries into the next
        /// exchange.
        /// </summary>
        public HMI_MngMsg m_clMngMsgIn;    // Container格納用 
        /// <summary>
        /// Head and ack buffers for the output pipe, used only by ThreadOutService.
        /// </summary>
        public HMI_MngMsg m_clMngMsgOut;    // Container格納用 
        /// <summary>
        /// Request tag names and response tag values of read-tag exchanges on the input pipe.
        /// </summary>
        public HMI_MngMsgReadTag m_clMngMsgReadTag;// Container格納用 
        /// <summary>
        /// Tag names and values received in write-tag exchanges on the output pipe.
        /// </summary>
        public HMI_MngMsgWriteTag m_clMngMsgWriteTag;// Container格納用 

        /// <summary>
        /// Signature of a shutdown hook that takes no arguments.
        /// </summary>
        public delegate void CallbackMainClose();
        /// <summary>
        /// Optional shutdown hook. When it is set, a stop request calls it instead of KillService,
        /// and it runs while MsgHandler holds WMLOCK.
        /// </summary>
        public CallbackMainClose mInstMainClose;

        // 他のタスクから本クラスのメンバ関数等へ安全にアクセスできるようにロックを用意
        // 他タスクからスレッドセーフにしたいメンバ関数等はthis.WMLOCKで囲っておくと安全
        private object WMLOCK = new object();

        // パイプの設定
        public const int m_inStagePipeCntMax = 100;
        /// <summary>
        /// Ten minutes. Each ReadPipeWithCancel call starts its own timer with this value, so the
        /// limit covers a whole head, ack or data block, not a single ReadAsync. When the timer
        /// expires, the read returns an empty array and the calling stage treats that as a failed
        /// receive.
        /// </summary>
        public const int timeoutMilliseconds = 600000; // パイプ読み込み待ち受けのタイムアウト

        /// <summary>
        /// Stages of one pipe exchange. With no failures, the input side takes fourteen steps:
        /// Create, Connect, RecvReqHead, JudgeReqHead, SendReqHeadAck, RecvReqDataReadTag,
        /// SendReqDataAck, MakeResReadTag, SendResHead, RecvResHeadAck, JudgeResHeadAck,
        /// SendResData, RecvResDataAck and JudgeResDataAck. The output side takes seven steps
        /// through RecvReqDataWriteTag and stops after SendReqDataAck. Disconnect is the shared
        /// error exit.
        /// </summary>
        public enum StagePipe
        {
            None = 0,
            Create,
            Connect,
            RecvReqHead,
            JudgeReqHead,
            SendReqHeadAck,
            RecvReqDataReadTag,
            RecvReqDataWriteTag,
            SendReqDataAck,
            JudgeReqDataAck,
            MakeResReadTag,
            MakeResWriteTag,
            SendResHead,
            RecvResHeadAck,
            JudgeResHeadAck,
            SendResData,
            RecvResDataAck,
            JudgeResDataAck,
            Disconnect
        }

        /// <summary>
        /// Builds the API, state and constant objects and the empty message containers. No pipe,
        /// semaphore or loop exists until InitService runs.
        /// </summary>
        public edgeCode()
        {
            EGAPI = new edge_API();
            STATE = new MYSTATE();
            EGCONST = new EDGECONST();

            // 本Serviceだったら、サーバとして動作 = 受け取り側
            this.m_clMngMsgIn = new HMI_MngMsg();

            // Service以外であれば
            // 他ServiceへIPCするためにIPCクライアントを用意
            this.m_clMngMsgOut = new HMI_MngMsg();

            // 送信データ格納用
            this.m_clMngMsgReadTag = new HMI_MngMsgReadTag();
            this.m_clMngMsgWriteTag = new HMI_MngMsgWriteTag();
        }

        /// <summary>
        /// Tears the service down by closing both pipes, signalling the three loops to stop and
        /// disposing the kick semaphores. It does not wait for the loops to end. Any exception
        /// skips the remaining steps and is only logged.
        /// </summary>
        public void Release()
        {
            try
            {
                // ClosePipe nulls each field. A pipe loop that is still running therefore creates
                // a new pipe at its next exchange unless it sees its cancellation first.
                this.ClosePipe(ref this.m_clPipeIn);
                this.ClosePipe(ref this.m_clPipeOut);

                // Cancel only raises the flag; each loop leaves when it next observes its token.
                if (this.mThreadInServiceTS != null)
                {
                    this.mThreadInServiceTS.Cancel();
                    this.mThreadInServiceTS = null;
                }
                if (this.mThreadOutServiceTS != null)
                {
                    this.mThreadOutServiceTS.Cancel();
                    this.mThreadOutServiceTS = null;
                }
                if (this.mThreadAutoTS != null)
                {
                    this.mThreadAutoTS.Cancel();
                    this.mThreadAutoTS = null;
                }
                // Disposed but left in STATE, so a kick arriving afterwards fails inside KickInput
                // or KickOutput and is logged there.
                if (this.STATE.hInTrigSem != null)
                {
                    this.STATE.hInTrigSem.Dispose();
                }
                if (this.STATE.hOutTrigSem != null)
                {
                    this.STATE.hOutTrigSem.Dispose();
                }
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Framework callback registered in InitService. messNo picks the action: a stop request,
        /// 102 to start, 103 to pause, and 104 to kick the input and/or output side according to
        /// Mode. Any other number does nothing and returns 0, and an exception returns -1;
        /// otherwise the return value is the called method's result.
        /// </summary>
        public int MsgHandler(string senderName, int messNo, byte[] paramArray)
        {
            int result = 0;

            try
            {
                // Serializes framework messages against each other; the background loops read
                // STATE without this lock.
                lock (this.WMLOCK)
                {
                    switch (messNo)
                    {
                        // With a hook installed, the hook alone handles the stop and result stays
                        // 0; KillService runs only when no hook is set.
                        case (int)EDGE_API.ServiceResult.StopRequest:	// EdgeMsg.MSG_FW_KILL
                            if (this.mInstMainClose != null)
                            {
                                mInstMainClose();
                            }
                            else
                            {
                                result = this.KillService();
                            }
                            break;

                        case 102:	// EdgeMsg.MSG_FW_START
                            result = this.StartService();
                            break;

                        case 103:	// EdgeMsg.MSG_FW_PAUSE
                            result = this.PauseService();
                            break;

                        // Mode comes from the mode property tag through GetProperty. For example,
                        // Mode 3 releases both semaphores, while Mode 0 or any value above 3 does
                        // nothing.
                        case 104:   // 自メッセージ定義
                            switch (this.STATE.Mode)
                            {
                                case 0: // Mode.断
                                    break;
                                case 1: // Mode.IN
                                    this.KickInput();
                                    break;
                                case 2: // Mode.OUT
                                    this.KickOutput();
                                    break;
                                case 3: // Mode.IN&OUT
                                    this.KickInput();
                                    this.KickOutput();
                                    break;
                            }
                            break;
                    }
                }

                return (result);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }

        /// <summary>
        /// This is async void, so InitService gets control back at the first await and never sees
        /// its exceptions; both catch blocks only log. The loop runs on a thread-pool thread and
        /// blocks it with Thread.Sleep for as long as the loop lives.
        /// </summary>
        public async void ThreadAutoCycle(CancellationToken cancelToken)
        {
            try
            {
                // メインの処理
                await Task.Run(() =>
                {
                    try
                    {
                        while (true)
                        {
                            // キャンセル受付
                            if (cancelToken.IsCancellationRequested)
                            {
                                break;
                            }

                            // Heartbeat counter published as the live indicator; it grows by one
                            // per cycle.
                            this.STATE.Live++;
                            // Properties are refreshed first, so a changed Cycle tag already sets
                            // the length of this cycle's sleep, and a changed Mode applies to the
                            // next 104 message.
                            GetProperty();
                            this.UpdateIndicator();
                            // Cancellation is seen only after this sleep, so stopping can take up
                            // to one Cycle. For example, Cycle 1000 publishes indicators about
                            // once a second, plus the time the tag calls take.
                            System.Threading.Thread.Sleep((int)this.STATE.Cycle);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Reads one message: size bytes when size is given (a data block, whose size its head
        /// tells), else up to a read shorter than the buffer.
        /// </summary>
        public static async Task<byte[]> ReadPipeWithCancel(NamedPipeServerStream pipeServer, int size = 0)
        {
            // The timer source is local to each call, so every head, ack or data block gets a
            // fresh ten-minute limit.
            using (var ctsUseTimer = new CancellationTokenSource())
            {
                ctsUseTimer.CancelAfter(timeoutMilliseconds);

                using (var ms = new MemoryStream())
                {
                    // 1024 bytes is also the threshold for the unsized end rule below.
                    byte[] buffer = new byte[1024];
                    try
                    {
                        // If the client disconnects between reads, the loop ends and whatever has
                        // arrived is returned. For a sized read, that can be shorter than size.
                        while (pipeServer.IsConnected)
                        {
                            // Sized reads never ask for more than is still missing, so bytes of a
                            // following message stay in the pipe. For example, size 2500 asks for
                            // 1024, then 1024, then 452 bytes.
                            int bytesRead = await pipeServer.ReadAsync(buffer, 0, size > 0 ? (int)Math.Min(buffer.Length, size - ms.Length) : buffer.Length, ctsUseTimer.Token);

                            // A zero-byte read means the client closed its end. For unsized reads,
                            // only a read shorter than 1024 bytes ends the message, so a message
                            // whose length is a multiple of 1024 waits for a further read. Bytes
                            // of a following message that arrived in the same read are returned
                            // with it.
                            if (bytesRead > 0)
                            {
                                ms.Write(buffer, 0, bytesRead);
                            }
                            // バッファのサイズより小さい場合、最後のデータを受信したと判断
                            if ((size > 0) ? ((bytesRead == 0) || (ms.Length >= size)) : (bytesRead < buffer.Length))
                            {
                                if (0 == bytesRead)
                                {
                                    Console.WriteLine("ReadPipeWithCancel bytesRead Size == 0");
                                }
                                break;
                            }
                        }

                        // Returns everything gathered; callers only check for an empty array, not
                        // for the expected length.
                        return ms.ToArray();
                    }
                    catch (IOException ex)
                    {
                        // Both failure paths return an empty array instead of throwing, and every
                        // caller treats that as a failed receive.
                        Console.WriteLine("I/O error: " + ex.Message);
                        // クライアントが切断した場合の処理
                        return new byte[0];
                    }
                    catch (OperationCanceledException)
                    {
                        // Reached when the ten-minute timer fires during a read.
                        Console.WriteLine("Operation was canceled.");
                        return new byte[0];
                    }
                }
            }
        }

        /// <summary>
        /// Input-pipe server loop, started by InitService. While Run is false it idles in
        /// Cycle-millisecond steps; while Run is true it runs one read-tag exchange after another
        /// as a stage machine. Each exchange ends when the step count passes m_inStagePipeCntMax.
        /// The method is async void, so failures that escape every stage catch reach the outer
        /// catch and end the loop for good.
        /// </summary>
        public async void ThreadInService(CancellationToken cancelToken)
        {
            string srLogPrefix = "[InService]";
            // Reset at the start of Create and Connect; false sends Connect to the Disconnect
            // stage.
            bool ConnectSuccessFlag = true;
            try
            {
                // OR of the framework return codes from the tag reads of one exchange; after the
                // exchange it decides STATE.Error.
                int result = 0;

                while (true)
                {
                    // キャンセル受付
                    if (cancelToken.IsCancellationRequested == true)
                    {
                        break;
                    }

                    // Run is checked only between exchanges, so a pause lets an exchange in
                    // progress finish first, including a wait for a client.
                    if (this.STATE.Run == false)
                    {
                        // Awaited, so that the caller (InitService) goes on while the service waits for its start.
                        await Task.Delay((int)this.STATE.Cycle);
                    }
                    else
                    {
                        // Every exchange starts at Create. Create and Connect skip their work when
                        // the pipe from the last exchange is still open and connected.
                        StagePipe enStagePipe = StagePipe.Create;
                        // Each exchange reports its own errors.
                        result = 0;

                        uint uiRet = 0;
                        int inMsgResult = 0;
                        int inReadSize = 0;
                        int inRet = 0;

                        // Counts stage steps in this exchange. A stage ends the exchange by
                        // setting the count to the cap, and the increment after the switch pushes
                        // it past, so 100 becomes 101 and the while stops. The cap also stops a
                        // stage whose general catch leaves enStagePipe unchanged from repeating
                        // endlessly; at most 100 steps run.
                        int inStageCnt = 0;

                        // パイプを作ってデータ送る
                        while (inStageCnt < m_inStagePipeCntMax)
                        {
                            switch (enStagePipe)
                            {
                                case StagePipe.Create:
                                    {
                                        try
                                        {
                                            ConnectSuccessFlag = true;

                                            // A non-null pipe here is one that survived the last
                                            // exchange, and it is reused as it is.
                                            if (this.m_clPipeIn == null)
                                            {
                                                this.LOG(srLogPrefix + "Create pipe ...");
                                                // Returns 0 or the HResult of the exception that
                                                // stopped creation, which is logged below as eight
                                                // hex digits.
                                                uiRet = this.CreatePipe(HMI_Static.HMI_PIPE_IN_NAME, ref this.m_clPipeIn);
                                            }
                                            else
                                            {
                                                uiRet = 0;
                                            }
                                            if (uiRet == 0)
                                            {
                                                enStagePipe = StagePipe.Connect;
                                            }
                                            else
                                            {
                                                this.LOG(srLogPrefix + "Failed: create pipe[" + uiRet.ToString("X8") + "]");
                                                // Ends the exchange without Disconnect; if Run is
                                                // still true, the outer loop starts a new Create at
                                                // once.
                                                inStageCnt = m_inStagePipeCntMax;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            this.LOG(srLogPrefix + "Failed: StagePipe.Create Fatal. ex = " + ex.Message);
                                            inStageCnt = m_inStagePipeCntMax;
                                        }

                                    }
                                    break;
                                case StagePipe.Connect:
                                    {
                                        ConnectSuccessFlag = true;
                                        try
                                        {
                                            // The field can be null here if Release closed the
                                            // pipe in between; Disconnect then only closes.
                                            if (this.m_clPipeIn == null)
                                            {
                                                // コネクトスキップでエラール最終に飛ぶ
                                                ConnectSuccessFlag = false;
                                            }
                                            else
                                            {
                                                // A connection kept from the last exchange skips the
                                                // wait.
                                                if (!this.m_clPipeIn.IsConnected)
                                                {
                                                    this.LOG(srLogPrefix + "Wait for client connection ...");

                                                    try
                                                    {
                                                        // Cancelling the service token here throws
                                                        // OperationCanceledException, which neither catch in
                                                        // this stage takes. It reaches the outermost catch
                                                        // and ends ThreadInService.
                                                        await this.m_clPipeIn.WaitForConnectionAsync(cancelToken);
                                                        this.LOG(srLogPrefix + "Client connected.");
                                                    }
                                                    catch (IOException ex)
                                                    {
                                                        Console.WriteLine("StagePipe.Connect パイプが壊れました。再接続を試みます: " + ex.Message);
                                                        // コネクトスキップでエラール最終に飛ぶ
                                                        ConnectSuccessFlag = false;
                                                    }

                                                }
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            ConnectSuccessFlag = false;
                                            this.LOG(srLogPrefix + "Failed: StagePipe.Connect Fatal. ex = " + ex.Message);
                                        }

                                        if (ConnectSuccessFlag == true)
                                        {
                                            enStagePipe = StagePipe.RecvReqHead;
                                        }
                                        else
                                        {
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.RecvReqHead:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgIn.m_clReqHead.SerializeHead();
                                            // A client may send its next head right after the last data ack, so it may have come with the ack.
                                            if (this.m_clMngMsgIn.m_clResDataAck.m_byNext.Length != 0)
                                            {
                                                // Uses the bytes held over from the previous data
                                                // ack as this head and then clears them, so the same
                                                // bytes are never taken twice.
                                                this.m_clMngMsgIn.m_clReqHead.m_byHead = this.m_clMngMsgIn.m_clResDataAck.m_byNext;
                                                this.m_clMngMsgIn.m_clResDataAck.m_byNext = new byte[0];
                                            }
                                            else
                                            {
                                                // Unsized read: the head ends at the first read
                                                // shorter than 1024 bytes.
                                                this.m_clMngMsgIn.m_clReqHead.m_byHead = await ReadPipeWithCancel(this.m_clPipeIn);
                                            }
                                            // An empty head means ReadPipeWithCancel hit a
                                            // timeout, a disconnect or an I/O error.
                                            if (this.m_clMngMsgIn.m_clReqHead.m_byHead.Length != 0)
                                            {
                                                enStagePipe = StagePipe.JudgeReqHead;
                                            }
                                            else
                                            {
                                                this.LOG(srLogPrefix + "Unmatch req head size [" + this.m_clMngMsgIn.m_clReqHead.m_byHead.Length + "][" + inReadSize + "] _ RecvReqHead IN");
                                                enStagePipe = StagePipe.Disconnect;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.RecvReqHead クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            // Other exceptions leave enStagePipe as it is, so the
                                            // same stage runs again on the next step, bounded by
                                            // the step cap.
                                            Console.WriteLine("StagePipe.RecvReqHead エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.JudgeReqHead:
                                    {
                                        try
                                        {
                                            // JudgeHead returns 0 for an accepted head. Any other
                                            // value is logged but still sent back in the ack, so
                                            // the client receives the code.
                                            this.m_clMngMsgIn.m_clReqHead.DeserializeHead();
                                            inMsgResult = this.m_clMngMsgIn.m_clReqHead.JudgeHead();
                                            if (inMsgResult != 0)
                                            {
                                                this.LOG(srLogPrefix + "Unmacth ReqHead [" + inMsgResult + "]");
                                            }
                                            enStagePipe = StagePipe.SendReqHeadAck;
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.JudgeReqHead クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("StagePipe.JudgeReqHead エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.SendReqHeadAck:
                                    {
                                        try
                                        {
                                            // The ack echoes the received message number together
                                            // with the judgement code.
                                            this.m_clMngMsgIn.m_clReqHeadAck.UpdateAck
                                            (
                                                this.m_clMngMsgIn.m_clReqHead.m_clHead.m_woMsgNo,
                                                (uint)inMsgResult
                                            );
                                            this.m_clMngMsgIn.m_clReqHeadAck.SerializeAck();
                                            await this.m_clPipeIn.WriteAsync(
                                            this.m_clMngMsgIn.m_clReqHeadAck.m_byAck,
                                            0,
                                            this.m_clMngMsgIn.m_clReqHeadAck.m_byAck.Length,
                                            cancelToken
                                            );
                                            // Only a read-tag request continues on this pipe. A
                                            // rejected head or any other message number ends the
                                            // exchange after the ack without disconnecting, so the
                                            // same client can send again.
                                            if (inMsgResult == 0)
                                            {
                                                if (this.m_clMngMsgIn.m_clReqHead.m_clHead.m_woMsgNo == (ushort)E_HMI_MSGTYPE.E_HMI_MSGTYPE_READTAG_REQDATA)
                                                {
                                                    enStagePipe = StagePipe.RecvReqDataReadTag;
                                                }
                                                else
                                                {
                                                    this.LOG(srLogPrefix + "Unknown MsgNo [" + this.m_clMngMsgIn.m_clReqHead.m_clHead.m_woMsgNo + "]");
                                                    inStageCnt = m_inStagePipeCntMax;
                                                }
                                            }
                                            else
                                            {
                                                inStageCnt = m_inStagePipeCntMax;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.SendReqHeadAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("StagePipe.SendReqHeadAck エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.RecvReqDataReadTag:
                                    {
                                        try
                                        {
                                            // The head's data size sets up the request buffer, and
                                            // that buffer's length then becomes the exact byte
                                            // count to read.
                                            this.m_clMngMsgReadTag.AllocReqData(this.m_clMngMsgIn.m_clReqHead.m_clHead.m_dwDataSize);
                                            this.m_clMngMsgReadTag.m_byReqData = await ReadPipeWithCancel(this.m_clPipeIn, this.m_clMngMsgReadTag.m_byReqData.Length);
                                            if (this.m_clMngMsgReadTag.m_byReqData.Length != 0)
                                            {
                                                inMsgResult = 0;
                                                this.m_clMngMsgReadTag.DeserializeReqData();
                                                enStagePipe = StagePipe.SendReqDataAck;
                                            }
                                            else
                                            {
                                                // Code 4 marks an empty data block; the exchange
                                                // goes straight to Disconnect, so no data ack is
                                                // sent.
                                                inMsgResult = 4;
                                                this.LOG(srLogPrefix + "Unmatch req data size [" + this.m_clMngMsgReadTag.m_byReqData.Length + "][" + inReadSize + "] _ RecvReqDataReadTag");
                                                enStagePipe = StagePipe.Disconnect;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.RecvReqDataReadTag クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.SendReqDataAck:
                                    {
                                        try
                                        {
                                            // Acks the data block with the receive result, which
                                            // is 0 when the block arrived.
                                            this.m_clMngMsgIn.m_clReqDataAck.UpdateAck
                                            (
                                                this.m_clMngMsgIn.m_clReqHead.m_clHead.m_woMsgNo,
                                                (uint)inMsgResult
                                            );
                                            this.m_clMngMsgIn.m_clReqDataAck.SerializeAck();
                                            await this.m_clPipeIn.WriteAsync(
                                                this.m_clMngMsgIn.m_clReqDataAck.m_byAck,
                                                0,
                                                this.m_clMngMsgIn.m_clReqDataAck.m_byAck.Length,
                                                cancelToken
                                            );
                                            if (inMsgResult == 0)
                                            {
                                                if (this.m_clMngMsgIn.m_clReqHead.m_clHead.m_woMsgNo == (ushort)E_HMI_MSGTYPE.E_HMI_MSGTYPE_READTAG_REQDATA)
                                                {
                                                    // The response is built only after the data ack has
                                                    // been written.
                                                    enStagePipe = StagePipe.MakeResReadTag;
                                                }
                                                else
                                                {
                                                    this.LOG(srLogPrefix + "Unknown MsgNo [" + this.m_clMngMsgIn.m_clReqHead.m_clHead.m_woMsgNo + "]");
                                                    inStageCnt = m_inStagePipeCntMax;
                                                }
                                            }
                                            else
                                            {
                                                inStageCnt = m_inStagePipeCntMax;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.SendReqDataAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.MakeResReadTag:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgReadTag.AllocReqData(this.m_clMngMsgIn.m_clReqHead.m_clHead.m_dwDataSize);

                                            // The response list is reused between exchanges, so it
                                            // is emptied before this request's tags are added.
                                            this.m_clMngMsgReadTag.m_clResData.m_lsTags.Clear();
                                            object objValue = new object();
                                            object objType = new object();
                                            object objSize = new object();
                                            // Tags are handled in request order. A tag whose type,
                                            // size or value can't be read is left out of the
                                            // response and its code is ORed into result, so the
                                            // response may list fewer tags than were requested.
                                            foreach (HMI_MngMsgReadTag.MsgDataTagName tag in this.m_clMngMsgReadTag.m_clReqData.m_lsTags)
                                            {
                                                // The Type property must come back as a boxed
                                                // ushort, because the casts below unbox it. Any
                                                // other boxed type throws InvalidCastException,
                                                // which this stage's catch doesn't take.
                                                inRet = this.EGAPI.EgTagGetProperty(tag.m_srName, "Type", ref objType);
                                                if (inRet == 0)
                                                {
                                                    // Type 12 is read as a string whose length comes
                                                    // from the tag's Size property; every other type is
                                                    // read as a plain value.
                                                    if ((ushort)objType == 12)
                                                    {
                                                        inRet = this.EGAPI.EgTagGetProperty(tag.m_srName, "Size", ref objSize);
                                                        // The string is read only when Size was read
                                                        // successfully, is non-null and is nonzero.
                                                        if ((inRet == 0) && (objSize != null) && ((ushort)objSize != 0))
                                                        {
                                                            var strValue = "";
                                                            inRet = this.EGAPI.EgTagReadString(tag.m_srName, ref strValue, (ushort)objSize);
                                                            objValue = strValue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        inRet = this.EGAPI.EgTagRead(tag.m_srName, ref objValue, false);
                                                    }
                                                    // Each entry carries the tag name, its type code and
                                                    // the value passed through ConvertValue for that
                                                    // type.
                                                    if (inRet == 0)
                                                    {
                                                        MsgDataTagValue outDataTagValue = new MsgDataTagValue();
                                                        outDataTagValue.m_srName = tag.m_srName;
                                                        outDataTagValue.m_woType = (ushort)objType;
                                                        outDataTagValue.m_obVal = MsgDataTagValue.ConvertValue(outDataTagValue.m_woType, objValue);
                                                        this.m_clMngMsgReadTag.m_clResData.m_lsTags.Add(outDataTagValue);
                                                    }
                                                }
                                                // OR keeps every failing bit. For example, codes 0x1
                                                // and 0x4 on two tags give 0x5, which shows that
                                                // something failed but not which tag.
                                                if (inRet != 0)
                                                {
                                                    result |= inRet;
                                                }
                                            }
                                            this.m_clMngMsgReadTag.SerializeResData();
                                            // An empty serialized response sets code 4;
                                            // SendResHead still writes the head but then ends the
                                            // exchange.
                                            if (this.m_clMngMsgReadTag.m_byResData.Length == 0)
                                            {
                                                inMsgResult = 4;
                                                this.LOG(srLogPrefix + "Failed: create data[" + inMsgResult.ToString("X8") + "]");
                                            }
                                            enStagePipe = StagePipe.SendResHead;
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.MakeResReadTag クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.SendResHead:
                                    {
                                        try
                                        {
                                            // The response head carries the response message type
                                            // and the byte length of the serialized response data.
                                            this.m_clMngMsgIn.m_clResHead.UpdateHead((ushort)E_HMI_MSGTYPE.E_HMI_MSGTYPE_READTAG_RESDATA, (uint)this.m_clMngMsgReadTag.m_byResData.Length);
                                            this.m_clMngMsgIn.m_clResHead.SerializeHead();
                                            await this.m_clPipeIn.WriteAsync(
                                                this.m_clMngMsgIn.m_clResHead.m_byHead,
                                                0,
                                                this.m_clMngMsgIn.m_clResHead.m_byHead.Length,
                                                cancelToken
                                            );
                                            // Moves on to wait for the head ack only when the
                                            // response was built and the head is non-empty.
                                            // Otherwise the exchange ends with the pipe left open.
                                            if (inMsgResult == 0)
                                            {
                                                if (this.m_clMngMsgIn.m_clResHead.m_byHead.Length != 0)
                                                {
                                                    enStagePipe = StagePipe.RecvResHeadAck;
                                                }
                                                else
                                                {
                                                    inStageCnt = m_inStagePipeCntMax;
                                                }
                                            }
                                            else
                                            {
                                                inStageCnt = m_inStagePipeCntMax;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.SendResHeadクライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.RecvResHeadAck:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgIn.m_clResHeadAck.SerializeAck();
                                            // Unsized read of the client's ack to the response
                                            // head.
                                            this.m_clMngMsgIn.m_clResHeadAck.m_byAck = await ReadPipeWithCancel(this.m_clPipeIn);
                                            if (this.m_clMngMsgIn.m_clResHeadAck.m_byAck.Length != 0)
                                            {
                                                enStagePipe = StagePipe.JudgeResHeadAck;
                                            }
                                            else
                                            {
                                                this.LOG(srLogPrefix + "Unmatch res head ack size [" + this.m_clMngMsgIn.m_clResHeadAck.m_byAck + "][" + inReadSize + "] _ RecvResHeadAck");
                                                enStagePipe = StagePipe.Disconnect;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.RecvResHeadAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.JudgeResHeadAck:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgIn.m_clResHeadAck.DeserializeAck();
                                            // A nonzero ack code ends the exchange here, and the
                                            // response data is not sent.
                                            inMsgResult = this.m_clMngMsgIn.m_clResHeadAck.JudgeAck();
                                            if (inMsgResult == 0)
                                            {
                                                enStagePipe = StagePipe.SendResData;
                                            }
                                            else
                                            {
                                                this.LOG(srLogPrefix + "Unmacth ReqHead [" + inMsgResult + "] _ JudgeResHeadAck");
                                                enStagePipe = StagePipe.Disconnect;
                                                inStageCnt = m_inStagePipeCntMax;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.JudgeResHeadAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.SendResData:
                                    {
                                        try
                                        {
                                            // The data goes out only after the client has accepted
                                            // the head.
                                            await this.m_clPipeIn.WriteAsync(
                                                this.m_clMngMsgReadTag.m_byResData,
                                                0,
                                                this.m_clMngMsgReadTag.m_byResData.Length,
                                                cancelToken
                                            );
                                            if (this.m_clMngMsgReadTag.m_byResData.Length != 0)
                                            {
                                                enStagePipe = StagePipe.RecvResDataAck;
                                            }
                                            else
                                            {
                                                enStagePipe = StagePipe.Disconnect;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.SendResData クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.RecvResDataAck:
                                    {
                                        try
                                        {
                                            // The client's ack to the data block. RecvReqHead
                                            // later looks in this ack object's m_byNext for a head
                                            // that came along with it.
                                            this.m_clMngMsgIn.m_clResDataAck.m_byAck = await ReadPipeWithCancel(this.m_clPipeIn);
                                            if (this.m_clMngMsgIn.m_clResDataAck.m_byAck.Length != 0)
                                            {
                                                enStagePipe = StagePipe.JudgeResDataAck;
                                            }
                                            else
                                            {
                                                enStagePipe = StagePipe.Disconnect;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.RecvResDataAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.JudgeResDataAck:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgIn.m_clResDataAck.DeserializeAck();
                                            inMsgResult = this.m_clMngMsgIn.m_clResDataAck.JudgeAck();
                                            if (inMsgResult != 0)
                                            {
                                                this.LOG(srLogPrefix + "Unmacth ResDataAck [" + inMsgResult + "]");
                                            }
                                            // A finished exchange ends here whatever the ack code;
                                            // a nonzero code is only logged. The pipe stays
                                            // connected, so the next exchange reuses it and waits
                                            // for the client's next request head.
                                            inStageCnt = m_inStagePipeCntMax;
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.JudgeResDataAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.Disconnect:
                                    {
                                        try
                                        {
                                            this.LOG(srLogPrefix + "Disconnect pipe ...");
                                            // A pipe that never connected (or none) is only closed.
                                            if ((this.m_clPipeIn != null) && this.m_clPipeIn.IsConnected)
                                            {
                                                // Drops the client before ClosePipe releases the
                                                // server and nulls the field. The next exchange then
                                                // starts with a new pipe instance and a new wait for
                                                // a client.
                                                this.m_clPipeIn.Disconnect();
                                            }
                                            this.ClosePipe(ref this.m_clPipeIn);
                                            inStageCnt = m_inStagePipeCntMax;
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.Disconnect クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            inStageCnt = m_inStagePipeCntMax;
                                        }
                                    }
                                    break;
                                default:
                                    // Covers the stages that have no case here: None,
                                    // RecvReqDataWriteTag and MakeResWriteTag.
                                    this.LOG(srLogPrefix + "Unknown stage[" + enStagePipe + "]");
                                    inStageCnt = m_inStagePipeCntMax;
                                    break;
                            }
                            inStageCnt++;
                        }
                        // Error reflects only the exchange just finished; the next UpdateIndicator
                        // call publishes it.
                        this.STATE.Error = (result != 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by exceptions that no stage catch takes, such as a cancelled connection
                // wait or a failed unboxing cast; the loop does not restart.
                this.LOG(srLogPrefix + " [FATAL] " + System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Output-pipe server loop and the twin of ThreadInService for write-tag requests. It reads
        /// a head, acks it, reads the tag values, writes them to the framework and acks the data;
        /// no response data is sent. Apart from Create and Connect, its stages also catch general
        /// exceptions, which leave the stage unchanged for a retry within the step cap.
        /// </summary>
        public async void ThreadOutService(CancellationToken cancelToken)
        {
            string srLogPrefix = "[OutService]";
            bool ConnectSuccessFlag = true;
            try
            {
                int result = 0;

                while (true)
                {
                    // キャンセル受付
                    if (cancelToken.IsCancellationRequested)
                    {
                        break;
                    }

                    // As in the input loop, Run is read only between exchanges.
                    if (this.STATE.Run == false)
                    {
                        // Awaited, so that the caller (InitService) goes on while the service waits for its start.
                        await Task.Delay((int)this.STATE.Cycle);
                    }
                    else
                    {
                        StagePipe enStagePipe = StagePipe.Create;
                        // Each exchange reports its own errors.
                        result = 0;

                        uint uiRet = 0;
                        int inMsgResult = 0;
                        int inReadSize = 0;
                        int inRet = 0;

                        int inStageCnt = 0;

                        // パイプを作ってデータ送る
                        while (inStageCnt < m_inStagePipeCntMax)
                        {
                            switch (enStagePipe)
                            {
                                case StagePipe.Create:
                                    {
                                        try
                                        {
                                            // A pipe left open by the last exchange is reused.
                                            if (this.m_clPipeOut == null)
                                            {
                                                this.LOG(srLogPrefix + "Create pipe ...");
                                                uiRet = this.CreatePipe(HMI_Static.HMI_PIPE_OUT_NAME, ref this.m_clPipeOut);
                                            }
                                            else
                                            {
                                                uiRet = 0;
                                            }
                                            if (uiRet == 0)
                                            {
                                                enStagePipe = StagePipe.Connect;
                                            }
                                            else
                                            {
                                                this.LOG(srLogPrefix + "Failed: create pipe[" + uiRet.ToString("X8") + "]");
                                                inStageCnt = m_inStagePipeCntMax;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            this.LOG(srLogPrefix + "Failed: StagePipe.Create Fatal. ex = " + ex.Message);
                                            inStageCnt = m_inStagePipeCntMax;
                                        }

                                    }
                                    break;
                                case StagePipe.Connect:
                                    {
                                        ConnectSuccessFlag = true;
                                        try
                                        {
                                            // Create moves here only with a pipe kept from before,
                                            // or after CreatePipe returned 0, which happens only
                                            // once m_clPipeOut is assigned.
                                            if (!this.m_clPipeOut.IsConnected)
                                            {
                                                this.LOG(srLogPrefix + "Wait for client connection ...");

                                                try
                                                {
                                                    // As on the input side, cancellation here ends the
                                                    // whole loop through the outermost catch.
                                                    await this.m_clPipeOut.WaitForConnectionAsync(cancelToken);
                                                    this.LOG(srLogPrefix + "Client connected.");
                                                }
                                                catch (IOException ex)
                                                {
                                                    Console.WriteLine("クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                                    // コネクトスキップでエラール最終に飛ぶ
                                                    ConnectSuccessFlag = false;
                                                }
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            ConnectSuccessFlag = false;
                                            this.LOG(srLogPrefix + "Failed: StagePipe.Connect Fatal. ex = " + ex.Message);
                                        }

                                        if (ConnectSuccessFlag == true)
                                        {
                                            enStagePipe = StagePipe.RecvReqHead;
                                        }
                                        else
                                        {
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                    }
                                    break;
                                case StagePipe.RecvReqHead:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgOut.m_clReqHead.SerializeHead();
                                            // Unlike the input side, there is no held-over head to
                                            // use; every request head is read from the pipe.
                                            this.m_clMngMsgOut.m_clReqHead.m_byHead = await ReadPipeWithCancel(this.m_clPipeOut);
                                            if (this.m_clMngMsgOut.m_clReqHead.m_byHead.Length != 0)
                                            {
                                                enStagePipe = StagePipe.JudgeReqHead;
                                            }
                                            else
                                            {
                                                this.LOG(srLogPrefix + "Unmatch req head size [" + this.m_clMngMsgOut.m_clReqHead.m_byHead.Length + "][" + inReadSize + "] _ RecvReqHead Out");
                                                enStagePipe = StagePipe.Disconnect;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.RecvReqHead クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.JudgeReqHead:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgOut.m_clReqHead.DeserializeHead();
                                            // A rejected head is still acked with its code.
                                            inMsgResult = this.m_clMngMsgOut.m_clReqHead.JudgeHead();
                                            if (inMsgResult != 0)
                                            {
                                                this.LOG(srLogPrefix + "Unmatch ReqHead [" + inMsgResult + "]");
                                            }
                                            enStagePipe = StagePipe.SendReqHeadAck;
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.JudgeReqHead クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.SendReqHeadAck:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgOut.m_clReqHeadAck.UpdateAck
                                            (
                                                this.m_clMngMsgOut.m_clReqHead.m_clHead.m_woMsgNo,
                                                (uint)inMsgResult
                                            );
                                            this.m_clMngMsgOut.m_clReqHeadAck.SerializeAck();
                                            await this.m_clPipeOut.WriteAsync(
                                            this.m_clMngMsgOut.m_clReqHeadAck.m_byAck,
                                            0,
                                            this.m_clMngMsgOut.m_clReqHeadAck.m_byAck.Length,
                                            cancelToken
                                            );
                                            if (inMsgResult == 0)
                                            {
                                                // Only write-tag requests are served on this pipe.
                                                // Anything else ends the exchange after the ack,
                                                // with the pipe still open.
                                                if (this.m_clMngMsgOut.m_clReqHead.m_clHead.m_woMsgNo == (ushort)E_HMI_MSGTYPE.E_HMI_MSGTYPE_WRITETAG_REQDATA)
                                                {
                                                    enStagePipe = StagePipe.RecvReqDataWriteTag;
                                                }
                                                else
                                                {
                                                    this.LOG(srLogPrefix + "Unmknown MsgNo [" + this.m_clMngMsgOut.m_clReqHead.m_clHead.m_woMsgNo + "]");
                                                    inStageCnt = m_inStagePipeCntMax;
                                                }
                                            }
                                            else
                                            {
                                                inStageCnt = m_inStagePipeCntMax;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.SendReqHeadAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.RecvReqDataWriteTag:
                                    {
                                        try
                                        {
                                            // Sizes the request buffer from the head, then reads
                                            // exactly that many bytes.
                                            this.m_clMngMsgWriteTag.AllocReqData(this.m_clMngMsgOut.m_clReqHead.m_clHead.m_dwDataSize);
                                            this.m_clMngMsgWriteTag.m_byReqData = await ReadPipeWithCancel(this.m_clPipeOut, this.m_clMngMsgWriteTag.m_byReqData.Length);
                                            this.m_clMngMsgWriteTag.DeserializeReqData();
                                            object objType = new object();
                                            // Each tag's type is taken from the framework and
                                            // replaces the type that came with the request, so the
                                            // value is converted for the tag as it exists. A
                                            // failure skips that tag's write and ORs its code into
                                            // result.
                                            foreach (MsgDataTagValue tag in this.m_clMngMsgWriteTag.m_clReqData.m_lsTags)
                                            {
                                                inRet = this.EGAPI.EgTagGetProperty(tag.m_srName, "Type", ref objType);
                                                if (inRet == 0)
                                                {
                                                    tag.m_woType = (ushort)objType;
                                                    inRet = this.EGAPI.EgTagWrite(tag.m_srName, tag.GetConvertObjValue());
                                                }
                                                if (inRet != 0)
                                                {
                                                    result |= inRet;
                                                }
                                            }
                                            // A non-empty block is acked with 0 even when some tag
                                            // writes failed; those failures show only in
                                            // STATE.Error. An empty block gets code 4 and goes to
                                            // Disconnect.
                                            if (this.m_clMngMsgWriteTag.m_byReqData.Length != 0)
                                            {
                                                inMsgResult = 0;
                                                this.m_clMngMsgWriteTag.SerializeReqData();
                                                enStagePipe = StagePipe.SendReqDataAck;
                                            }
                                            else
                                            {
                                                inMsgResult = 4;
                                                this.LOG(srLogPrefix + "Unmatch req data size [" + this.m_clMngMsgWriteTag.m_byReqData.Length + "][" + inReadSize + "]");
                                                enStagePipe = StagePipe.Disconnect;
                                            }
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.RecvReqDataWriteTag クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.SendReqDataAck:
                                    {
                                        try
                                        {
                                            this.m_clMngMsgOut.m_clReqDataAck.UpdateAck
                                            (
                                                this.m_clMngMsgOut.m_clReqHead.m_clHead.m_woMsgNo,
                                                (uint)inMsgResult
                                            );
                                            this.m_clMngMsgOut.m_clReqDataAck.SerializeAck();
                                            await this.m_clPipeOut.WriteAsync(
                                                this.m_clMngMsgOut.m_clReqDataAck.m_byAck,
                                                0,
                                                this.m_clMngMsgOut.m_clReqDataAck.m_byAck.Length,
                                                cancelToken
                                            );
                                            // The data ack is the last message of a write
                                            // exchange, so the exchange ends here and the
                                            // connection is kept for the next request.
                                            inStageCnt = m_inStagePipeCntMax;
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.SendReqDataAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                            enStagePipe = StagePipe.Disconnect;
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("エラーが発生しました: " + ex.Message);
                                        }
                                    }
                                    break;
                                case StagePipe.Disconnect:
                                    {
                                        try
                                        {
                                            this.LOG(srLogPrefix + "Disconnect pipe ...");
                                            // A pipe that never connected (or none) is only closed.
                                            if ((this.m_clPipeOut != null) && this.m_clPipeOut.IsConnected)
                                            {
                                                this.m_clPipeOut.Disconnect();
                                            }
                                            // The field ends up null, so the next exchange builds
                                            // a new pipe.
                                            this.ClosePipe(ref this.m_clPipeOut);
                                        }
                                        catch (IOException ex)
                                        {
                                            Console.WriteLine("StagePipe.SendReqDataAck クライアントが切断しました。再接続を待機します。: " + ex.Message);
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("エラーが発生しました: " + ex.Message);
                                        }
                                        // Placed after the catches, so the exchange ends even when
                                        // disconnecting throws.
                                        inStageCnt = m_inStagePipeCntMax;
                                    }
                                    break;
                                default:
                                    this.LOG(srLogPrefix + "Unknown stage[" + enStagePipe + "]");
                                    inStageCnt = m_inStagePipeCntMax;
                                    break;
                            }
                            inStageCnt++;
                        }
                        // Error reports only the failed tag writes of this exchange.
                        this.STATE.Error = (result != 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that gets this far ends ThreadOutService; in this class only a new
                // InitService call starts it again.
                this.LOG(srLogPrefix + System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Signals the input trigger semaphore, which has a maximum count of 1. A second kick
        /// before the first is taken throws SemaphoreFullException. A kick before InitService finds
        /// the semaphore null, and one after Release finds it disposed. Each of these is caught and
        /// logged.
        /// </summary>
        public void KickInput()
        {
            try
            {
                this.STATE.hInTrigSem.Release();
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Same as KickInput, but for the output trigger semaphore.
        /// </summary>
        public void KickOutput()
        {
            try
            {
                this.STATE.hOutTrigSem.Release();
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Called by InitService after GetProperty; a nonzero return is passed to WARN.
        /// </summary>
        public int CreateServiceTags()
        {
            try
            {
                int result = 0;

                return (result);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }
        
        /// <summary>
        /// Publishes State, Run, Live and Error as indicator tags; called on every auto cycle and
        /// on start, pause and kill. The codes of the four writes are ORed, so a nonzero result
        /// only says that one or more writes failed, and -1 means an exception.
        /// </summary>
        public int UpdateIndicator()
        {
            try
            {
                int result = 0;

                result |= this.EGAPI.EgTagWrite(EGCONST.IND_MYSERV_STATUS, this.STATE.State);
                result |= this.EGAPI.EgTagWrite(EGCONST.IND_MYSERV_RUN, this.STATE.Run);
                result |= this.EGAPI.EgTagWrite(EGCONST.IND_MYSERV_LIVE, this.STATE.Live);
                result |= this.EGAPI.EgTagWrite(EGCONST.IND_MYSERV_ERROR, this.STATE.Error);

                return (result);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }

        /// <summary>
        /// Loads mode, cycle and the two priorities from property tags into STATE, falling back to
        /// each default when a read fails. Called once by InitService and then on every auto cycle.
        /// </summary>
        public int GetProperty()
        {
            try
            {
                // One box variable is reused for all four reads.
                object paramObject = new object();

                // タグ最新取得
                if (this.EGAPI.EgTagRead(EGCONST.PROP_MYSERV_MODE, ref paramObject, false) == 0)
                {
                    // Unboxing needs the tag value to arrive as the exact type: byte here and uint
                    // for Cycle. A mismatch throws InvalidCastException, returns -1, and leaves
                    // the later properties at their previous values.
                    this.STATE.Mode = (byte)paramObject;
                }
                else
                {
                    this.STATE.Mode = EDGECONST.DEFAULT_MODE;
                }
                if (this.EGAPI.EgTagRead(EGCONST.PROP_MYSERV_CYCLE, ref paramObject, false) == 0)
                {
                    this.STATE.Cycle = (uint)paramObject;
                }
                else
                {
                    this.STATE.Cycle = EDGECONST.DEFAULT_CYCLE;
                }
                if (this.EGAPI.EgTagRead(EGCONST.PROP_MYSERV_INPRIO, ref paramObject, false) == 0)
                {
                    this.STATE.InPriority = (byte)paramObject;
                }
                else
                {
                    this.STATE.InPriority = EDGECONST.DEFAULT_INPRIO;
                }
                if (this.EGAPI.EgTagRead(EGCONST.PROP_MYSERV_OUTPRIO, ref paramObject, false) == 0)
                {
                    this.STATE.OutPriority = (byte)paramObject;
                }
                else
                {
                    this.STATE.OutPriority = EDGECONST.DEFAULT_OUTPRIO;
                }

                return (0);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }

        /// <summary>
        /// Sets Run, so the pipe loops begin serving at their next idle check, within about one
        /// Cycle, and publishes the change at once.
        /// </summary>
        public int StartService()
        {
            try
            {
                this.STATE.Run = true;
                UpdateIndicator();

                return (0);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }

        /// <summary>
        /// Clears Run; exchanges already under way finish before the loops go idle.
        /// </summary>
        public int PauseService()
        {
            try
            {
                this.STATE.Run = false;
                UpdateIndicator();

                return (0);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }

        /// <summary>
        /// Brings the service up in this order: framework init with MsgHandler as callback,
        /// constants, properties, service tags, trigger semaphores, then the input, output and auto
        /// loops, and finally State = true. A failed step is only warned, and the later steps still
        /// run.
        /// </summary>
        public int InitService()
        {
            try
            {
                int result = 0;

                LOG("Start HMI_Serv Service");

                // EdgeAPI初期化
                edge_API.EDGECONFIG config = EGAPI.EDGE_CONFIG_DEFAULT;
                // From here on the framework may call MsgHandler, possibly before the semaphores
                // below exist; a kick in that window is logged by KickInput.
                config.mInstMessFunc = this.MsgHandler; // Callback関数登録
                result = EGAPI.EgInit(config);
                if (result != 0)
                {
                    WARN(result);
                }

                // グローバル定数セット
                EGCONST.SET_EDGECONST(EGAPI.EGFW.ServiceRealName);

                // タグ最新取得
                result = GetProperty();
                if (result != 0)
                {
                    WARN(result);
                }

                // このサービスで作っておきたいタグ

                result = CreateServiceTags();
                if (result != 0)
                {
                    WARN(result);
                }

                // Empty, so that a kick can signal them.
                this.STATE.hInTrigSem = new SemaphoreSlim(0, 1);
                // A maximum count of 1 means kicks never pile up beyond one pending signal.
                this.STATE.hOutTrigSem = new SemaphoreSlim(0, 1);

                this.mThreadInServiceTS = new CancellationTokenSource();
                CancellationToken taskInCancelToken = this.mThreadInServiceTS.Token;
                // Unless a start message arrived during setup, Run is still false. Each pipe loop
                // then idles in Task.Delay and returns control here right away.
                this.ThreadInService(taskInCancelToken);
                this.mThreadOutServiceTS = new CancellationTokenSource();
                CancellationToken taskOutCancelToken = this.mThreadOutServiceTS.Token;
                this.ThreadOutService(taskOutCancelToken);

                this.mThreadAutoTS = new CancellationTokenSource();
                CancellationToken taskAutoCancelToken = this.mThreadAutoTS.Token;
                // The auto loop hands its body to Task.Run and returns at the await.
                this.ThreadAutoCycle(taskAutoCancelToken);

                this.STATE.State = true;

                // Only the last step's code is returned, which is CreateServiceTags' result;
                // earlier failures show up only in WARN output.
                return (result);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }

        /// <summary>
        /// Pauses the pipe loops, clears State and publishes both. The loops, pipes and semaphores
        /// stay alive until Release.
        /// </summary>
        public int KillService()
        {
            try
            {
                PauseService();

                this.STATE.State = false;
                UpdateIndicator();

                LOG("End " + EGCONST.SERVICENAME + " Service");

                return (0);
            }
            catch (Exception ex)
            {
                this.LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
                return (-1);
            }
        }

        // Service共通関数
        public void WARN(int reason, [System.Runtime.CompilerServices.CallerFilePath] string filePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
        {
            // Prints to the console only. The caller's file and line are filled in by the
            // caller-info attributes, and the reason is printed as eight hex digits, so -1 prints
            // ffffffff. Every exception is swallowed.
            try
            {
                // コンソールのみ対応（EGAPI並なんでwaring出ない仕様）
                Console.WriteLine(
                    EGCONST.SERVICENAME + " service warning " +
                    "at file(" + filePath + ")" +
                    " ,line(" + lineNumber.ToString() + ")" +
                    "  ,reason 0x" + reason.ToString("x8"));
            }
            catch { }
        }

        /// <summary>
        /// Writes to the console and to the framework log at debug level. Any exception is
        /// swallowed, so logging never breaks a caller.
        /// </summary>
        public void LOG(string message)
        {
            try
            {
                string name = "HMI_Serv";
                // Before SET_EDGECONST has run, the service name may be null or empty, so a fixed
                // name is used.
                if (EGCONST.SERVICENAME != null && "" != EGCONST.SERVICENAME)
                {
                    name = EGCONST.SERVICENAME;
                }

                Console.WriteLine("[LOG]" + name + " : " + message);
                PrintLog(name, edge_FW.EG_LOG_DBG, message);
            }
            catch { }
        }

        /// <summary>
        /// Forwards to the framework's static log function, but only once EGAPI and its EGFW exist;
        /// before that, a message from LOG reaches only the console.
        /// </summary>
        public void PrintLog(string srName, string srMode, string srMsg)
        {
            if (this.EGAPI == null) return;
            if (this.EGAPI.EGFW == null) return;

            edge_FW._C_EgFW_PrintLog(srName, srMode, srMsg);
        }

        /// <summary>
        /// Creates one server instance of the named pipe and stores it through ref. Returns 0, or
        /// the exception's HResult cast to uint with the field left unchanged.
        /// </summary>
        public uint CreatePipe(string srName, ref NamedPipeServerStream clPipe)
        {
            uint uiRet = 0;

            try
            {
                // The ACL is Windows only; elsewhere the pipe is created without one.
                PipeSecurity ps = null;
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    ps = new
                    PipeSecurity();
                    // Everyone may read and write.
                    ps.AddAccessRule(new
                    PipeAccessRule(
                        new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                        PipeAccessRights.ReadWrite,
                        AccessControlType.Allow)
                    );
                    // Network logons are denied everything. In canonical ACL order, deny entries
                    // are checked before allow entries, so a remote client is refused even though
                    // it also matches Everyone.
                    ps.AddAccessRule(new
                    PipeAccessRule(
                        new SecurityIdentifier(WellKnownSidType.NetworkSid, null),
                        PipeAccessRights.FullControl,
                        AccessControlType.Deny)
                    );
                    using (WindowsIdentity clSelf = WindowsIdentity.GetCurrent())
                    {
                        // The account running the service gets full control.
                        ps.AddAccessRule(new
                        PipeAccessRule(
                            clSelf.User,
                            PipeAccessRights.FullControl,
                            AccessControlType.Allow)
                        );
                    }
                }

                // One instance per name, so only one client can be connected at a time and a
                // second creation under the same name fails while this one exists. Byte mode keeps
                // no message boundaries, which is why ReadPipeWithCancel ends messages by read
                // length. The Asynchronous option lets the awaited reads, writes and waits take
                // cancellation tokens. Buffer sizes of 0 leave the sizes to the system.
                clPipe = new NamedPipeServerStream(
                    srName,
                    PipeDirection.InOut,
                    1,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous,
                    0,
                    0,
                    ps // ローカルの全てのユーザーに読み書きのパーミッションを与える
                );
            }
            catch (Exception ex)
            {
                // The HResult becomes the nonzero return that the pipe loops log and use to end
                // the exchange.
                uiRet = (uint)ex.HResult;
                LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }

            return (uiRet);
        }

        /// <summary>
        /// Closes the pipe if there is one and nulls the caller's field through ref. If Close
        /// throws, the field keeps its value and the HResult is returned.
        /// </summary>
        private uint ClosePipe(ref NamedPipeServerStream clPipe)
        {
            uint uiRet = 0;
            try
            {
                if (clPipe != null)
                {
                    clPipe.Close();
                }
                clPipe = null;
            }
            catch (Exception ex)
            {
                uiRet = (uint)ex.HResult;
                LOG(System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }

            return (uiRet);
        }

        #region - CLASS - MYSTATE -
        /// <summary>
        /// Mutable state shared by the framework callback and the three loops.
        /// </summary>
        public class MYSTATE
        {
            /// <summary>
            /// True from the end of InitService until KillService.
            /// </summary>
            public bool State = false;
            /// <summary>
            /// The pipe loops serve only while this is true; StartService sets it, and PauseService
            /// and KillService clear it.
            /// </summary>
            public bool Run = false;
            /// <summary>
            /// Set after each pipe exchange in which any tag read or write failed.
            /// </summary>
            public bool Error = false;
            /// <summary>
            /// Incremented on each auto cycle. As a uint in the default unchecked context, it wraps
            /// to 0 after 4294967295.
            /// </summary>
            public uint Live = 0;

            /// <summary>
            /// Created by InitService with count 0 and maximum 1, released by the kick methods and
            /// disposed by Release.
            /// </summary>
            public SemaphoreSlim hInTrigSem;
            public SemaphoreSlim hOutTrigSem;
            public ulong StartTime = 0;

            /// <summary>
            /// Decides how MsgHandler dispatches message 104: 1 input, 2 output, 3 both, anything
            /// else nothing. Refreshed by GetProperty.
            /// </summary>
            public byte Mode = 0;
            /// <summary>
            /// Milliseconds, used for the auto cycle's sleep and the pipe loops' idle delay, and
            /// cast to int where used.
            /// </summary>
            public uint Cycle = EDGECONST.DEFAULT_CYCLE;
            public byte InPriority = EDGECONST.DEFAULT_INPRIO;
            public byte OutPriority = EDGECONST.DEFAULT_OUTPRIO;

            public MYSTATE()
            {
                State = false;
                Run = false;
                Error = false;
                Live = 0;

                this.hInTrigSem = null;
                this.hOutTrigSem = null;
                StartTime = 0;

                Mode = 0;
                Cycle = EDGECONST.DEFAULT_CYCLE;
                InPriority = EDGECONST.DEFAULT_INPRIO;
                OutPriority = EDGECONST.DEFAULT_OUTPRIO;
            }
        }
        #endregion
    }

}
