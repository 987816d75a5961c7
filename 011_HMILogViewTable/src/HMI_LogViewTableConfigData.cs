using System.Collections.Generic;
using System.Xml.Serialization;
using HMI_CommonLibrary;

namespace HMI_LogViewTable
{
#pragma warning disable CS8618 //XMLシリアライズ時のsetプロパティのnull入力警告を抑止

    /// <summary>
    /// 
    /// LogViewTableデータフォルダ内に作成したデータをプログラム起動時に読みだすためのXMLの読み出し
    /// 
    /// </summary>
    /// 

    /// <summary>
    /// ファイル全体のデータ
    /// </summary>
    public class XmlTableData
    {
        /// <summary>
        /// Each &lt;Column&gt; element becomes one entry in this list; the element name has to
        /// match the XML files exactly.
        /// </summary>
        [XmlElement("Column")]
        public List<XmlTableColumn> XmlColumns { get; set; }
    }

    /// <summary>
    /// 列全体のデータ <Column>
    /// </summary>
    public class XmlTableColumn
    {
        /// <summary>
        /// 列ヘッダー名 ※変更可
        /// </summary>
        [XmlAttribute("Header")]
        public string Header { get; set; } = "";

        /// <summary>
        /// 列の幅 ※変更可
        /// </summary>
        [XmlAttribute("ColWidth")]
        public string ColWidth { get; set; } = "";

        /// <summary>
        /// タグかどうか false：文字列
        /// </summary>
        [XmlAttribute("IsTag")]
        public bool IsTag { get; set; } = true;

        /// <summary>
        /// データがタグの場合の小数点以下の桁数
        /// </summary>
        [XmlAttribute("Digit")]
        public int Digit { get; set; }

        /// <summary>
        /// 行データ
        /// </summary>
        [XmlElement("Row")]
        public List<string> XmlRows { get; set; }

    }

    /// <summary>
    /// セッティングファイルのローデータ、整形前データ
    /// </summary>
    public class RowValue
    {
        /// <summary>
        /// Each entry holds one cell of the row, in the same order as the table's header labels.
        /// </summary>
        public List<HmiData> ColValues { get; set; }

        public RowValue()
        {
            // The list starts empty rather than null, so the table can read the count of a row
            // that has no values yet.
            ColValues = new List<HmiData>();
        }
    }
#pragma warning restore CS8618
}
