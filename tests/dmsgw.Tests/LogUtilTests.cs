/*
 * Writes catalogue message L0210 through LogUtil with a unique marker and a file count of 3. It
 * then reads today's log file back from the configured log folder and checks for the formatted
 * line, which ends with the full name of the type passed to Write.
 */
using System;
using System.IO;
using System.Text;
using dmsgw.Config;
using dmsgwlog;
using Xunit;

namespace dmsgw.Tests
{
    public class LogUtilTests
    {
        [Fact]
        public void WritesACatalogueMessageIntoTheDatedLogFile()
        {
            Assert.NotNull(TestEnv.Root);
            string marker = Guid.NewGuid().ToString("N");
            LogUtil.Write(LogUtil.LoggerName.App, typeof(LogUtilTests), "L0210", marker, 3);

            string file = Path.Combine(PathConfig.CreateInstance().LogFolder, "dmsgw_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            string text;
            // FileShare.ReadWrite lets the open succeed while the logger still holds the file for
            // writing.
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            Assert.Contains(string.Format("[L0210] アップロードしました。(社内整理番号:{0} ファイル数:3) [dmsgw.Tests.LogUtilTests]", marker), text);
        }
    }
}
