// Stand-in for the separate PDF splitter program (pdfsplitter.exe), which cannot be had here.
// dmsgw starts it from the output's pdfsplitter folder with the arguments its callers pass:
//   /dev:params /in:pdf /wk:folder /ot:result   split the PDF into folder/<house number>/*.pdf
//   /ext /in:pdf /ot:result /dpi:N /median:N /average:N   list the QR codes of page 1
// Exit 0 done; 1 QR trouble; 2 other failure; the message goes to the result file (UTF-8).
// QR codes are read with ZXing.Net from the images embedded in a page (a scanned page is one image:
// JPEG, or 8-bit gray/RGB Flate); coordinates are that image's pixels. Pages are not rendered, so
// DPI, median and average are accepted and ignored.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using ZXing;

namespace pdfsplitter
{
    internal static class Program
    {
        /// <summary>QR trouble (exit code 1)</summary>
        private class QRException : Exception
        {
            public QRException(string message) : base(message) { }
        }

        private static int Main(string[] args)
        {
            var options = args.Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(a => a[0].ToLower(), a => a.Length > 1 ? a[1] : string.Empty);
            string result = options.ContainsKey("/ot") ? options["/ot"] : "pdfresult.txt";
            try
            {
                string text = options.ContainsKey("/ext")
                    ? Extract(options["/in"])
                    : Split(SplitParams.Load(options["/dev"]), options["/in"], options["/wk"]);
                Write(result, text);
                return 0;
            }
            catch (QRException ex)
            {
                Write(result, ex.Message);
                return 1;
            }
            catch (Exception ex)
            {
                Write(result, ex.Message);
                return 2;
            }
        }

