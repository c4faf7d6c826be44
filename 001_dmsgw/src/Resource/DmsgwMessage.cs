/*
 * Provides the message catalog: items with a code, message text and remedy text, deserialized from
 * the XML file named by PathConfig.MessageFile. CreateInstance loads the file once and caches the
 * result for the rest of the process. GetMessage finds an item by code, and MessageFormat fills
 * {n} placeholders in a message with arguments.
 */
using dmsgw.Config;
using dmsgw.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using dmsgwlog;

namespace dmsgw.Resource
{

    /// <summary>
    /// One catalog entry. Every field starts as an empty string, so elements missing from the XML
    /// read as "" rather than null.
    /// </summary>
    public class DmsgwMessageItem
    {
        #region "メンバー変数"
        /// <summary>
        /// コード 
        /// </summary>
        private string _Code = string.Empty;

        /// <summary>
        /// メッセージ 
        /// </summary>
        private string _Message = string.Empty;

        /// <summary>
        /// 対処 
        /// </summary>
        private string _Disposition = string.Empty;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// コード
        /// </summary>
        [XmlElement(ElementName = "Code")]
        public string Code { get { return _Code; } set { _Code = value; } }
        /// <summary>
        /// メッセージ
        /// </summary>
        [XmlElement(ElementName = "Message")]
        public string Message { get { return _Message; } set { _Message = value; } }
        /// <summary>
        /// 対処
        /// </summary>
        [XmlElement(ElementName = "Disposition")]
        public string Disposition { get { return _Disposition; } set { _Disposition = value; } }
        #endregion
    }

    /// <summary>
    /// Root element of the message XML. Entries are serialized as MessageItem children of
    /// MessageInfo.
    /// </summary>
    [XmlRootAttribute("DmsgwMessage")]
    public class DmsgwMessage
    {
        /// <summary>
        /// シングルトンインスタンスの保持
        /// </summary>
        private static DmsgwMessage _Instance;
        #region "メンバー変数"
        /// <summary>
        /// メッセージ情報 
        /// </summary>
        private List<DmsgwMessageItem> _MessageInfo = new List<DmsgwMessageItem>();
        #endregion


        /// <summary>
        /// シングルトンインスタンスの生成
        /// </summary>
        /// <returns></returns>
        public static DmsgwMessage CreateInstance()
        {
            // The first call loads the catalog, and every later call returns the cached object
            // even if the file has since changed.
            if (_Instance == null)
            {
                string fname = PathConfig.CreateInstance().MessageFile;
                if (File.Exists(fname))
                {
                    _Instance = XmlUtil.LoadFromFile<DmsgwMessage>(fname);
                }
                else
                {
                    // Without the file the catalog is empty, so GetMessage returns null for every
                    // code.
                    _Instance = new DmsgwMessage();
                }
            }
            return _Instance;
        }


        #region "プロパティ"
        /// <summary>
        /// メッセージ情報
        /// </summary>
        [XmlArrayItem("MessageItem", typeof(DmsgwMessageItem))]
        public List<DmsgwMessageItem> MessageInfo
        {
            get { return _MessageInfo; }
            set { _MessageInfo = value; }
        }
        #endregion
        #region "業務処理"
        /// <summary>
        /// メッセージ情報の取得
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public DmsgwMessageItem GetMessage(string code)
        {
            // The code comparison ignores case, so "e0001" finds an item coded "E0001". When codes
            // are duplicated, the first one in file order wins. Null is returned when nothing
            // matches.
            var msg = (from p in MessageInfo
                       where
                       p.Code.Equals(code, StringComparison.InvariantCultureIgnoreCase)
                       select p).FirstOrDefault();
            return msg;
        }
        /// <summary>
        /// メッセージの書式設定
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public string MessageFormat(string msg, params object[] args)
        {
            // With args null the message is returned untouched. A call with no extra arguments
            // passes an empty array rather than null, so string.Format still runs, and any braces
            // in msg must then form valid placeholders.
            string formatMessage = msg;
            if (args != null)
            {
                formatMessage = string.Format(formatMessage, args);
            }
            return formatMessage;
        }

        #endregion
    }
}
