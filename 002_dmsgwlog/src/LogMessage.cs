/*
 * Loads the table of log message definitions from an XML file embedded in the assembly and answers
 * lookups by ID. On the first call, CreateInstance deserializes the resource into a single shared
 * instance. The XmlSerializer fills the LogInfo array from the LogItem children of the LogInfo
 * element, and GetLogInfo then searches that array.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace dmsgwlog
{
    /// <summary>
    /// ログ情報
    /// </summary>
    public class LogMessage
    {
        #region プライベート変数
        /// <summary> シングルトン パターンのインスタンス管理．唯一のインスタンスを格納します． </summary>
        private static LogMessage Instance;
        /// <summary> 
        /// XMLのLogInfoノードのLogItem群
        /// [LogItemタグを配列型としてLogInfoタグ範囲と見なして処理してくれる]
        /// </summary>
        private LogItem[] logList;
        #endregion

        #region パブリックメソッド

        /// <summary>
        /// シングルトンパターンでLogMessageクラスの唯一のインスタンスを
        /// 生成．埋め込みリソースのXMLファイルをロードする
        /// </summary>
        /// <returns>LogMessageクラスの唯一のインスタンス</returns>
        public static LogMessage CreateInstance()
        {
            // The resource is read only on the first call; later calls return the cached object
            // without reading it again.
            if (Instance == null)
            {
                const string xmlPath = "dmsgwlog.Settings.logmessage.xml";
                Instance = LoadFromAssemblyResource<LogMessage>(xmlPath);
            }
            return Instance;
        }

        private static T LoadFromAssemblyResource<T>(string xmlResourceName) where T : class
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var assembly = Assembly.GetExecutingAssembly();
            using (Stream rs = assembly.GetManifestResourceStream(xmlResourceName))
            {
                // The root element is deserialized as T, and "as T" yields null instead of
                // throwing if the result is of another type.
                return xmlSerializer.Deserialize(rs) as T;
            }
        }

            #endregion

        #region パブリックプロパティ

        /// <summary>
        /// ログ情報
        /// </summary>
        [XmlArrayItem(IsNullable = true)]
        public LogItem[] LogInfo
        {
            get { return this.logList; }
            set { this.logList = value; }
        }
        
        #endregion パブリックプロパティ

        #region パブリックメソッド

        /// <summary>
        /// ログ情報より該当のログ情報を取得します
        /// ※ログ情報内にログIDに該当するものが無かった場合はNullが返ります。
        /// </summary>
        /// <param name="id">ログID</param>
        /// <returns>ログ情報</returns>
        public LogItem GetLogInfo(string id)
        {
            // IDs match ignoring case under the invariant culture, so "e001" finds "E001"; if an
            // ID appears more than once, the first entry in file order wins.
            return this.LogInfo.Where(p => p.ID.Equals(id, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }
        #endregion パブリックメソッド
    }
}
