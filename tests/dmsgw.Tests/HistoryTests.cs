/*
 * Runs one pass of the history sweeper over a completed folder and the log folder, then checks
 * what was deleted. Folders named with a long-past yyyyMMddHHmmss timestamp are removed, and a
 * parent left empty goes as well. A folder named with the current time stays. An old dmsgw log is
 * deleted, while a log under another prefix dated today stays.
 */
using System;
using System.IO;
using System.Threading;
using dmsgw.Config;
using dmsgw.Sweeper;
using Xunit;

namespace dmsgw.Tests
{
    public class HistoryTests
    {
        /// <summary>one tick of the sweeper, as HistoryManager's timer runs it</summary>
        private class SweepOnce : HistoryDeleteTask
        {
            public void Run() { Job(CancellationToken.None); }
        }

        [Fact]
        public void OldCompletedFoldersAndLogsGoAndNewOnesStay()
        {
            string completed = Path.Combine(TestEnv.Root, "completed-sweep");
            // This uses the same yyyyMMddHHmmss form as the old folder names, so only the age
            // differs.
            string now = DateTime.Now.ToString("yyyyMMddHHmmss");
            foreach (string folder in new[] { "H1/20000101000000", "H1/" + now, "H2/20000101000000" })
            {
                Directory.CreateDirectory(Path.Combine(completed, folder));
                File.WriteAllText(Path.Combine(completed, folder, "a.txt"), "a");
            }
            string logs = PathConfig.CreateInstance().LogFolder;
            Directory.CreateDirectory(logs);
            File.WriteAllText(Path.Combine(logs, "dmsgw_20000101.log"), "old");
            // This file differs from the deleted log in both prefix and date. The test therefore
            // does not tell which of the two keeps it.
            File.WriteAllText(Path.Combine(logs, "other_" + DateTime.Now.ToString("yyyyMMdd") + ".log"), "new");
            // Points the shared user settings at the test folder, so the sweeper works there.
            UserConfig.CreateInstance().ActionInfo.UserFolder.CompletedFolder = completed;

            new SweepOnce().Run();

            Assert.False(Directory.Exists(Path.Combine(completed, "H1", "20000101000000")));
            Assert.True(Directory.Exists(Path.Combine(completed, "H1", now)));
            // H2 held only an old folder, so the whole H2 folder is expected to go.
            Assert.False(Directory.Exists(Path.Combine(completed, "H2")));
            Assert.False(File.Exists(Path.Combine(logs, "dmsgw_20000101.log")));
            Assert.True(File.Exists(Path.Combine(logs, "other_" + DateTime.Now.ToString("yyyyMMdd") + ".log")));
        }
    }
}
