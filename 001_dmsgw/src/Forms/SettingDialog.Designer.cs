namespace dmsgw.Forms
{
    partial class SettingDialog
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true。それ以外の場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.grFolder = new System.Windows.Forms.GroupBox();
            this.lbUploadFolder = new System.Windows.Forms.Label();
            this.txUploadFolder = new System.Windows.Forms.TextBox();
            this.btUploadFolder = new System.Windows.Forms.Button();
            this.lbCompletedFolder = new System.Windows.Forms.Label();
            this.txCompletedFolder = new System.Windows.Forms.TextBox();
            this.btCompletedFolder = new System.Windows.Forms.Button();
            this.grAction = new System.Windows.Forms.GroupBox();
            this.lbInterval = new System.Windows.Forms.Label();
            this.txInterval = new System.Windows.Forms.TextBox();
            this.chTimezone = new System.Windows.Forms.CheckBox();
            this.txTimestart = new System.Windows.Forms.TextBox();
            this.lbTimeTo = new System.Windows.Forms.Label();
            this.txTimeend = new System.Windows.Forms.TextBox();
            this.lbCompletedSaveSpan = new System.Windows.Forms.Label();
            this.txCompletedSaveSpan = new System.Windows.Forms.TextBox();
            this.lbLogSaveSpan = new System.Windows.Forms.Label();
            this.txLogSaveSpan = new System.Windows.Forms.TextBox();
            this.grPDFSplit = new System.Windows.Forms.GroupBox();
            this.chSizeSplit = new System.Windows.Forms.CheckBox();
            this.chQRSplit = new System.Windows.Forms.CheckBox();
            this.lbQRRectangle = new System.Windows.Forms.Label();
            this.txQRRectangle = new System.Windows.Forms.TextBox();
            this.btQRSelect = new System.Windows.Forms.Button();
            this.grNaccs = new System.Windows.Forms.GroupBox();
            this.lbTermName = new System.Windows.Forms.Label();
            this.txTermName = new System.Windows.Forms.TextBox();
            this.lbAccesskey = new System.Windows.Forms.Label();
            this.txAccesskey = new System.Windows.Forms.TextBox();
            this.lbConnect = new System.Windows.Forms.Label();
            this.cmbConnect = new System.Windows.Forms.ComboBox();
            this.chUseLog = new System.Windows.Forms.CheckBox();
            this.chAutoCertificateSelect = new System.Windows.Forms.CheckBox();
            this.lbClientCertificateHash = new System.Windows.Forms.Label();
            this.txClientCertificateHash = new System.Windows.Forms.TextBox();
            this.grProxy = new System.Windows.Forms.GroupBox();
            this.cmbSelectProxy = new System.Windows.Forms.ComboBox();
            this.lbProxyServer = new System.Windows.Forms.Label();
            this.txProxyServer = new System.Windows.Forms.TextBox();
            this.lbProxyPort = new System.Windows.Forms.Label();
            this.txProxyPort = new System.Windows.Forms.TextBox();
            this.chUseProxyAuth = new System.Windows.Forms.CheckBox();
            this.txProxyUserName = new System.Windows.Forms.TextBox();
            this.lbProxyPassword = new System.Windows.Forms.Label();
            this.txProxyPassword = new System.Windows.Forms.TextBox();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.grFolder.SuspendLayout();
            this.grAction.SuspendLayout();
            this.grPDFSplit.SuspendLayout();
            this.grNaccs.SuspendLayout();
            this.grProxy.SuspendLayout();
            this.SuspendLayout();
            // 
            // grFolder
            // 
            this.grFolder.Controls.Add(this.lbUploadFolder);
            this.grFolder.Controls.Add(this.txUploadFolder);
            this.grFolder.Controls.Add(this.btUploadFolder);
            this.grFolder.Controls.Add(this.lbCompletedFolder);
            this.grFolder.Controls.Add(this.txCompletedFolder);
            this.grFolder.Controls.Add(this.btCompletedFolder);
            this.grFolder.Location = new System.Drawing.Point(12, 12);
            this.grFolder.Name = "grFolder";
            this.grFolder.Size = new System.Drawing.Size(496, 80);
            this.grFolder.TabIndex = 0;
            this.grFolder.TabStop = false;
            this.grFolder.Text = "フォルダー";
            // 
            // lbUploadFolder
            // 
            this.lbUploadFolder.AutoSize = true;
            this.lbUploadFolder.Location = new System.Drawing.Point(10, 23);
            this.lbUploadFolder.Name = "lbUploadFolder";
            this.lbUploadFolder.Size = new System.Drawing.Size(120, 12);
            this.lbUploadFolder.TabIndex = 0;
            this.lbUploadFolder.Text = "アップロード対象フォルダー";
            // 
            // txUploadFolder
            // 
            this.txUploadFolder.Location = new System.Drawing.Point(140, 20);
            this.txUploadFolder.Name = "txUploadFolder";
            this.txUploadFolder.Size = new System.Drawing.Size(280, 19);
            this.txUploadFolder.TabIndex = 1;
            // 
            // btUploadFolder
            // 
            this.btUploadFolder.UseVisualStyleBackColor = true;
            this.btUploadFolder.Location = new System.Drawing.Point(426, 18);
            this.btUploadFolder.Name = "btUploadFolder";
            this.btUploadFolder.Size = new System.Drawing.Size(58, 23);
            this.btUploadFolder.TabIndex = 2;
            this.btUploadFolder.Text = "参照";
            this.btUploadFolder.Click += new System.EventHandler(this.btUploadFolder_Click);
            // 
            // lbCompletedFolder
            // 
            this.lbCompletedFolder.AutoSize = true;
            this.lbCompletedFolder.Location = new System.Drawing.Point(10, 51);
            this.lbCompletedFolder.Name = "lbCompletedFolder";
            this.lbCompletedFolder.Size = new System.Drawing.Size(120, 12);
            this.lbCompletedFolder.TabIndex = 3;
            this.lbCompletedFolder.Text = "アップロード完了フォルダー";
            // 
            // txCompletedFolder
            // 
            this.txCompletedFolder.Location = new System.Drawing.Point(140, 48);
            this.txCompletedFolder.Name = "txCompletedFolder";
            this.txCompletedFolder.Size = new System.Drawing.Size(280, 19);
            this.txCompletedFolder.TabIndex = 4;
            // 
            // btCompletedFolder
            // 
            this.btCompletedFolder.UseVisualStyleBackColor = true;
            this.btCompletedFolder.Location = new System.Drawing.Point(426, 46);
            this.btCompletedFolder.Name = "btCompletedFolder";
            this.btCompletedFolder.Size = new System.Drawing.Size(58, 23);
            this.btCompletedFolder.TabIndex = 5;
            this.btCompletedFolder.Text = "参照";
            this.btCompletedFolder.Click += new System.EventHandler(this.btCompletedFolder_Click);
            // 
            // grAction
            // 
            this.grAction.Controls.Add(this.lbInterval);
            this.grAction.Controls.Add(this.txInterval);
            this.grAction.Controls.Add(this.chTimezone);
            this.grAction.Controls.Add(this.txTimestart);
            this.grAction.Controls.Add(this.lbTimeTo);
            this.grAction.Controls.Add(this.txTimeend);
            this.grAction.Controls.Add(this.lbCompletedSaveSpan);
            this.grAction.Controls.Add(this.txCompletedSaveSpan);
            this.grAction.Controls.Add(this.lbLogSaveSpan);
            this.grAction.Controls.Add(this.txLogSaveSpan);
            this.grAction.Location = new System.Drawing.Point(12, 98);
            this.grAction.Name = "grAction";
            this.grAction.Size = new System.Drawing.Size(496, 104);
            this.grAction.TabIndex = 1;
            this.grAction.TabStop = false;
            this.grAction.Text = "動作";
            // 
            // lbInterval
            // 
            this.lbInterval.AutoSize = true;
            this.lbInterval.Location = new System.Drawing.Point(10, 23);
            this.lbInterval.Name = "lbInterval";
            this.lbInterval.Size = new System.Drawing.Size(120, 12);
            this.lbInterval.TabIndex = 0;
            this.lbInterval.Text = "実行間隔（分）";
            // 
            // txInterval
            // 
            this.txInterval.MaxLength = 4;
            this.txInterval.Location = new System.Drawing.Point(140, 20);
            this.txInterval.Name = "txInterval";
            this.txInterval.Size = new System.Drawing.Size(60, 19);
            this.txInterval.TabIndex = 1;
            // 
            // chTimezone
            // 
            this.chTimezone.AutoSize = true;
            this.chTimezone.UseVisualStyleBackColor = true;
            this.chTimezone.Location = new System.Drawing.Point(10, 48);
            this.chTimezone.Name = "chTimezone";
            this.chTimezone.Size = new System.Drawing.Size(120, 16);
            this.chTimezone.TabIndex = 2;
            this.chTimezone.Text = "時間帯を指定する";
            this.chTimezone.Click += new System.EventHandler(this.Selection_Changed);
            // 
            // txTimestart
            // 
            this.txTimestart.MaxLength = 5;
            this.txTimestart.Location = new System.Drawing.Point(140, 46);
            this.txTimestart.Name = "txTimestart";
            this.txTimestart.Size = new System.Drawing.Size(60, 19);
            this.txTimestart.TabIndex = 3;
            // 
            // lbTimeTo
            // 
            this.lbTimeTo.AutoSize = true;
            this.lbTimeTo.Location = new System.Drawing.Point(206, 49);
            this.lbTimeTo.Name = "lbTimeTo";
            this.lbTimeTo.Size = new System.Drawing.Size(17, 12);
            this.lbTimeTo.TabIndex = 4;
            this.lbTimeTo.Text = "～";
            // 
            // txTimeend
            // 
            this.txTimeend.MaxLength = 5;
            this.txTimeend.Location = new System.Drawing.Point(229, 46);
            this.txTimeend.Name = "txTimeend";
            this.txTimeend.Size = new System.Drawing.Size(60, 19);
            this.txTimeend.TabIndex = 5;
            // 
            // lbCompletedSaveSpan
            // 
            this.lbCompletedSaveSpan.AutoSize = true;
            this.lbCompletedSaveSpan.Location = new System.Drawing.Point(10, 75);
            this.lbCompletedSaveSpan.Name = "lbCompletedSaveSpan";
            this.lbCompletedSaveSpan.Size = new System.Drawing.Size(120, 12);
            this.lbCompletedSaveSpan.TabIndex = 6;
            this.lbCompletedSaveSpan.Text = "完了フォルダー保存日数";
            // 
            // txCompletedSaveSpan
            // 
            this.txCompletedSaveSpan.MaxLength = 4;
            this.txCompletedSaveSpan.Location = new System.Drawing.Point(140, 72);
            this.txCompletedSaveSpan.Name = "txCompletedSaveSpan";
            this.txCompletedSaveSpan.Size = new System.Drawing.Size(60, 19);
            this.txCompletedSaveSpan.TabIndex = 7;
            // 
            // lbLogSaveSpan
            // 
            this.lbLogSaveSpan.AutoSize = true;
            this.lbLogSaveSpan.Location = new System.Drawing.Point(250, 75);
            this.lbLogSaveSpan.Name = "lbLogSaveSpan";
            this.lbLogSaveSpan.Size = new System.Drawing.Size(120, 12);
            this.lbLogSaveSpan.TabIndex = 8;
            this.lbLogSaveSpan.Text = "ログ保存日数";
            // 
            // txLogSaveSpan
            // 
            this.txLogSaveSpan.MaxLength = 4;
            this.txLogSaveSpan.Location = new System.Drawing.Point(380, 72);
            this.txLogSaveSpan.Name = "txLogSaveSpan";
            this.txLogSaveSpan.Size = new System.Drawing.Size(60, 19);
            this.txLogSaveSpan.TabIndex = 9;
            // 
            // grPDFSplit
            // 
            this.grPDFSplit.Controls.Add(this.chSizeSplit);
            this.grPDFSplit.Controls.Add(this.chQRSplit);
            this.grPDFSplit.Controls.Add(this.lbQRRectangle);
            this.grPDFSplit.Controls.Add(this.txQRRectangle);
            this.grPDFSplit.Controls.Add(this.btQRSelect);
            this.grPDFSplit.Location = new System.Drawing.Point(12, 208);
            this.grPDFSplit.Name = "grPDFSplit";
            this.grPDFSplit.Size = new System.Drawing.Size(496, 76);
            this.grPDFSplit.TabIndex = 2;
            this.grPDFSplit.TabStop = false;
            this.grPDFSplit.Text = "PDF分割";
            // 
            // chSizeSplit
            // 
            this.chSizeSplit.AutoSize = true;
            this.chSizeSplit.UseVisualStyleBackColor = true;
            this.chSizeSplit.Location = new System.Drawing.Point(10, 20);
            this.chSizeSplit.Name = "chSizeSplit";
            this.chSizeSplit.Size = new System.Drawing.Size(120, 16);
            this.chSizeSplit.TabIndex = 0;
            this.chSizeSplit.Text = "サイズで分割する";
            // 
            // chQRSplit
            // 
            this.chQRSplit.AutoSize = true;
            this.chQRSplit.UseVisualStyleBackColor = true;
            this.chQRSplit.Location = new System.Drawing.Point(140, 20);
            this.chQRSplit.Name = "chQRSplit";
            this.chQRSplit.Size = new System.Drawing.Size(120, 16);
            this.chQRSplit.TabIndex = 1;
            this.chQRSplit.Text = "QRコードで分割する";
            // 
            // lbQRRectangle
            // 
            this.lbQRRectangle.AutoSize = true;
            this.lbQRRectangle.Location = new System.Drawing.Point(10, 49);
            this.lbQRRectangle.Name = "lbQRRectangle";
            this.lbQRRectangle.Size = new System.Drawing.Size(120, 12);
            this.lbQRRectangle.TabIndex = 2;
            this.lbQRRectangle.Text = "QR領域";
            // 
            // txQRRectangle
            // 
            this.txQRRectangle.ReadOnly = true;
            this.txQRRectangle.Location = new System.Drawing.Point(140, 46);
            this.txQRRectangle.Name = "txQRRectangle";
            this.txQRRectangle.Size = new System.Drawing.Size(280, 19);
            this.txQRRectangle.TabIndex = 3;
            // 
            // btQRSelect
            // 
            this.btQRSelect.UseVisualStyleBackColor = true;
            this.btQRSelect.Location = new System.Drawing.Point(426, 44);
            this.btQRSelect.Name = "btQRSelect";
            this.btQRSelect.Size = new System.Drawing.Size(58, 23);
            this.btQRSelect.TabIndex = 4;
            this.btQRSelect.Text = "選択";
            this.btQRSelect.Click += new System.EventHandler(this.btQRSelect_Click);
            // 
            // grNaccs
            // 
            this.grNaccs.Controls.Add(this.lbTermName);
            this.grNaccs.Controls.Add(this.txTermName);
            this.grNaccs.Controls.Add(this.lbAccesskey);
            this.grNaccs.Controls.Add(this.txAccesskey);
            this.grNaccs.Controls.Add(this.lbConnect);
            this.grNaccs.Controls.Add(this.cmbConnect);
            this.grNaccs.Controls.Add(this.chUseLog);
            this.grNaccs.Controls.Add(this.chAutoCertificateSelect);
            this.grNaccs.Controls.Add(this.lbClientCertificateHash);
            this.grNaccs.Controls.Add(this.txClientCertificateHash);
            this.grNaccs.Location = new System.Drawing.Point(12, 290);
            this.grNaccs.Name = "grNaccs";
            this.grNaccs.Size = new System.Drawing.Size(496, 126);
            this.grNaccs.TabIndex = 3;
            this.grNaccs.TabStop = false;
            this.grNaccs.Text = "NACCS";
            // 
            // lbTermName
            // 
            this.lbTermName.AutoSize = true;
            this.lbTermName.Location = new System.Drawing.Point(10, 23);
            this.lbTermName.Name = "lbTermName";
            this.lbTermName.Size = new System.Drawing.Size(120, 12);
            this.lbTermName.TabIndex = 0;
            this.lbTermName.Text = "端末名";
            // 
            // txTermName
            // 
            this.txTermName.MaxLength = 6;
            this.txTermName.Location = new System.Drawing.Point(140, 20);
            this.txTermName.Name = "txTermName";
            this.txTermName.Size = new System.Drawing.Size(80, 19);
            this.txTermName.TabIndex = 1;
            // 
            // lbAccesskey
            // 
            this.lbAccesskey.AutoSize = true;
            this.lbAccesskey.Location = new System.Drawing.Point(250, 23);
            this.lbAccesskey.Name = "lbAccesskey";
            this.lbAccesskey.Size = new System.Drawing.Size(120, 12);
            this.lbAccesskey.TabIndex = 2;
            this.lbAccesskey.Text = "アクセスキー";
            // 
            // txAccesskey
            // 
            this.txAccesskey.MaxLength = 16;
            this.txAccesskey.Location = new System.Drawing.Point(340, 20);
            this.txAccesskey.Name = "txAccesskey";
            this.txAccesskey.Size = new System.Drawing.Size(144, 19);
            this.txAccesskey.TabIndex = 3;
            // 
            // lbConnect
            // 
            this.lbConnect.AutoSize = true;
            this.lbConnect.Location = new System.Drawing.Point(10, 49);
            this.lbConnect.Name = "lbConnect";
            this.lbConnect.Size = new System.Drawing.Size(120, 12);
            this.lbConnect.TabIndex = 4;
            this.lbConnect.Text = "接続先";
            // 
            // cmbConnect
            // 
            this.cmbConnect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConnect.Location = new System.Drawing.Point(140, 46);
            this.cmbConnect.Name = "cmbConnect";
            this.cmbConnect.Size = new System.Drawing.Size(200, 20);
            this.cmbConnect.TabIndex = 5;
            // 
            // chUseLog
            // 
            this.chUseLog.AutoSize = true;
            this.chUseLog.UseVisualStyleBackColor = true;
            this.chUseLog.Location = new System.Drawing.Point(350, 48);
            this.chUseLog.Name = "chUseLog";
            this.chUseLog.Size = new System.Drawing.Size(120, 16);
            this.chUseLog.TabIndex = 6;
            this.chUseLog.Text = "通信ログを取得する";
            // 
            // chAutoCertificateSelect
            // 
            this.chAutoCertificateSelect.AutoSize = true;
            this.chAutoCertificateSelect.UseVisualStyleBackColor = true;
            this.chAutoCertificateSelect.Location = new System.Drawing.Point(10, 74);
            this.chAutoCertificateSelect.Name = "chAutoCertificateSelect";
            this.chAutoCertificateSelect.Size = new System.Drawing.Size(200, 16);
            this.chAutoCertificateSelect.TabIndex = 7;
            this.chAutoCertificateSelect.Text = "クライアント証明書を自動選択する";
            this.chAutoCertificateSelect.Click += new System.EventHandler(this.Selection_Changed);
            // 
            // lbClientCertificateHash
            // 
            this.lbClientCertificateHash.AutoSize = true;
            this.lbClientCertificateHash.Location = new System.Drawing.Point(10, 99);
            this.lbClientCertificateHash.Name = "lbClientCertificateHash";
            this.lbClientCertificateHash.Size = new System.Drawing.Size(120, 12);
            this.lbClientCertificateHash.TabIndex = 8;
            this.lbClientCertificateHash.Text = "証明書の拇印";
            // 
            // txClientCertificateHash
            // 
            this.txClientCertificateHash.MaxLength = 40;
            this.txClientCertificateHash.Location = new System.Drawing.Point(140, 96);
            this.txClientCertificateHash.Name = "txClientCertificateHash";
            this.txClientCertificateHash.Size = new System.Drawing.Size(344, 19);
            this.txClientCertificateHash.TabIndex = 9;
            // 
            // grProxy
            // 
            this.grProxy.Controls.Add(this.cmbSelectProxy);
            this.grProxy.Controls.Add(this.lbProxyServer);
            this.grProxy.Controls.Add(this.txProxyServer);
            this.grProxy.Controls.Add(this.lbProxyPort);
            this.grProxy.Controls.Add(this.txProxyPort);
            this.grProxy.Controls.Add(this.chUseProxyAuth);
            this.grProxy.Controls.Add(this.txProxyUserName);
            this.grProxy.Controls.Add(this.lbProxyPassword);
            this.grProxy.Controls.Add(this.txProxyPassword);
            this.grProxy.Location = new System.Drawing.Point(12, 422);
            this.grProxy.Name = "grProxy";
            this.grProxy.Size = new System.Drawing.Size(496, 104);
            this.grProxy.TabIndex = 4;
            this.grProxy.TabStop = false;
            this.grProxy.Text = "プロキシー";
            // 
            // cmbSelectProxy
            // 
            this.cmbSelectProxy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelectProxy.Location = new System.Drawing.Point(10, 20);
            this.cmbSelectProxy.Name = "cmbSelectProxy";
            this.cmbSelectProxy.Size = new System.Drawing.Size(200, 20);
            this.cmbSelectProxy.TabIndex = 0;
            this.cmbSelectProxy.SelectedIndexChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // lbProxyServer
            // 
            this.lbProxyServer.AutoSize = true;
            this.lbProxyServer.Location = new System.Drawing.Point(10, 49);
            this.lbProxyServer.Name = "lbProxyServer";
            this.lbProxyServer.Size = new System.Drawing.Size(120, 12);
            this.lbProxyServer.TabIndex = 1;
            this.lbProxyServer.Text = "サーバー";
            // 
            // txProxyServer
            // 
            this.txProxyServer.MaxLength = 256;
            this.txProxyServer.Location = new System.Drawing.Point(140, 46);
            this.txProxyServer.Name = "txProxyServer";
            this.txProxyServer.Size = new System.Drawing.Size(200, 19);
            this.txProxyServer.TabIndex = 2;
            // 
            // lbProxyPort
            // 
            this.lbProxyPort.AutoSize = true;
            this.lbProxyPort.Location = new System.Drawing.Point(350, 49);
            this.lbProxyPort.Name = "lbProxyPort";
            this.lbProxyPort.Size = new System.Drawing.Size(40, 12);
            this.lbProxyPort.TabIndex = 3;
            this.lbProxyPort.Text = "ポート";
            // 
            // txProxyPort
            // 
            this.txProxyPort.MaxLength = 5;
            this.txProxyPort.Location = new System.Drawing.Point(400, 46);
            this.txProxyPort.Name = "txProxyPort";
            this.txProxyPort.Size = new System.Drawing.Size(84, 19);
            this.txProxyPort.TabIndex = 4;
            // 
            // chUseProxyAuth
            // 
            this.chUseProxyAuth.AutoSize = true;
            this.chUseProxyAuth.UseVisualStyleBackColor = true;
            this.chUseProxyAuth.Location = new System.Drawing.Point(10, 76);
            this.chUseProxyAuth.Name = "chUseProxyAuth";
            this.chUseProxyAuth.Size = new System.Drawing.Size(120, 16);
            this.chUseProxyAuth.TabIndex = 5;
            this.chUseProxyAuth.Text = "認証を使用する";
            this.chUseProxyAuth.Click += new System.EventHandler(this.Selection_Changed);
            // 
            // txProxyUserName
            // 
            this.txProxyUserName.MaxLength = 256;
            this.txProxyUserName.Location = new System.Drawing.Point(140, 74);
            this.txProxyUserName.Name = "txProxyUserName";
            this.txProxyUserName.Size = new System.Drawing.Size(160, 19);
            this.txProxyUserName.TabIndex = 6;
            // 
            // lbProxyPassword
            // 
            this.lbProxyPassword.AutoSize = true;
            this.lbProxyPassword.Location = new System.Drawing.Point(306, 77);
            this.lbProxyPassword.Name = "lbProxyPassword";
            this.lbProxyPassword.Size = new System.Drawing.Size(60, 12);
            this.lbProxyPassword.TabIndex = 7;
            this.lbProxyPassword.Text = "パスワード";
            // 
            // txProxyPassword
            // 
            this.txProxyPassword.MaxLength = 256;
            this.txProxyPassword.PasswordChar = '*';
            this.txProxyPassword.Location = new System.Drawing.Point(370, 74);
            this.txProxyPassword.Name = "txProxyPassword";
            this.txProxyPassword.Size = new System.Drawing.Size(114, 19);
            this.txProxyPassword.TabIndex = 8;
            // 
            // btOk
            // 
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Location = new System.Drawing.Point(154, 536);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(81, 33);
            this.btOk.TabIndex = 5;
            this.btOk.Text = "OK";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Location = new System.Drawing.Point(285, 536);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(81, 33);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "キャンセル";
            // 
            // SettingDialog
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(520, 581);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.grProxy);
            this.Controls.Add(this.grNaccs);
            this.Controls.Add(this.grPDFSplit);
            this.Controls.Add(this.grAction);
            this.Controls.Add(this.grFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "設定";
            this.Load += new System.EventHandler(this.SettingDialog_Load);
            this.grFolder.ResumeLayout(false);
            this.grFolder.PerformLayout();
            this.grAction.ResumeLayout(false);
            this.grAction.PerformLayout();
            this.grPDFSplit.ResumeLayout(false);
            this.grPDFSplit.PerformLayout();
            this.grNaccs.ResumeLayout(false);
            this.grNaccs.PerformLayout();
            this.grProxy.ResumeLayout(false);
            this.grProxy.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grFolder;
        private System.Windows.Forms.Label lbUploadFolder;
        private System.Windows.Forms.TextBox txUploadFolder;
        private System.Windows.Forms.Button btUploadFolder;
        private System.Windows.Forms.Label lbCompletedFolder;
        private System.Windows.Forms.TextBox txCompletedFolder;
        private System.Windows.Forms.Button btCompletedFolder;
        private System.Windows.Forms.GroupBox grAction;
        private System.Windows.Forms.Label lbInterval;
        private System.Windows.Forms.TextBox txInterval;
        private System.Windows.Forms.CheckBox chTimezone;
        private System.Windows.Forms.TextBox txTimestart;
        private System.Windows.Forms.Label lbTimeTo;
        private System.Windows.Forms.TextBox txTimeend;
        private System.Windows.Forms.Label lbCompletedSaveSpan;
        private System.Windows.Forms.TextBox txCompletedSaveSpan;
        private System.Windows.Forms.Label lbLogSaveSpan;
        private System.Windows.Forms.TextBox txLogSaveSpan;
        private System.Windows.Forms.GroupBox grPDFSplit;
        private System.Windows.Forms.CheckBox chSizeSplit;
        private System.Windows.Forms.CheckBox chQRSplit;
        private System.Windows.Forms.Label lbQRRectangle;
        private System.Windows.Forms.TextBox txQRRectangle;
        private System.Windows.Forms.Button btQRSelect;
        private System.Windows.Forms.GroupBox grNaccs;
        private System.Windows.Forms.Label lbTermName;
        private System.Windows.Forms.TextBox txTermName;
        private System.Windows.Forms.Label lbAccesskey;
        private System.Windows.Forms.TextBox txAccesskey;
        private System.Windows.Forms.Label lbConnect;
        private System.Windows.Forms.ComboBox cmbConnect;
        private System.Windows.Forms.CheckBox chUseLog;
        private System.Windows.Forms.CheckBox chAutoCertificateSelect;
        private System.Windows.Forms.Label lbClientCertificateHash;
        private System.Windows.Forms.TextBox txClientCertificateHash;
        private System.Windows.Forms.GroupBox grProxy;
        private System.Windows.Forms.ComboBox cmbSelectProxy;
        private System.Windows.Forms.Label lbProxyServer;
        private System.Windows.Forms.TextBox txProxyServer;
        private System.Windows.Forms.Label lbProxyPort;
        private System.Windows.Forms.TextBox txProxyPort;
        private System.Windows.Forms.CheckBox chUseProxyAuth;
        private System.Windows.Forms.TextBox txProxyUserName;
        private System.Windows.Forms.Label lbProxyPassword;
        private System.Windows.Forms.TextBox txProxyPassword;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
    }
}
