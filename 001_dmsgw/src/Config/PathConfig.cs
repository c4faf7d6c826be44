/*
 * Computes the file and folder paths the program uses. These are fixed folders under the
 * executable's startup folder, dated error and completed folders under the user's configured
 * upload and completed folders, and timestamped file names. Only the startup folder is stored, so
 * each property rebuilds its path on every read, and the dated paths take DateTime.Now at the
 * moment of the call. The error and completed paths read the UserConfig singleton, so they follow
 * whatever folders are configured there at that time.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace dmsgw.Config
{
    public class PathConfig
    {
        private static PathConfig SingletonInstance;

        public static PathConfig CreateInstance()
        {
            if (SingletonInstance == null)
                SingletonInstance = new PathConfig();

            return SingletonInstance;
        }

        #region 実行フォルダ
        //----------
        //実行フォルダ
        //----------
        private string ExecFolder = Application.StartupPath;//   実行フォルダ

        /// <summary>
        /// Joins a relative name to the startup folder and normalizes it with GetFullPath, so
        /// "Settings" becomes the absolute startup-folder path followed by Settings.
        /// </summary>
        private string ExecPathCombine(string path)
        {
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(ExecFolder, path));
        }
        #endregion
        #region パス定義



        //----------
        //環境フォルダ
        //----------
        private string SettingsFolder
        {
            get { return ExecPathCombine("Settings"); }
        }
        //ログフォルダ
        public string LogFolder
        {
            get { return ExecPathCombine("log"); }
        }

        //ワークフォルダ
        public string WorkFolder
        {
            get { return ExecPathCombine("work"); }
        }
        //ワークフォルダ
        public string UploadWorkFolder
        {
            get { return System.IO.Path.Combine(WorkFolder, "ready"); }
        }
        //ワークフォルダ
        public string PdfWorkFolder
        {
            get { return System.IO.Path.Combine(WorkFolder, "pdfwork"); }
        }

        //PDF分割アプリケーション
        public string PdfSplitterFolder
        {
            get { return ExecPathCombine("pdfsplitter"); }
        }

        public string PdfSplitterApplication
        {
            get { return System.IO.Path.Combine(PdfSplitterFolder, "pdfsplitter.exe"); }
        }

        public string PdfSplitterParams
        {
            get { return System.IO.Path.Combine(WorkFolder, "pdfparams.xml"); }
        }

        public string PdfSplitterResult
        {
            get { return System.IO.Path.Combine(PdfWorkFolder, "pdfresult.txt"); }
        }

        /// <summary>
        /// ErrorName is used both as the name of the error folder inside the upload folder and as
        /// the prefix of error file names.
        /// </summary>
        public const string ErrorName = "＃ERROR";
        //配信失敗フォルダ
        public string ErrorFolder
        {
            get { return System.IO.Path.Combine(UserConfig.CreateInstance().ActionInfo.UserFolder.UploadFolder, ErrorName); }
        }

        /// <summary>
        /// Builds the upload folder, then ＃ERROR, 対象外 and a folder named yyyyMMddHHmmss_errcode, so
        /// each error code gets its own folder for each second in which this is called.
        /// </summary>
        public string ErrorEtcFolder(string errcode)
        {
            return System.IO.Path.Combine(ErrorFolder, "対象外", string.Format("{0}_{1}", DateTimeFormat(DateTime.Now), errcode));
        }

        public string ErrorHouseFolder(string no)
        {
            return System.IO.Path.Combine(ErrorFolder, HouseFolder(no));
        }


        //配信完了フォルダ
        public string CompletedHouseFolder(string no)
        {
            return System.IO.Path.Combine(UserConfig.CreateInstance().ActionInfo.UserFolder.CompletedFolder, HouseFolder(no));
        }

        //配信完了・配信失敗フォルダ
        public string HouseFolder(string no)
        {
            return System.IO.Path.Combine(no, DateTimeFormat(DateTime.Now));
        }

        #region 設定ファイル
        //アプリケーション設定ファイル(.\Settings\applicationconfig.xml)
        public string ApplicationConfigFile
        {
            get { return System.IO.Path.Combine(SettingsFolder, "applicationconfig.xml"); }
        }

        //ユーザー設定ファイル(.\Settings\userconfig.xml)
        public string UserConfigFile
        {
            get { return System.IO.Path.Combine(SettingsFolder, "userconfig.xml"); }
        }

        //ログ設定ファイル(.\Settings\log4net.xml)
        public string LogConfigFile
        {
            get { return System.IO.Path.Combine(SettingsFolder, "log4net.xml"); }
        }

        //メッセージ定義ファイル(.\Settings\dmsgwmessage.xml)
        public string MessageFile
        {
            get { return System.IO.Path.Combine(SettingsFolder, "dmsgwmessage.xml"); }
        }

        //ステータスデザインファイル(.\Settings\statusstyle.xslt)
        public string StatusStyleFile
        {
            get { return System.IO.Path.Combine(SettingsFolder, "statusstyle.xslt"); }
        }

        //結果受信統合ファイル(.\Settings\dmsgwresult.xml)
        public string ResultFile
        {
            get { return System.IO.Path.Combine(SettingsFolder, "dmsgwresult.xml"); }
        }
        #endregion 設定ファイル


        #region ワークファイル
        //画面表示ファイル(.\work\console\console.xml)
        public string ConsoleFile
        {
            get { return System.IO.Path.Combine(WorkFolder, @"console\console.xml"); }

        }

        //ステータス情報ファイル(.\Work\xxxxxxxxxxxxxxx\status.html)
        public string StatusFile(string root)
        {
            return System.IO.Path.Combine(root, "status.html");
        }

        #region エラーファイル
        //エラーファイル(00000000\yyyyMMdd\＃ERROR_yyyyMMddHHmmss.txt)
        public string HouseErrorFile(string no)
        {
            return System.IO.Path.Combine(this.ErrorHouseFolder(no), string.Format("{0}_{1}.txt", ErrorName, DateTimeFormat(DateTime.Now)));
        }

        /// <summary>
        /// エラーファイル
        /// "＃ERROR_{0}.txt"
        /// </summary>
        public string EtcErrorFile(string code)
        {
            return System.IO.Path.Combine(this.ErrorEtcFolder(code), string.Format("{0}_{1}.txt", ErrorName, DateTimeFormat(DateTime.Now)));
        }

        /// <summary>
        /// Returns only a file name made of yyyyMMdd and a suffix, with no folder part; the caller
        /// decides where the file goes.
        /// </summary>
        public string ErrorZipFile()
        {
            return string.Format("{0}_error.zip", DateFormat(DateTime.Now));
        }

        public string LogZipFile()
        {
            return string.Format("{0}_log.zip", DateFormat(DateTime.Now));
        } 
        public string DateFormat(DateTime dt)
        {
            return DateTimeFormat(dt, "yyyyMMdd");
        }

        //yyyyMMddHHmmss形式
        public string DateTimeFormat(DateTime dt)
        {
            return DateTimeFormat(dt, "yyyyMMddHHmmss");
        }

        /// <summary>
        /// InvariantInfo keeps the digits and the Gregorian calendar the same whatever the user's
        /// culture, and the string comparisons in the sweeper depend on that.
        /// </summary>
        public string DateTimeFormat(DateTime dt, string fmt)
        {
            return dt.ToString(fmt, System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }
        #endregion


        #endregion ワークファイル
        #endregion パス定義


        public const int FileNameSize = 50;
    }
}
