/*
 * Builds zip archives from file lists, naming each entry by its path relative to a root folder,
 * with entry names encoded by the settable EntryNameEncoding, UTF-8 by default.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace dmsgw.Utils
{
    public class ZipUtil
    {
        private static Encoding _EntryNameEncoding = Encoding.UTF8;

        public static Encoding EntryNameEncoding
        {
            get { return _EntryNameEncoding; }
            set { _EntryNameEncoding = value; } 
        }
        
        public static Action<string, int> StepupAction = null;      // アクション処理

        public static void Create(string zipfile, string current, params string[] files)
        {
            string folder = Path.GetDirectoryName(zipfile);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            
            // Create mode goes through Open, which deletes an existing file first, so the archive
            // is rebuilt rather than extended.
            using (ZipArchive archive = Open(zipfile, ZipArchiveMode.Create))
            {
                foreach(var file in files)
                {
                    // Files must be absolute paths; a file outside current gets a name starting
                    // with "../".
                    var entryName = RelativePath(current, file);
                    archive.CreateEntryFromFile(file, entryName);
                }
            }
        }

        /// <summary>
        /// 相対パスを取得
        /// </summary>
        /// <param name="root">ルート</param>
        /// <param name="terget">ファイル(フォルダ)</param>
        /// <returns></returns>
        public static string RelativePath(string root, string terget)
        {
            // Root C:\src and file C:\src\a\b.txt give "a/b.txt"; the trailing separator keeps
            // "src" out of the result.
            string dir = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            Uri baseUri = new Uri(dir);
            Uri fileUri = new Uri(terget);
            return baseUri.MakeRelativeUri(fileUri).ToString();
        }

        public static ZipArchive Open(string zipfile, ZipArchiveMode mode)
        {
            if (mode == ZipArchiveMode.Create && File.Exists(zipfile))
            {
                // 作成時は既存のファイルを削除する
                File.Delete(zipfile);
            }

            // The encoding applies to entry names only, not to file contents.
            return ZipFile.Open(zipfile, mode, EntryNameEncoding);            
        }
    }
}
