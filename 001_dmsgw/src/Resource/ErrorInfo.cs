/*
 * Stores an error report — time, house number, code, message, remedy, details, and the list of
 * affected files with their sizes. The report can be saved to and loaded from XML through XmlUtil,
 * or written as a readable UTF-8 text file. Load and Save are simple pass-throughs, while SaveText
 * fixes the text layout: one labeled section per field, in a set order, each followed by a blank
 * line.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using dmsgw.Resource;
using dmsgw.Utils;

namespace dmsgw.Resource
{
    /// <summary>
    /// Root element of the error report XML. Each file entry is serialized as a FileItem child of
    /// FileInfo.
    /// </summary>
    [XmlRootAttribute("ErrorInfo")]
    public class ErrorInfo
    {
        /// <summary>
        /// 発生日時
        /// </summary>
        private string _ErrorDateTime = string.Empty;
        /// <summary>
        /// 社内整理番号
        /// </summary>
        private string _HouseNo = string.Empty;
        /// <summary>
        /// エラーコード
        /// </summary>
        private string _ErrorCode = string.Empty;        
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string _ErrorMessage = string.Empty;
        /// <summary>
        /// 対処
        /// </summary>
        private string _ErrorDisposition = string.Empty;
        /// <summary>
        /// 処理したファイル名
        /// </summary>
        private string _ErrorDetails = string.Empty;
        /// <summary>
        /// 対象ファイル群
        /// </summary>
        private List<ErrorInfoItem> _FileInfo = new List<ErrorInfoItem>();

        #region "プロパティ"
        /// <summary>
        /// 発生日時
        /// </summary>
        [XmlElement(ElementName = "ErrorDateTime")]
        public string ErrorDateTime { get { return _ErrorDateTime; } set { _ErrorDateTime = value; } }
        /// <summary>
        /// 社内整理番号
        /// </summary>
        [XmlElement(ElementName = "HouseNo")]
        public string HouseNo { get { return _HouseNo; } set { _HouseNo = value; } }
        /// <summary>
        /// エラーコード
        /// </summary>
        [XmlElement(ElementName = "ErrorCode")]
        public string ErrorCode { get { return _ErrorCode; } set { _ErrorCode = value; } }
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [XmlElement(ElementName = "ErrorMessage")]
        public string ErrorMessage { get { return _ErrorMessage; } set { _ErrorMessage = value; } }
        /// <summary>
        /// 対処
        /// </summary>
        [XmlElement(ElementName = "ErrorDisposition")]
        public string ErrorDisposition { get { return _ErrorDisposition; } set { _ErrorDisposition = value; } }
        /// <summary>
        /// 処理したファイル名
        /// </summary>
        [XmlElement(ElementName = "ErrorDetails")]
        public string ErrorDetails { get { return _ErrorDetails; } set { _ErrorDetails = value; } }
        /// <summary>
        /// 対象ファイル群
        /// </summary>
        [XmlArrayItem("FileItem", typeof(ErrorInfoItem))]
        public List<ErrorInfoItem> FileInfo { get { return _FileInfo; } set { _FileInfo = value; } }
        #endregion
        #region "静的関数"
        /// <summary>
        /// xmlファイルの内容を復元し、オブジェクトにして返す。
        /// ファイルが無い場合はnullを返す。
        /// </summary>
        /// <returns></returns>
        public static ErrorInfo Load(string xmlFileName)
        {
            // Returns null rather than an empty report when the file does not exist, so callers
            // must check the result before use.
            ErrorInfo o = null;

            if (File.Exists(xmlFileName))
            {
                o = XmlUtil.LoadFromFile<ErrorInfo>(xmlFileName);
            }

            return o;
        }

        /// <summary>
        /// XMLファイルに保存する
        /// </summary>
        public static void Save(string xmlFileName, ErrorInfo obj)
        {
            //==========================================================================
            // XMLデータファイルをテキストファイルとして出力
            //--------------------------------------------------------------------------
            XmlUtil.SaveAsFile(xmlFileName, obj);
            //------------------------------------------------------------------------**
        }
        /// <summary>
        /// エラー情報をテキストファイルに保存
        /// </summary>
        /// <param name="txtFileName"></param>
        /// <param name="obj"></param>
        public static void SaveText(string txtFileName, ErrorInfo obj)
        {
            // Null and empty fields both print as an empty line under their label. Only the
            // details section uses a placeholder, "なし", when it is empty.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("【発生日時】");
            sb.AppendLine(string.IsNullOrEmpty(obj.ErrorDateTime) ? string.Empty :  obj.ErrorDateTime);
            sb.AppendLine();
            sb.AppendLine("【社内整理番号】");
            sb.AppendLine(string.IsNullOrEmpty(obj.HouseNo) ? string.Empty : obj.HouseNo);
            sb.AppendLine();
            sb.AppendLine("【エラーコード】");
            sb.AppendLine(string.IsNullOrEmpty( obj.ErrorCode) ? string.Empty :  obj.ErrorCode);
            sb.AppendLine();
            sb.AppendLine("【エラーメッセージ】");
            sb.AppendLine(string.IsNullOrEmpty(obj.ErrorMessage) ? string.Empty :  obj.ErrorMessage);
            sb.AppendLine();
            sb.AppendLine("【対処】");
            sb.AppendLine(string.IsNullOrEmpty( obj.ErrorDisposition) ? string.Empty : obj.ErrorDisposition);
            sb.AppendLine();
            sb.AppendLine("【詳細情報】");
            sb.AppendLine(string.IsNullOrEmpty(obj.ErrorDetails) ? "なし" : obj.ErrorDetails);
            sb.AppendLine();
            sb.AppendLine("【対象ファイル】");
            // One line per file, in list order. With no files, the section holds just its label
            // and the closing blank line.
            foreach (ErrorInfoItem item in obj.FileInfo)
            {
                // The "###,0" format groups thousands and always prints at least one digit. For
                // example, 1234567 prints as "1,234,567" and 0 prints as "0"; the group separator
                // comes from the current culture.
                sb.AppendLine(string.Format("{0} {1}", string.IsNullOrEmpty(item.Name) ? string.Empty :  item.Name,item.Size.ToString("###,0")));
            }
            sb.AppendLine();
            // GetDirectoryName gives an empty string for a bare file name. The folder step is then
            // skipped, and the file is written relative to the current directory.
            string folder = Path.GetDirectoryName(txtFileName);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // Replaces any existing file. Encoding.UTF8 also writes a byte-order mark at the start
            // of the text.
            File.WriteAllText(txtFileName, sb.ToString(), Encoding.UTF8);
        }
        #endregion
    }

    /// <summary>
    /// One affected file in an error report: its name (empty by default) and its size in bytes (0
    /// by default). SaveText prints the size with thousands grouping.
    /// </summary>
    public class ErrorInfoItem
    {
        /// <summary>
        /// ファイル名
        /// </summary>
        private string _Name = string.Empty;
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        private long _Size = 0;
        #region "プロパティ"
        /// <summary>
        /// ファイル名
        /// </summary>
        [XmlElement(ElementName = "Name")]
        public string Name { get { return _Name; } set { _Name = value; } }
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        [XmlElement(ElementName = "Size")]
        public long Size { get { return _Size; } set { _Size = value; } }
        #endregion
    }
}