        private static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, text, new UTF8Encoding(false));
        }

        /// <summary>/ext: every QR code of page 1 as value, x, y, width, height</summary>
        private static string Extract(string input)
        {
            PdfDocument document = PdfReader.Open(input, PdfDocumentOpenMode.Import);
            var codes = ReadQR(document.Pages[0]);
            if (codes.Count == 0) throw new QRException("1ページ目にQRコードが見つかりません。");
            return string.Join("", codes.Select(c => string.Format("{0}\t{1}\t{2}\t{3}\t{4}\r\n", c.Item1, c.Item2.X, c.Item2.Y, c.Item2.Width, c.Item2.Height)));
        }

        /// <summary>/dev: splits the PDF into folder/&lt;house number&gt;/name_NNN.pdf</summary>
        private static string Split(SplitParams p, string input, string folder)
        {
            PdfDocument document = PdfReader.Open(input, PdfDocumentOpenMode.Import);
            var parts = new List<Tuple<string, List<int>>>();
            if (p.QRSplit)
            {
                Rectangle? area = Area(p.QRRectangle);
                for (int i = 0; i < document.PageCount; i++)
                {
                    var code = ReadQR(document.Pages[i]).FirstOrDefault(c => area == null || area.Value.Contains(Center(c.Item2)));
                    if (code != null)
                    {
                        if (!Regex.IsMatch(code.Item1, "^[a-zA-Z0-9-]{1,20}$"))
                            throw new QRException(string.Format("{0}ページ目のQRコード({1})は社内整理番号ではありません。", i + 1, code.Item1));
                        parts.Add(Tuple.Create(code.Item1, new List<int>()));
                    }
                    else if (parts.Count == 0)
                    {
                        throw new QRException("1ページ目にQRコードが見つかりません。");
                    }
                    parts.Last().Item2.Add(i);
                }
            }
            else
            {
                parts.Add(Tuple.Create(HouseNumber(input, p.RootFolder), Enumerable.Range(0, document.PageCount).ToList()));
            }

            long limit = (long)p.DivisionSize * 1024000;
            string name = FileName(Path.GetFileNameWithoutExtension(input));
            int count = 0;
            var written = new StringBuilder();
            foreach (var part in parts)
            {
                var pages = new List<int>();
                foreach (int page in part.Item2)
                {
                    pages.Add(page);
                    // a part is cut before the page that takes it to the size limit
                    if (p.SizeSplit && pages.Count > 1 && Save(document, pages).Length >= limit)
                    {
                        pages.RemoveAt(pages.Count - 1);
                        written.AppendLine(Write(folder, part.Item1, string.Format("{0}_{1:D3}.pdf", name, ++count), Save(document, pages)));
                        pages = new List<int> { page };
                    }
                }
                written.AppendLine(Write(folder, part.Item1, string.Format("{0}_{1:D3}.pdf", name, ++count), Save(document, pages)));
            }
            return written.ToString();
        }

        private static string Write(string folder, string houseNumber, string name, byte[] data)
        {
            string path = Path.Combine(folder, houseNumber, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
            return path;
        }

        private static byte[] Save(PdfDocument source, List<int> pages)
        {
            var document = new PdfDocument();
            foreach (int page in pages) document.AddPage(source.Pages[page]);
            using (var stream = new MemoryStream())
            {
                document.Save(stream, false);
                return stream.ToArray();
            }
        }

        /// <summary>as dmsgw's extraction: in the root folder the name before the first '_', else the folder's name</summary>
        private static string HouseNumber(string input, string root)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(input));
            if (string.Equals(folder.TrimEnd('/', '\\'), Path.GetFullPath(root).TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase))
                return Path.GetFileNameWithoutExtension(input).Split('_')[0];
            return Path.GetFileName(folder);
        }

        /// <summary>the source name cut so that name_NNN.pdf stays within 50 Shift_JIS bytes</summary>
        private static string FileName(string name)
        {
            Encoding sjis = Encoding.GetEncoding("Shift_JIS");
            while (sjis.GetByteCount(name) > 50 - 8) name = name.Substring(0, name.Length - 1);
            return name;
        }

        private static Rectangle? Area(string text)
        {
            int[] v = (text ?? string.Empty).Split(',').Select(s => { int n; return int.TryParse(s.Trim(), out n) ? n : 0; }).ToArray();
            if (v.Length != 4 || v[2] <= 0 || v[3] <= 0) return null;
            return new Rectangle(v[0], v[1], v[2], v[3]);
        }

        private static Point Center(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        /// <summary>the QR codes in the page's images, with their area in image pixels</summary>
        private static List<Tuple<string, Rectangle>> ReadQR(PdfPage page)
        {
            var found = new List<Tuple<string, Rectangle>>();
            var reader = new BarcodeReaderGeneric();
            reader.Options.PossibleFormats = new[] { BarcodeFormat.QR_CODE };
            reader.Options.TryHarder = true;
            foreach (LuminanceSource source in Images(page))
            {
                foreach (Result result in reader.DecodeMultiple(source) ?? new Result[0])
                {
                    // the result points are the finder pattern centres, 3.5 modules in from the
                    // edges; the area is widened by a quarter of their span on each side
                    float minX = result.ResultPoints.Min(r => r.X), maxX = result.ResultPoints.Max(r => r.X);
                    float minY = result.ResultPoints.Min(r => r.Y), maxY = result.ResultPoints.Max(r => r.Y);
                    float pad = Math.Max(maxX - minX, maxY - minY) / 4;
                    found.Add(Tuple.Create(result.Text, Rectangle.Round(RectangleF.FromLTRB(minX - pad, minY - pad, maxX + pad, maxY + pad))));
                }
            }
            return found;
        }

        private static IEnumerable<LuminanceSource> Images(PdfPage page)
        {
            PdfDictionary xobjects = page.Resources.Elements.GetDictionary("/XObject");
            if (xobjects == null) yield break;
            foreach (PdfItem item in xobjects.Elements.Values)
            {
                PdfDictionary image = (item is PdfReference ? ((PdfReference)item).Value : item) as PdfDictionary;
                if (image == null || image.Elements.GetName("/Subtype") != "/Image") continue;
                int width = image.Elements.GetInteger("/Width"), height = image.Elements.GetInteger("/Height");
                string filter = image.Elements.GetName("/Filter");
                if (filter == "/DCTDecode")
                {
                    using (var bitmap = new Bitmap(new MemoryStream(image.Stream.Value)))
                        yield return new BitmapLuminanceSource(bitmap);
                }
                else if (image.Elements.GetInteger("/BitsPerComponent") == 8 && (filter == "/FlateDecode" || filter == string.Empty))
                {
                    byte[] data = image.Stream.UnfilteredValue;
                    string space = image.Elements.GetName("/ColorSpace");
                    if (space == "/DeviceGray" && data.Length >= width * height)
                        yield return new RGBLuminanceSource(data, width, height, RGBLuminanceSource.BitmapFormat.Gray8);
                    else if (space == "/DeviceRGB" && data.Length >= width * height * 3)
                        yield return new RGBLuminanceSource(data, width, height, RGBLuminanceSource.BitmapFormat.RGB24);
                }
            }
        }
    }
}
