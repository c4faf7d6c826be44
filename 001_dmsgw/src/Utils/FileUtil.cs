/*
 * File and folder helpers over System.IO plus a folder-picker dialog. Folder copying walks every
 * file below the source and rebuilds its path under the target through RelativePath and CopyFile,
 * which creates missing parent folders. The delete helpers clear read-only flags first and do
 * nothing when the path is absent. The remaining methods answer questions about paths: whether a
 * file can be opened for writing, whether a segment starts with a given word, and a name-sorted
 * listing.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.IO;
using System.Windows.Forms;

namespace dmsgw.Utils
{
    public class FileUtil
    {
        /// <summary>
        /// 指定したフォルダのファイルをコピー (サブフォルダのファイルも対象)
        /// </summary>
        /// <param name="from">コピーもとフォルダ</param>
        /// <param name="to">コピー先フォルダ</param>
        /// <param name="overwrite">上書き</param>
        public static void CopyFolderFile(string from, string to, bool overwrite)
        {
            // Only files are copied, so empty subfolders are not recreated; with from C:\a, the
            // file C:\a\x\f.txt lands at to\x\f.txt.
            foreach (var path in Directory.GetFiles(from, "*.*", SearchOption.AllDirectories))
            {
                CopyFile(path, Path.GetFullPath(Path.Combine(to, RelativePath(from, path))), overwrite);
            }
        }

        /// <summary>
        /// 指定したフォルダ削除
        /// </summary>
        /// <param name="folder"></param>
        public static void DeleteFolder(string folder)
        {
            // A missing folder is skipped without error.
            if (Directory.Exists(folder))
            {
                DirectoryInfo di = new DirectoryInfo(folder);
                // The read-only flags of the top folder and of the files inside are cleared, so the
                // recursive delete does not throw on them.
                foreach (FileInfo fi in di.GetFiles("*", SearchOption.AllDirectories))
                {
                    fi.Attributes = fi.Attributes & ~System.IO.FileAttributes.ReadOnly;
                }
                if ((di.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    // 読み取り専属性の解除
                    di.Attributes = di.Attributes & ~System.IO.FileAttributes.ReadOnly;
                }

                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// ファイルのコピー 
        /// </summary>
        /// <param name="from">コピーもとファイル</param>
        /// <param name="to">コピー先ファイル</param>
        public static void CopyFile(string from, string to, bool overwrite)
        {
            // When overwrite is false an existing target is kept and no error is raised.
            if (!overwrite && File.Exists(to))
            {
                // 上書き不要で、コピー先に存在する場合は終了
                return;
            }
            if (!Directory.Exists(Path.GetDirectoryName(to)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(to));
            }
            // The parent folder exists by now; true lets overwrite mode replace an existing
            // target.
            File.Copy(from, to, true);
        }

        public static void DeleteFile(string file)
        {
            // A missing file is skipped; the read-only flag is cleared first so File.Delete
            // accepts the file.
            if (File.Exists(file))
            {
                FileInfo fi = new FileInfo(file);
                if ((fi.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    // 読み取り専属性の解除
                    fi.Attributes = fi.Attributes & ~System.IO.FileAttributes.ReadOnly;
                }

                File.Delete(file);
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
            // The trailing separator makes the root act as a folder in the URI; without it, root
            // C:\data and target C:\data\sub\a.txt would give "data/sub/a.txt" instead of
            // "sub/a.txt".
            string dir = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            Uri baseUri = new Uri(dir);
            // Both paths must be absolute for new Uri, and the result uses '/' separators.
            Uri fileUri = new Uri(terget);
            return baseUri.MakeRelativeUri(fileUri).ToString();
        }

        /// <summary>
        /// ファイル展開先フォルダの取得
        /// </summary>
        /// <param name="owner">親フォーム</param>
        /// <param name="title">ダイアログフォームタイトル</param>
        /// <param name="folder">指定フォルダ</param>
        /// <returns>取得したフォルダパス</returns>
        public static string FolderSelect(Form owner, string title, string folder)
        {
            // 戻り値変数の宣言
            string resultPath = null;

            // With no owner the active form is used, so some form must be active when this is
            // called.
            Form parent = owner == null ? Form.ActiveForm : owner;

            // The parent stays disabled while the dialog is open and is re-enabled and focused
            // afterwards.
            parent.Enabled = false;

            // ファイル選択ダイアグを作成(フォルダ選択のパターン)
            using (CommonOpenFileDialog fileDialog = new CommonOpenFileDialog())
            {
                // フォルダ選択のプロパティ設定
                fileDialog.IsFolderPicker = true;
                fileDialog.Title = title; // フォルダ選択、ファイル選択タイトル設定
                fileDialog.EnsureFileExists = true;
                fileDialog.EnsurePathExists = true;
                fileDialog.EnsureValidNames = true;

                // Starts in the user's documents folder when no folder is given.
                fileDialog.InitialDirectory = string.IsNullOrEmpty(folder) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : folder;

                // Cancel leaves resultPath null, which the caller receives.
                if (fileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // コモンダイアログフォルダの場合はFileNameにフォルダのパスが保存されている
                    resultPath = fileDialog.FileName;
                }
            }

            parent.Enabled = true;
            parent.Focus();

            return resultPath;
        }

        /// <summary>
        /// ファイルがロックされていないか
        /// </summary>
        /// <returns></returns>
        public static bool IsFileUnlock(string file)
        {
            bool ret = true;
            try
            {
                if (File.Exists(file))
                {
                    // Opening for write fails when another process holds the file, and also for
                    // read-only or access-denied files; any such exception yields false, while a
                    // missing file yields true.
                    using (File.Open(file, FileMode.Open, FileAccess.Write))
                    {
                        // 開けた
                    }
                }
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 対象ファイル・フォルダチェック
        /// </summary>
        /// <param name="terget">ファイル名・フォルダ名</param>
        /// <param name="ngword">NGワード</param>
        /// <returns></returns>
        public static bool IsTergetFile(string terget, string ngword)
        {
            // Each path segment is tested, so with ngword "~" the path C:\work\~tmp\a.txt matches
            // through its folder "~tmp"; case is ignored under the current culture.
            foreach (var item in terget.Split(Path.DirectorySeparatorChar))
            {
                if (item.StartsWith(ngword, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static FileInfo[] GetFileByName(string folder)
        {
            DirectoryInfo di = new DirectoryInfo(folder);
            // Only files directly in the folder are listed, then sorted by Name with
            // culture-sensitive CompareTo.
            FileInfo[] files = di.GetFiles();
            Array.Sort(files, (a, b) => a.Name.CompareTo(b.Name));
            return files;
        }
    }
}
