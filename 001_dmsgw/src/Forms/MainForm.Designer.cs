namespace dmsgw.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.lbUserID = new System.Windows.Forms.Label();
            this.txUserID = new System.Windows.Forms.TextBox();
            this.txPassword = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.btLogon = new System.Windows.Forms.Button();
            this.btLogoff = new System.Windows.Forms.Button();
            this.btStart = new System.Windows.Forms.Button();
            this.btStop = new System.Windows.Forms.Button();
            this.grpUploadStatus = new System.Windows.Forms.GroupBox();
            this.lbUploadWaitCount = new System.Windows.Forms.Label();
            this.lbUploadLastTime = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbTimeZone = new System.Windows.Forms.Label();
            this.lbConnect = new System.Windows.Forms.Label();
            this.lbUploadWaitCountTTL = new System.Windows.Forms.Label();
            this.lbLastUploadTTL = new System.Windows.Forms.Label();
            this.lbStatusTTL = new System.Windows.Forms.Label();
            this.lbTimeZoneTTL = new System.Windows.Forms.Label();
            this.lbConnectTTL = new System.Windows.Forms.Label();
            this.btDeleteSelected = new System.Windows.Forms.Button();
            this.btDeleteAll = new System.Windows.Forms.Button();
            this.btGetErrorInfo = new System.Windows.Forms.Button();
            this.btGetLogInfo = new System.Windows.Forms.Button();
            this.btSettings = new System.Windows.Forms.Button();
            this.btOpenUpload = new System.Windows.Forms.Button();
            this.btOpenLog = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvErrorControl = new dmsgw.Forms.ErrorDataGridControl();
            this.grpUploadStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbUserID
            // 
            this.lbUserID.AutoSize = true;
            this.lbUserID.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.lbUserID.Location = new System.Drawing.Point(20, 38);
            this.lbUserID.Name = "lbUserID";
            this.lbUserID.Size = new System.Drawing.Size(52, 12);
            this.lbUserID.TabIndex = 0;
            this.lbUserID.Text = "利用者ID";
            // 
            // txUserID
            // 
            this.txUserID.BackColor = System.Drawing.SystemColors.Window;
            this.txUserID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txUserID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txUserID.Location = new System.Drawing.Point(93, 35);
            this.txUserID.MaxLength = 8;
            this.txUserID.Name = "txUserID";
            this.txUserID.Size = new System.Drawing.Size(130, 19);
            this.txUserID.TabIndex = 1;
            // 
            // txPassword
            // 
            this.txPassword.BackColor = System.Drawing.SystemColors.Window;
            this.txPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txPassword.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txPassword.Location = new System.Drawing.Point(93, 73);
            this.txPassword.MaxLength = 8;
            this.txPassword.Name = "txPassword";
            this.txPassword.PasswordChar = '*';
            this.txPassword.Size = new System.Drawing.Size(130, 19);
            this.txPassword.TabIndex = 3;
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(20, 76);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(52, 12);
            this.lbPassword.TabIndex = 2;
            this.lbPassword.Text = "パスワード";
            // 
            // btLogon
            // 
            this.btLogon.Location = new System.Drawing.Point(20, 107);
            this.btLogon.Name = "btLogon";
            this.btLogon.Size = new System.Drawing.Size(75, 23);
            this.btLogon.TabIndex = 4;
            this.btLogon.Text = "ログオン";
            this.btLogon.UseVisualStyleBackColor = true;
            this.btLogon.Click += new System.EventHandler(this.btLogon_Click);
            // 
            // btLogoff
            // 
            this.btLogoff.Location = new System.Drawing.Point(109, 107);
            this.btLogoff.Name = "btLogoff";
            this.btLogoff.Size = new System.Drawing.Size(75, 23);
            this.btLogoff.TabIndex = 5;
            this.btLogoff.Text = "ログオフ";
            this.btLogoff.UseVisualStyleBackColor = true;
            this.btLogoff.Click += new System.EventHandler(this.btLogoff_Click);
            // 
            // btStart
            // 
            this.btStart.Location = new System.Drawing.Point(198, 107);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(75, 23);
            this.btStart.TabIndex = 6;
            this.btStart.Text = "開始";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // btStop
            // 
            this.btStop.Location = new System.Drawing.Point(287, 107);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(75, 23);
            this.btStop.TabIndex = 7;
            this.btStop.Text = "停止";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // grpUploadStatus
            // 
            this.grpUploadStatus.Controls.Add(this.lbUploadWaitCount);
            this.grpUploadStatus.Controls.Add(this.lbUploadLastTime);
            this.grpUploadStatus.Controls.Add(this.lbStatus);
            this.grpUploadStatus.Controls.Add(this.lbTimeZone);
            this.grpUploadStatus.Controls.Add(this.lbConnect);
            this.grpUploadStatus.Controls.Add(this.lbUploadWaitCountTTL);
            this.grpUploadStatus.Controls.Add(this.lbLastUploadTTL);
            this.grpUploadStatus.Controls.Add(this.lbStatusTTL);
            this.grpUploadStatus.Controls.Add(this.lbTimeZoneTTL);
            this.grpUploadStatus.Controls.Add(this.lbConnectTTL);
            this.grpUploadStatus.Location = new System.Drawing.Point(540, 9);
            this.grpUploadStatus.Name = "grpUploadStatus";
            this.grpUploadStatus.Size = new System.Drawing.Size(369, 141);
            this.grpUploadStatus.TabIndex = 8;
            this.grpUploadStatus.TabStop = false;
            this.grpUploadStatus.Text = "アップロード状況";
            // 
            // lbUploadWaitCount
            // 
            this.lbUploadWaitCount.AutoSize = true;
            this.lbUploadWaitCount.Location = new System.Drawing.Point(154, 118);
            this.lbUploadWaitCount.Name = "lbUploadWaitCount";
            this.lbUploadWaitCount.Size = new System.Drawing.Size(17, 12);
            this.lbUploadWaitCount.TabIndex = 9;
            this.lbUploadWaitCount.Text = "10";
            // 
            // lbUploadLastTime
            // 
            this.lbUploadLastTime.AutoSize = true;
            this.lbUploadLastTime.Location = new System.Drawing.Point(154, 95);
            this.lbUploadLastTime.Name = "lbUploadLastTime";
            this.lbUploadLastTime.Size = new System.Drawing.Size(109, 12);
            this.lbUploadLastTime.TabIndex = 7;
            this.lbUploadLastTime.Text = "2019/04/01 09:00:00";
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(154, 72);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(41, 12);
            this.lbStatus.TabIndex = 5;
            this.lbStatus.Text = "停止中";
            // 
            // lbTimeZone
            // 
            this.lbTimeZone.AutoSize = true;
            this.lbTimeZone.Location = new System.Drawing.Point(154, 49);
            this.lbTimeZone.Name = "lbTimeZone";
            this.lbTimeZone.Size = new System.Drawing.Size(29, 12);
            this.lbTimeZone.TabIndex = 3;
            this.lbTimeZone.Text = "常時";
            // 
            // lbConnect
            // 
            this.lbConnect.AutoSize = true;
            this.lbConnect.Location = new System.Drawing.Point(154, 26);
            this.lbConnect.Name = "lbConnect";
            this.lbConnect.Size = new System.Drawing.Size(53, 12);
            this.lbConnect.TabIndex = 1;
            this.lbConnect.Text = "本番環境";
            // 
            // lbUploadWaitCountTTL
            // 
            this.lbUploadWaitCountTTL.AutoSize = true;
            this.lbUploadWaitCountTTL.Location = new System.Drawing.Point(6, 118);
            this.lbUploadWaitCountTTL.Name = "lbUploadWaitCountTTL";
            this.lbUploadWaitCountTTL.Size = new System.Drawing.Size(106, 12);
            this.lbUploadWaitCountTTL.TabIndex = 8;
            this.lbUploadWaitCountTTL.Text = "アップロード待機件数";
            // 
            // lbLastUploadTTL
            // 
            this.lbLastUploadTTL.AutoSize = true;
            this.lbLastUploadTTL.Location = new System.Drawing.Point(6, 95);
            this.lbLastUploadTTL.Name = "lbLastUploadTTL";
            this.lbLastUploadTTL.Size = new System.Drawing.Size(106, 12);
            this.lbLastUploadTTL.TabIndex = 6;
            this.lbLastUploadTTL.Text = "最終アップロード日時";
            // 
            // lbStatusTTL
            // 
            this.lbStatusTTL.AutoSize = true;
            this.lbStatusTTL.Location = new System.Drawing.Point(6, 72);
            this.lbStatusTTL.Name = "lbStatusTTL";
            this.lbStatusTTL.Size = new System.Drawing.Size(29, 12);
            this.lbStatusTTL.TabIndex = 4;
            this.lbStatusTTL.Text = "状態";
            // 
            // lbTimeZoneTTL
            // 
            this.lbTimeZoneTTL.AutoSize = true;
            this.lbTimeZoneTTL.Location = new System.Drawing.Point(6, 49);
            this.lbTimeZoneTTL.Name = "lbTimeZoneTTL";
            this.lbTimeZoneTTL.Size = new System.Drawing.Size(94, 12);
            this.lbTimeZoneTTL.TabIndex = 2;
            this.lbTimeZoneTTL.Text = "アップロード時間帯";
            // 
            // lbConnectTTL
            // 
            this.lbConnectTTL.AutoSize = true;
            this.lbConnectTTL.Location = new System.Drawing.Point(6, 26);
            this.lbConnectTTL.Name = "lbConnectTTL";
            this.lbConnectTTL.Size = new System.Drawing.Size(41, 12);
            this.lbConnectTTL.TabIndex = 0;
            this.lbConnectTTL.Text = "接続先";
            // 
            // btDeleteSelected
            // 
            this.btDeleteSelected.Location = new System.Drawing.Point(20, 430);
            this.btDeleteSelected.Name = "btDeleteSelected";
            this.btDeleteSelected.Size = new System.Drawing.Size(89, 23);
            this.btDeleteSelected.TabIndex = 10;
            this.btDeleteSelected.Text = "選択行を削除";
            this.btDeleteSelected.UseVisualStyleBackColor = true;
            this.btDeleteSelected.Click += new System.EventHandler(this.btDeleteSelected_Click);
            // 
            // btDeleteAll
            // 
            this.btDeleteAll.Location = new System.Drawing.Point(124, 430);
            this.btDeleteAll.Name = "btDeleteAll";
            this.btDeleteAll.Size = new System.Drawing.Size(102, 23);
            this.btDeleteAll.TabIndex = 11;
            this.btDeleteAll.Text = "すべての行を削除";
            this.btDeleteAll.UseVisualStyleBackColor = true;
            this.btDeleteAll.Click += new System.EventHandler(this.btDeleteAll_Click);
            // 
            // btGetErrorInfo
            // 
            this.btGetErrorInfo.Location = new System.Drawing.Point(241, 430);
            this.btGetErrorInfo.Name = "btGetErrorInfo";
            this.btGetErrorInfo.Size = new System.Drawing.Size(102, 23);
            this.btGetErrorInfo.TabIndex = 12;
            this.btGetErrorInfo.Text = "エラー情報取得";
            this.btGetErrorInfo.UseVisualStyleBackColor = true;
            this.btGetErrorInfo.Click += new System.EventHandler(this.btGetErrorInfo_Click);
            // 
            // btGetLogInfo
            // 
            this.btGetLogInfo.Location = new System.Drawing.Point(395, 478);
            this.btGetLogInfo.Name = "btGetLogInfo";
            this.btGetLogInfo.Size = new System.Drawing.Size(102, 23);
            this.btGetLogInfo.TabIndex = 16;
            this.btGetLogInfo.Text = "ログ情報取得";
            this.btGetLogInfo.UseVisualStyleBackColor = true;
            this.btGetLogInfo.Click += new System.EventHandler(this.btGetLogInfo_Click);
            // 
            // btSettings
            // 
            this.btSettings.Location = new System.Drawing.Point(20, 478);
            this.btSettings.Name = "btSettings";
            this.btSettings.Size = new System.Drawing.Size(68, 23);
            this.btSettings.TabIndex = 13;
            this.btSettings.Text = "設定";
            this.btSettings.UseVisualStyleBackColor = true;
            this.btSettings.Click += new System.EventHandler(this.btSettings_Click);
            // 
            // btOpenUpload
            // 
            this.btOpenUpload.Location = new System.Drawing.Point(95, 478);
            this.btOpenUpload.Name = "btOpenUpload";
            this.btOpenUpload.Size = new System.Drawing.Size(168, 23);
            this.btOpenUpload.TabIndex = 14;
            this.btOpenUpload.Text = "アップロード対象フォルダーを開く";
            this.btOpenUpload.UseVisualStyleBackColor = true;
            this.btOpenUpload.Click += new System.EventHandler(this.btOpenUpload_Click);
            // 
            // btOpenLog
            // 
            this.btOpenLog.Location = new System.Drawing.Point(270, 478);
            this.btOpenLog.Name = "btOpenLog";
            this.btOpenLog.Size = new System.Drawing.Size(118, 23);
            this.btOpenLog.TabIndex = 15;
            this.btOpenLog.Text = "ログフォルダーを開く";
            this.btOpenLog.UseVisualStyleBackColor = true;
            this.btOpenLog.Click += new System.EventHandler(this.btOpenLog_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Location = new System.Drawing.Point(514, 462);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(395, 60);
            this.panel1.TabIndex = 17;
            // 
            // dgvErrorControl
            // 
            this.dgvErrorControl.Location = new System.Drawing.Point(13, 149);
            this.dgvErrorControl.Name = "dgvErrorControl";
            this.dgvErrorControl.Size = new System.Drawing.Size(896, 311);
            this.dgvErrorControl.TabIndex = 9;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(921, 527);
            this.Controls.Add(this.btGetErrorInfo);
            this.Controls.Add(this.btDeleteAll);
            this.Controls.Add(this.btDeleteSelected);
            this.Controls.Add(this.dgvErrorControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btOpenLog);
            this.Controls.Add(this.btOpenUpload);
            this.Controls.Add(this.btSettings);
            this.Controls.Add(this.btGetLogInfo);
            this.Controls.Add(this.grpUploadStatus);
            this.Controls.Add(this.btStop);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.btLogoff);
            this.Controls.Add(this.btLogon);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.txPassword);
            this.Controls.Add(this.txUserID);
            this.Controls.Add(this.lbUserID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "貿易関連書類アップロードソフト";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.grpUploadStatus.ResumeLayout(false);
            this.grpUploadStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbUserID;
        private System.Windows.Forms.TextBox txUserID;
        private System.Windows.Forms.TextBox txPassword;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.Button btLogon;
        private System.Windows.Forms.Button btLogoff;
        private System.Windows.Forms.Button btStart;
        private System.Windows.Forms.Button btStop;
        private System.Windows.Forms.GroupBox grpUploadStatus;
        private System.Windows.Forms.Label lbConnectTTL;
        private System.Windows.Forms.Label lbUploadWaitCount;
        private System.Windows.Forms.Label lbUploadLastTime;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Label lbTimeZone;
        private System.Windows.Forms.Label lbConnect;
        private System.Windows.Forms.Label lbUploadWaitCountTTL;
        private System.Windows.Forms.Label lbLastUploadTTL;
        private System.Windows.Forms.Label lbStatusTTL;
        private System.Windows.Forms.Label lbTimeZoneTTL;
        private System.Windows.Forms.Button btDeleteSelected;
        private System.Windows.Forms.Button btDeleteAll;
        private System.Windows.Forms.Button btGetErrorInfo;
        private System.Windows.Forms.Button btGetLogInfo;
        private System.Windows.Forms.Button btSettings;
        private System.Windows.Forms.Button btOpenUpload;
        private System.Windows.Forms.Button btOpenLog;
        private System.Windows.Forms.Panel panel1;
        private ErrorDataGridControl dgvErrorControl;
    }
}
