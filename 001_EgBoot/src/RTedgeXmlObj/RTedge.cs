/*
 * Describes an RTedge definition for XmlSerializer: tags, datasets and services, each service
 * holding its own tags, datasets, references, collectors, mailboxes and triggers. Every value,
 * including sizes, priorities and intervals, is kept as a string, so parsing and checking belong
 * to the code that consumes these objects. Fields marked XmlAttribute map to attributes, and List
 * fields map to wrapper elements holding one child per item. RTedge is the object MainForm gets
 * from CNV.ReadXmlFile, while RTedgeSysDef is a separate root whose settings are plain string
 * child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RTedgeXmlObj
{
    [Serializable]
    public class Tag
    {
        [XmlAttribute("Name")]
        public string Name;
        [XmlAttribute("Comment")]
        public string Comment;
        [XmlAttribute("Address")]
        public string Address;
        [XmlAttribute("Type")]
        public string Type;
        [XmlAttribute("Size")]
        public string Size;
        [XmlAttribute("Value")]
        public string Value;


        /// <summary>
        /// XmlSerializer calls this before filling attributes, so attributes missing from the XML
        /// stay "" for text fields and "0" for Type and Size rather than null.
        /// </summary>
        public Tag()
        {
            this.Name = "";

            this.Comment = "";
            this.Address = "";
            this.Type = "0";
            this.Size = "0";
            this.Value = "";
        }
    }

    [Serializable]
    public class TagRef
    {
        [XmlAttribute("Name")]
        public string Name;
        /// <summary>
        /// Parameterless constructor XmlSerializer needs; it leaves Name null when the attribute is
        /// absent.
        /// </summary>
        public TagRef()
        {

        }
        public TagRef(string Name)
        {
            this.Name = Name;
        }
    }

    [Serializable]
    public class CollectorRef
    {
        [XmlAttribute("Name")]
        public string Name;
        /// <summary>
        /// Same pattern as TagRef: the empty constructor serves XmlSerializer and leaves Name null
        /// when no attribute is given.
        /// </summary>
        public CollectorRef()
        {

        }
        public CollectorRef(string Name)
        {
            this.Name = Name;
        }
    }

    [Serializable]
    public class MailBox
    {
        [XmlAttribute("Name")]
        public string Name;
        [XmlAttribute("ColSize")]
        public string ColSize;
        [XmlAttribute("RowSize")]
        public string RowSize;

        /// <summary>
        /// Missing ColSize or RowSize attributes stay "" instead of null.
        /// </summary>
        public MailBox()
        {
            this.Name = "";
            this.ColSize = "";
            this.RowSize = "";
        }

    }
    [Serializable]
    public class TagTrigger
    {
        [XmlAttribute("Name")]
        public string Name;

        public TagTrigger()
        {
            this.Name = "";
        }
    }
    [Serializable]
    public class Dataset
    {
        [XmlAttribute("Name")]
        public string Name;

        /// <summary>
        /// No constructor creates this list, so it is null unless filled from XML or set by the
        /// caller.
        /// </summary>
        public List<TagRef> TagRefs;

        public Dataset()
        {
        }
        public Dataset(string Name)
        {
            this.Name = Name;
        }
    }
    [Serializable]
    public class Collector
    {
        [XmlAttribute("Name")]
        public string Name;
        [XmlAttribute("Interval")]
        public string Interval;
        [XmlAttribute("Priority")]
        public string Priority;
        [XmlAttribute("DatasetName")]
        public string DatasetName;
        [XmlAttribute("ColSize")]
        public string ColSize;
        [XmlAttribute("RowSize")]
        public string RowSize;
        [XmlAttribute("Comment")]
        public string Comment;

        public Collector()
        {
        }

        /// <summary>
        /// Every optional argument defaults to "", whereas the parameterless constructor leaves all
        /// fields null.
        /// </summary>
        public Collector(string Name, string Interval = "", string Priority = "", string DatasetName = "", string ColSize = "", string RowSize = "", string Comment = "")
        {
            this.Name = Name;
            this.Interval = Interval;
            this.Priority = Priority;
            this.DatasetName = DatasetName;
            this.ColSize = ColSize;
            this.RowSize = RowSize;
            this.Comment = Comment;
        }
    }
    [Serializable]
    public class Service
    {
        [XmlAttribute("Name")]
        public string Name;
        [XmlAttribute("Path")]
        public string Path;
        [XmlAttribute("Priority")]
        public string Priority;
        [XmlAttribute("Argument")]
        public string Argument;
        [XmlAttribute("Comment")]
        public string Comment;
        [XmlAttribute("Timeout")]
        public string Timeout;
        [XmlAttribute("Node")]
        public string Node;
        [XmlAttribute("Dependent")]
        public string Dependent;
        /// <summary>
        /// Neither constructor sets Enabled, so it stays null unless the XML supplies it.
        /// </summary>
        [XmlAttribute("Enabled")]
        public string Enabled;
        [XmlAttribute("ColSize")]
        public string ColSize;
        [XmlAttribute("RowSize")]
        public string RowSize;
        [XmlAttribute("Class")]
        public string Class;
        [XmlAttribute("OnlyOwner")]
        public string OnlyOwner;

        /// <summary>
        /// The field is named ECIPath in code but is read from and written to the attribute ECI.
        /// </summary>
        [XmlAttribute("ECI")]
        public string ECIPath;

        /// <summary>
        /// None of these lists is created by either constructor; each is null until filled from XML
        /// or assigned.
        /// </summary>
        public List<Tag> Tags;
        public List<Dataset> Datasets;

        public List<TagRef> TagRefs;
        public List<TagRef> TagRefs_OUT;
        public List<TagRef> TagRefs_IN;
        public List<Collector> Collectors;
        public List<CollectorRef> CollectorRefs;
        public List<MailBox> MailBoxes;
        public List<TagTrigger> TagTriggers;

        /// <summary>
        /// Gives every text attribute except Enabled an empty string before XmlSerializer applies
        /// the attributes found in the XML.
        /// </summary>
        public Service()
        {
            this.Name = "";
            this.Path = "";
            this.Priority = "";
            this.Argument = "";
            this.Comment = "";
            this.Timeout = "";
            this.Node = "";
            this.Dependent = "";
            this.ColSize = "";
            this.RowSize = "";
            this.Class = "";
            this.OnlyOwner = "";
            this.ECIPath = "";
        }

        public Service(string Name, string Path = "", string Priority = "", string Comment = "", string Argument = "", string Timeout = "", string Node = "",
            string Dependent = "", string ColSize = "", string RowSize = "", string Class = "", string OnlyOwner = "", string ECIPath = "")
        {
            this.Name = Name;
            this.Path = Path;
            this.Priority = Priority;
            this.Comment = Comment;
            this.Argument = Argument;
            this.Timeout = Timeout;
            this.Node = Node;
            this.Dependent = Dependent;
            this.ColSize = ColSize;
            this.RowSize = RowSize;
            this.Class = Class;
            this.OnlyOwner = OnlyOwner;
            this.ECIPath = ECIPath;
        }
    }

    /// <summary>
    /// Has no XmlRoot attribute, so XmlSerializer uses the default root element name, RTedge; its
    /// three lists become child elements.
    /// </summary>
    public class RTedge
    {
        public List<Tag> Tags;
        public List<Dataset> Datasets;
        public List<Service> Services;
    }

    /// <summary>
    /// Root element RTedgeSysDef; each field below is a child element of the same name, kept as raw
    /// text with no conversion.
    /// </summary>
    [XmlRoot("RTedgeSysDef")]
    public class RTedgeSysDef
    {
        [XmlElement("DSETENTRY")]
        public string DSETENTRY;

        [XmlElement("DSETLINK")]
        public string DSETLINK;

        [XmlElement("CLCTENTRY")]
        public string CLCTENTRY;

        [XmlElement("SERVICEENTRY")]
        public string SERVICEENTRY;

        [XmlElement("MAILBOXENTRY")]
        public string MAILBOXENTRY;

        [XmlElement("FW_C2C_MAILBOXCOL")]
        public string FW_C2C_MAILBOXCOL;

        [XmlElement("FW_C2C_MAILBOXROW")]
        public string FW_C2C_MAILBOXROW;

        [XmlElement("FW_CLCTENTRY")]
        public string FW_CLCTENTRY;

        [XmlElement("FW_MAILBOXENTRY")]
        public string FW_MAILBOXENTRY;
        /// <summary>
        /// Missing elements leave these fields null, since no constructor sets defaults.
        /// </summary>
        [XmlElement("FW_TAGREFENTRY")]
        public string FW_TAGREFENTRY;

        [XmlElement("MAXTAGPTRNUM")]
        public string MAXTAGPTRNUM;

        [XmlElement("MAXTAGPTRSIZE")]
        public string MAXTAGPTRSIZE;

        [XmlElement("MAXTAGPTRRETRY")]
        public string MAXTAGPTRRETRY;

        [XmlElement("FW_TAGTRIGGERENTRY")]
        public string FW_TAGTRIGGERENTRY;

    }

}
