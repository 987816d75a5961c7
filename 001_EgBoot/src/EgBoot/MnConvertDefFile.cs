/*
 * Turns parsed configuration objects into calls on the edge_API runtime: it creates tags,
 * datasets, collectors and mailboxes, sends tag references and triggers to services, and launches
 * service processes. The entry points ConvertXml2Obj, ConvertEgBootXml2Obj, InitEgBootXml and
 * StartEgLog first register shared tags and datasets. They then walk the service list, either in
 * file order or in dependency order through GetTargetContainer and a wait list of InitWait
 * entries. A LinkTag table is filled while tags are created and passed by ref through every step,
 * mapping tag hash codes to per-service link tag names so later references resolve to the right
 * name. Service readiness is read from each service's status tag, and ReadXmlFile must run before
 * AttachService so relative service paths resolve against the XML directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RTedgeXmlObj;
using EgBoot;
using RTedge;

namespace EgBoot
{
    public class MnConvertDefFile
    {
        /// <summary>
        /// Sender name on every system log line and every mailbox message sent here; InitEgBootXml
        /// also looks up a service entry with this same literal name.
        /// </summary>
        public static readonly string CORE_SERVICE_NAME         = "EgBoot";
        public static readonly string EGSYSDEF_FILE_NAME        = "EgSysDef.xml";
        /// <summary>
        /// Counted in seconds: the default time AttachService polls a new service's status tag, and
        /// the number of one-second polls GetTargetContainer spends on a non-empty wait list before
        /// giving up.
        /// </summary>
        public static readonly uint SERVICE_INIT_WAIT_TIME      = 30;
        public static readonly byte NOT_USE_TRIGGER             = 255;

        //  リンクレコード情報クラス
        public class LinkTagDetail
        {
            /// <summary>
            /// Name to use when the linked tag is referenced; together with ServiceName it forms
            /// one entry of the LinkTag table.
            /// </summary>
            public string TagName;
            /// <summary>
            /// Service whose references should see TagName; empty for tags registered from the
            /// shared top-level tag list, which makes the entry a fallback in GetLinkTagName.
            /// </summary>
            public string ServiceName;

            public LinkTagDetail()
            {
                TagName = string.Empty;
                ServiceName = string.Empty;
            }

            public LinkTagDetail(string stTagName, string stServiceName)
            {
                TagName = stTagName;
                ServiceName = stServiceName;
            }
        }

        //  リンクレコードテーブルクラス
        public class LinkTag
        {
            /// <summary>
            /// Keyed by a tag's hash code; each list holds link entries in the order AttachTag
            /// added them, and a key exists only once a create call reported a link.
            /// </summary>
            public Dictionary<ulong, List<LinkTagDetail>>   dic;

            public LinkTag()
            {
                dic = new Dictionary<ulong, List<LinkTagDetail> >();
            }

            //  ハッシュキーからタグ名を取得する(当該プロセス内)
            public string GetLinkTagName(ulong hex, string stServiceName)
            {
                try
                {
                    // Looks through the entries newest first: returns the first whose ServiceName
                    // equals the requested one, otherwise the newest entry with an empty
                    // ServiceName, otherwise an empty string. For entries added as (A, ""), (B,
                    // Svc1), (C, ""), asking for Svc1 gives B, asking for Svc2 gives C, and an
                    // unknown key gives "".
                    string  stTagName   = "";

                    if (dic.ContainsKey(hex))
                    {
                        List<LinkTagDetail>     list = dic[hex];

                        if (list != null)
                        {
                            // 並び順を指定順にする
                            list = new List<LinkTagDetail>(list);
                            // Reversing a copy leaves the stored list in insertion order, so
                            // AttachTag can keep appending and later lookups still see the newest
                            // entry first.
                            list.Reverse();

                            foreach (LinkTagDetail target in list)
                            {
                                // Only the first empty-service entry met in this reversed walk,
                                // which is the newest one, is kept as the fallback.
                                if ((stTagName.Length == 0) && (target.ServiceName.Length == 0))
                                {
                                    stTagName = target.TagName;
                                }

                                //  指定サービスのタグと合致すれば返却する
                                if (target.ServiceName == stServiceName)
                                {
                                    return target.TagName;
                                }
                            }
                        }
                    }

                    return  stTagName;
                }

                catch (Exception ex)
                {
                    string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                    //  Fatal Errorログ出力
                    edge_FW._PrintSysLog(MnConvertDefFile.CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                    // A failure is logged and reported as an empty name, which every caller treats
                    // as no link and replaces with the referenced tag's own name.
                    return "";
                }
            }
        }

        //  初期起動時の依存サービス待ちクラス
        public class InitWait
        {
            /// <summary>
            /// Service held back because a dependency was not running; Name is matched against the
            /// service list by GetTargetFromWaitList.
            /// </summary>
            public string           Name;

            /// <summary>
            /// Names from the service's semicolon-separated Dependent text; every one must report a
            /// running status before the service leaves the wait list.
            /// </summary>
            public List<string>     Dependents;

            //  初期設定
            public InitWait()
            {
                Name = string.Empty;
                Dependents = new List<string>();
            }

            //  サービス情報から設定
            public InitWait(Service serv)
            {
                // GetTargetFromXml builds these only for services whose Dependent text is not
                // empty, so the split always yields at least one name.
                Name = serv.Name;
                Dependents = new List<string>();
                // 依存設定関連
                Dependents.AddRange(serv.Dependent.Split(';').ToList());
            }
        }

        /// <summary>
        /// Directory of the XML last read by ReadXmlFile; AttachService prefixes relative service
        /// paths with it.
        /// </summary>
        private string XMLcurrentDir;
        /// <summary>
        /// Mailbox information handed by ref to EgMailboxCreate when InitEgBootXml creates the log
        /// mailbox.
        /// </summary>
        private edge_API.RTCDMEMINFO m_LogMBoxInfo = new edge_API.RTCDMEMINFO();

        edge_API EGAPI = new edge_API();

        #region コンストラクタ

        // コンストラクタ
        public MnConvertDefFile(ref edge_API egEGAPI, ref edge_API.RTCDMEMINFO LogMBoxInfo)
        {
			// The instance works only through the API object and log mailbox information given
			// here; the field initialisers are replaced at once.
			EGAPI = egEGAPI;
			m_LogMBoxInfo = LogMBoxInfo;
			
        }
        #endregion

        // TAG情報登録
        public int AttachTag(string stSendServiceName, Tag Tag, ref LinkTag linkTagTbl)
        {
            // Creates one tag, writes its configured initial value, and records a link entry when
            // the create call reports one. Type codes 12 and 13 go through EgTagCreateSegment,
            // which also takes Tag.Size; every other type goes through EgTagCreateSp. The create
            // status is what is returned, so a failed value write or a failed hash lookup is only
            // logged and still returns 0.
            int iRet = -1;

            try
            {
            	// val and uiMode are passed by ref to the create call and read afterwards: a
            	// nonzero uiMode means val holds the link tag name to record.
            	object val = string.Empty;
              	UInt16 uiMode = 0;

            	UInt16 uiDataType = CUtility.fStringToUshort( Tag.Type );
				switch ( uiDataType )
				{
        		case 12:
        		case 13:
        			iRet = EGAPI.EgTagCreateSegment( Tag.Name, CUtility.fStringToUshort( Tag.Type ), CUtility.fStringToUshort( Tag.Size ), Tag.Address, Tag.Comment, ref val, ref uiMode );
        			break;
        		default:
                    iRet = EGAPI.EgTagCreateSp( Tag.Name, CUtility.fStringToUshort(Tag.Type), Tag.Address, Tag.Comment, ref val, ref uiMode);
       				break;
        		}
                if (iRet == 0)
                {
                    if ((Tag.Value != null) && (Tag.Value.Length > 0))
                    {
                        // The text value is converted to the tag's data type first; a null result
                        // means the text did not fit the type, and nothing is written.
                        var anyData     = egCommonFunc.GetTagAnyDataFromString(Tag.Value, (EGDEFINE.egTagDataType)CUtility.fStringToUshort(Tag.Type));
                        if ( anyData != null )
                        {
                            int     iWriteRet   = 0;
                            UInt16  iType       = CUtility.fStringToUshort(Tag.Type);
                            switch (iType)
                            {
                                // Type code 12 is written with EgTagWriteString, so for that code
                                // the converted value must be a string; other codes use the
                                // general write.
                                case 12:
                                    iWriteRet = EGAPI.EgTagWriteString(Tag.Name, (String)anyData);
                                    break;
                                default:
                                    iWriteRet = EGAPI.EgTagWrite(Tag.Name, anyData);
                                    break;
                            }
                            // A failed value write is logged, but the tag stays created and is
                            // still entered in the link table below.
                            if (iWriteRet != 0)
                            {
                                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgTagCreate -> EgTagWrite Error. Name : {0}, state : {1}", Tag.Name, iWriteRet.ToString());
                            }
                        }
                        else
                        {
                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgTagCreateSp -> EgTagWrite Value is Invalid Data. Name : {0}, Value : {1}", Tag.Name, Tag.Value );
                        }
                    }

                    //  リンクレコードテーブルに登録
                    object valHash = null;
                    // The hash code is the key that AttachDSetTagRefs and the AttachServiceTagRefs
                    // methods later use to find this link.
                    if (EGAPI.EgTagGetProperty(Tag.Name, "Hash", ref valHash) == 0)
                    {
                        ulong hashCode = ((edge_API.HASHCODE)valHash).code;

                        // リンクテーブル用の処理
                        if (uiMode != 0)
                        {
                            // The first link for a hash gets a new list; repeated creates for the
                            // same hash append to it, so the newest entry sits last.
                            if (linkTagTbl.dic.ContainsKey(hashCode) == false)
                            {
                                linkTagTbl.dic.Add(hashCode, new List<LinkTagDetail>());
                            }

                            // 格納先のリンクリストを作成
                            linkTagTbl.dic[hashCode].Add(new LinkTagDetail((string)val, stSendServiceName));
                        }
                    }
                    else
                    {
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgTagCreateSp -> EgTagGetProperty ERROR. Name : {0}, State : {1}", Tag.Name, iRet.ToString());
                    }

                }
                else
                {
                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgTagCreateSp ERROR. Name : {0}, State : {1}", Tag.Name, iRet.ToString());
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (iRet);
            }
        }

        // TAG情報群登録
        public int AttachTags(string stSendServiceName, List<Tag> Tags, ref LinkTag linkTagTbl)
        {
            // Creates each tag in order. Only EDGE_TTABLE_NOEMPTY stops the loop and is returned,
            // so callers can show the tag table error; every other failure is reset to 0 and the
            // next tag is tried. The result is therefore 0, EDGE_TTABLE_NOEMPTY, or -1 after an
            // exception.
            int iRet = 0;
            int iCnt = 0;
     
            try
            {
                foreach (Tag target in Tags)
                {

                    iRet = AttachTag( stSendServiceName, target, ref linkTagTbl );
                    if ( iRet != 0 )
                    {
                        if ( iRet == (int)EGDEFINE.EDGE_TTABLE_NOEMPTY )
                        {
                            break;
                        }
                        else
                        {
                            // Value write error では停止しない。
                            iRet = 0;
                        }
                    }

                    iCnt++;
                    // Pauses 100 ms after every 1000 tags and once more at the end; 2500 tags
                    // pause after the 1000th and 2000th tag and at the end, 300 ms in all.
                    if (((iCnt) % 1000) == 0)
                    {
                        Thread.Sleep(100);
                    }

                }
                
                Thread.Sleep(100);

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);	// This case is the inside api abnormal end.
            }

        }

        //データセットのTAG情報登録
		public int AttachDSetTagRefs(string stSendServiceName, string DSetName, List<TagRef> TagRefs, ref LinkTag linkTagTbl)
		{
			// Adds each referenced tag to the dataset under its resolved name and keeps going
			// after a failed add, so the result is the status of the last add only; an empty list
			// returns 0.
			int iRet = 0;

			try
			{
                string stTagName = string.Empty;
                object valHash  = null;

                foreach (TagRef tagref in TagRefs)
				{
                    // Tag名取得
                    stTagName   = tagref.Name;
                    // If the hash cannot be read, the reference is added under its own name;
                    // valHash is reused across iterations and only read after a successful call.
                    iRet        = EGAPI.EgTagGetProperty(stTagName, "Hash", ref valHash);
                    if (iRet == 0)
                    {
                        edge_API.HASHCODE tmpHash = (edge_API.HASHCODE)valHash;

		                // リンクするTagをテーブルから検索
		                if (linkTagTbl.dic.ContainsKey(tmpHash.code))
		                {
		                    // 当該プロセス内の最後に登録すべきリンクレコードを取得
		                	stTagName = linkTagTbl.GetLinkTagName(tmpHash.code, stSendServiceName);
		                	// The key exists but no entry fits this service and no shared fallback
		                	// exists, so the plain name is used and the miss is logged.
		                	if ( stTagName.Length == 0)
		                	{
		                		stTagName = tagref.Name;
                                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgDatasetAddTag GetLinkTagName ERROR. DatasetName : {0}, TagName : {1}", DSetName, tagref.Name);
		                	}
		                }
                    }

					iRet = EGAPI.EgDatasetAddTag(DSetName, stTagName);
                    if (iRet != 0)
                    {
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgDatasetAddTag ERROR. DatasetName : {0}, TagName : {1}, LinkTag : {2}, State : {3}", DSetName, tagref.Name, stTagName, iRet.ToString());
                    }
					else
					{
						edge_FW._PrintSysLog(CORE_SERVICE_NAME, "OPE", "EgDatasetAddTag SUCCESS. DatasetName : {0}, TagName : {1}, LinkTag : {2}, State : {3}", DSetName, tagref.Name, stTagName, iRet.ToString());
					}
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }

        }

        //データセット情報登録
		public int AttachDataset(string stSendServiceName, Dataset DSet, ref LinkTag linkTagTbl)
		{
			// A failed EgDatasetCreate returns its status without adding any tags; otherwise the
			// result is that of AttachDSetTagRefs.
			int iRet = 0;

			try
			{
				// データセットの生成
				iRet = EGAPI.EgDatasetCreate(DSet.Name);
				if (iRet != 0)
				{
					edge_FW._PrintSysLog( CORE_SERVICE_NAME, "ERR", "EgDatasetCreate ERROR. Name : {0}, State : {1}", DSet.Name, iRet.ToString() );
					return (iRet);
				}

                // データセットのTAG追加
				iRet = AttachDSetTagRefs( stSendServiceName, DSet.Name, DSet.TagRefs, ref linkTagTbl );

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }

        //データセット情報群登録
        public void AttachDatasets(string stSendServiceName, List<Dataset> DSets, ref LinkTag linkTagTbl)
        {
            try
            {
                // Per-dataset results are not checked, so one failed dataset does not stop the
                // rest; the loop pauses 100 ms after every tenth dataset.
                int nCnt = 0;
                foreach (Dataset target in DSets)
                {
					AttachDataset( stSendServiceName, target, ref linkTagTbl );

                    nCnt++;
                    if (((nCnt) % 10) == 0)
                    {
                        Thread.Sleep(100);
                    }
                }
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }

        }

        //コレクタ情報登録
        public int AttachCollectors(string stSendServiceName, List<Collector> Collectors)
        {
			// Creates each collector for the service and then sends its name to that service with
			// message code 201. Failures are logged and the loop goes on, so the result is the
			// status of the last collector's create or send.
			int iRet = 0;

			try
			{
                foreach (Collector target in Collectors)
                {
                    uint interval = 100;
                    // uint.TryParse sets the out value to 0 on failure, so the default of 100 has
                    // to be assigned again; colsize and rowsize below work the same way with 2048
                    // and 1024.
                    if (uint.TryParse(target.Interval, out interval) == false)
                        interval = 100;

                    int priority = 150;
                    if ((target.Priority != null) && (target.Priority.Length > 0))
                    {
                        // chgStrPriority accepts a named band or a plain integer, e.g.
                        // EG_PRIORITY_200_207 gives 200 and "90" gives 90.
                        priority = chgStrPriority(target.Priority);
                    }
                    byte priority_byte = 150;
                    // A value from 0 to 255 is taken as it stands; anything else, such as the -1
                    // of unreadable text, keeps the default 150.
                    if ((0 <= priority) && (255 >= priority))
                        priority_byte = (byte)priority;

                    uint colsize = 2048;
                    if (uint.TryParse(target.ColSize, out colsize) == false)
                        colsize = 2048;

                    uint rowsize = 1024;
                    if (uint.TryParse(target.RowSize, out rowsize) == false)
                        rowsize = 1024;

                    // A missing dataset name is passed on as an empty string rather than null.
                    string DatasetName = "";
                    if (target.DatasetName != null)
                        DatasetName = target.DatasetName;

					iRet = EGAPI.EgCollectorCreate(target.Name, stSendServiceName, interval, priority_byte, colsize, rowsize, DatasetName);
					if (iRet == 0)
					{
	                    // The collector name goes out as ASCII bytes, with no terminator added
	                    // here.
	                    byte[] arg = System.Text.Encoding.ASCII.GetBytes(target.Name);

		                // センダ名には使用しているコレクタのサービス名を設定
		                iRet = EGAPI.EgMailboxSendSC( stSendServiceName, CORE_SERVICE_NAME, 201, arg);
		                if (iRet != 0)
		                {
		                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgMailboxSend ERROR. Name : {0}, State : {1}", stSendServiceName, iRet.ToString());
		                }
		            }
					else
					{
						edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgCollectorCreate ERROR. Name : {0}, State : {1}", target.Name, iRet.ToString());
					}
				}

				return (iRet);
			}

			catch (Exception ex)
			{
				string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

				//  Fatal Errorログ出力
				edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

				return (-1);
			}            
        }

        //サービスのコレクタリスト情報登録
        public int AttachServiceClctRefs(string stSendServiceName, List<CollectorRef> clctRefs)
        {
            // Sends each referenced collector name to the service as ASCII bytes with message code
            // 121. The first failed send stops the loop and its status is returned; an empty list
            // returns 0.
            int iRet = 0;

			try
			{
                foreach (CollectorRef target in clctRefs)
                {
                    byte[] arg = System.Text.Encoding.ASCII.GetBytes(target.Name);

                    // センダ名には使用しているコレクタのサービス名を設定
					iRet = EGAPI.EgMailboxSendSC( stSendServiceName, CORE_SERVICE_NAME, 121, arg);
                    if (iRet != 0)
                    {
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceClctRefs ERROR. Name : {0}, State : {1}", target.Name, iRet.ToString());
                    	break;
                    }
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }

        //サービスのTAG情報登録
        public int AttachServiceTagRefs(string stSendServiceName, List<TagRef> tagRefs, ref LinkTag linkTagTbl)
        {
            // Resolves each tag reference to its link name for this service and sends it with
            // message code 111. AttachServiceTagRefs_OUT and AttachServiceTagRefs_IN follow the
            // same steps with codes 114 and 117. The first failed send ends the loop and its
            // status is returned; a failed hash lookup is not an error, and the plain name is
            // sent.
            int iRet = 0;

			try
			{
                string stTagName    = string.Empty;
                object valHash      = null;
                byte[] arg;
                int nCnt            = 0;

                foreach (TagRef tagref in tagRefs)
                {
                    // Tag名取得
                    stTagName   = tagref.Name;
                    // The status here is overwritten by the send below, so a tag that cannot be
                    // found does not change the result.
                    iRet        = EGAPI.EgTagGetProperty(stTagName, "Hash", ref valHash);
                    if (iRet == 0)
                    {
                        edge_API.HASHCODE tmpHash = (edge_API.HASHCODE)valHash;

                        // リンクするTagをテーブルから検索
                        if (linkTagTbl.dic.ContainsKey(tmpHash.code))
                        {
                            // 当該プロセス内の最後に登録すべきリンクレコードを取得
                            stTagName = linkTagTbl.GetLinkTagName(tmpHash.code, stSendServiceName);
                            // An empty result means neither a service match nor a shared entry
                            // exists; falling back sends the reference under its own name.
                            if (stTagName.Length == 0)
                            {
                                stTagName = tagref.Name;
                                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagRefs GetLinkTagName ERROR. TagName : {0}", tagref.Name);
                            }
                        }
                    }

                    arg = System.Text.Encoding.ASCII.GetBytes(stTagName);

                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "DBG", "AttachServiceTagRefs. ServeName : {0}, TagRefName : {1}", stSendServiceName, stTagName);

                    // コアサービスProcessingにレシーブ順を逆にして送る
                    iRet = EGAPI.EgMailboxSendSC(stSendServiceName, CORE_SERVICE_NAME, 111, arg);
                    if (iRet != 0)
                    {
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagRefs ERROR. Name : {0}, State : {1}", stTagName, iRet.ToString());
                        break;
                    }

                    nCnt++;
                    // Pauses 100 ms after every 100 sends, as in the _OUT and _IN variants.
                    if (((nCnt) % 100) == 0)
                    {
                        Thread.Sleep(100);
                    }
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }

        //サービスのTAG情報登録
        public int AttachServiceTagRefs_OUT(string stSendServiceName, List<TagRef> tagRefs, ref LinkTag linkTagTbl)
        {
            // Same resolution as AttachServiceTagRefs, but each name is sent with message code
            // 114, and no debug line is logged per reference.
            int iRet = 0;

			try
			{
                string stTagName    = string.Empty;
                object valHash      = null;
                byte[] arg;
                int nCnt            = 0;

                foreach (TagRef tagref in tagRefs)
                {
                    // Tag名取得
                    stTagName   = tagref.Name;
                    iRet        = EGAPI.EgTagGetProperty(stTagName, "Hash", ref valHash);
                    if (iRet == 0)
                    {
                        edge_API.HASHCODE tmpHash = (edge_API.HASHCODE)valHash;

                        // リンクするTagをテーブルから検索
                        if (linkTagTbl.dic.ContainsKey(tmpHash.code))
                        {
                            // 当該プロセス内の最後に登録すべきリンクレコードを取得
                            stTagName = linkTagTbl.GetLinkTagName(tmpHash.code, stSendServiceName);
                            if (stTagName.Length == 0)
                            {
                                stTagName = tagref.Name;
                                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagRefs_OUT GetLinkTagName ERROR. TagName : {0}", tagref.Name);
                            }
                        }
                    }

                    arg = System.Text.Encoding.ASCII.GetBytes(stTagName);

                    // コアサービスProcessingにレシーブ順を逆にして送る
                    iRet = EGAPI.EgMailboxSendSC(stSendServiceName, CORE_SERVICE_NAME, 114, arg);
                    if (iRet != 0)
                    {
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagRefs_OUT ERROR. Name : {0}, State : {1}", stTagName, iRet.ToString());
                        break;
                    }

                    nCnt++;
                    if (((nCnt) % 100) == 0)
                    {
                        Thread.Sleep(100);
                    }
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }

        //サービスのTAG情報登録 ： IN専用トリガ情報登録
        public int AttachServiceTagRefs_IN(string stSendServiceName, List<TagRef> tagRefs, ref LinkTag linkTagTbl)
        {
            // Same resolution as AttachServiceTagRefs, with message code 117; the error line also
            // names the target service mailbox.
            int iRet = 0;

            try
            {
                string stTagName    = string.Empty;
                object valHash      = null;
                byte[] arg;
                int nCnt            = 0;

                foreach (TagRef tagref in tagRefs)
                {
                    // Tag名取得
                    stTagName   = tagref.Name;
                    iRet        = EGAPI.EgTagGetProperty(stTagName, "Hash", ref valHash);
                    if (iRet == 0)
                    {
                        edge_API.HASHCODE tmpHash = (edge_API.HASHCODE)valHash;

                        // リンクするTagをテーブルから検索
                        if (linkTagTbl.dic.ContainsKey(tmpHash.code))
                        {
                            // 当該プロセス内の最後に登録すべきリンクレコードを取得
                            stTagName = linkTagTbl.GetLinkTagName(tmpHash.code, stSendServiceName);
                            if (stTagName.Length == 0)
                            {
                                stTagName = tagref.Name;
                                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagRefs_IN GetLinkTagName ERROR. TagName : {0}", tagref.Name);
                            }
                        }
                    }

                    arg = System.Text.Encoding.ASCII.GetBytes(stTagName);

                    // コアサービスProcessingにレシーブ順を逆にして送る
                    iRet = EGAPI.EgMailboxSendSC(stSendServiceName, CORE_SERVICE_NAME, 117, arg);
                    if (iRet != 0)
                    {
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagRefs_IN ERROR. Name : {0}, Mbox{1} : State : {2}", stTagName, stSendServiceName, iRet.ToString());
                        break;
                    }

                    nCnt++;
                    if (((nCnt) % 100) == 0)
                    {
                        Thread.Sleep(100);
                    }
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }

        //サービスのメールボックス情報登録
        public int AttachServiceMailBoxes(string stSendServiceName, List<MailBox> mailBoxes)
        {
            // For each mailbox, fills an EGWMAILBOXINFO with the name and sizes, marshals it into
            // a byte array of exactly the struct's unmanaged size, and sends it to the service
            // with message code 124. Failures are logged and the loop continues, so the result is
            // the last mailbox's status.
            int iRet = 0;

			try
			{
                foreach (MailBox mail in mailBoxes)
                {

                    // メールボックス規定構造体データ作成
                    EGDEFINE.EGWMAILBOXINFO EG_WMAILBOXINFO = new EGDEFINE.EGWMAILBOXINFO();

                    EG_WMAILBOXINFO.MailBoxName  = mail.Name;
                    // ColSize and RowSize text go through CUtility.fStringToUint with no default
                    // applied here, unlike collectors.
                    EG_WMAILBOXINFO.dwColSize    = CUtility.fStringToUint(mail.ColSize);
                    EG_WMAILBOXINFO.dwRowSize    = CUtility.fStringToUint(mail.RowSize);

                    byte[] byArg = new byte[Marshal.SizeOf(typeof(EGDEFINE.EGWMAILBOXINFO))];
                    iRet = egCommonFunc.fnObjToBy(EG_WMAILBOXINFO, ref byArg);
                    // When marshalling fails, the send is skipped for this mailbox only.
                    if (iRet != 0)
                    {
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceMailBoxes ARG ERROR. Name : {0}, State : {1}", mail.Name, iRet.ToString());
                    }
                    else
                    {
                        iRet = EGAPI.EgMailboxSendSC( stSendServiceName, CORE_SERVICE_NAME, 124, byArg);
                        if (iRet != 0)
                        {
                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceMailBoxes ERROR. Name : {0}, State : {1}", mail.Name, iRet.ToString());
                        }
                    }
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }

        //  Tag-Trigger情報登録
        public int EntryTagTriggerInfos(string stSendServiceName, List<TagTrigger> tagTriggers, ref TagTriggerInfo tagTrigInfo)
        {
            // Fills tagTrigInfo with the service name and each distinct trigger tag name, each
            // paired with false. Nothing is sent here; AttachServiceTagTrigger sets the flag to
            // true once a trigger has been sent. For trigger names T1, T2, T1 the list gains (T1,
            // false) and (T2, false).
            int iRet = 0;

            try
            {
                string  stTagName = string.Empty;
                bool    exist;
                int     nCnt = 0;

                tagTrigInfo.ServiceName = stSendServiceName;

                // TagTrigger検索
                foreach (TagTrigger target in tagTriggers)
                {
                    stTagName = target.Name;

                    exist = false;
                    // nCnt equals the position of the current entry, so only earlier entries of
                    // the input list are compared, and the comparison is case-sensitive.
                    for (int iIndex = 0; iIndex < nCnt; iIndex++)
                    {
                        if (stTagName.Equals(tagTriggers[iIndex].Name))
                        {
                            exist = true;
                            break;
                        }
                    }

                    // 同じタグが存在する場合は登録しない
                    if (exist)
                    {
                        exist = false;
                        nCnt++;
                        continue;
                    }

                    // 属性のリストに追加
                    tagTrigInfo.TagTriggers.Add( Tuple.Create( stTagName, false ) );
                    nCnt++;
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }

        //  Tag-Trigger情報登録
        public int AttachServiceTagTrigger(ref List<TagTriggerInfo> tagTriggerInfos, bool terminal)
        {
            // Sends every trigger not yet flagged as sent to its service, and can be called again:
            // entries whose tag does not exist yet are skipped with the flag left false, so a
            // later call retries them. terminal only controls logging of missing tags and the
            // final debug line. The result is the last status seen, which may be nonzero from a
            // skipped missing tag even when other sends succeeded.
            int iRet = 0;

            try
            {
                string stTagName    = string.Empty;
                object valHash      = null;
                byte[] arg;
                bool   init         = false;
                int    nCnt         = 0;

                // Tag-Trigger検索
                for (int iIndex=0; iIndex < tagTriggerInfos.Count; iIndex++)
                {
                    // Each entry is taken out, its flags are updated one by one, and it is stored
                    // back at the same index once its triggers are processed.
                    TagTriggerInfo triginfo = tagTriggerInfos[iIndex];

                    for (int iIndex2=0; iIndex2 < triginfo.TagTriggers.Count; iIndex2++)
                    {
                        // Entries already flagged true were sent on an earlier call and are
                        // skipped.
                        if (!triginfo.TagTriggers[iIndex2].Item2)
                        {
                            // Tag名取得
                            stTagName   = triginfo.TagTriggers[iIndex2].Item1;

                            iRet        = EGAPI.EgTagGetProperty( stTagName, "Hash", ref valHash );
                            // A missing tag is expected on non-final passes, so it is logged only
                            // when terminal is true.
                            if ( iRet != 0 )
                            {
                                if(terminal)
                                {
                                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagTriggers ERROR. Tag is not exist. ServiceName : {0}, TagName : {1}", triginfo.ServiceName, stTagName);
                                }
                                continue;
                            }

                            arg         = System.Text.Encoding.ASCII.GetBytes(stTagName);

                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "DBG", "AttachServiceTagTriggers. ServeName : {0}, TagTriggerName : {1}", triginfo.ServiceName, stTagName);

                            //  登録先サーバのコアサービスProcessingにレシーブ順を逆にして送る
                            iRet = EGAPI.EgMailboxSendSC(triginfo.ServiceName, CORE_SERVICE_NAME, 126, arg);
                            // A failed send stops the remaining triggers of this service only; the
                            // outer loop moves on to the next service, and this trigger's flag
                            // stays false.
                            if ( iRet != 0 )
                            {
                                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "AttachServiceTagTriggers ERROR. Name : {0}, State : {1}", stTagName, iRet.ToString());
                                break;
                            }

                            // After each successful trigger send, message code 2000 goes to the
                            // same service with no payload; its status is not checked.
                            EGAPI.EgMailboxSendSC(triginfo.ServiceName, CORE_SERVICE_NAME, 2000, (byte[])null);

                            nCnt++;
                            if ( ( ( nCnt ) % 100 ) == 0 )
                            {
                                Thread.Sleep( 100 );
                            }

                            //  属性設定
                            triginfo.TagTriggers[iIndex2]    = Tuple.Create(stTagName, true);
                            //  登録済みフラグを立てる
                            if(!init)
                            {
                                init = true;
                            }
                        }
                    }

                    //  属性更新
                    tagTriggerInfos[iIndex] = triginfo;
                }

                if(terminal)
                {
                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "DBG", "AttachServiceTagTriggers Finished.");
                }

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);

                return (-1);
            }
        }


        //サービス定義単体の情報登録
        public void AttachService(string senderName, Service serv, ref LinkTag linkTagTbl, ref List<TagTriggerInfo> listTagTrigInfos)
        {
            // Launches one service when it has a path and is not already running, waits for its
            // status tag to report 1, and then registers everything the service defines. A service
            // with no path, or one already running, is not created, but its tags, datasets,
            // references, collectors, mailboxes and triggers are still registered. A failed create
            // returns at once with nothing registered, and a tag table error shows a message box
            // and returns before the datasets.
            try
            {
				int iRet	= 0;
                bool bUp    = true;

	            if (serv.Path != null && serv.Path.Length > 0) 
	            {
	                // 定義されているサービスの状態を確認する。
	                string stProstate = "SERVICE." + serv.Name + ".Status";

	                object valType  = new object();
	                object valRst   = new object();

	                // A readable status other than 0 means the service already exists, so it is
	                // not launched again and bUp stays false, which also suppresses the 1003
	                // message.
	                if (EGAPI.EgTagGetProperty(stProstate, "Name", ref valType) == 0 &&
	                        EGAPI.EgTagRead(stProstate, ref valRst, false) == 0 && (byte)valRst != 0)
	                {
                        // 停止状態でなければ起動させない。
	                    bUp = false;
	                }

	                if (bUp)
	                {
	                    long lId = 0;

                        String stArg = "";
	                    // -1 means no priority option; chgStrPriority also returns -1 for
	                    // unreadable text, and any other negative number is left out as well.
	                    int priority = -1;
	                    if ( (serv.Priority != null) && (serv.Priority.Length > 0) )
	                    {
	                        priority = chgStrPriority(serv.Priority);
	                    }
	                    int colsize = 0;
	                    if ( (serv.ColSize != null) && (serv.ColSize.Length > 0) )
	                    {
	                        colsize = CUtility.fStringToInt(serv.ColSize);
	                    }
	                    int rowsize = 0;
	                    if ( (serv.RowSize != null) && (serv.RowSize.Length > 0) )
	                    {
	                        rowsize = CUtility.fStringToInt(serv.RowSize);
	                    }

                        string stECIPath    = "";
                        // An ECI path is used only when it is 1 to 256 characters long; longer
                        // text is dropped without a log line.
                        if ( (serv.ECIPath != null) && (serv.ECIPath.Length > 0) && (serv.ECIPath.Length < 257) )
                        {
                            stECIPath = serv.ECIPath;
                        }

	                    // Options are joined in a fixed order. For priority EG_PRIORITY_128_135,
	                    // ColSize 4096, no RowSize, name Svc and Argument x, the text becomes
	                    // "-priority 128 -colsize 4096 -name Svc x"; without a priority it starts
	                    // with a space.
	                    if (priority > -1)
	                    {
	                        stArg = "-priority " + priority.ToString();
	                    }
	                    if (colsize > 0)
	                    {
	                        stArg = stArg + " -colsize " + colsize.ToString();
	                    }
	                    if (rowsize > 0)
	                    {
	                        stArg = stArg + " -rowsize " + rowsize.ToString();
	                    }

	                    // サービス本文にサービス名を足す
	                    if (serv.Name.Length > 0)
	                    {
	                        stArg = stArg + " -name " + serv.Name;
	                    }

	                    // サービス本文にECI定義名（パス）を足す
	                    if (stECIPath.Length > 0)
	                    {
	                        stArg = stArg + " -eci " + stECIPath;
	                    }

	                    // Argument is appended last after a space, even when it is empty.
	                    stArg = stArg + " " + serv.Argument;

                        uint uiInitWaitTimeout = SERVICE_INIT_WAIT_TIME;
	                    // Without a Timeout the wait defaults to 30 seconds; Timeout text that is
	                    // not an unsigned number gives 5, and 0 means no wait.
	                    if ( (serv.Timeout != null) && (serv.Timeout.Length > 0) )
	                    {
	                        // Timeoutはコンテナの初期起動完了まで待ち時間 Default5秒
	                        if( uint.TryParse(serv.Timeout, out uiInitWaitTimeout)== false)
	                            uiInitWaitTimeout = 5;
	                    }

	                    // A path with no root is taken as relative to the folder of the XML last
	                    // read by ReadXmlFile.
	                    if (Path.GetPathRoot(serv.Path) == "")
	                    {
	                        serv.Path = XMLcurrentDir + "\\" + serv.Path;
	                    }

	                    // サービス情報設定
                        edge_API.EDGESERVICECONFIG  edgeServConfig;
                        edgeServConfig  = new edge_API.EDGESERVICECONFIG();

	                    if ( (serv.Node != null) && (serv.Node.Length >0) )
	                    {
	                        edgeServConfig.NodeName = serv.Node;
	                    }
                    
                        if ( (serv.Class != null) && (serv.Class.Length > 0) )
                        {
                            edgeServConfig.Class    = CUtility.fStringToUshort(serv.Class);
                        }
					    
	                    iRet = EGAPI.EgServiceCreateEx(serv.Name, serv.Path, stArg, ref lId, edgeServConfig );


	                    if (iRet != 0)
	                    {
                            // The status is logged as eight hex digits.
                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgServiceCreate ERROR. Path : {0}, State : {1}", serv.Path, iRet.ToString("x8"));
	                        return;
	                    }
                        // From here on, bUp tracks whether the new service reached status 1, which
                        // decides whether the 1003 message is sent below.
                        bUp = false;


		                if ( uiInitWaitTimeout > 0 )
		                {
	                        // サービスの初期起動が終わるまで待つ
	                        for (; ; )
	                        {
	                            // Polls once per second. Because of the post-decrement, a timeout
	                            // of 30 gives up to 31 checks and 30 one-second sleeps before
	                            // giving up; the counter wraps past 0 on that last check but is
	                            // not read again.
	                            if (EGAPI.EgTagGetProperty(stProstate, "Name", ref valType) == 0 &&
	                                    EGAPI.EgTagRead(stProstate, ref valRst, false) == 0 && (byte)valRst == 1)
	                            {
	                                // Initの場合続ける。
	                                bUp = true;
	                                break;
	                            }

	                            if ((uiInitWaitTimeout--) == 0)
	                            {
	                                // timeout Errorで起動させない。
	                                break;
	                            }
	                            else
	                            {
	                                Thread.Sleep(1000);
	                            }
	                        }

	                        if (bUp)
	                        {
	                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "OPE", "EgServiceCreate SUCCESS. Path : {0}, State : {1}", serv.Path, iRet.ToString("x8"));
	                        }
	                        else
	                        {
	                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgServiceCreate Time Out ERROR . Path : {0}, State : {1}", serv.Path, iRet.ToString("x8"));
	                        }
		                }
		                else
		                {
                            // With a zero timeout the service is treated as up without its status
                            // being checked.
                            bUp = true;
                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "OPE", "EgServiceCreate SUCCESS No Wait Created. Path : {0}, State : {1}", serv.Path, iRet.ToString());
		                }
	                }
	            }

                // サービスのTAG情報登録
				iRet = AttachTags( serv.Name, serv.Tags, ref linkTagTbl );
				// The tag table error is the only result AttachTags passes up, and it stops this
				// service's registration before datasets and references.
				if ( iRet == (int)EGDEFINE.EDGE_TTABLE_NOEMPTY )
				{
				    MessageBox.Show(  "Failed to TAG create." + Environment.NewLine
				    				+ "Please check the config." + Environment.NewLine
									+ "EgTagCreate error: 0x" + iRet.ToString("x8")
									, "EgBoot error"
									, MessageBoxButtons.OK
									, MessageBoxIcon.Error );
						return;
				}

                // サービスのデータセット情報登録
                AttachDatasets( serv.Name, serv.Datasets, ref linkTagTbl );
    
                // サービスのTAG参照情報登録
                AttachServiceTagRefs( serv.Name, serv.TagRefs, ref linkTagTbl );

                // サービスのTAG参照情報(PutData専用)登録
                AttachServiceTagRefs_OUT( serv.Name, serv.TagRefs_OUT, ref linkTagTbl );

                // サービスのTAG参照情報(IN専用トリガ)登録
                AttachServiceTagRefs_IN(serv.Name, serv.TagRefs_IN, ref linkTagTbl );

                // サービスのコレクタ情報登録
                AttachCollectors( serv.Name, serv.Collectors );

                // サービスのコレクタリスト情報登録
                AttachServiceClctRefs( serv.Name, serv.CollectorRefs );

                // サービスのメールボックス情報登録
                AttachServiceMailBoxes( serv.Name, serv.MailBoxes );

                // サービスのTAG Trigger情報登録
                if(serv.TagTriggers.Count != 0)
                {
                    // Triggers are only collected here; sending them is left to
                    // AttachServiceTagTrigger over the shared list.
                    TagTriggerInfo  triginfo = new TagTriggerInfo(0);

                    EntryTagTriggerInfos(serv.Name, serv.TagTriggers, ref triginfo);

                    listTagTrigInfos.Add(triginfo);
                }

                //  サービス起動の通知
                if ( bUp )
                 {
    	            // Code 1003 goes out only when bUp is true; code 1002 follows in every case
    	            // that reaches this point, and neither status is checked.
    	            iRet = EGAPI.EgMailboxSendSC( serv.Name, CORE_SERVICE_NAME, 1003, (byte[])null);
	            }
                //  サービスの起動完了を通知
                iRet = EGAPI.EgMailboxSendSC( serv.Name, CORE_SERVICE_NAME, 1002, (byte[])null);
                        
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }

        // サービス定義単体に対する共通部分(実行前部分) 共通でのTag情報登録/Dataset情報登録
        public void AttachServiceCommonBefore(string senderName, Service serv, ref LinkTag linkTagTbl)
        {
            // Does the first half of AttachService's work for an entry with no real service: it
            // creates the entry's tags under serv.Name and then its datasets. A tag table error
            // shows a message box and skips the datasets. senderName is not used here.
            try
            {
	            // サービスのTAG情報登録
				int iRet = AttachTags( serv.Name, serv.Tags, ref linkTagTbl );
				if ( iRet == (int)EGDEFINE.EDGE_TTABLE_NOEMPTY )
				{
				    MessageBox.Show(  "Failed to TAG create." + Environment.NewLine
				    				+ "Please check the config." + Environment.NewLine
									+ "EgTagCreate error: 0x" + iRet.ToString("x8")
									, "EgBoot error"
									, MessageBoxButtons.OK
									, MessageBoxIcon.Error );
						return;
				}

                // サービスのデータセット情報登録
                AttachDatasets( serv.Name, serv.Datasets, ref linkTagTbl );
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }

        // サービス定義単体に対する共通部分(実行後部分) 共通でのTag情報登録/Dataset情報登録
        public void AttachServiceCommonAfter(string senderName, Service serv, ref LinkTag linkTagTbl)
        {
            // Does the second half for an entry with no real service: it sends tag references,
            // collectors, collector references and mailboxes to the resolved service and finishes
            // with message code 1002, without creating any process.
            try
            {
                // サービスのTAG参照情報登録
                string stServeceName;
                // The target is the sender when the entry has no name, or when it is named "*" or
                // left empty and has no path; otherwise it is the entry's own name. Callers have
                // already renamed such entries to the sender, so both branches usually give the
                // sender.
                if ( ( serv.Name == null ) || ( ( ( serv.Name == "*" ) || ( serv.Name.Length == 0 ) ) && ( ( serv.Path == null ) || ( serv.Path.Length == 0 ) ) ) )
            	{
            	    stServeceName = senderName;
            	}
            	else
            	{
            		stServeceName = serv.Name;
            	}

                AttachServiceTagRefs( stServeceName, serv.TagRefs, ref linkTagTbl );

                // サービスのTAG参照情報(PutData専用)登録
                AttachServiceTagRefs_OUT( stServeceName, serv.TagRefs_OUT, ref linkTagTbl );

                // サービスのTAG参照情報(IN専用トリガ)登録
                AttachServiceTagRefs_IN( stServeceName, serv.TagRefs_IN, ref linkTagTbl );

                // サービスのコレクタ情報登録
                AttachCollectors( stServeceName, serv.Collectors );

                // サービスのコレクタリスト情報登録
                AttachServiceClctRefs( stServeceName, serv.CollectorRefs );

                // サービスのメールボックス情報登録
                AttachServiceMailBoxes( stServeceName, serv.MailBoxes );

                // サービスの起動完了を通知
                int iRet = EGAPI.EgMailboxSendSC( stServeceName, CORE_SERVICE_NAME, 1002, (byte[])null);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }

        //サービス定義群単体の情報登録 (ContainerManager.exeからの呼び出し時のみ)
        public void AttachServices(string senderName, List<Service> Services, ref LinkTag linkTagTbl, ref List<TagTriggerInfo> listTagTrigInfos)
        {
            try
            {
                // Walks the services in file order. EgLog is skipped, disabled entries (Enabled
                // converting to 0) are skipped, and entries limited by OnlyOwner are skipped
                // unless the sender owns them. Entries with no usable name and no path are split
                // into AttachServiceCommonBefore now and AttachServiceCommonAfter after the loop;
                // every other entry goes through AttachService.
                Service     ss = null;      // 設定単体で使用する場合に利用するサービス

                // サービス定義単体の情報をすべて登録する。
                foreach (Service target in Services)
				{
					// The name is compared case-sensitively, so only an entry named exactly EgLog
					// is skipped.
					if (target.Name.Equals("EgLog"))
					{
						// EgLogはEgBoot.exe設定ファイルで起動を行うため、そこで無視する。
						continue;
					}

                    // 有効かつ、EgBoot.exe単体実行可能であるか確認
					// serv.Enabled が空または0以外 : 有効 serv.Enabled = 0 : 無効
					if ( ( string.IsNullOrEmpty( target.Enabled ) ) || 
						( CUtility.fStringToUshort( target.Enabled ) != 0 ) )
                    {
						// serv.OnlyOwner = "TRUE" : 自サービスからの実行時のみ対象
						if ( IsContinueService( target, senderName ) == true )
                        {
                            // サービスのパスが無効
                            if ( ( ( target.Name == null ) || ( target.Name.Length == 0 ) || ( target.Name == "*" ) ) && ( ( target.Path == null ) || ( target.Path.Length == 0 ) ) )
                            {
	                            // 共通の存在定義を設定単体実行であることを明確にする。
	                            ss = target;
	                            // The entry in the caller's list is renamed to the sender. Only
	                            // the last such entry stays in ss, so only it reaches
	                            // AttachServiceCommonAfter once the loop ends.
	                            ss.Name = senderName;

                                // 定義名(名無しや*)や(パス無し)ときは設定単独実行
	                            AttachServiceCommonBefore( senderName, target, ref linkTagTbl );

	                            continue;
                            }

                            // EgBoot以外のサービス設定情報登録
                            AttachService( senderName, target, ref linkTagTbl, ref listTagTrigInfos );
                        }
                    }
                }

                // 共通の存在定義を設定単体実行である処理
                if ( ss != null )
                {
	                // Runs after all other entries, so by then every tag and dataset from the list
	                // has been created.
	                AttachServiceCommonAfter( senderName, ss, ref linkTagTbl );
	            }
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }
        
        //サービス定義群単体の情報登録（依存関係を考慮してサービスを登録する）
        public void AttachServices(string senderName, List<Service> Services, ref LinkTag linkTagTbl, List<InitWait> initWaits, ref List<TagTriggerInfo> listTagTrigInfos)
        {
            try
            {
                // Handles entries the same way as the other overload, but services come from
                // GetTargetContainer, which holds back any service whose dependencies are not
                // running yet and applies the Enabled check itself. This overload does not skip
                // EgLog. The loop ends when GetTargetContainer returns null, that is, when the
                // list is exhausted and the wait list is empty or has timed out.
                Service ss = null;      // 設定単体で使用する場合に利用するサービス
                int nIndex = 0;
                for (;;)
                {
                    // nIndex and initWaits carry the list position and the held-back services from
                    // one call to the next.
                    Service target = GetTargetContainer( Services, ref nIndex, initWaits );
                    if (target == null)
                        break;

                    // EgBoot.exe単体実行可能であるか確認
                    if (IsContinueService(target, senderName) == true)
                    {
                        // サービスのパスが無効
                        if (((target.Name == null) || (target.Name.Length == 0) || (target.Name == "*")) && ((target.Path == null) || (target.Path.Length == 0)))
                        {
                            // 共通の存在定義を設定単体実行であることを明確にするために名前を変更しておく。
                            ss = target;
                            ss.Name = senderName;

                            // 定義名(名無しや*)や(パス無し)ときは設定単独実行
                            AttachServiceCommonBefore(senderName, ss, ref linkTagTbl);

                            continue;
                        }

                        // サービス設定情報登録
                        AttachService(senderName, target, ref linkTagTbl, ref listTagTrigInfos);
                    }
                }

                // 共通の存在定義を設定単体実行である処理
                if (ss != null)
                {
                    AttachServiceCommonAfter(senderName, ss, ref linkTagTbl);
                }
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }

        //EgSysDef.xmlを読み込んでAPIに流し込む。
        public int InitEgBootXml(RTedgeXmlObj.RTedge edgeXmlData)
        {
            // Prepares the runtime from the EgBoot entry's Argument before any service is handled.
            // It sets the RTCD name, initialises the tag table, applies EgSysDef.xml settings,
            // creates the log mailbox, optionally creates system tags and sets up the tag segment.
            // It returns 0 with nothing done when the data or the EgBoot entry is missing.
            try
            {
                // edge.xmlからの変換
                int iRet        = 0;
                int iTagInitRet = 0;
                if (edgeXmlData == null)
                {
                    return (iRet);
                }

                // EgBoot.exe設定だけを対象にする。センダ名は関心を持たない。
                var service = edgeXmlData.Services.FirstOrDefault(s => s.Name.Equals("EgBoot"));
                // The EgBoot entry is found by exact, case-sensitive name; without it nothing is
                // initialised and 0 is returned.
                if (service == null)
                {
                    return (iRet);
                }

                string          stRTCDName              = string.Empty;
                // The system definition file defaults to EgSysDef.xml beside the executable unless
                // the EgSysDef key overrides it.
                string          stPath                  = Application.StartupPath + "\\" + EGSYSDEF_FILE_NAME;
                UInt32          uiTagMaxNum             = 0;
                UInt32          uiCreateSysTagFlag      = 0;

                // service.Argumentに設定値がある想定。
                string[] args = service.Argument.Split(';');
                // Argument holds key=value pairs separated by semicolons, e.g.
                // "RTCD=Main;TagMaxNum=5000;CreateSysTagF=1". Keys are matched case-sensitively
                // after trimming, and unknown keys are ignored; a recognised key without "="
                // throws at kv[1] and ends in the catch with -1.
                foreach (String param in args)
                {
                    String[] kv = param.Split('=');
                    if (kv[0].Trim() == "RTCD")
                    {
                        stRTCDName = kv[1].Trim();
                    }
                    else if (kv[0].Trim() == "TagMaxNum")
                    {
                        // A value that does not parse leaves 0, which skips EgTagInit.
                        UInt32.TryParse(kv[1].Trim(), out uiTagMaxNum);
                    }
                    else if (kv[0].Trim() == "EgSysDef")
                    {
                        stPath = kv[1].Trim();
                    }
                    else if (kv[0].Trim() == "CreateSysTagF")
                    {
                        UInt32.TryParse(kv[1].Trim(), out uiCreateSysTagFlag);
                    }
                }

                if (!string.IsNullOrEmpty(stRTCDName))
                {
                    iRet = EGAPI.EgSetRTCD(stRTCDName);
                }

                if (uiTagMaxNum > 0)
                {
                    iTagInitRet = EGAPI.EgTagInit(uiTagMaxNum);
                }

                int iPreConvRet     = 0;
                RTedgeXmlObj.RTedgeSysDef sysDef = ReadSysDefFile(stPath);
                if(sysDef != null)
                {
                    iPreConvRet = SetSysDefData2API(sysDef);
                }
                else
                {
                    // -1 marks a file that is missing or unreadable, which the log reports apart
                    // from a failed setting call.
                    iPreConvRet = -1;
                }

                // Logマネージャ用のmailBox生成(egBoot起動時1回生成のみ存在）
                int iMbRet = EGAPI.EgMailboxCreate(EGDEFINE.EG_MBOX_NAME_LOG, ref m_LogMBoxInfo);
                // A failed mailbox creation is shown to the user but does not change the result.
                if (iMbRet != 0)
                { 
                    MessageBox.Show(  "Cannot Create Mailbox. Status=["
                					+ iMbRet.ToString("x8") + "]" 
                					,"EgBoot error"
									, MessageBoxButtons.OK
									, MessageBoxIcon.Error 
									);
                }

                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "OPE", "EgSetRTCD() RTCD={0} ret={1}", stRTCDName, iRet.ToString());
                if (uiTagMaxNum > 0)
                {
                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "OPE", "EgTagInit() TagMaxNum={0} ret_tag={1}", uiTagMaxNum.ToString(), iTagInitRet.ToString());
                }
                if ( iPreConvRet == -1 )
                {
                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "WRN", "Cannot Read SysDef File EgSysDefPath={0}", stPath);
                }
                else if (iPreConvRet != 0)
                {
                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "WRN", "Cannot Set SysDef File Data. EgSysDefPath={0}", stPath);
                }

                // Any positive CreateSysTagF value creates the system tags; the result of that
                // call is not checked.
                if ( uiCreateSysTagFlag > 0 )
                {
					edge_API._C__EgSysTagCreate();
                }

    			// The segment setup runs when EgTagInit succeeded or was not called because
    			// TagMaxNum was 0.
    			if ( iTagInitRet == 0 )
    			{
			        // Tag用共有メモリポインタ取得処理 メモリオブジェクトが生成されてなかったら生成する。
			        iTagInitRet = EGAPI.EgTagInitSegment();
                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "OPE", "EgTagPtrInit() ret_tag={0}", iTagInitRet.ToString());
    			}

				// Tag init or segment errors take precedence over the EgSetRTCD status; sysdef and
				// mailbox failures never reach the result.
				if ( iTagInitRet != 0 )
				{
					return ( iTagInitRet );
				}

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
                return (-1);
            }
        }

        //EgSysDef.xml情報
        public int SetSysDefData2API(RTedgeXmlObj.RTedgeSysDef SysDefData)
        {
            try
            {
            	// Starts from the API's default system configuration and overrides each limit only
            	// when its text converts to a value above 0, so 0 keeps the default. The settings
            	// are then applied through _EgSysDefSetting even when SysDefData is null, in which
            	// case only the defaults are sent. Returns the setting status, or -1 after an
            	// exception.
            	UInt32	ui32Value		= 0;
				
				edge_API.EDGESYSTEMCONFIG	EDGE_SYSTEMCONFIG;
				EDGE_SYSTEMCONFIG	= EGAPI.EDGE_SYSTEMCONFIG_DEFAULT;
					
	            if(SysDefData != null)
	            {
	                // edge.xmlからの変換
		            ui32Value	= CUtility.fStringToUint(SysDefData.DSETENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxDsetEntry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.DSETLINK);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxDsetLink = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.CLCTENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxClctEntry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.SERVICEENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxServiceEntry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.MAILBOXENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxMailboxEntry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.FW_C2C_MAILBOXCOL);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxC2CMailboxCol = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.FW_C2C_MAILBOXROW);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxC2CMailboxRow = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.FW_CLCTENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxFwClctEntry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.FW_MAILBOXENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxFwMailboxEntry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.FW_TAGREFENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxFwTagRefEntry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.MAXTAGPTRNUM);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxTagPtrNum = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.MAXTAGPTRSIZE);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxTagPtrSize = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.MAXTAGPTRRETRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxTagPtrRetry = ui32Value;
		            }
					ui32Value	= CUtility.fStringToUint(SysDefData.FW_TAGTRIGGERENTRY);
		            if(ui32Value > 0)
		            {
		                EDGE_SYSTEMCONFIG.MaxTagTriggerNum = ui32Value;
		            }
	            }

				int iRet = EGAPI._EgSysDefSetting( EDGE_SYSTEMCONFIG );
	            return (iRet);
            }
            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
                return (-1);
            }
        }

        #region EgLog起動処理

        // EgBoot.exe設定単独起動の場合のEgLog事前起動
        public int StartEgLog(RTedgeXmlObj.RTedge edgeXmlData, ref List<TagTriggerInfo> listTagTriggers)
        {
            try
            {
                // Launches the EgLog entry on its own through AttachService with an empty sender;
                // the file-order AttachServices overload skips any entry named EgLog. Link entries
                // recorded by its tags go into a local table that no later call sees. Returns 0
                // also when there is no data or no EgLog entry.
                int iRet = 0;

                // edge.xmlからの変換
                if (edgeXmlData == null)
                {
                    return (iRet);
                }

                // EgLog設定だけを対象にする。
                // EgLogプロセスがサービス設定を事前起動する。
                Service ll = edgeXmlData.Services.FirstOrDefault(s => s.Name.Equals("EgLog"));
                if (ll == null)
                {
                    return (iRet);
                }

                LinkTag dummyLinkTagTbl = new LinkTag();

                // サービス定義単体の情報登録
                AttachService("", ll, ref dummyLinkTagTbl, ref listTagTriggers );

                return (iRet);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
                return (-1);
            }
        }
        #endregion

        // XMLのパス情報を受け取って変換
        public void ConvertXml2Obj(string senderName, byte[] paramArray, ref List<TagTriggerInfo> listTagTrgInfos)
        {
            try
            {
                // Unmarshals the request payload into RGMSPRAMTSTRING1, takes its stParam as the
                // XML file name and processes that file through the other ConvertXml2Obj overload.
                // A payload that does not unmarshal ends the call with nothing done.
                String[] Pargs = { };

                // 引数(送信要求のデータを文字配列で変換)
                object obj      = new EGDEFINE.RGMSPRAMTSTRING1();
				int iTmpRet		= egCommonFunc.fnByToObj( paramArray, ref obj );
				if ( iTmpRet != 0 )
				{
					return;
				}
				
				EGDEFINE.RGMSPRAMTSTRING1    getData     = (EGDEFINE.RGMSPRAMTSTRING1)obj;

	            // 引数の空を吸収する。
	            Array.Resize(ref Pargs, Pargs.Length + 1);
	            // Pargs starts empty, so after the resize the parameter is its only element. The
	            // extension check below ignores case: "plant" becomes "plant.xml", "plant.XML" is
	            // kept, and "plant.txt" becomes "plant.txt.xml".
	            Pargs[Pargs.Length - 1] = getData.stParam;

                // Service名
                string filename = Pargs[0];
                //   拡張子(.xml)だけ付加する
                if (!Path.GetExtension(filename).Equals(".xml", StringComparison.OrdinalIgnoreCase))
                    filename = filename + ".xml";

                // XMLファイルを解析する
                RTedgeXmlObj.RTedge rTedge = ReadXmlFile( filename );

                // ReadXmlFile returns null for a missing or malformed file, and the overload then
                // does nothing.
                ConvertXml2Obj(senderName, rTedge, ref listTagTrgInfos);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }

        //XMLからの設定ファイル情報を取得
        public RTedgeXmlObj.RTedge ReadXmlFile(string stXmlPath)
        {
            // Returns the parsed configuration, or null after logging when the file is missing,
            // cannot be parsed, or lacks the Tags, Datasets or Services list.
            if ( !File.Exists( stXmlPath ) )
            {
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "Reading failed because the xml file is not found. [{0}]", stXmlPath);
                return null;
            }

            // The directory is recorded before parsing, so it changes even when the file then
            // fails to parse. A bare file name gives an empty directory, which is replaced by the
            // process's current directory.
            XMLcurrentDir = Path.GetDirectoryName(stXmlPath);
            if (XMLcurrentDir.Length == 0)
            {
                XMLcurrentDir = Environment.CurrentDirectory;
            }

            // XMLファイルを解析する
            RTedgeXmlObj.RTedge rTedge = MnXmlUtility.LoadFromFile<RTedgeXmlObj.RTedge>(stXmlPath);
            if(rTedge == null ||
               rTedge.Tags == null ||
               rTedge.Datasets == null ||
               rTedge.Services == null )
            {
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "Reading failed because the xml file format is incorrect. [{0}]", stXmlPath);
                return (null);
            }

            return (rTedge);
        }

        //EgBoot.xmlを読み込んでAPIに流し込む。
        public void ConvertEgBootXml2Obj(RTedgeXmlObj.RTedge edgeXmlData, ref List<TagTriggerInfo> listTagTrigInfos)
        {
            try
            {
                // edge.xmlからの変換
                if (edgeXmlData != null)
                {
                    // Registers shared tags and datasets with an empty sender, which makes their
                    // link entries the shared fallback, and then starts services in dependency
                    // order under the API's real service name. Each call uses a new link table.
                    LinkTag linkTagTbl = new LinkTag();

                    // サービス間でTag情報/Dataset情報は共有する。
                    int iRet = AttachTags("", edgeXmlData.Tags, ref linkTagTbl);
                    if ( iRet == (int)EGDEFINE.EDGE_TTABLE_NOEMPTY )
                    {
                        MessageBox.Show(  "Failed to TAG create." + Environment.NewLine
                                        + "Please check the config." + Environment.NewLine
                                        + "EgTagCreate error: 0x" + iRet.ToString("x8")
                                        , "EgBoot error"
                                        , MessageBoxButtons.OK
                                        , MessageBoxIcon.Error );
                        return;
                    }

                    // サービス間での Dataset TAG登録
                    AttachDatasets( "", edgeXmlData.Datasets, ref linkTagTbl );

					// A new wait list per call, filled and drained by GetTargetContainer during
					// the service loop.
					List<InitWait> initWaits = new List<InitWait>();

					// サービス定義群単体の情報登録
					AttachServices( EGAPI.EGFW.ServiceRealName, edgeXmlData.Services, ref linkTagTbl, initWaits, ref listTagTrigInfos );
                }
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }

        //RTedge(XML)情報を変換
        public void ConvertXml2Obj(string senderName, RTedgeXmlObj.RTedge edgeXmlData, ref List<TagTriggerInfo> listTagTrigInfos)
        {
            try
            {
                // edge.xmlからの変換
                if (edgeXmlData != null)
                {
                    // Follows the same steps as ConvertEgBootXml2Obj, but shared tags are
                    // registered under senderName, and services are handled in file order by the
                    // overload without a wait list.
                    LinkTag linkTagTbl = new LinkTag();

                    // サービス間でTag情報/Dataset情報は共有する。
                    int iRet = AttachTags( senderName, edgeXmlData.Tags, ref linkTagTbl );
                    if ( iRet == (int)EGDEFINE.EDGE_TTABLE_NOEMPTY )
                    {
                        MessageBox.Show(  "Failed to TAG create." + Environment.NewLine
                                        + "Please check the config." + Environment.NewLine
                                        + "EgTagCreate error: 0x" + iRet.ToString("x8")
                                        , "EgBoot error"
                                        , MessageBoxButtons.OK
                                        , MessageBoxIcon.Error );
                        return;
                    }

                    // サービス間での Dataset TAG登録
                    AttachDatasets( senderName, edgeXmlData.Datasets, ref linkTagTbl );

					// サービス定義群単体の情報登録
					AttachServices( senderName, edgeXmlData.Services, ref linkTagTbl, ref listTagTrigInfos );

                }
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
            }
        }

        //  プライオリティ情報変換
        public int chgStrPriority(string stPriority)
        {
            try
            {

                // Named bands, matched case-insensitively, give the lower bound of the band, e.g.
                // EG_PRIORITY_80_127 gives 80. Any other text is parsed as an integer with no
                // range check, so "300" gives 300; text that is neither gives -1, as does null,
                // whose Equals call throws into the catch.
                if (stPriority.Equals("EG_PRIORITY_240_255", StringComparison.OrdinalIgnoreCase))
                {
                    return (240);
                }
                if (stPriority.Equals("EG_PRIORITY_232_239", StringComparison.OrdinalIgnoreCase))
                {
                    return (232);
                }
                if (stPriority.Equals("EG_PRIORITY_224_231", StringComparison.OrdinalIgnoreCase))
                {
                    return (224);
                }
                if (stPriority.Equals("EG_PRIORITY_216_223", StringComparison.OrdinalIgnoreCase))
                {
                    return (216);
                }
                if (stPriority.Equals("EG_PRIORITY_208_215", StringComparison.OrdinalIgnoreCase))
                {
                    return (208);
                }
                if (stPriority.Equals("EG_PRIORITY_200_207", StringComparison.OrdinalIgnoreCase))
                {
                    return (200);
                }
                if (stPriority.Equals("EG_PRIORITY_192_199", StringComparison.OrdinalIgnoreCase))
                {
                    return (192);
                }
                if (stPriority.Equals("EG_PRIORITY_184_191", StringComparison.OrdinalIgnoreCase))
                {
                    return (184);
                }
                if (stPriority.Equals("EG_PRIORITY_176_183", StringComparison.OrdinalIgnoreCase))
                {
                    return (176);
                }
                if (stPriority.Equals("EG_PRIORITY_168_175", StringComparison.OrdinalIgnoreCase))
                {
                    return (168);
                }
                if (stPriority.Equals("EG_PRIORITY_160_167", StringComparison.OrdinalIgnoreCase))
                {
                    return (160);
                }
                if (stPriority.Equals("EG_PRIORITY_152_159", StringComparison.OrdinalIgnoreCase))
                {
                    return (152);
                }
                if (stPriority.Equals("EG_PRIORITY_144_151", StringComparison.OrdinalIgnoreCase))
                {
                    return (144);
                }
                if (stPriority.Equals("EG_PRIORITY_136_143", StringComparison.OrdinalIgnoreCase))
                {
                    return (136);
                }
                if (stPriority.Equals("EG_PRIORITY_128_135", StringComparison.OrdinalIgnoreCase))
                {
                    return (128);
                }
                if (stPriority.Equals("EG_PRIORITY_80_127", StringComparison.OrdinalIgnoreCase))
                {
                    return (80);
                }
                if (stPriority.Equals("EG_PRIORITY_72_79", StringComparison.OrdinalIgnoreCase))
                {
                    return (72);
                }
                if (stPriority.Equals("EG_PRIORITY_64_71", StringComparison.OrdinalIgnoreCase))
                {
                    return (64);
                }
                if (stPriority.Equals("EG_PRIORITY_56_63", StringComparison.OrdinalIgnoreCase))
                {
                    return (56);
                }
                if (stPriority.Equals("EG_PRIORITY_48_55", StringComparison.OrdinalIgnoreCase))
                {
                    return (48);
                }
                if (stPriority.Equals("EG_PRIORITY_8_47", StringComparison.OrdinalIgnoreCase))
                {
                    return (8);
                }
                if (stPriority.Equals("EG_PRIORITY_0_7", StringComparison.OrdinalIgnoreCase))
                {
                    return (0);
                }


                // Range is left to the callers: AttachCollectors keeps 0 to 255 and otherwise uses
                // 150, while AttachService drops any negative value.
                int iValue = 0;
                if (int.TryParse(stPriority, out iValue))
                {
                    return (iValue);
                }

                return (-1);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
                return (-1);
            }
        }

        //初期起動時の対象コンテナの取得
        public Service GetTargetContainer(List<Service> Services, ref int index, List<InitWait> waitList)
        {
            try
            {
				// Picks the next service to start. A waiting service whose dependencies are now
				// running comes first, then the next enabled service in file order. For B
				// depending on A in the order B, A, the first call puts B on the wait list and
				// returns A, and once A reports status 1 the next call returns B. When the file is
				// exhausted but services still wait, it polls the wait list once per second up to
				// 30 times, logs each service still waiting and returns null.
				Service serv = GetTargetFromWaitList(Services, waitList);
				if (serv != null)
				{
					return (serv);
				}

				serv = GetTargetFromXml(Services, ref index, waitList);
				if (serv != null)
				{
					return (serv);
				}

				// 待ちリストが残っていたら、異常になってしまったかもしれないので、定周期で処理する。
				if (0 < waitList.Count)
				{
					// 指定の合計待ち時間分だけ待つ
					for (int nCnt = 0; nCnt < SERVICE_INIT_WAIT_TIME; nCnt++)
					{
						// たまたま依存先がUpしていたら起動してしまう。
						serv = GetTargetFromWaitList(Services, waitList);
						if (serv != null)
						{
							return (serv);
						}
						Thread.Sleep(1000);
					}

					// The waiting services are logged but left in the list; the null return ends
					// the caller's loop.
					foreach (var wait in waitList)
					{
                        edge_FW._PrintSysLog(CORE_SERVICE_NAME, "ERR", "EgServiceCreate Time Out ERROR. Name : {0}", wait.Name);
					}
				}

                serv = null;	// 起動対象がいないので、ブレーク
                return (serv);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
                return (null);
            }
        }

        /// <summary>
        /// Advances index past each service it looks at, so across calls each entry is examined
        /// once. Disabled entries are passed over, services with unmet dependencies are added to
        /// the wait list, and the first service whose dependencies all report running is returned;
        /// null means the list is exhausted.
        /// </summary>
        public Service GetTargetFromXml(List<Service> Services, ref int index, List<InitWait> waitList)
        {
            try
            {
                bool exist = false;

                // リストを1巡するまで抜ける。(待ち>初期化対象)はあり得ない想定
                while (Services.Count > index)
                {
                    // リストからサービスを取り出し、
                    // index+1 して次の「その他のサービス」を前もってセットしておく
                    var serv = Services[index++];

                    // 有効でなければ処理対象外
                    if ((string.IsNullOrEmpty(serv.Enabled) == false) &&
                        (CUtility.fStringToUshort(serv.Enabled) == 0))
                    {
                        continue;
                    }

                    // 依存対象がなければ起動対象にする
                    // 依存対象があれば、依存先が起動中か確認して初期化対象にするか決める
                    if (string.IsNullOrEmpty(serv.Dependent) == false)
                    {
                        // Every named dependency must be running; the check stops at the first one
                        // that is not.
                        string[] dependents = serv.Dependent.Split(';');

                        // 対象サービスの依存先が起動中であるか確認する
                        foreach (string str in dependents)
                        {
                            // 各依存先のService状態確認
                            exist = IsExistContainer(str, 0);
                            if (exist == false)
                            {
                                break;
                            }
                        }

                        // 一つでも依存元が起動していなければ、起動対象にしない
                        if (exist == false)
                        {
                            waitList.Add(new InitWait(serv));
                            edge_FW._PrintSysLog(CORE_SERVICE_NAME, "DBG", "Add {0} to waiting list.", serv.Name);
                            continue;
                        }
                    }

                    return (serv);
                }

                return (null);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
                return (null);
            }
        }

        /// <summary>
        /// Returns the first waiting service whose dependencies all run and removes it from the
        /// wait list; the method returns right after the removal, so the foreach does not go on
        /// over the changed list. The service is found by exact name in the list, and null means no
        /// waiting service is ready.
        /// </summary>
        public Service GetTargetFromWaitList(List<Service> Services, List<InitWait> waitList)
        {
            try
            {
				if (0 == waitList.Count)
				{
					return (null);
				}

	            bool exist = false;

                foreach (var target in waitList)
                {
                    // 待ちリストに存在していたら対象コンテナを通知して、
                    // 待ちリストから除去して終了
                    foreach(string str in target.Dependents)
                    {
                        // 各依存先のService状態確認
                        exist = IsExistContainer(str, 0);
                        if (exist == false)
                        {
                            break;
                        }
                    }

                    // 一つでも依存元が起動していなければ、起動対象にしない
                    if (exist == false)
                    {
                        continue;
                    }

					var serv = Services.Find(x => x.Name == target.Name);
					waitList.Remove(target);

                    edge_FW._PrintSysLog(CORE_SERVICE_NAME, "DBG", "Remove {0} from waiting list.", target.Name);

					return (serv);
				}

				return (null);
            }

            catch (Exception ex)
            {
                string stMsg = MethodBase.GetCurrentMethod().Name + " : " + ex.Message;

                //  Fatal Errorログ出力
                edge_FW._PrintSysLog(CORE_SERVICE_NAME, "FER", "{0}", stMsg);
                return (null);
            }
        }

        // 指定コンテナが稼働状態であるか確認する
        public bool IsExistContainer(string name, uint timeout)
        {
            // A service counts as running when its SERVICE.<name>.Status tag exists, can be read
            // and holds the byte 1; any other value, a missing tag or a failed read gives false.
            // AttachService applies the same test when it waits for a newly created service.
            var val = new object();
            var valRst = new object();

            string stProstate = string.Format("SERVICE.{0}.Status", name);

            // コンテナの起動箇所が存在するか確認
            if (EGAPI.EgTagGetProperty(stProstate, "Name", ref val) == 0 &&
                    EGAPI.EgTagRead(stProstate, ref valRst, false) == 0 && (byte)valRst == 1)
            {
                // 起動できるのでReturn
                return (true);
            }

            return (false);
        }

        // サービス単体実行の場合においての動作対象の有無確認
        public bool IsContinueService(Service s, string senderName)
        {
            // An entry passes unless OnlyOwner is TRUE or 1, ignoring case; such an entry passes
            // only when senderName equals its name, also ignoring case. Any other OnlyOwner text,
            // or none, leaves it passing, and an exception returns whatever had been decided so
            // far.
            bool iRet = true;

            try
            {
                if (string.IsNullOrEmpty(s.OnlyOwner) == false)
                {
                    if (string.Compare(s.OnlyOwner, "TRUE", true) == 0
                        || string.Compare(s.OnlyOwner, "1", true) == 0)
                    {
                        iRet = false;
                        if ((s.Name != null) && (s.Name.Length > 0) && (string.Compare(senderName, s.Name, true) == 0))
                        {
                            // 自分のサービスがオーナーの場合は単独実行
                            return (true);
                        }
                    }
                }

                return (iRet);
            }
            catch
            {
                return (iRet);
            }
        }

        /// <summary>
        /// A missing file returns null without any message, leaving the warning to InitEgBootXml; a
        /// file that cannot be parsed shows a message box and also returns null.
        /// </summary>
        public RTedgeXmlObj.RTedgeSysDef ReadSysDefFile(string stXmlPath)
        {
            if (!File.Exists(stXmlPath))
            {
                return null;
            }

            // EgSysDef.xmlを解析する
            RTedgeXmlObj.RTedgeSysDef sysDef = MnXmlUtility.LoadFromFile<RTedgeXmlObj.RTedgeSysDef>(stXmlPath);

            if (sysDef == null)
            {
                MessageBox.Show(  "Reading failed because the EgSysDef xml file format is incorrect. ["
                				+ stXmlPath + "]" 
								,"EgBoot error"
								, MessageBoxButtons.OK
								, MessageBoxIcon.Error 
								);
                return (null);
            }

            return (sysDef);
        }

    }
}
