// Stand-in for the edge runtime's .NET API (namespace RTedge); it is not the runtime.
// It keeps tags, messages and service starts in files under one folder, EDGE_STUB_DIR
// (default <temp>/edge_stub), so that EgBoot, EgShDown, HMI_Serv and the tests share them
// between processes. Only the members that those programs call are here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace RTedge
{
    public class EGDEFINE
    {
        public const int EDGE_TTABLE_NOEMPTY = 0x0F01;
        public const string EG_MBOX_NAME_LOG = "EgLogMailbox";

        public enum egTagDataType : ushort
        {
            BOOL = 1, CHAR, UCHAR, SHORT, USHORT, LONG, ULONG, LONGLONG, ULONGLONG, FLOAT, DOUBLE, STRING, BYTES
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct EGWMAILBOXINFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string MailBoxName;
            public uint dwColSize;
            public uint dwRowSize;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct RGMSPRAMTSTRING1
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string stParam;
        }
    }

    public class EDGE_API
    {
        public enum ServiceResult
        {
            StopRequest = 101,
            Finish = 1001
        }
    }

    public class edge_FW
    {
        public const string EG_LOG_DBG = "DBG";

        public string ServiceName = "";
        public string ServiceRealName = "";

        public static void _PrintSysLog(string service, string level, string format, params object[] args)
        {
            _C_EgFW_PrintLog(service, level, args.Length == 0 ? format : string.Format(format, args));
        }

        public static void _C_EgFW_PrintLog(string service, string level, string message)
        {
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " [" + level + "] " + service + " : " + message;
            Console.WriteLine(line);
            try
            {
                Store.Locked(() => { File.AppendAllText(Path.Combine(Store.Dir, "syslog.log"), line + Environment.NewLine); return 0; });
            }
            catch (IOException)
            {
            }
        }
    }

    public class edge_API
    {
        public const int ERR_NO_TAG = 0x0F10;
        public const int ERR_BAD_VALUE = 0x0F11;
        public const int ERR_NO_SERVICE = 0x0F20;

        public delegate int InstanceMessageHandler(string senderName, int messNo, byte[] paramArray);

        public struct EDGECONFIG
        {
            public int bReadXmlF;
            public InstanceMessageHandler mInstMessFunc;
        }

        public struct EDGESYSTEMCONFIG
        {
            public uint MaxDsetEntry, MaxDsetLink, MaxClctEntry, MaxServiceEntry, MaxMailboxEntry, MaxC2CMailboxCol, MaxC2CMailboxRow,
                MaxFwClctEntry, MaxFwMailboxEntry, MaxFwTagRefEntry, MaxTagPtrNum, MaxTagPtrSize, MaxTagPtrRetry, MaxTagTriggerNum;
        }

        public struct EDGESERVICECONFIG
        {
            public string NodeName;
            public ushort Class;
        }

        public struct RTCDMEMINFO
        {
            public string Name;
        }

        public struct HASHCODE
        {
            public ulong code;
        }

        public EDGECONFIG EDGE_CONFIG_DEFAULT => new EDGECONFIG();
        public EDGESYSTEMCONFIG EDGE_SYSTEMCONFIG_DEFAULT => new EDGESYSTEMCONFIG();

        /// <summary>ServiceName may be set before EgInit to name the service (the tests do).</summary>
        public edge_FW EGFW = new edge_FW();

        private readonly Dictionary<string, List<string>> datasets = new Dictionary<string, List<string>>();
        private volatile bool running;

        public static void _C__EgSysTagCreate()
        {
        }

        public int EgInit(EDGECONFIG cfg)
        {
            string name = EGFW.ServiceName;
            if (string.IsNullOrEmpty(name))
            {
                string[] args = Environment.GetCommandLineArgs();
                int i = Array.IndexOf(args, "-name");
                name = (i >= 0 && i + 1 < args.Length) ? args[i + 1] : Assembly.GetEntryAssembly()?.GetName().Name ?? "edge";
            }
            EGFW.ServiceName = EGFW.ServiceRealName = name;

            // Initial values as the service's own fallbacks: mode 2, cycle 1000 ms, priorities 148/149.
            string prefix = "SERVICE." + name + ".";
            var serviceTags = new[] {
                Tuple.Create("Status", (ushort)3, (object)0), Tuple.Create("Error", (ushort)1, (object)0), Tuple.Create("Run", (ushort)1, (object)0),
                Tuple.Create("Live", (ushort)7, (object)0), Tuple.Create("Mode", (ushort)3, (object)2), Tuple.Create("Cycle", (ushort)7, (object)1000),
                Tuple.Create("InPriority", (ushort)3, (object)148), Tuple.Create("OutPriority", (ushort)3, (object)149) };
            foreach (var t in serviceTags)
            {
                if (Store.ReadTag(prefix + t.Item1) == null)
                {
                    Store.WriteTag(prefix + t.Item1, t.Item2, 0, Store.ToType(t.Item3, t.Item2));
                }
            }

            // As the runtime does when a service's process ends, its Status goes back to 0.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => EgTagWrite(prefix + "Status", 0);

            InstanceMessageHandler handler = cfg.mInstMessFunc;
            string box = Store.MailboxDir(name);
            Directory.CreateDirectory(box);
            running = true;
            var thread = new Thread(() =>
            {
                // The framework's start comes once the service has finished its own initialisation.
                Thread.Sleep(500);
                Deliver(handler, name, 102, null);
                while (running)
                {
                    Directory.CreateDirectory(box);
                    foreach (string file in Directory.GetFiles(box, "*.msg").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        string[] lines = File.ReadAllLines(file);
                        File.Delete(file);
                        Deliver(handler, lines[0], int.Parse(lines[1], CultureInfo.InvariantCulture), lines[2] == "-" ? null : Convert.FromBase64String(lines[2]));
                        if (!running)
                        {
                            break;
                        }
                    }
                    Thread.Sleep(50);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return 0;
        }

        private static void Deliver(InstanceMessageHandler handler, string sender, int no, byte[] param)
        {
            try
            {
                handler?.Invoke(sender, no, param);
            }
            catch (Exception ex)
            {
                Console.WriteLine("message " + no + " handler: " + ex.Message);
            }
        }

        public int EgFinalize()
        {
            running = false;
            return 0;
        }

        public int EgMailboxSendSC(string to, string from, int no, byte[] param)
        {
            if (string.IsNullOrEmpty(to))
            {
                return ERR_NO_SERVICE;
            }
            string box = Store.MailboxDir(to);
            Directory.CreateDirectory(box);
            string file = Path.Combine(box, DateTime.UtcNow.Ticks.ToString("D20") + "_" + Process.GetCurrentProcess().Id + "_" + Interlocked.Increment(ref Store.Sequence).ToString("D8"));
            File.WriteAllLines(file + ".tmp", new[] { from ?? "", no.ToString(CultureInfo.InvariantCulture), param == null ? "-" : Convert.ToBase64String(param) });
            File.Move(file + ".tmp", file + ".msg");
            return 0;
        }

        public int EgServiceCreateEx(string name, string path, string args, ref long id, EDGESERVICECONFIG config)
        {
            string exe = path.Replace('\\', '/');
            if (!File.Exists(exe))
            {
                return ERR_NO_SERVICE;
            }
            var info = new ProcessStartInfo(exe, args) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(exe)) };
            id = Process.Start(info).Id;
            return 0;
        }

        public int EgTagCreate(string name, ushort type, ushort size, string address, string comment)
        {
            if (type < 1 || type > 13)
            {
                return ERR_BAD_VALUE;
            }
            Store.WriteTag(name, type, size, Store.ToType(type == 12 ? "" : type == 13 ? (object)new byte[0] : 0, type));
            return 0;
        }

        public int EgTagCreateSp(string name, ushort type, string address, string comment, ref object val, ref ushort mode)
        {
            mode = 0;
            val = name;
            return EgTagCreate(name, type, (ushort)(type < 12 ? Marshal.SizeOf(Store.ClrType(type)) : 0), address, comment);
        }

        public int EgTagCreateSegment(string name, ushort type, ushort size, string address, string comment, ref object val, ref ushort mode)
        {
            mode = 0;
            val = name;
            return EgTagCreate(name, type, size, address, comment);
        }

        public int EgTagRead(string name, ref object value, bool sync)
        {
            var tag = Store.ReadTag(name);
            if (tag == null)
            {
                return ERR_NO_TAG;
            }
            value = tag.Item3;
            return 0;
        }

        public int EgTagReadString(string name, ref string value, ushort size)
        {
            object obj = null;
            int ret = EgTagRead(name, ref obj, false);
            if (ret == 0)
            {
                value = Convert.ToString(obj, CultureInfo.InvariantCulture);
                value = value.Length > size ? value.Substring(0, size) : value;
            }
            return ret;
        }

        public int EgTagWrite(string name, object value)
        {
            return Store.Locked(() =>
            {
                var tag = Store.ReadTag(name);
                if (tag == null)
                {
                    return ERR_NO_TAG;
                }
                object typed;
                try
                {
                    typed = Store.ToType(value, tag.Item1);
                }
                catch (Exception)
                {
                    return ERR_BAD_VALUE;
                }
                Store.WriteTag(name, tag.Item1, tag.Item2, typed);
                return 0;
            });
        }

        public int EgTagWriteString(string name, string value)
        {
            return EgTagWrite(name, value);
        }

        public int EgTagGetProperty(string name, string property, ref object value)
        {
            var tag = Store.ReadTag(name);
            if (tag == null)
            {
                return ERR_NO_TAG;
            }
            switch (property)
            {
                case "Type": value = tag.Item1; break;
                case "Size": value = tag.Item2; break;
                case "Hash": value = new HASHCODE { code = Store.Hash(name) }; break;
                case "Name": value = name; break;
                default: return ERR_BAD_VALUE;
            }
            return 0;
        }

        public int EgDatasetCreate(string name)
        {
            datasets[name] = new List<string>();
            return 0;
        }

        public int EgDatasetAddTag(string dataset, string tag)
        {
            if (!datasets.ContainsKey(dataset))
            {
                datasets[dataset] = new List<string>();
            }
            datasets[dataset].Add(tag);
            return 0;
        }

        public int EgCollectorCreate(string name, string service, uint interval, byte priority, uint colSize, uint rowSize, string dataset) { return 0; }

        public int EgMailboxCreate(string name, ref RTCDMEMINFO info)
        {
            info.Name = name;
            return 0;
        }

        public int EgMailboxDelete(RTCDMEMINFO info) { return 0; }

        public int EgSetRTCD(string name) { return 0; }

        public int EgTagInit(uint maxNum) { return 0; }

        public int EgTagInitSegment() { return 0; }

        public int _EgSysDefSetting(EDGESYSTEMCONFIG config) { return 0; }
    }

    public class egCommonFunc
    {
        /// <summary>The text as the tag type's value, or null when it does not parse.</summary>
        public static object GetTagAnyDataFromString(string text, EGDEFINE.egTagDataType type)
        {
            try
            {
                return Store.ToType(text, (ushort)type);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static int fnObjToBy(object obj, ref byte[] bytes)
        {
            int size = Marshal.SizeOf(obj);
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(obj, ptr, false);
                bytes = new byte[size];
                Marshal.Copy(ptr, bytes, 0, size);
                return 0;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public static int fnByToObj(byte[] bytes, ref object obj)
        {
            int size = Marshal.SizeOf(obj.GetType());
            if (bytes == null || bytes.Length < size)
            {
                return -1;
            }
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, 0, ptr, size);
                obj = Marshal.PtrToStructure(ptr, obj.GetType());
                return 0;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }

    public class CUtility
    {
        public static ushort fStringToUshort(string text) => ushort.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out ushort v) ? v : (ushort)0;
        public static uint fStringToUint(string text) => uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint v) ? v : 0;
        public static int fStringToInt(string text) => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
    }

    /// <summary>The shared folder: tags/&lt;name&gt; holds type, size and value lines; mbox/&lt;service&gt;/ the queued messages.</summary>
    internal static class Store
    {
        public static int Sequence;

        [ThreadStatic]
        private static int lockDepth;

        public static string Dir => Environment.GetEnvironmentVariable("EDGE_STUB_DIR") is string d && d.Length > 0 ? d : Path.Combine(Path.GetTempPath(), "edge_stub");

        public static string MailboxDir(string service) => Path.Combine(Dir, "mbox", service);

        private static string TagPath(string name) => Path.Combine(Dir, "tags", string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)));

        /// <summary>Runs body while holding store.lock, created exclusively; a lock left for seconds by a dead process is taken over.</summary>
        public static T Locked<T>(Func<T> body)
        {
            if (lockDepth > 0)
            {
                return body();
            }
            Directory.CreateDirectory(Path.Combine(Dir, "tags"));
            string lockFile = Path.Combine(Dir, "store.lock");
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new FileStream(lockFile, FileMode.CreateNew).Dispose();
                    break;
                }
                catch (IOException)
                {
                    if (tries > 3000)
                    {
                        File.Delete(lockFile);
                        tries = 0;
                    }
                    Thread.Sleep(1);
                }
            }
            try
            {
                lockDepth = 1;
                return body();
            }
            finally
            {
                lockDepth = 0;
                File.Delete(lockFile);
            }
        }

        /// <summary>Type, size and typed value, or null for an unknown tag.</summary>
        public static Tuple<ushort, ushort, object> ReadTag(string name)
        {
            string path = TagPath(name);
            string text = Locked(() => File.Exists(path) ? File.ReadAllText(path) : null);
            if (text == null)
            {
                return null;
            }
            string[] parts = text.Split(new[] { '\n' }, 3);
            ushort type = ushort.Parse(parts[0], CultureInfo.InvariantCulture);
            object value = type == 13 ? Convert.FromBase64String(parts[2]) : ToType(parts[2], type);
            return Tuple.Create(type, ushort.Parse(parts[1], CultureInfo.InvariantCulture), value);
        }

        public static void WriteTag(string name, ushort type, ushort size, object value)
        {
            string text = type == 13 ? Convert.ToBase64String((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            Locked(() => { File.WriteAllText(TagPath(name), type + "\n" + size + "\n" + text); return 0; });
        }

        public static Type ClrType(ushort type)
        {
            return new[] { null, typeof(bool), typeof(sbyte), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
                typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(string), typeof(byte[]) }[type];
        }

        /// <summary>The value converted to the tag type's CLR type; true is 1, text is read as invariant.</summary>
        public static object ToType(object value, ushort type)
        {
            if (type == 13)
            {
                return value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            if (type == 1 && value is string s)
            {
                s = s.Trim();
                return s == "1" || (s != "0" && bool.Parse(s));
            }
            if (value is bool b && type != 12)
            {
                value = b ? 1 : 0;
            }
            return Convert.ChangeType(value, ClrType(type), CultureInfo.InvariantCulture);
        }

        public static ulong Hash(string name)
        {
            ulong hash = 14695981039346656037UL;
            foreach (byte c in Encoding.UTF8.GetBytes(name))
            {
                hash = (hash ^ c) * 1099511628211UL;
            }
            return hash;
        }
    }
}
