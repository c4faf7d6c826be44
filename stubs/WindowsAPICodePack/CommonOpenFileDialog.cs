// Stand-in for Microsoft.WindowsAPICodePack.Dialogs (the Windows API Code Pack's folder picker),
// which no package registry serves for this build. It holds only the members FileUtil.FolderSelect
// calls and hands the choice on to WinForms' FolderBrowserDialog.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>ダイアログの結果</summary>
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    /// <summary>フォルダ選択ダイアログ（FolderBrowserDialog へ委譲）</summary>
    public class CommonOpenFileDialog : IDisposable
    {
        private readonly FolderBrowserDialog _Dialog = new FolderBrowserDialog();

        public bool IsFolderPicker { get; set; }
        public string Title { get; set; }
        public bool EnsureFileExists { get; set; }
        public bool EnsurePathExists { get; set; }
        public bool EnsureValidNames { get; set; }
        public string InitialDirectory { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            _Dialog.Description = Title;
            _Dialog.SelectedPath = InitialDirectory;
            if (_Dialog.ShowDialog() != DialogResult.OK)
            {
                return CommonFileDialogResult.Cancel;
            }
            FileName = _Dialog.SelectedPath;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
            _Dialog.Dispose();
        }
    }
}
