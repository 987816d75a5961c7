/*
 * Holds fixed status and mode defaults, and builds one service's tag names by joining the
 * "SERVICE." prefix, a service name and a suffix. The instance tag fields stay null until
 * SET_EDGECONST fills them, so call it before reading them.
 */
namespace EdgeCode
{
    public class EDGECONST
    {
        // const & var declaration
        public const string TAG_PREFIX = "SERVICE.";
        // status tag 
        public const bool SERVICE_UP = true;
        public const bool SERVICE_DOWN = false;
        // Mode tag
        public const int MODE_AUTO = 1;
        public const int MODE_SEMIAUTO = 2;
        public const int MODE_MANUAL = 3;
        /// <summary>
        /// Defaults to semi-automatic mode, value 2.
        /// </summary>
        public const int DEFAULT_MODE = MODE_SEMIAUTO;
        public const int DEFAULT_CYCLE = 1000;
        public const int DEFAULT_INPRIO = 148;
        public const int DEFAULT_OUTPRIO = 149;
        public string SERVICENAME;
        public string IND_MYSERV_STATUS;
        public string IND_MYSERV_ERROR;
        public string IND_MYSERV_RUN;
        public string IND_MYSERV_LIVE;
        public string PROP_MYSERV_MODE;
        public string PROP_MYSERV_CYCLE;
        public string PROP_MYSERV_INPRIO;
        public string PROP_MYSERV_OUTPRIO;

        /// <summary>
        /// Constructor 
        /// </summary>
        public EDGECONST()
        {
        }

        /// <summary>
        /// Setup theEDGE Server tagName Const
        /// </summary>
        public void SET_EDGECONST(string Name)
        {
            // Calling again overwrites all eight tag names, and a null name concatenates as empty,
            // giving for example "SERVICE..Status".
            SERVICENAME = Name;
            // For a name of "Pump", this yields "SERVICE.Pump.Status", and the other tags follow
            // the same pattern.
            IND_MYSERV_STATUS = TAG_PREFIX + SERVICENAME + ".Status";
            IND_MYSERV_ERROR = TAG_PREFIX + SERVICENAME + ".Error";
            IND_MYSERV_RUN = TAG_PREFIX + SERVICENAME + ".Run";
            IND_MYSERV_LIVE = TAG_PREFIX + SERVICENAME + ".Live";
            PROP_MYSERV_MODE = TAG_PREFIX + SERVICENAME + ".Mode";
            PROP_MYSERV_CYCLE = TAG_PREFIX + SERVICENAME + ".Cycle";
            PROP_MYSERV_INPRIO = TAG_PREFIX + SERVICENAME + ".InPriority";
            PROP_MYSERV_OUTPRIO = TAG_PREFIX + SERVICENAME + ".OutPriority";
        }

    }
}
