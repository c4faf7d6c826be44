/*
 * Shows and edits the user settings. The Load handler reads UserConfig and ApplicationConfig into
 * the controls. It also copies the PDF split settings into a working object, _PDFSplit, which only
 * the QR region dialog changes while this dialog is open. On OK, InputCheck runs its checks in a
 * fixed order and stops at the first failure. Only after every check passes are the control values
 * written back into the UserConfig objects, followed by UserConfig.Save and DialogResult OK. The
 * fields are filled in SettingDialog_Load, so the click handlers assume Load has already run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using dmsgw.Config;
using dmsgw.Resource;
using dmsgw.Utils;

namespace dmsgw.Forms
{
    /// <summary>
    /// ユーザー設定ダイアログ。OKで入力をチェックしてuserconfig.xmlへ保存する。キャンセルは何も変更しない。
    /// </summary>
    public partial class SettingDialog : Form
    {
        /// <summary>
        /// Set in SettingDialog_Load; btOk_Click writes into its ActionInfo and NaccsInfo objects
        /// before UserConfig.Save is called.
        /// </summary>
        private UserConfig _UserConfig;
        /// <summary>
        /// Supplies the connection list for cmbConnect and maps between saved connection names and
        /// list entries.
        /// </summary>
        private ApplicationConfig _AppConfig;
        /// <summary>QR領域ダイアログの選択結果（OKまで設定へ反映しない）</summary>
        private UserPDFSplit _PDFSplit;

        public SettingDialog()
        {
            this.InitializeComponent();

            // Item order must match UserProxy.Selections, because SelectedIndex is compared with
            // Selections.users and is also stored as the SelectProxy value.
            this.cmbSelectProxy.Items.AddRange(new object[] { "使用しない", "インターネットオプションの設定", "以下の設定を使用する" });
        }

        private void SettingDialog_Load(object sender, EventArgs e)
        {
            this._UserConfig = UserConfig.CreateInstance();
            this._AppConfig = ApplicationConfig.CreateInstance();
            var action = this._UserConfig.ActionInfo;
            var naccs = this._UserConfig.NaccsInfo;

            this.txUploadFolder.Text = action.UserFolder.UploadFolder;
            this.txCompletedFolder.Text = action.UserFolder.CompletedFolder;
            this.txInterval.Text = action.Interval.ToString();
            this.chTimezone.Checked = action.Timezone;
            this.txTimestart.Text = action.Timestart;
            this.txTimeend.Text = action.Timeend;
            this.txCompletedSaveSpan.Text = action.CompletedSaveSpan.ToString();
            this.txLogSaveSpan.Text = action.LogSaveSpan.ToString();

            this.chSizeSplit.Checked = action.PDFSplit.SizeSplit;
            this.chQRSplit.Checked = action.PDFSplit.QRSplit;
            // SizeSplit and QRSplit are left out here because btOk_Click takes them from the check
            // boxes; the other values come from the config.
            this._PDFSplit = new UserPDFSplit()
            {
                QRRectangle = action.PDFSplit.QRRectangle,
                SamplingFile = action.PDFSplit.SamplingFile,
                DPI = action.PDFSplit.DPI,
                Median = action.PDFSplit.Median,
                MedianDimension = action.PDFSplit.MedianDimension,
                Average = action.PDFSplit.Average,
                AverageDimension = action.PDFSplit.AverageDimension
            };
            this.txQRRectangle.Text = this._PDFSplit.QRRectangle;

            this.txTermName.Text = naccs.TermName;
            this.txAccesskey.Text = naccs.Accesskey;
            // The saved ConectName is turned back into a list entry by SelectConnection, so the
            // selected item is the object that method returns.
            this.cmbConnect.Items.AddRange(this._AppConfig.Connections.ToArray());
            this.cmbConnect.SelectedItem = this._AppConfig.SelectConnection(naccs.ConectName);
            this.chUseLog.Checked = naccs.UseLog;
            this.chAutoCertificateSelect.Checked = naccs.Http.AutoCertificateSelect;
            this.txClientCertificateHash.Text = naccs.Http.ClientCertificateHash;

            var proxy = naccs.Http.Proxy;
            // Setting SelectedIndex raises SelectedIndexChanged, which runs ControlsEnabled before
            // the proxy auth check box is loaded. A stored value outside -1 to 2 would throw here.
            this.cmbSelectProxy.SelectedIndex = proxy.SelectProxy;
            this.txProxyServer.Text = proxy.ProxyServer;
            this.txProxyPort.Text = proxy.ProxyPort.ToString();
            this.chUseProxyAuth.Checked = proxy.UseProxyAuth;
            this.txProxyUserName.Text = proxy.ProxyUserName;
            this.txProxyPassword.Text = proxy.ProxyPassword;

            // This call is needed after all values are loaded, because the earlier event-driven
            // call saw the old chUseProxyAuth state.
            this.ControlsEnabled();
        }

        /// <summary>
        /// チェック状態・選択に従って入力欄を有効/無効にする
        /// </summary>
        private void ControlsEnabled()
        {
            this.txTimestart.Enabled = this.chTimezone.Checked;
            this.txTimeend.Enabled = this.chTimezone.Checked;
            this.txClientCertificateHash.Enabled = !this.chAutoCertificateSelect.Checked;
            bool users = this.cmbSelectProxy.SelectedIndex == (int)UserProxy.Selections.users;
            this.txProxyServer.Enabled = users;
            this.txProxyPort.Enabled = users;
            this.chUseProxyAuth.Enabled = users;
            // The user name is enabled only for the "users" proxy choice with auth checked; the
            // password box then copies the user name box's state.
            this.txProxyUserName.Enabled = users && this.chUseProxyAuth.Checked;
            this.txProxyPassword.Enabled = this.txProxyUserName.Enabled;
        }

        /// <summary>
        /// Shared by the Click events of chTimezone, chAutoCertificateSelect and chUseProxyAuth and
        /// by cmbSelectProxy.SelectedIndexChanged.
        /// </summary>
        private void Selection_Changed(object sender, EventArgs e)
        {
            this.ControlsEnabled();
        }

        private void btUploadFolder_Click(object sender, EventArgs e)
        {
            var folder = FileUtil.FolderSelect(this, "アップロード対象フォルダーを選択してください。", this.txUploadFolder.Text);
            // A null result from FolderSelect leaves the current path unchanged.
            if (folder != null) { this.txUploadFolder.Text = folder; }
        }

        private void btCompletedFolder_Click(object sender, EventArgs e)
        {
            var folder = FileUtil.FolderSelect(this, "アップロード完了フォルダーを選択してください。", this.txCompletedFolder.Text);
            if (folder != null) { this.txCompletedFolder.Text = folder; }
        }

        private void btQRSelect_Click(object sender, EventArgs e)
        {
            // The dialog starts from the working copy's sample file and filter values. Only an OK
            // result copies them back, together with the new QR rectangle. If the dialog is
            // cancelled, the earlier selection stays.
            using (QRSelectDialog dialog = new QRSelectDialog())
            {
                dialog.PdfFile = this._PDFSplit.SamplingFile;
                dialog.DPI = this._PDFSplit.DPI;
                dialog.Median = this._PDFSplit.Median;
                dialog.MedianDimension = this._PDFSplit.MedianDimension;
                dialog.Average = this._PDFSplit.Average;
                dialog.AverageDimension = this._PDFSplit.AverageDimension;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._PDFSplit.SamplingFile = dialog.PdfFile;
                    this._PDFSplit.DPI = dialog.DPI;
                    this._PDFSplit.Median = dialog.Median;
                    this._PDFSplit.MedianDimension = dialog.MedianDimension;
                    this._PDFSplit.Average = dialog.Average;
                    this._PDFSplit.AverageDimension = dialog.AverageDimension;
                    this._PDFSplit.QRRectangle = dialog.QRRectangle;
                    this.txQRRectangle.Text = this._PDFSplit.QRRectangle;
                }
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // DialogResult is set only when every check passes, so a failed check keeps the dialog open.
            if (!this.InputCheck())
            {
                return;
            }

            var action = this._UserConfig.ActionInfo;
            action.UserFolder.UploadFolder = this.txUploadFolder.Text;
            action.UserFolder.CompletedFolder = this.txCompletedFolder.Text;
            // int.Parse expects these fields to have passed NumCheck in InputCheck.
            action.Interval = int.Parse(this.txInterval.Text);
            action.Timezone = this.chTimezone.Checked;
            action.Timestart = this.txTimestart.Text;
            action.Timeend = this.txTimeend.Text;
            action.CompletedSaveSpan = int.Parse(this.txCompletedSaveSpan.Text);
            action.LogSaveSpan = int.Parse(this.txLogSaveSpan.Text);
            this._PDFSplit.SizeSplit = this.chSizeSplit.Checked;
            this._PDFSplit.QRSplit = this.chQRSplit.Checked;
            // The working copy itself becomes the config's PDFSplit, so this includes any QR
            // region changes made during this dialog.
            action.PDFSplit = this._PDFSplit;

            var naccs = this._UserConfig.NaccsInfo;
            naccs.TermName = this.txTermName.Text;
            naccs.Accesskey = this.txAccesskey.Text;
            // The connection is found by the combo box text; if no connection matches, an empty
            // name is stored.
            naccs.ConectName = this._AppConfig.SelectConnectionByName(this.cmbConnect.Text)?.name ?? string.Empty;
            naccs.UseLog = this.chUseLog.Checked;
            naccs.Http.AutoCertificateSelect = this.chAutoCertificateSelect.Checked;
            naccs.Http.ClientCertificateHash = this.txClientCertificateHash.Text;
            var proxy = naccs.Http.Proxy;
            proxy.SelectProxy = this.cmbSelectProxy.SelectedIndex;
            proxy.ProxyServer = this.txProxyServer.Text;
            int port;
            // TryParse is used because the port is validated only for the "users" proxy choice. If
            // another choice is selected with a non-numeric port, the previous ProxyPort is kept.
            if (int.TryParse(this.txProxyPort.Text, out port)) { proxy.ProxyPort = port; }
            proxy.UseProxyAuth = this.chUseProxyAuth.Checked;
            proxy.ProxyUserName = this.txProxyUserName.Text;
            // Proxy server, user name and password are saved even when their boxes are disabled,
            // so they reappear if "users" is selected again.
            proxy.ProxyPassword = this.txProxyPassword.Text;

            // The config is saved before DialogResult is set; setting DialogResult closes the
            // modal dialog.
            UserConfig.Save();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 入力チェック。エラーはメッセージを表示して該当欄にフォーカスを移す。
        /// </summary>
        private bool InputCheck()
        {
            if (!this.FolderCheck(this.txUploadFolder, "アップロード対象フォルダー")
                || !this.FolderCheck(this.txCompletedFolder, "アップロード完了フォルダー"))
            {
                return false;
            }
            if (!CheckUtil.NumCheck(this.txInterval.Text, 1, 1440, true))
            {
                return this.ShowError(this.txInterval, DmsgwResult.ErrorStatus.InputError, "実行間隔", "1～1440の数値を入力してください。");
            }
            // The time range is checked only when the time zone box is checked, and the error
            // focuses the start time.
            if (this.chTimezone.Checked && !CheckUtil.DateInversionCheck(this.txTimestart.Text, this.txTimeend.Text, true))
            {
                return this.ShowError(this.txTimestart, DmsgwResult.ErrorStatus.InputError, "アップロード時間帯", "異なる開始時刻と終了時刻（H:mm）を入力してください。");
            }
            if (!CheckUtil.NumCheck(this.txCompletedSaveSpan.Text, 1, 9999, true))
            {
                return this.ShowError(this.txCompletedSaveSpan, DmsgwResult.ErrorStatus.InputError, "完了フォルダー保存日数", "1～9999の数値を入力してください。");
            }
            if (!CheckUtil.NumCheck(this.txLogSaveSpan.Text, 1, 9999, true))
            {
                return this.ShowError(this.txLogSaveSpan, DmsgwResult.ErrorStatus.InputError, "ログ保存日数", "1～9999の数値を入力してください。");
            }
            // While QR split is on, the all-zero rectangle string counts as no region selected,
            // and focus goes to the select button.
            if (this.chQRSplit.Checked && this._PDFSplit.QRRectangleXml == "0,0,0,0")
            {
                return this.ShowError(this.btQRSelect, DmsgwResult.ErrorStatus.QrSelect);
            }
            // The splitter executable path is checked only when either split option is on; this
            // error always focuses chSizeSplit.
            if ((this.chQRSplit.Checked || this.chSizeSplit.Checked) && !File.Exists(PathConfig.CreateInstance().PdfSplitterApplication))
            {
                return this.ShowError(this.chSizeSplit, DmsgwResult.ErrorStatus.PdfApplication);
            }
            if (!CheckUtil.AlphanumericCheck(this.txTermName.Text, this.txTermName.MaxLength, false))
            {
                return this.ShowError(this.txTermName, DmsgwResult.ErrorStatus.InputError, "端末名", string.Format("{0}桁以下の英数字を入力してください。", this.txTermName.MaxLength));
            }
            if (!CheckUtil.AsciiCheck(this.txAccesskey.Text, this.txAccesskey.MaxLength, false))
            {
                return this.ShowError(this.txAccesskey, DmsgwResult.ErrorStatus.InputError, "アクセスキー", string.Format("{0}桁以下の半角英数記号を入力してください。", this.txAccesskey.MaxLength));
            }
            // The thumbprint is checked only when automatic certificate selection is off.
            if (!this.chAutoCertificateSelect.Checked && !CheckUtil.AlphanumericCheck(this.txClientCertificateHash.Text, this.txClientCertificateHash.MaxLength, true))
            {
                return this.ShowError(this.txClientCertificateHash, DmsgwResult.ErrorStatus.ClientCert);
            }
            // The server, the port (1–65535) and, when auth is checked, the user name share one
            // Proxy error that focuses the server box. The password is not checked.
            if (this.cmbSelectProxy.SelectedIndex == (int)UserProxy.Selections.users
                && (!CheckUtil.AsciiCheck(this.txProxyServer.Text, this.txProxyServer.MaxLength, true)
                    || !CheckUtil.NumCheck(this.txProxyPort.Text, 1, 65535, true)
                    || (this.chUseProxyAuth.Checked && !CheckUtil.AsciiCheck(this.txProxyUserName.Text, this.txProxyUserName.MaxLength, true))))
            {
                return this.ShowError(this.txProxyServer, DmsgwResult.ErrorStatus.Proxy);
            }
            return true;
        }

        /// <summary>
        /// An empty path is reported before a missing one, and each uses its own status with the
        /// field name as the message argument.
        /// </summary>
        private bool FolderCheck(TextBox folder, string name)
        {
            if (string.IsNullOrEmpty(folder.Text))
            {
                return this.ShowError(folder, DmsgwResult.ErrorStatus.InputEmpty, name);
            }
            if (!Directory.Exists(folder.Text))
            {
                return this.ShowError(folder, DmsgwResult.ErrorStatus.FolderExists, name);
            }
            return true;
        }

        /// <summary>
        /// Always returns false, so checks can end with "return ShowError(...)". Focus moves first;
        /// the message comes from the status's error code, with args filling its placeholders.
        /// </summary>
        private bool ShowError(Control control, DmsgwResult.ErrorStatus status, params object[] args)
        {
            control.Focus();
            var result = DmsgwResult.CreateInstance().GetResult(status);
            MessageDialog.Show(this, result.ErrorCode, args);
            return false;
        }
    }
}
