/*
 * Writes log entries through log4net using message templates looked up by ID. InitLogger must run
 * first: it records the output directory in an environment variable and builds the shared Logger
 * from the configuration file. Until that succeeds, every Write call is silently dropped. Each
 * Write overload fetches a LogItem from the embedded table and formats it with its arguments and
 * the calling type. It then routes the entry by logger name and level to the matching log4net
 * method.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace dmsgwlog
{
    /// <summary>
    /// ログユーティリティクラス
    /// </summary>
    public class LogUtil
    {
        #region 定数
        /// <summary>
        /// LoggerのLogファイル出力パスを指定するKey
        /// </summary>
        private const string LOGGER_LOG_DIRECTORY = "LogBaseDirectory";
        #endregion

        #region プライベート変数
        /// <summary>
        /// シングルトン パターンのインスタンス管理．
        /// 唯一のインスタンスを格納します．
        /// </summary>
        private static Logger SingletonInstance;
        #endregion

        #region パブリック プロパティ
        /// <summary>
        /// ログ出力先ディレクトリパス
        /// </summary>
        public static string LogPath { get; set; }
        #endregion

        /// <summary>
        /// ロガーの初期化処理
        /// </summary>
        /// <param name="xmlPath">log4Net.xmlファイルパス</param>
        /// <param name="logDirectory">ログ出力先ディレクトリパス</param>
        /// <returns>Loggerインスタンス</returns>
        public static Logger InitLogger(string xmlPath, string logDirectory)
        {
            if (SingletonInstance == null)
            {
                // A null or empty directory becomes an empty value, which removes the variable
                // from the process environment instead of setting it.
                LogPath = String.IsNullOrEmpty(logDirectory) ? String.Empty : logDirectory;
                // The variable is set before the Logger is created, so it already exists in the
                // process when the configuration file is read and watched.
                Environment.SetEnvironmentVariable(LOGGER_LOG_DIRECTORY, LogPath);
                if (File.Exists(xmlPath))
                {
                    SingletonInstance = new Logger(xmlPath);
                }
                else
                {
                    // When the file is missing, the instance stays null and this method returns
                    // null. The next InitLogger call therefore tries again, resets LogPath and
                    // shows this warning again.
                    MessageBox.Show("ログ設定ファイルが存在しないため、ログ出力されません。" + Environment.NewLine +
                                   "このまま使用することは可能ですが、プログラムを再インストールすることを推奨します。",
                                   "警告",
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Warning);
                }
            }
            return SingletonInstance;
        }

        #region Write
        

        #region ロガー名指定あり
        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="loggerName">ロガー名</param>
        /// <param name="type">ログ出力タイプ</param>
        /// <param name="id">ログメッセージ取得用ID</param>
        /// <param name="args">文字埋め込みパラメータ</param>
        public static void Write(LogUtil.LoggerName loggerName, System.Type type, string id, params object[] args)
        {
            LogItem info = GetLogInfo(id);
            // The level comes from the message table; an unknown ID falls back to DEBUG, so it
            // appears only when debug output is enabled.
            LogWrite(loggerName, info.Level, FormatMessage(id, type, info.Message, args), null);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="loggerName">ロガー名</param>
        /// <param name="level">ログ出力レベル</param>
        /// <param name="type">ログ出力タイプ</param>
        /// <param name="id">ログメッセージ取得用ID</param>
        /// <param name="args">文字埋め込みパラメータ</param>
        public static void Write(LogUtil.LoggerName loggerName, LogLevel level, System.Type type, string id, params object[] args)
        {
            LogItem info = GetLogInfo(id);
            // The caller's level overrides the table's level, and only the message text is taken
            // from the entry.
            LogWrite(loggerName, level, FormatMessage(id, type, info.Message, args), null);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="loggerName">ロガー名</param>
        /// <param name="type">ログ出力タイプ</param>
        /// <param name="e">例外オブジェクト</param>
        /// <param name="id">ログメッセージ取得用ID</param>
        /// <param name="args">文字埋め込みパラメータ</param>
        public static void Write(LogUtil.LoggerName loggerName, System.Type type, Exception e, string id, params object[] args)
        { 
            LogItem info = GetLogInfo(id);
            // Works like the first overload but also passes the exception, so log4net records it
            // with the message.
            LogWrite(loggerName, info.Level, FormatMessage(id, type, info.Message, args), e);
        }

        #endregion ロガー名指定あり
        #endregion

        private static void LogWrite(LogUtil.LoggerName target, LogLevel level, string message, Exception e)
        {
            // Without a successful InitLogger there is no logger to write to, so the entry is
            // discarded without error.
            if (SingletonInstance == null) { return; }
            // The enum member's name is used as the log4net logger name, for example
            // LoggerName.App looks up the logger "App". Loggers in the configuration are matched
            // by these exact names.
            LogWrite(SingletonInstance.GetLogger(Enum.GetName(typeof(LogUtil.LoggerName), target)), level, message, e);
        }

        private static void LogWrite(log4net.ILog logger, LogLevel level, string message, Exception e)
        {
            // FATAL through INFO rely on log4net's own level filtering; values outside the enum
            // fall through to default and write nothing.
            switch (level)
            {
                case LogLevel.FATAL:
                    if (e == null) { logger.Fatal(message); }
                    else { logger.Fatal(message, e); }
                    break;
                case LogLevel.ERROR:
                    if (e == null) { logger.Error(message); }
                    else { logger.Error(message, e); }
                    break;
                case LogLevel.WARN:
                    if (e == null) { logger.Warn(message); }
                    else { logger.Warn(message, e); }
                    break;
                case LogLevel.INFO:
                    if (e == null) { logger.Info(message); }
                    else { logger.Info(message, e); }
                    break;
                case LogLevel.DEBUG:
                    // Debug output is written only when this logger reports debug as enabled.
                    if (logger.IsDebugEnabled)
                    {
                        if (e == null) { logger.Debug(message); }
                        else { logger.Debug(message, e); }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ログメッセージを整形する
        /// </summary>
        /// <param name="id">ログID</param>
        /// <param name="type">ログを出力するクラスタイプ</param>
        /// <param name="message">ログメッセージ</param>
        /// <param name="args">文字埋め込みパラメータ</param>
        /// <returns>ログメッセージ</returns>
        private static string FormatMessage(string id, System.Type type, string message, params object[] args)
        {
            string logMessage = message;
            try
            {
                // With no arguments the template is used as is, so braces in it are never treated
                // as placeholders.
                if (args != null && args.Length > 0)
                {
                    // For example, "Start {0}" with args ("x") gives "Start x". A placeholder
                    // index beyond the argument count, or malformed braces, throws FormatException
                    // and lands in the catch.
                    logMessage = string.Format(logMessage, args);
                }
            }
            catch
            {
                // This branch is reached only when args has at least one element. It returns an
                // L9999 entry that lists every argument in place of the template. For id "I001"
                // and args ("x","y"), the header carries the count 2, followed by the lines "引数
                // 1=[x]" and "引数 2=[y]", with each index right-aligned to two characters.
                string param = string.Empty;
                for (int i = 0; i < args.Length; i++)
                {
                    param = string.Format("{0}{1}引数{2,2}=[{3}]", param, Environment.NewLine, i + 1, args[i]);
                }
                return string.Format("[L9999] [{0}]の引数が不正です。{1}{2}{3}", id, args.Length, Environment.NewLine, param);
            }
           
            // The result has the shape "[I001] Start x [MyApp.Foo]", where the type is printed
            // through ToString as its full name.
            return string.Format("[{0}] {1} [{2}]", id, logMessage, type);
        }

        /// <summary>
        /// ログIDよりログ情報を取得する
        /// </summary>
        /// <param name="id">ログID</param>
        /// <returns>ログ情報</returns>
        private static LogItem GetLogInfo(string id)
        {
            // The message table is loaded from the embedded resource on first use, independently
            // of InitLogger.
            LogMessage logList = LogMessage.CreateInstance();
            LogItem logInfo = logList.GetLogInfo(id);
            if (logInfo == null)
            {
                // A missing ID does not throw: a substitute entry at DEBUG level, whose text names
                // the ID, is logged instead.
                logInfo = new LogItem();
                logInfo.ID = id;
                logInfo.Level = LogLevel.DEBUG;
                logInfo.Message = string.Format("[{0}]に対応するログ情報が存在しません。", id);
            }
            return logInfo;
        }

        public enum LogLevel
        {
            /// <summary>致命的なエラー</summary>
            FATAL,
            /// <summary>エラー</summary>
            ERROR,
            /// <summary>警告</summary>
            WARN,
            /// <summary>情報</summary>
            INFO,
            /// <summary>デバッグ</summary>
            DEBUG,
        }

        public enum LoggerName
        {
            /// <summary> 共通ライブラリのロガー </summary>
            Dmsgw,
            /// <summary> PDF分割アプリケーションのロガー </summary>
            PdfSplitter,
            /// <summary> NetTraceアプリケーションのロガー </summary>
            NetTrace,
            /// <summary> 起動・終了のロガー </summary>
            LogLogger,
            /// <summary> 業務処理のロガー </summary>
            App,
            /// <summary> 進捗情報のロガー </summary>
            ProgressInformation,
            /// <summary> 処理結果通知のロガー </summary>
            MSG,
            /// <summary> メイン画面のロガー </summary>
            Main,
            /// <summary> 履歴管理のロガー </summary>
            Application,
            /// <summary> 通信トレースのロガー </summary>
            Communication
        };
    }
}
