/*
 * Drives single runs of DocumentUploadTask against the running server and checks where uploaded
 * files end up: the completed folder, the server inbox, the upload error folder, or the work
 * folder kept for a retry. Each test instance gets an eight-character Id and its own upload and
 * completed folders, which the constructor assigns into the shared user settings. Put places the
 * files, Files lists them as relative paths, and RunOnce gathers the notices the task reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using dmsgw.Config;
using dmsgw.Curator;
using Xunit;

namespace dmsgw.Tests
{
    public class UploadRunTests
    {
        /// <summary>one tick of the upload task, as DocumentManager's timer runs it</summary>
        private class RunOnce : DocumentUploadTask
        {
            public readonly List<NoticeHandler> Notices = new List<NoticeHandler>();
            /// <summary>
            /// Only NoticeHandler results are kept; other result objects raised by the task are
            /// ignored.
            /// </summary>
            public RunOnce() { OnTaskResultAction += (type, o) => { if (o is NoticeHandler) Notices.Add((NoticeHandler)o); }; }
            public void Run() { Job(CancellationToken.None); }
        }

        private readonly string Id = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        private readonly string Upload;
        private readonly string Completed;
        private readonly string Inbox;

        public UploadRunTests()
        {
            // Reading Server starts it if needed and resets the account settings before the
            // folders are set.
            Inbox = NaccsStandIn.Server.Inbox;
            Upload = Path.Combine(TestEnv.Root, "upload-" + Id);
            Completed = Path.Combine(TestEnv.Root, "completed-" + Id);
            Directory.CreateDirectory(Upload);
            Directory.CreateDirectory(Completed);
            var folder = UserConfig.CreateInstance().ActionInfo.UserFolder;
            folder.UploadFolder = Upload;
            folder.CompletedFolder = Completed;
        }

        private string Put(string relative, int size = 100)
        {
            string path = Path.Combine(Upload, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Enumerable.Repeat((byte)'x', size).ToArray());
            return path;
        }

        private string[] Files(string folder)
        {
            // Strips the folder and its separator to give relative paths; a folder that does not
            // exist gives an empty list.
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).ToArray() : new string[0];
        }

        [Fact]
        public void TwoHouseNumberFoldersEndInTheCompletedFolderAndTheInbox()
        {
            Put("A" + Id + "/doc1.txt");
            Put("A" + Id + "/doc2.pdf");
            Put("B-" + Id + "/x.txt");
            Put("B-" + Id + "/y.txt");

            var task = new RunOnce();
            task.Run();

            foreach (var (no, name) in new[] { ("A" + Id, "doc1.txt"), ("A" + Id, "doc2.pdf"), ("B-" + Id, "x.txt"), ("B-" + Id, "y.txt") })
            {
                // Each file is renamed with its house number and an underscore in front. It lands
                // somewhere under that number's completed folder and directly in the inbox folder
                // of the same name.
                Assert.Single(Directory.GetFiles(Path.Combine(Completed, no), no + "_" + name, SearchOption.AllDirectories));
                Assert.True(File.Exists(Path.Combine(Inbox, no, no + "_" + name)));
            }
            Assert.Empty(Files(Upload));
            Assert.Empty(Files(PathConfig.CreateInstance().UploadWorkFolder));
            // One success notice per house-number folder.
            Assert.Equal(2, task.Notices.Count(n => !n.IsError));
        }

        [Fact]
        public void RejectedFilesGoToTheErrorFolderAndTheGoodOneGoesUp()
        {
            Put("bad.exe");
            // A!1 is not a valid house number, giving E303; bad.exe is rejected as E304 and filed
            // under 対象外.
            Put("A!1_doc.txt");
            // A loose file whose name starts with a house number and an underscore is sent under
            // that number.
            Put("G" + Id + "_doc.txt");

            var task = new RunOnce();
            task.Run();

            string[] errors = Files(Path.Combine(Upload, PathConfig.ErrorName));
            Assert.Contains(errors, f => f.StartsWith("対象外/") && f.EndsWith("_E304/bad.exe"));
            Assert.Contains(errors, f => f.EndsWith("_E303/A!1_doc.txt"));
            // One ＃ERROR_ text file accompanies each rejected file.
            Assert.Equal(2, errors.Count(f => Path.GetFileName(f).StartsWith("＃ERROR_") && f.EndsWith(".txt")));
            var codes = task.Notices.Where(n => n.IsError).Select(n => n.ErrorCode).OrderBy(c => c);
            Assert.Equal(new[] { "E303", "E304" }, codes);
            string console = Path.GetDirectoryName(PathConfig.CreateInstance().ConsoleFile);
            // Each error notice names a file written beside the console file.
            Assert.All(task.Notices.Where(n => n.IsError), n => Assert.True(File.Exists(Path.Combine(console, n.ErrorFile))));
            Assert.True(File.Exists(Path.Combine(Inbox, "G" + Id, "G" + Id + "_doc.txt")));
        }

        [Fact]
        public void AServerReturnCodeMovesTheFilesToTheErrorFolder()
        {
            Put("R" + Id + "/r.txt");
            var task = new RunOnce();
            // A wrong password makes the server answer with return code A0001; finally restores
            // the password for later tests.
            UserConfig.CreateInstance().Password = "WRONG1";
            try { task.Run(); }
            finally { UserConfig.CreateInstance().Password = NaccsStandIn.Password; }

            NoticeHandler notice = Assert.Single(task.Notices);
            Assert.Equal("E320", notice.ErrorCode);
            Assert.Contains("A0001", notice.ErrorMessage);
            // A server return code is reported at error level 2, while the state message stays the
            // normal one.
            Assert.Equal(2, notice.Result.ErrorLevel);
            Assert.Equal("正常運転中", notice.Result.StateMessage);
            Assert.Single(Files(Path.Combine(Upload, PathConfig.ErrorName, "R" + Id)), f => f.EndsWith("R" + Id + "_r.txt"));
            Assert.False(Directory.Exists(Path.Combine(Inbox, "R" + Id)));
        }

        [Fact]
        public void ARefusedConnectionKeepsTheFilesForTheNextInterval()
        {
            Put("N" + Id + "/n.txt");
            var task = new RunOnce();
            var connection = ApplicationConfig.CreateInstance().Connections[0];
            int port = connection.ServerPort;
            // A port from FreePort has no listener, so the connection is refused.
            connection.ServerPort = NaccsStandIn.FreePort();
            try { task.Run(); }
            finally { connection.ServerPort = port; }

            NoticeHandler notice = Assert.Single(task.Notices);
            Assert.Equal("E104", notice.ErrorCode);
            Assert.Equal("運転中（通信エラー検出）", notice.Result.StateMessage);
            string ready = Path.Combine(PathConfig.CreateInstance().UploadWorkFolder, "N" + Id);
            // On a refused connection the renamed file stays in the work folder for the next
            // interval. It is deleted here because that folder is shared by all tests.
            Assert.True(File.Exists(Path.Combine(ready, "N" + Id + "_n.txt")));
            Directory.Delete(ready, true);
        }

        [Fact]
        public void AFolderOverTheSizeLimitIsSentInBatchesUnderIt()
        {
            var info = ApplicationConfig.CreateInstance().UploadInfo;
            Put("S" + Id + "/s1.txt", 600000);
            Put("S" + Id + "/s2.txt", 600000);
            Put("S" + Id + "/s3.txt", 300000);
            // Requests is a running total on the shared server, so the count is taken as a
            // difference.
            int before = NaccsStandIn.Server.Requests;
            info.UploadSizeLimit = 1;
            try { new RunOnce().Run(); }
            finally { info.UploadSizeLimit = 10; }

            // 600,000 + 600,000 reaches 1,024,000 bytes, so s1 goes alone and s2 + s3 follow together
            Assert.Equal(2, NaccsStandIn.Server.Requests - before);
            // Both batches together deliver all three files.
            Assert.Equal(3, Directory.GetFiles(Path.Combine(Inbox, "S" + Id)).Length);
        }
    }
}
