using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using dmsgw.Config;
using dmsgw.Curator;
using PdfSharp.Pdf.IO;
using Xunit;

namespace dmsgw.Tests
{
    public class SplitterTests : IDisposable
    {
        private readonly string Id = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        private readonly string Upload;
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
            foreach (string dir in Directory.Exists(Ready) ? Directory.GetDirectories(Ready, "*" + Id) : new string[0])
                Directory.Delete(dir, true);
        }

        private void Run(string pdf)
        {
            var splitter = new DocumentSplitter();
            splitter.OnResult += o => Notices.Add((NoticeHandler)o);
            splitter.Run(CancellationToken.None, new List<string> { pdf });
        }

        private static int Pages(string pdf)
        {
            return PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount;
        }

        [Fact]
        public void TwoQRHouseNumbersMakeTwoParts()
        {
            string pdf = Path.Combine(Upload, "scan.pdf");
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
            TestPdf.Create(pdf, false, null, "R" + Id);
            Split.QRSplit = true;
            Run(pdf);

            Assert.Equal("E301", Assert.Single(Notices).ErrorCode);
            Assert.False(File.Exists(pdf));
            Assert.Single(Directory.GetFiles(Path.Combine(Upload, PathConfig.ErrorName), "noqr.pdf", SearchOption.AllDirectories));
            Assert.False(Directory.Exists(Path.Combine(Ready, "R" + Id)));
        }

        [Fact]
        public void APdfOverTheSizeLimitIsCutIntoPartsUnderIt()
        {
            string pdf = Path.Combine(Upload, "S" + Id, "big.pdf");
            TestPdf.Create(pdf, true, Enumerable.Repeat<string>(null, 8).ToArray());
            Assert.True(new FileInfo(pdf).Length > 1024000);
            Split.SizeSplit = true;
            ApplicationConfig.CreateInstance().UploadInfo.UploadSizeLimit = 1;
            Run(pdf);

            string[] parts = Directory.GetFiles(Path.Combine(Ready, "S" + Id));
            Assert.True(parts.Length > 1);
            Assert.All(parts, p => Assert.True(new FileInfo(p).Length < 1024000));
            Assert.Equal(8, parts.Sum(Pages));
        }
    }
}
