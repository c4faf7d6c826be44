using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ZXing;

namespace dmsgw.Tests
{
    /// <summary>Makes PDFs of scanned pages: one JPEG image a page, with a QR code or none.</summary>
    internal static class TestPdf
    {
        /// <param name="codes">a QR value for each page; null for a page without one</param>
        /// <param name="noise">fill the page with random dots (a large JPEG)</param>
        public static void Create(string path, bool noise, params string[] codes)
        {
            var random = new Random(1);
            var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE };
            writer.Options.Width = 200;
            writer.Options.Height = 200;
            var document = new PdfDocument();
            foreach (string code in codes)
            {
                PdfPage page = document.AddPage();
                using (var bitmap = new Bitmap(600, 800))
                using (var stream = new MemoryStream())
                {
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        for (int i = 0; noise && i < 60000; i++)
                            bitmap.SetPixel(random.Next(600), 250 + random.Next(550), Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                        if (code != null)
                            using (Bitmap qr = writer.Write(code)) g.DrawImage(qr, 380, 20);
                    }
                    bitmap.Save(stream, ImageFormat.Jpeg);
                    stream.Position = 0;
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        gfx.DrawImage(XImage.FromStream(stream), 0, 0, page.Width.Point, page.Height.Point);
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            document.Save(path);
        }
    }
}
