/*
 * Runs DocumentSplitter and the QR selection dialog against generated PDFs, with the splitter
 * program either real or replaced by a shell script. It checks the parts left in the upload work
 * folder, the error folder and the collected notices. The constructor copies the splitter beside
 * the program and gives each test its own upload folder keyed by an eight-character Id. Dispose
 * resets the shared split and size-limit settings and deletes the work folders ending in that Id.
 * Each house number is a letter plus Id, so every test finds only its own results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using dmsgw.Config;
using dmsgw.Curator;
using dmsgw.Forms;
using PdfSharp.Pdf.IO;
using Xunit;

namespace dmsgw.Tests
{
    public class SplitterTests : IDisposable
    {
        private readonly string Id = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        private readonly string Upload;
        /// <summary>
        /// Split and the folder settings belong to process-wide config instances, so each change
        /// must be undone in Dispose.
        /// </summary>
        private readonly UserPDFSplit Split = UserConfig.CreateInstance().ActionInfo.PDFSplit;
        private readonly List<NoticeHandler> Notices = new List<NoticeHandler>();
        private string Ready => PathConfig.CreateInstance().UploadWorkFolder;

        public SplitterTests()
        {
            TestEnv.Splitter();
            Upload = Path.Combine(TestEnv.Root, "upload-" + Id);
            Directory.CreateDirectory(Upload);
            UserConfig.CreateInstance().ActionInfo.UserFolder.UploadFolder = Upload;
        }

        public void Dispose()
        {
            Split.QRSplit = Split.SizeSplit = false;
            ApplicationConfig.CreateInstance().UploadInfo.UploadSizeLimit = 10;
            // Catches every house-number folder this test produced, such as P, Q or S followed by
            // Id.
            foreach (string dir in Directory.Exists(Ready) ? Directory.GetDirectories(Ready, "*" + Id) : new string[0])
                Directory.Delete(dir, true);
        }

        private void Run(string pdf)
        {
            var splitter = new DocumentSplitter();
            // Every result the splitter raises is treated as a NoticeHandler.
            splitter.OnResult += o => Notices.Add((NoticeHandler)o);
            splitter.Run(CancellationToken.None, new List<string> { pdf });
        }

        private static int Pages(string pdf)
        {
            return PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount;
        }

        /// <summary>runs the action with a splitter that writes noise bytes to standard error, then the result as given</summary>
        private static void WithSplitter(int noise, string extResult, string splitResult, Action run)
        {
            string exe = PathConfig.CreateInstance().PdfSplitterApplication;
            // The real executable is moved aside and restored in finally, so a failing run still
            // leaves it in place for later tests.
            File.Move(exe, exe + ".real");
            try
            {
                // The script writes noise x characters to standard error and takes the output path
                // from its /ot: argument. For /ext it writes extResult and exits 0; any other call
                // writes splitResult and exits 1. The \t and \n reach printf as escapes, giving
                // tabs and newlines.
                File.WriteAllText(exe, "#!/bin/sh\nhead -c " + noise + " /dev/zero | tr '\\0' x >&2\n"
                    + "for a in \"$@\"; do case \"$a\" in /ot:*) out=\"${a#/ot:}\";; esac; done; mkdir -p \"$(dirname \"$out\")\"\n"
                    + "if [ \"$1\" = /ext ]; then printf '" + extResult + "' > \"$out\"; exit 0; fi\n"
                    + "printf '" + splitResult + "' > \"$out\"; exit 1\n");
                Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
                run();
            }
            finally
            {
                File.Delete(exe);
                File.Move(exe + ".real", exe);
            }
        }

        /// <summary>the QR dialog's extraction of the PDF; message boxes it opens are closed</summary>
        private static QRSelectDialog Extract(string pdf)
        {
            var dialog = new QRSelectDialog();
            ((TextBox)typeof(QRSelectDialog).GetField("txPDFFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = pdf;
            // The WinForms timer ticks on the UI thread, which a modal message box keeps pumping.
            // Boxes opened inside the click handler are therefore closed instead of blocking the
            // test.
            var closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != dialog).ToList()) f.Close(); };
            closer.Start();
            typeof(QRSelectDialog).GetMethod("btExtraction_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
            closer.Stop();
            return dialog;
        }

        private static DataGridView Rows(QRSelectDialog dialog)
        {
            return (DataGridView)typeof(QRSelectDialog).GetField("dgQRLocation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        [Fact]
        public void ASplitterThatWritesMuchToStandardErrorIsNotWaitedOnForever()
        {
            string pdf = Path.Combine(Upload, "noisy.pdf");
            TestPdf.Create(pdf, false, "N" + Id);
            Split.QRSplit = true;
            // The 60-second waits fail the test if either call is left waiting on a process that
            // writes this much to standard error.
            WithSplitter(300000, "N1\\t10\\t20\\t100\\t100\\n", "QR", () =>
            {
                var extract = Task.Run(() => Rows(Extract(pdf)).Rows.Count);
                Assert.True(extract.Wait(TimeSpan.FromSeconds(60)));
                // One five-field extraction line gives one selectable row.
                Assert.Equal(1, extract.Result);
                var run = Task.Run(() => Run(pdf));
                Assert.True(run.Wait(TimeSpan.FromSeconds(60)));
            });
            // The split call exits 1, which surfaces as a single E301 notice.
            Assert.Equal("E301", Assert.Single(Notices).ErrorCode);
        }

        [Fact]
        public void AnExtractionThatFailsPartwayLeavesNoRowToChoose()
        {
            string pdf = Path.Combine(Upload, "short.pdf");
            TestPdf.Create(pdf, false, "S" + Id);
            // The second line carries two fields instead of five, and the whole extraction then
            // yields no row.
            WithSplitter(0, "S1\\t10\\t20\\t100\\t100\\nS2\\t30\\n", "", () =>
            {
                QRSelectDialog dialog = Extract(pdf);
                Assert.Equal(0, Rows(dialog).Rows.Count);
            });
        }

        [Fact]
        public void TwoQRHouseNumbersMakeTwoParts()
        {
            string pdf = Path.Combine(Upload, "scan.pdf");
            // Pages are P, blank, Q: the blank page stays with the part before it, so P gets two
            // pages and Q one.
            TestPdf.Create(pdf, false, "P" + Id, null, "Q" + Id);
            Split.QRSplit = true;
            Run(pdf);

            Assert.Equal(2, Pages(Assert.Single(Directory.GetFiles(Path.Combine(Ready, "P" + Id)))));
            Assert.Equal(1, Pages(Assert.Single(Directory.GetFiles(Path.Combine(Ready, "Q" + Id)))));
            Assert.False(File.Exists(pdf));
            Assert.Empty(Notices);
        }

        [Fact]
        public void AFirstPageWithoutQRIsASplitError()
        {
            string pdf = Path.Combine(Upload, "noqr.pdf");
            // The first page has no code, so the file cannot start a part.
            TestPdf.Create(pdf, false, null, "R" + Id);
            Split.QRSplit = true;
            Run(pdf);

            Assert.Equal("E301", Assert.Single(Notices).ErrorCode);
            Assert.False(File.Exists(pdf));
            // The failed PDF is moved somewhere below the upload folder's error folder.
            Assert.Single(Directory.GetFiles(Path.Combine(Upload, PathConfig.ErrorName), "noqr.pdf", SearchOption.AllDirectories));
            Assert.False(Directory.Exists(Path.Combine(Ready, "R" + Id)));
        }

        [Fact]
        public void APdfOverTheSizeLimitIsCutIntoPartsUnderIt()
        {
            string pdf = Path.Combine(Upload, "S" + Id, "big.pdf");
            TestPdf.Create(pdf, true, Enumerable.Repeat<string>(null, 8).ToArray());
            // The file is over 1,024,000 bytes, which is what an UploadSizeLimit of 1 allows.
            Assert.True(new FileInfo(pdf).Length > 1024000);
            Split.SizeSplit = true;
            ApplicationConfig.CreateInstance().UploadInfo.UploadSizeLimit = 1;
            Run(pdf);

            string[] parts = Directory.GetFiles(Path.Combine(Ready, "S" + Id));
            Assert.True(parts.Length > 1);
            Assert.All(parts, p => Assert.True(new FileInfo(p).Length < 1024000));
            // All eight pages survive the cut.
            Assert.Equal(8, parts.Sum(Pages));
        }
    }
}
