 /*
  * Splits each given PDF by running an external splitter program, then stages the resulting pieces
  * for upload. Run first writes the splitter's parameter file from user and application settings
  * and clears the PDF work folder once. It then calls ExecutePdfSplitter for each file and acts on
  * the exit code. On 0, each output subfolder's files are moved into a same-named subfolder of the
  * upload work folder, and the source is deleted. On 1 or any other code, the result file's text
  * is reported through ResultNotice, and a STOP level stops the run. ResultNotice results are
  * relayed to OnResult.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using dmsgw.Utils;
using dmsgw.Config;
using dmsgw.Resource;
using dmsgw.Transfer;
using dmsgw.Tasks;
using dmsgwlog;
using pdfsplitter;

namespace dmsgw.Curator
{
    public class DocumentSplitter
    {
        #region メンバ

        /// <summary>
        /// Receives every result object that ResultNotice raises, relayed through ResultAction; it
        /// may stay null.
        /// </summary>
        public Action<Object> OnResult = null;

        private PathConfig _PathConfig = null;

        private ApplicationConfig _AppConfig = null;

        private UserConfig _UserConfig = null;

        private ResultNotice _ResultNotice = null;

        #endregion

        #region コンストラクタ

        public DocumentSplitter()
        {
            this._PathConfig = PathConfig.CreateInstance();
            this._AppConfig = ApplicationConfig.CreateInstance();
            this._UserConfig = UserConfig.CreateInstance();
            this._ResultNotice = new ResultNotice();
            this._ResultNotice.OnResult += ResultAction;
        }

        #endregion

        #region 実行

        public void Run(CancellationToken cancelToken, List<string> files)
        {
            // The parameter file must exist before the loop, because every splitter run is given
            // its path through the /dev argument.
            this.CreateParams(this._PathConfig.PdfSplitterParams);

            //  前回結果を削除
            FileUtil.DeleteFolder(this._PathConfig.PdfWorkFolder);

            foreach (string file in files)
            {
                // Cancellation is checked only between files, so a splitter already running is
                // waited for.
                if (cancelToken.IsCancellationRequested == true)
                {
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0994", "Canceled");
                    break;
                }

                //  ファイル単位の処理
                LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0205", file);
                // The return value is the splitter process's exit code, which selects the branch
                // below.
                int result = this.ExecutePdfSplitter(this._PathConfig.PdfSplitterApplication, this._PathConfig.PdfSplitterParams, file, this._PathConfig.PdfWorkFolder, this._PathConfig.PdfSplitterResult);
                if (result == 0)
                {   //  分割成功
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0206", Directory.GetFiles(this._PathConfig.PdfWorkFolder, "*", SearchOption.AllDirectories).Length);
                    // Each subfolder name is kept as the upload subfolder name, and
                    // DocumentUploader later uses it as the number of that upload.
                    foreach (string dir in Directory.GetDirectories(this._PathConfig.PdfWorkFolder))
                    {
                        foreach (string fn in Directory.GetFiles(dir))
                        {
                            this._ResultNotice.MoveFile(this._PathConfig.PdfWorkFolder, fn
                                                       ,Path.Combine(this._PathConfig.UploadWorkFolder, Path.GetFileName(dir), Path.GetFileName(fn))
                                                       ,true, _AppConfig.RetryCount, _AppConfig.RetryInterval);
                        }

                        LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0207", Path.GetFileName(dir), Path.GetFileName(file));
                    }

                    // The source file is removed only on exit code 0; after a failed split it
                    // stays in the user's upload folder.
                    this._ResultNotice.DeleteFile(this._UserConfig.ActionInfo.UserFolder.UploadFolder, file, this._AppConfig.RetryCount, this._AppConfig.RetryInterval);
                }
                else if (result == 1)
                {   //  QR異常
                    // The splitter writes its error text to the result file; a splitter that exits
                    // without writing it gives an empty text.
                    string error = File.Exists(this._PathConfig.PdfSplitterResult) ? File.ReadAllText(this._PathConfig.PdfSplitterResult, Encoding.UTF8) : string.Empty;
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0218", file, error);
                    List<string> files2 = new List<string>();
                    files2.Add(file);
                    // The error level returned here is not checked, so a split error never stops
                    // the loop.
                    this._ResultNotice.ErrorNotice(DmsgwResult.ErrorStatus.SplitError, this._UserConfig.ActionInfo.UserFolder.UploadFolder, string.Empty, files2, error);
                }
                else
                {   //  重要エラー
                    string error = File.Exists(this._PathConfig.PdfSplitterResult) ? File.ReadAllText(this._PathConfig.PdfSplitterResult, Encoding.UTF8) : string.Empty;
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0218", file, error);
                    List<string> files2 = new List<string>();
                    files2.Add(file);
                    DmsgwResult.ErrorLevels level = this._ResultNotice.ErrorNotice(DmsgwResult.ErrorStatus.QRReader, this._UserConfig.ActionInfo.UserFolder.UploadFolder, string.Empty, files2, Path.GetFileName(file), error);
                    // Only STOP ends processing; the files after this one are left unprocessed and
                    // the exception reaches the caller.
                    if (level == DmsgwResult.ErrorLevels.STOP)
                    {
                        LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0904", "分割停止");
                        throw new TaskControlException("PDF分割アプリケーションシステムエラー");
                    }
                }
            }
        }

        #endregion

        #region パラメータファイル

        /// <summary>
        /// Copies the PDF split options, the upload size limit (as DivisionSize) and the user's
        /// upload folder into a SplitParams object and saves it at path.
        /// </summary>
        private void CreateParams(string path)
        {
            SplitParams data = new SplitParams()
            {
                QRSplit = _UserConfig.ActionInfo.PDFSplit.QRSplit,
                SizeSplit = _UserConfig.ActionInfo.PDFSplit.SizeSplit,
                QRRectangle = _UserConfig.ActionInfo.PDFSplit.QRRectangle,
                DivisionSize = this._AppConfig.UploadInfo.UploadSizeLimit, 
                RootFolder = this._UserConfig.ActionInfo.UserFolder.UploadFolder,
                DPI = _UserConfig.ActionInfo.PDFSplit.DPI,
                Median = _UserConfig.ActionInfo.PDFSplit.Median,
                MedianDimension = _UserConfig.ActionInfo.PDFSplit.MedianDimension,
                Average = _UserConfig.ActionInfo.PDFSplit.Average,
                AverageDimension = _UserConfig.ActionInfo.PDFSplit.AverageDimension
            };
            SplitParams.Save(path, data);
        }

        #endregion

        #region 分割実行ルーチン

        private int ExecutePdfSplitter(string exeFile, string parmFile, string inputFile, string workFolder, string resultFile)
        {
            // A missing executable throws before any process starts, which ends Run for all
            // remaining files.
            if (File.Exists(exeFile) == false)
                throw new Exception(String.Format("PDF分割アプリケーションが存在しません。"));

            // Removing the previous result file keeps a stale error text from an earlier file from
            // being read for this one.
            if (File.Exists(resultFile) == true)
                File.Delete(resultFile);

            // Initialize the process and its StartInfo properties.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = exeFile;
            // With parmFile "p.xml" and inputFile "a.pdf", the arguments begin /dev:"p.xml"
            // /in:"a.pdf"; the quotes keep paths containing spaces whole.
            startInfo.Arguments = string.Format("/dev:\"{0}\" /in:\"{1}\" /wk:\"{2}\" /ot:\"{3}\"", parmFile, inputFile, workFolder, resultFile);
            startInfo.WorkingDirectory = Path.GetDirectoryName(exeFile);
            // Standard error is redirected and read to its end before the wait, so a splitter that
            // writes a large amount to it cannot fill the pipe and block.
            startInfo.RedirectStandardError = true;
            // Redirecting standard error requires UseShellExecute to be false.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;

            //  分割処理の実行
            using (Process process = Process.Start(startInfo))
            {
                // The error output is read only to drain the pipe and is discarded; error text
                // comes from the result file instead.
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        #endregion

        #region 個別アクション

        /// <summary>
        /// Relays a ResultNotice result to OnResult when a handler is attached.
        /// </summary>
        private void ResultAction(Object obj)
        {
            if (this.OnResult != null)
                this.OnResult(obj);
        }

        #endregion
    }
}
