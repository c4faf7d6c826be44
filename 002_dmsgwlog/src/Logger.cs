using System.IO;
using log4net;
using log4net.Config;

namespace dmsgwlog
{
    /// <summary>
    /// Loggerクラス
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="xmlPath">XMLパス</param>
        public Logger(string xmlPath)
        {
            // Watching the file means edits to the log4net configuration take effect while the
            // tool runs, without restarting it. Repeated construction configures log4net again for
            // the same file.
            XmlConfigurator.ConfigureAndWatch(new FileInfo(xmlPath));
        }

        #region パブリック メソッド

        /// <summary>
        /// ロガー取得処理
        /// </summary>
        /// <param name="loggerName">ロガー名</param>
        /// <returns>log4net ILogインスタンス</returns>
        public ILog GetLogger(string loggerName)
        {
            // log4net returns the same ILog for the same name, so LogUtil can look up the logger
            // on every write without caching it.
            return LogManager.GetLogger(loggerName);
        }

       
        /// <summary>
        /// ロガー取得処理
        /// </summary>
        /// <param name="loggerType">ログ出力可能なタイプ</param>
        /// <returns>log4net ILogインスタンス</returns>
        public ILog GetLogger(System.Type loggerType)
        {
            return LogManager.GetLogger(loggerType);
        }

        #endregion パブリック メソッド
    }
}
