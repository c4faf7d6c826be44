// Part of the stand-in for the separate PDF splitter program (see Program.cs).
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace pdfsplitter
{
    /// <summary>
    /// 分割パラメータ（dmsgw の DocumentSplitter が書き、/dev: で渡す）
    /// </summary>
    public class SplitParams
    {
        public bool QRSplit { get; set; }
        public bool SizeSplit { get; set; }
        /// <summary>QR領域 "x,y,w,h"（"未選択" は領域なし）</summary>
        public string QRRectangle { get; set; }
        /// <summary>分割サイズ（1,024,000バイト単位）</summary>
        public int DivisionSize { get; set; }
        /// <summary>アップロード対象フォルダー</summary>
        public string RootFolder { get; set; }
        public int DPI { get; set; }
        public bool Median { get; set; }
        public int MedianDimension { get; set; }
        public bool Average { get; set; }
        public int AverageDimension { get; set; }

        public static void Save(string path, SplitParams p)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                new XmlSerializer(typeof(SplitParams)).Serialize(writer, p);
            }
        }

        public static SplitParams Load(string path)
        {
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                return (SplitParams)new XmlSerializer(typeof(SplitParams)).Deserialize(reader);
            }
        }
    }
}
