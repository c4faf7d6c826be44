/*
 * Runs as a sweeper task that removes old delivery history: completed delivery folders older than
 * CompletedSaveSpan days and log files older than LogSaveSpan days. Job computes both cutoffs as
 * digit strings in the same layouts the folder and log names use. It deletes folders first, then
 * log files, and logs the counts of deleted folders and files. The cancellation token is checked
 * between items, and a failure on one folder or file is logged and skipped instead of ending the
 * run.
 */
using dmsgw.Config;
using dmsgw.Tasks;
using System;
using System.Linq;
using System.Threading;
using dmsgwlog;
using System.IO;
using System.Reflection;
using dmsgw.Utils;

namespace dmsgw.Sweeper
{
	public class HistoryDeleteTask: TaskControl
    {
        private PathConfig _PathConfig;
        private ApplicationConfig _AppConfig;
        private UserConfig _UserConfig;               

        /// <summary>
        /// Caches the three singletons at construction, so the task keeps using the config objects
        /// that exist at that moment.
        /// </summary>
        public HistoryDeleteTask()
            :base(TaskTypes.Sweeper)
        {
            _PathConfig = PathConfig.CreateInstance();
            _AppConfig = ApplicationConfig.CreateInstance();
            _UserConfig = UserConfig.CreateInstance();            
        }
        
        protected override bool Job(CancellationToken cancelToken)
        {
            LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0303");
            try
            {

                DateTime now = DateTime.Now;

                // The zeros are literal characters in the format, so the cutoff is midnight of the
                // day CompletedSaveSpan days ago, written as 14 digits to line up with the
                // yyyyMMddHHmmss folder names.
                string folderDataTime = _PathConfig.DateTimeFormat(now.AddDays(_UserConfig.ActionInfo.CompletedSaveSpan * -1), "yyyyMMdd000000");
                string logFileDate = _PathConfig.DateTimeFormat(now.AddDays(_UserConfig.ActionInfo.LogSaveSpan * -1), "yyyyMMdd");

                int folderCount = 0;
                int fileCount = 0;

                DeleteCompletedFolder(cancelToken, folderDataTime, ref folderCount, ref fileCount);

                // Log cleanup is skipped when cancellation was requested during the folder pass.
                if (!cancelToken.IsCancellationRequested)
                {
                    DeleteLogFile(cancelToken, logFileDate);
                }
                LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0304", folderCount, fileCount);
            }
            catch (Exception ex)
            {
                LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, ex, "L0999", TaskName);
                // The exception is rethrown after it is logged, so the caller of Job still sees
                // the failure.
                throw;
            }

            return true;
        }

        /// <summary>
        /// 配信完了フォルダの削除
        /// </summary>
        private void DeleteCompletedFolder(CancellationToken cancelToken, string dt, ref int folderCount, ref int fileCount)
        {
            // Walks two levels, the number folders and then their timestamp folders, which is the
            // layout PathConfig.CompletedHouseFolder creates. A missing completed folder makes
            // GetDirectories throw, and that exception reaches Job.
            var rootFolders = System.IO.Directory.GetDirectories(_UserConfig.ActionInfo.UserFolder.CompletedFolder);

            string folderName;
            int files;

            foreach (var t in rootFolders)
            {
                var subFolders = System.IO.Directory.GetDirectories(t);
                foreach(var s in subFolders)
                {
                    // The break leaves only the inner loop. The outer loop still removes the
                    // current number folder if it is empty, then moves on to the next number
                    // folder and checks the token again there.
                    if (cancelToken.IsCancellationRequested)
                    {
                        LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0994", "Canceled");
                        break;
                    }

                    try
                    {
                        folderName = Path.GetFileName(s);
                        // Only names exactly as long as the cutoff are considered, so comparing
                        // equal-length digit strings follows date order. A folder whose name has a
                        // different length is never deleted.
                        if (folderName.Length == dt.Length && folderName.CompareTo(dt) < 0)
                        {
                            // Counts only files directly inside the folder, taken before deletion,
                            // so files in deeper subfolders are not added to fileCount.
                            files = System.IO.Directory.GetFiles(s).Length;
                            FileUtil.DeleteFolder(s);
                            LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0305", s);
                            folderCount++;
                            fileCount += files;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, ex, "L0602", "削除", s);
                    }
                }

                try
                {
                    //フォルダ内にファイルが無いか、SubFolderが無いか？
                    if (!System.IO.Directory.EnumerateFileSystemEntries(t).Any())
                    {
                        // The delete is non-recursive and is reached only when the number folder
                        // has no entries left, so a folder that still holds newer timestamp
                        // folders stays.
                        System.IO.Directory.Delete(t, false);
                        LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0604", t);
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, ex, "L0605", t);
                }
            }
        }
                      

        /// <summary>
        /// ログファイルの削除
        /// </summary>
        private void DeleteLogFile(CancellationToken cancelToken, string dt)
        {
            //最後尾の日付で判断
            //　main_20131015.log

            foreach (var t in System.IO.Directory.GetFiles(_PathConfig.LogFolder))
            {
                if (cancelToken.IsCancellationRequested)
                {
                    LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0994", "Canceled");
                    return;
                }

                try
                {
                    // Takes the date from the text after the last underscore of the name without
                    // its extension, as in main_yyyyMMdd.log. Names without an underscore, or
                    // whose last part has a different length, are kept.
                    string[] parts = Path.GetFileNameWithoutExtension(t).Split('_');
                    if (parts.Length > 1 && parts[parts.Length - 1].Length == dt.Length && parts[parts.Length - 1].CompareTo(dt) < 0)
                    {
                        FileUtil.DeleteFile(t);
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Write(LogUtil.LoggerName.Application, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, ex, "L0603", "削除", t);
                }
            }
        }
	}
}
