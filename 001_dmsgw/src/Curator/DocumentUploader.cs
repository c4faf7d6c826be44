/*
 * Sends each numbered subfolder of the upload work folder to a remote service as "DMS01" requests.
 * Run validates a folder through UploadCheck and, if that passes, sends it through FolderUpload.
 * FolderUpload cuts the files into batches under the byte limit, and Upload sends one batch at a
 * time. Upload copies a batch into a temporary attach folder, builds the request body with
 * CreateData, and sends it through RequestRetry, which repeats only failures that isRetry accepts.
 * Each outcome is passed to ResultNotice, and the error level it returns decides whether Run
 * continues, stops the loop or throws. ResultNotice results are relayed to OnResult.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using dmsgw.Utils;
using dmsgw.Config;
using dmsgw.Transfer;
using dmsgw.Transfer.Net;
using dmsgw.Resource;
using dmsgw.Tasks;
using dmsgwlog;

namespace dmsgw.Curator
{
    public class DocumentUploader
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

        public DocumentUploader()
        {
            this._PathConfig = PathConfig.CreateInstance();
            this._AppConfig = ApplicationConfig.CreateInstance();
            this._UserConfig = UserConfig.CreateInstance();
            this._ResultNotice = new ResultNotice();
            this._ResultNotice.OnResult += ResultAction;
        }

        #endregion

        #region 実行

        public void Run(CancellationToken cancelToken)
        {
            //  処理件数の取得
            string[] noList = new string[0];
            // If the upload work folder does not exist, the list stays empty and Run only logs
            // zero counts.
            if (Directory.Exists(_PathConfig.UploadWorkFolder))
                noList = Directory.GetDirectories(_PathConfig.UploadWorkFolder);

            // This count includes subfolders that turn out to be empty and are skipped later.
            LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0208", noList.Length);

            int count = 0;
            int fileCount = 0;
            foreach(string folder in noList)
            {
                if (cancelToken.IsCancellationRequested == true)
                {
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0904", "Canceled");
                    break;
                }

                FileInfo[] files = FileUtil.GetFileByName(folder);
                // A folder with no files is skipped, so it is not counted as uploaded.
                if (files == null || files.Length < 1)
                    continue;

                //  アップロード
                string no = Path.GetFileName(folder);
                // Folders that fail validation are never sent; the level from the error notice
                // takes the place of an upload result.
                DmsgwResult.ErrorLevels level = UploadCheck(no, folder, files);
                if (level == DmsgwResult.ErrorLevels.OK)
                    level = this.FolderUpload(no, folder, files);

                if (level == DmsgwResult.ErrorLevels.OK)
                {   //  アップロード成功
                    // Only folders whose every batch returned OK are counted; fileCount adds the
                    // whole folder's file count.
                    count++;
                    fileCount += files.Length;
                }
                else if (level == DmsgwResult.ErrorLevels.NEXT)
                {   //  次に継続
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0904", "アップロード継続");
                }
                else if (level == DmsgwResult.ErrorLevels.SKIP)
                {   //  処理を中断
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0904", "アップロードスキップ");
                    break;
                }
                else if (level == DmsgwResult.ErrorLevels.STOP)
                {   //  停止
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0904", "アップロード停止");
                    throw new TaskControlException("アップロードシステムエラー");
                }
            }

            LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0209", count, fileCount);
        }

        #endregion

        #region ノーティス

        private void ResultAction(Object obj)
        {
            if (this.OnResult != null)
                this.OnResult(obj);
        }
 
        #endregion

        #region アップロードチェック

        /// <summary>
        /// Checks run in a fixed order, and the first failure decides the notice: number format,
        /// then file count, then the per-file checks. With a file limit of 10, ten files pass and
        /// eleven fail.
        /// </summary>
        private DmsgwResult.ErrorLevels UploadCheck(string no, string folder, FileInfo[] files)
        {
            DmsgwResult.ErrorLevels level = DmsgwResult.ErrorLevels.OK;
            if (CheckUtil.HouseNumberCheck(no) == false)
            {
                LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0212", no);
                level = this._ResultNotice.ErrorNotice(DmsgwResult.ErrorStatus.HouseNumber, this._PathConfig.UploadWorkFolder, no, folder, null);
            }
            else if (files.Length > this._AppConfig.UploadInfo.UploadFileLimit)
            {
                LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0213", no);
                level = this._ResultNotice.ErrorNotice(DmsgwResult.ErrorStatus.FilesCountLimit, this._PathConfig.UploadWorkFolder, no, folder, null);
            }
            else
            {
                DmsgwResult.ErrorStatus status = UploadFilesCheck(no, files);
                if (status != DmsgwResult.ErrorStatus.None)
                    level = this._ResultNotice.ErrorNotice(status, this._PathConfig.UploadWorkFolder, no, folder, null);
            }
            return level;
        }

        /// <summary>
        /// Stops at the first failing file, testing size, then name format, then name length for
        /// each file; a file exactly at UploadSizeLimitByte passes the size test.
        /// </summary>
        private DmsgwResult.ErrorStatus UploadFilesCheck(string no, FileInfo[] files)
        {
            foreach (FileInfo file in files)
            {
                if( file.Length > this._AppConfig.UploadSizeLimitByte)
                {
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0214", file.Name, file.Length);
                    return DmsgwResult.ErrorStatus.FileSizeLimit;
                }
                if (CheckUtil.FileNameFormat(file.Name) == false)
                {
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0215", file.Name);
                    return DmsgwResult.ErrorStatus.FileNameFormat;
                }
                // 50 is the same width used for the file name field in CreateData.
                if (CheckUtil.FileNameSize(file.Name, 50) == false)
                {
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0216", file.Name);
                    return DmsgwResult.ErrorStatus.FileNameSize;
                }
            }
            return DmsgwResult.ErrorStatus.None;
        }
        #endregion

        #region アップロードルーチン

        /// <summary>
        /// Builds batches that stay under UploadSizeLimitByte. With a limit of 100 and files of 40,
        /// 50 and 30 bytes: 40 and 50 sum to 90 and stay together; adding 30 would reach 120, so
        /// [40,50] is sent and [30] is sent at the end.
        /// </summary>
        private DmsgwResult.ErrorLevels FolderUpload(string no, string folder, FileInfo[] files)
        {
            DmsgwResult.ErrorLevels level = DmsgwResult.ErrorLevels.OK;
            long sendSize = 0;
            List<FileInfo> ups = new List<FileInfo>();
            foreach(FileInfo file in files)
            {
                // An empty batch is never sent, even for a file of exactly the limit.
                if (ups.Count > 0 && (sendSize + file.Length) >= this._AppConfig.UploadSizeLimitByte)
                {
                    level = this.Upload(_UserConfig.UserID, _UserConfig.Password, no, folder, ups);
                    // The first batch that is not OK ends the folder, and its level is returned;
                    // later batches are not sent.
                    if (level != DmsgwResult.ErrorLevels.OK)
                        break;
                    sendSize = 0;
                    ups.Clear();
                }
                ups.Add(file);
                sendSize += file.Length;
            }

            if( ups.Count > 0 && level == DmsgwResult.ErrorLevels.OK)
            {
                level = this.Upload(_UserConfig.UserID, _UserConfig.Password, no, folder, ups);
            }
            return level;
        }

        /// <summary>
        /// Each batch gets a fresh AttachTemp folder, which is deleted again in finally. Connection
        /// failures go to UploadErrorNotice with the exception. Any other exception, including one
        /// from file copying or from a notice call, returns STOP.
        /// </summary>
        private DmsgwResult.ErrorLevels Upload(string userid, string password, string no, string folder, List<FileInfo> files)
        {
            ComParameter result = null;
            string temp = Path.Combine(this._PathConfig.WorkFolder, "AttachTemp");
            try
            {   //  アタッチコピー作成
                // The folder is emptied first so only this batch is attached; File.Copy without
                // overwrite would also throw on a leftover file.
                if (Directory.Exists(temp)) Directory.Delete(temp, true);
                Directory.CreateDirectory(temp);
                foreach (FileInfo file in files)
                {
                    File.Copy(file.FullName, Path.Combine(temp, file.Name));
                }
                //  アップロード実行
                try
                {
                    HttpSettings settgins = ApplicationConfig.CreateHttpSettings();
                    // The control value is "WS" when the HTTP settings use HTTPS, otherwise "SS".
                    NaccsData sendData = CreateData(userid, password, settgins.UseHttps == true ? "WS" : "SS", no, files);
                    ComParameter sendparam = new ComParameter();
                    sendparam.DataString = sendData.DataString;
                    sendparam.AttachFolder = temp;
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0505", "UPLOAD_SEND", NaccsData.PasswordMaskData(sendData.Header));

                    NaccsHandler handler = new NaccsHandler(null, settgins);
                    result = this.RequestRetry(handler, sendparam);

                    // Responses shorter than 400 characters are logged whole; longer ones are
                    // logged as their first 400 characters, password-masked.
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0506", "UPLOAD_RECV", result.DataString.Length < 400 ? result.DataString : NaccsData.PasswordMaskData(result.DataString.Substring(0, 400)));
                }
                catch( Exception ex)
                {   //  接続不可
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, ex, "L0511", ex.Message);
                    return this._ResultNotice.UploadErrorNotice(ex, this._PathConfig.UploadWorkFolder, no, temp, ex.Message);
                }

                //  判定
                if (NaccsData.IsHighSecurityAlert(result.DataString))
                {   //  ハイセキュリティ
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0217", no, "HighSecurityAlert");
                    return this._ResultNotice.UploadErrorNotice(DmsgwResult.ErrorStatus.HighSecurityAlert, this._PathConfig.UploadWorkFolder, no, temp, null);
                }
                else if (result.DataString.Length < 400)
                {   //  不正な長さ
                    LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0217", no, "400バイト未満受信");
                    return this._ResultNotice.UploadErrorNotice(DmsgwResult.ErrorStatus.IllegalData, this._PathConfig.UploadWorkFolder, no, temp, null);
                }
                else
                {   //  正常応答
                    NaccsData recvData = new NaccsData();
                    recvData.DataString = result.DataString;
                    string code = recvData.GetReturnCode;
                    // Only return code "00000" counts as success; UploadNotice is given the temp
                    // folder while it still exists, before finally deletes it.
                    if (code == "00000")
                    {
                        LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0210", no, files.Count);
                        return this._ResultNotice.UploadNotice(no, temp);
                    }
                    else
                    {   //  エラー応答
                        LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0217", no, string.Format("エラーコード:{0}", code));
                        return this._ResultNotice.UploadErrorNotice(code, this._PathConfig.UploadWorkFolder, no, temp, code);
                    }
                }
            }
            catch
            {
                // Any failure outside the connection try, including one thrown by a notice, is
                // turned into STOP, so Run throws TaskControlException.
                return DmsgwResult.ErrorLevels.STOP;
            }
            finally
            {
                try
                {
                    // A failed cleanup is ignored so it cannot replace the level already returned.
                    if (Directory.Exists(temp)) Directory.Delete(temp, true);
                }
                catch { }
            }
        }


        /// <summary>
        /// Fills the request header from the user settings. DataInfo is the terminal name, then the
        /// current time in the configured format, then "000001".
        /// </summary>
        private NaccsData CreateData(string userid, string password, string ctrl, string no, List<FileInfo> files)
        {
            UserConfig config = UserConfig.CreateInstance();
            NaccsData data = new NaccsData();
            data.Ctrl = ctrl;
            data.Jobcode = "DMS01";
            data.UserID = userid;
            data.Password = password;
            data.Terminal = config.NaccsInfo.TermName;
            data.DataInfo = string.Format("{0}{1}000001", config.NaccsInfo.TermName, PathConfig.CreateInstance().DateTimeFormat(DateTime.Now));
            data.Div = 1;
            data.EndFlg = true;
            data.SendGuard = true;
            data.DataKind = " ";
            data.SystemKind = "2";

            StringBuilder sb = new StringBuilder();
            // The body always has ten file slots, and files after the tenth are not listed. Each
            // slot is a 50-byte name field measured in EUC-JP, a 7-character size in KB, and a
            // 2-space field.
            for (int i = 0; i < 10; i++)
            {
                if (i < files.Count)
                {
                    int blank = 50 - Encoding.GetEncoding("euc-jp").GetByteCount(Path.GetFileName(files[i].FullName));
                    sb.AppendLine(string.Format("{0}{1}", Path.GetFileName(files[i].FullName), string.Empty.PadRight(blank, ' ')));
                    // The size is rounded up to two decimals of KB: 1500 bytes gives 1500*100/1024
                    // = 146.48, ceiling 147, so "   1.47". Any size above 9999 KB is written as "
                    // 9999".
                    double size = Math.Ceiling((double)files[i].Length * 100 / (double)1024);
                    size = size / 100;
                    if (size > 9999.0)
                    {
                        sb.AppendLine("   9999");
                    }
                    else
                    {
                        sb.AppendLine(string.Format("{0}", size.ToString("F2").PadLeft(7, ' ')));
                    }
                }
                else
                {
                    // Empty slots keep the same field widths, so the layout does not depend on the
                    // file count.
                    sb.AppendLine(string.Format("{0}", string.Empty.PadRight(50, ' ')));
                    sb.AppendLine(string.Format("{0}", string.Empty.PadLeft(7, ' ')));
                }
                sb.AppendLine(string.Format("{0}", string.Empty.PadRight(2, ' ')));
            }
            // After the slots come the upper-cased number padded to 20 characters and blank fields
            // of 17, 8 and 400 characters, each followed by a line break from AppendLine.
            sb.AppendLine(string.Format("{0}", no.ToUpper().PadRight(20, ' ')));
            sb.AppendLine(string.Format("{0}", string.Empty.PadRight(17, ' ')));
            sb.AppendLine(string.Format("{0}", string.Empty.PadRight(8, ' ')));
            sb.AppendLine(string.Format("{0}", string.Empty.PadRight(400, ' ')));
            data.Body = sb.ToString();
            // RevisionLength is called only once Body is complete.
            data.RevisionLength();

            return data;
        }

        /// <summary>
        /// Makes up to RetryCount+1 attempts. With RetryCount 2, attempts 0 and 1 may be retried
        /// after RetryInterval, and a failure on attempt 2 is rethrown to Upload's connection
        /// catch. A failure that isRetry rejects is rethrown at once.
        /// </summary>
        private ComParameter RequestRetry(NaccsHandler handler, ComParameter sendparam)
        {
            ApplicationConfig appCong = ApplicationConfig.CreateInstance();
            ComParameter result = null;
            for (int retry = 0; retry <= appCong.RetryCount; retry++)
            {
                try
                {
                    result = handler.HttpRequest("UPLOAD", sendparam);
                }
                catch (Exception ex)
                {
                    if (this.isRetry(ex) == true && retry < appCong.RetryCount)
                    {
                        async Task doneAsync()
                        {
                            await Task.Delay(appCong.RetryInterval).ConfigureAwait(continueOnCapturedContext: false);
                        };
                        // The delay blocks this thread until RetryInterval passes;
                        // ConfigureAwait(false) keeps the wait from needing the captured context.
                        doneAsync().Wait();
                        LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, ex, "L0501", (retry + 1).ToString());
                        continue;
                    }
                    else
                    {
                        LogUtil.Write(LogUtil.LoggerName.ProgressInformation, MethodBase.GetCurrentMethod().DeclaringType, "L0904", string.Format("UPLOAD RETRY OVER RetryCount:{0}", retry));
                        throw;
                    }
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Looks up the exception's status name in the DmsgwResult table for UPLOAD exceptions; an
        /// exception of any other type is looked up with an empty name. Only codes E104 and E106
        /// allow a retry.
        /// </summary>
        private bool isRetry(Exception ex)
        {
            ApplicationConfig config = ApplicationConfig.CreateInstance();
            string statusName = string.Empty;
            if (ex is NaccsHandlerException)
                statusName = ((NaccsHandlerException)ex).StatusName;
            DmsgwResult result = DmsgwResult.CreateInstance();
            DmsgwResultItem item = result.GetResult(DmsgwResult.Idents.UPLOAD, DmsgwResult.Assorts.EXCEPTION, statusName);
            return (item.ErrorCode.Equals("E104") || item.ErrorCode.Equals("E106"))? true : false;
        }
        #endregion

    }
}
