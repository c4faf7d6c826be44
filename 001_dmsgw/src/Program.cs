/*
 * Starts the desktop application and stops early with an error dialog when a prerequisite fails.
 * The steps run in a fixed order. First the culture is set and the UI-thread exception handler is
 * attached. Then the logger is initialized from PathConfig, and the required config, result and
 * message files are checked. Next the result and message catalogs and the application config are
 * loaded. Finally a named mutex rejects a second instance before MainForm runs. Each step relies
 * on the ones before it: failures can only be logged after the logger exists, and the dialogs
 * shown from the config step onward take their codes from the DmsgwResult catalog loaded earlier.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Security.AccessControl;
using System.Threading;
using System.Globalization;
using dmsgw.Config;
using dmsgw.Resource;
using dmsgw.Forms;
using dmsgwlog;

namespace dmsgw
{
    /// <summary>
    /// Entry point class. Its only state is the mutex that marks this process as the running
    /// instance.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Kept in a static field so the acquired mutex stays referenced for as long as the process
        /// runs Application.Run.
        /// </summary>
        private static Mutex PrevMutex;
        [STAThread]
        private static void Main()
        {
            try
            {
                //==========================================================================
                // カレントスレッドのカルチャを不変カルチャにする
                //--------------------------------------------------------------------------
                // ※データベースアクセスの日付変換が行われた際由来の
                //   和暦、元号から西暦への変換を防ぐため。
                //------------------------------------------------------------------------**
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;


                // Covers exceptions thrown on the Windows Forms UI thread while the message loop
                // runs. It is attached before any form is created.
                Application.ThreadException += new ThreadExceptionEventHandler(HandleException);

                //==========================================================================
                // ロガーの初期化
                //--------------------------------------------------------------------------
                var pconf = PathConfig.CreateInstance();
                // Runs before any other step because every later failure path writes to this
                // logger.
                LogUtil.InitLogger(pconf.LogConfigFile, pconf.LogFolder);

                // バージョン
                AssemblyName name = Assembly.GetExecutingAssembly().GetName();
                Version ver = name.Version;  //バージョン情報を取得

                // The version read from the assembly is logged under code L0001 as the first entry
                // of each run.
                LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, "L0001", ver);

                // The required files are only checked for existence here. A missing file produces
                // a fixed MessageBox text, because the message and result catalogs that
                // MessageDialog uses may be the files that are missing.
                try
                {

                    //==========================================================================
                    // 必要なファイル（Result.xml,Message.xml）が存在しない場合終了
                    //--------------------------------------------------------------------------
                    if (!File.Exists(pconf.ApplicationConfigFile) || !File.Exists(pconf.ResultFile) || !File.Exists(pconf.MessageFile))
                    { throw new Exception("アプリケーション動作に必要なファイルが存在しません。"); }
                    //------------------------------------------------------------------------**

                }
                catch (Exception x)
                {
                    LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, x, "L0999", x.Message);
                    MessageBox.Show("アプリケーション動作に必要なファイルが存在しません。\r\nアプリケーションの再配置を行ってください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //==========================================================================
                // Result.xml,Message.xmlのロード
                //--------------------------------------------------------------------------
                try
                {
                    // The returned instances are not used here. The calls force both singletons to
                    // parse their XML now, so a malformed file is reported at startup as a damaged
                    // file, and later CreateInstance calls return the cached objects.
                    DmsgwResult dmsgwResult = DmsgwResult.CreateInstance();
                    DmsgwMessage dmsgwMessage = DmsgwMessage.CreateInstance();
                }
                catch (Exception x)
                {
                    LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, x, "L0999", x.Message);
                    MessageBox.Show("アプリケーション動作に必要なファイルが破損しています。\r\nアプリケーションの再配置を行ってください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //------------------------------------------------------------------------**

                //==========================================================================
                // アプリケーションコンフィグのロード
                //--------------------------------------------------------------------------
                try
                {
                    // Loaded only for the same early-failure effect. From this point on, errors
                    // can use MessageDialog, because the result catalog has already loaded
                    // successfully.
                    ApplicationConfig appConfig = ApplicationConfig.CreateInstance();
                }
                catch (Exception x)
                {
                    LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, x, "L0999", x.Message);
                    // The AppConfig entry of the result catalog provides the code that
                    // MessageDialog displays.
                    DmsgwResultItem resultItem = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.AppConfig);
                    MessageDialog.Show(null, resultItem.ErrorCode);
                    return;
                }
                //------------------------------------------------------------------------**

                //==========================================================================
                // プログラムの二重起動判定
                //--------------------------------------------------------------------------
                if (ExistsPrevInstance())
                {

                    //==========================================================================
                    // 多重起動エラー
                    //--------------------------------------------------------------------------
                    DmsgwResultItem resultItem = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.Already);
                    // Shows the Already error, logs L0011 and returns without creating MainForm.
                    // The mutex acquired by the first instance stays held by that process.
                    MessageDialog.Show(null, resultItem.ErrorCode);
                    LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, "L0011");
                    return;
                    //------------------------------------------------------------------------**

                }
                //------------------------------------------------------------------------**

                //==========================================================================
                // メインフォームの起動
                //--------------------------------------------------------------------------
                Application.EnableVisualStyles();
                // Both settings must be applied before any window is created. Application.Run then
                // blocks until MainForm closes, after which L0002 marks a normal shutdown.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
                //------------------------------------------------------------------------**

                LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, "L0002");
            }
            catch (Exception x)
            {
                // Last-resort handler for anything that escapes the earlier steps. It logs under
                // L0999 and shows the HandleException entry from the result catalog, together with
                // the exception text.
                LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, x, "L0999", x.Message);
                DmsgwResultItem resultItem = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show(null, resultItem.ErrorCode, x.Message);
            }

        }
        /// <summary>
        /// プログラムが2重起動しているか判定する
        /// </summary>
        /// <returns>起動していたらtrue</returns>
        private static bool ExistsPrevInstance()
        {
            bool ret = false;
            MutexAccessRule rule = new MutexAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null), MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
            MutexSecurity mSec = new MutexSecurity();
            mSec.AddAccessRule(rule);
            // The "Global\" prefix places the mutex name in the machine-wide namespace, so an
            // instance in a different logon session is also detected. The name is built from
            // Application.ProductName. The mutex is created without initial ownership.
            PrevMutex = new Mutex(false, @"Global\" + Application.ProductName);
            // A timeout of 0 tries to take ownership without waiting. A false result means another
            // process already owns the mutex, which is reported as a running previous instance.
            if (!PrevMutex.WaitOne(0, false))
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Logs the UI-thread exception under L0999 and shows a fixed message that points to the
        /// log. It does not end the application, so the message loop keeps running.
        /// </summary>
        private static void HandleException(object sender, ThreadExceptionEventArgs args)
        {
            LogUtil.Write(LogUtil.LoggerName.LogLogger, MethodBase.GetCurrentMethod().DeclaringType, args.Exception, "L0999", args.Exception.Message);
            MessageBox.Show("予期せぬ例外が発生しました。\r\n詳細についてはログファイルを確認してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
