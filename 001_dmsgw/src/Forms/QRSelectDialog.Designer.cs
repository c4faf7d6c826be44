namespace dmsgw.Forms
{
    partial class QRSelectDialog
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
            this.components = new System.ComponentModel.Container();
            this.lbPDFFile = new System.Windows.Forms.Label();
            this.txPDFFile = new System.Windows.Forms.TextBox();
            this.btPDFFile = new System.Windows.Forms.Button();
            this.dgQRLocation = new System.Windows.Forms.DataGridView();
            this.clmValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmLoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btExtraction = new System.Windows.Forms.Button();
            this.txGuide = new System.Windows.Forms.Label();
            this.grQRLocation = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chAverage = new System.Windows.Forms.CheckBox();
            this.chMedian = new System.Windows.Forms.CheckBox();
            this.lbDPI2 = new System.Windows.Forms.Label();
            this.lbDPI = new System.Windows.Forms.Label();
            this.cmbDPI = new System.Windows.Forms.ComboBox();
            this.nmAverageDimension = new System.Windows.Forms.NumericUpDown();
            this.nmMedianDimension = new System.Windows.Forms.NumericUpDown();
            this.toolTipEffectSize = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgQRLocation)).BeginInit();
            this.grQRLocation.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmAverageDimension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmMedianDimension)).BeginInit();
            this.SuspendLayout();
            // 
            // lbPDFFile
            // 
            this.lbPDFFile.AutoSize = true;
            this.lbPDFFile.Location = new System.Drawing.Point(13, 23);
            this.lbPDFFile.Name = "lbPDFFile";
            this.lbPDFFile.Size = new System.Drawing.Size(61, 12);
            this.lbPDFFile.TabIndex = 0;
            this.lbPDFFile.Text = "PDFファイル";
            // 
            // txPDFFile
            // 
            this.txPDFFile.Location = new System.Drawing.Point(80, 20);
            this.txPDFFile.Name = "txPDFFile";
            this.txPDFFile.Size = new System.Drawing.Size(341, 19);
            this.txPDFFile.TabIndex = 1;
            // 
            // btPDFFile
            // 
            this.btPDFFile.Location = new System.Drawing.Point(427, 18);
            this.btPDFFile.Name = "btPDFFile";
            this.btPDFFile.Size = new System.Drawing.Size(58, 23);
            this.btPDFFile.TabIndex = 2;
            this.btPDFFile.Text = "参照";
            this.btPDFFile.UseVisualStyleBackColor = true;
            this.btPDFFile.Click += new System.EventHandler(this.btPDFFile_Click);
            // 
            // dgQRLocation
            // 
            this.dgQRLocation.AllowUserToResizeColumns = false;
            this.dgQRLocation.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgQRLocation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmValue,
            this.clmLoc,
            this.clmSize});
            this.dgQRLocation.Location = new System.Drawing.Point(16, 18);
            this.dgQRLocation.MultiSelect = false;
            this.dgQRLocation.Name = "dgQRLocation";
            this.dgQRLocation.ReadOnly = true;
            this.dgQRLocation.RowHeadersWidth = 25;
            this.dgQRLocation.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgQRLocation.RowTemplate.Height = 21;
            this.dgQRLocation.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgQRLocation.Size = new System.Drawing.Size(469, 108);
            this.dgQRLocation.TabIndex = 0;
            // 
            // clmValue
            // 
            this.clmValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmValue.HeaderText = "値";
            this.clmValue.Name = "clmValue";
            this.clmValue.ReadOnly = true;
            // 
            // clmLoc
            // 
            this.clmLoc.HeaderText = "ロケーション";
            this.clmLoc.Name = "clmLoc";
            this.clmLoc.ReadOnly = true;
            // 
            // clmSize
            // 
            this.clmSize.HeaderText = "サイズ";
            this.clmSize.Name = "clmSize";
            this.clmSize.ReadOnly = true;
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(154, 308);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(81, 33);
            this.btOk.TabIndex = 3;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(279, 308);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(81, 33);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "キャンセル";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btExtraction
            // 
            this.btExtraction.Location = new System.Drawing.Point(15, 78);
            this.btExtraction.Name = "btExtraction";
            this.btExtraction.Size = new System.Drawing.Size(470, 23);
            this.btExtraction.TabIndex = 10;
            this.btExtraction.Text = "抽出";
            this.btExtraction.UseVisualStyleBackColor = true;
            this.btExtraction.Click += new System.EventHandler(this.btExtraction_Click);
            // 
            // txGuide
            // 
            this.txGuide.Location = new System.Drawing.Point(12, 9);
            this.txGuide.Name = "txGuide";
            this.txGuide.Size = new System.Drawing.Size(456, 23);
            this.txGuide.TabIndex = 0;
            this.txGuide.Text = "QRコード読取位置を設定します。";
            // 
            // grQRLocation
            // 
            this.grQRLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grQRLocation.Controls.Add(this.dgQRLocation);
            this.grQRLocation.Location = new System.Drawing.Point(7, 164);
            this.grQRLocation.Name = "grQRLocation";
            this.grQRLocation.Size = new System.Drawing.Size(496, 135);
            this.grQRLocation.TabIndex = 2;
            this.grQRLocation.TabStop = false;
            this.grQRLocation.Text = "2. 基準とする読取位置を選択し、[OK]ボタンをクリックしてください。";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.chAverage);
            this.groupBox1.Controls.Add(this.chMedian);
            this.groupBox1.Controls.Add(this.lbDPI2);
            this.groupBox1.Controls.Add(this.lbDPI);
            this.groupBox1.Controls.Add(this.cmbDPI);
            this.groupBox1.Controls.Add(this.nmAverageDimension);
            this.groupBox1.Controls.Add(this.nmMedianDimension);
            this.groupBox1.Controls.Add(this.txPDFFile);
            this.groupBox1.Controls.Add(this.lbPDFFile);
            this.groupBox1.Controls.Add(this.btPDFFile);
            this.groupBox1.Controls.Add(this.btExtraction);
            this.groupBox1.Location = new System.Drawing.Point(7, 35);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(496, 114);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1.先頭ページにQRコードが含まれているPDFファイルを設定し、[抽出]ボタンをクリックしてください。";
            // 
            // chAverage
            // 
            this.chAverage.AutoSize = true;
            this.chAverage.Location = new System.Drawing.Point(309, 51);
            this.chAverage.Name = "chAverage";
            this.chAverage.Size = new System.Drawing.Size(77, 16);
            this.chAverage.TabIndex = 8;
            this.chAverage.Text = "ぼかし効果";
            this.chAverage.UseVisualStyleBackColor = true;
            this.chAverage.Click += new System.EventHandler(this.chAverage_Click);
            // 
            // chMedian
            // 
            this.chMedian.AutoSize = true;
            this.chMedian.Checked = true;
            this.chMedian.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chMedian.Location = new System.Drawing.Point(175, 51);
            this.chMedian.Name = "chMedian";
            this.chMedian.Size = new System.Drawing.Size(75, 16);
            this.chMedian.TabIndex = 6;
            this.chMedian.Text = "ノイズ除去";
            this.chMedian.UseVisualStyleBackColor = true;
            this.chMedian.Click += new System.EventHandler(this.chMedian_Click);
            // 
            // lbDPI2
            // 
            this.lbDPI2.AutoSize = true;
            this.lbDPI2.Location = new System.Drawing.Point(131, 52);
            this.lbDPI2.Name = "lbDPI2";
            this.lbDPI2.Size = new System.Drawing.Size(20, 12);
            this.lbDPI2.TabIndex = 5;
            this.lbDPI2.Text = "dpi";
            // 
            // lbDPI
            // 
            this.lbDPI.AutoSize = true;
            this.lbDPI.Location = new System.Drawing.Point(13, 52);
            this.lbDPI.Name = "lbDPI";
            this.lbDPI.Size = new System.Drawing.Size(65, 12);
            this.lbDPI.TabIndex = 3;
            this.lbDPI.Text = "読取解像度";
            // 
            // cmbDPI
            // 
            this.cmbDPI.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDPI.FormattingEnabled = true;
            this.cmbDPI.Items.AddRange(new object[] {
            "200",
            "300",
            "400",
            "500",
            "600"});
            this.cmbDPI.Location = new System.Drawing.Point(80, 48);
            this.cmbDPI.Name = "cmbDPI";
            this.cmbDPI.Size = new System.Drawing.Size(45, 20);
            this.cmbDPI.TabIndex = 4;
            // 
            // nmAverageDimension
            // 
            this.nmAverageDimension.Enabled = false;
            this.nmAverageDimension.Location = new System.Drawing.Point(392, 49);
            this.nmAverageDimension.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.nmAverageDimension.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nmAverageDimension.Name = "nmAverageDimension";
            this.nmAverageDimension.Size = new System.Drawing.Size(34, 19);
            this.nmAverageDimension.TabIndex = 9;
            // Left-aligned: Mono's narrow up-down box hides right-aligned text behind its buttons.
            this.nmAverageDimension.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.nmAverageDimension.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nmAverageDimension.Enter += new System.EventHandler(this.toolTipEffectSize_Show);
            this.nmAverageDimension.Leave += new System.EventHandler(this.toolTipEffectSize_Hide);
            // 
            // nmMedianDimension
            // 
            this.nmMedianDimension.Enabled = false;
            this.nmMedianDimension.Location = new System.Drawing.Point(254, 49);
            this.nmMedianDimension.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.nmMedianDimension.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nmMedianDimension.Name = "nmMedianDimension";
            this.nmMedianDimension.Size = new System.Drawing.Size(34, 19);
            this.nmMedianDimension.TabIndex = 7;
            // Left-aligned: Mono's narrow up-down box hides right-aligned text behind its buttons.
            this.nmMedianDimension.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.nmMedianDimension.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nmMedianDimension.Enter += new System.EventHandler(this.toolTipEffectSize_Show);
            this.nmMedianDimension.Leave += new System.EventHandler(this.toolTipEffectSize_Hide);
            // 
            // toolTipEffectSize
            // 
            this.toolTipEffectSize.AutoPopDelay = 5000;
            this.toolTipEffectSize.InitialDelay = 500;
            this.toolTipEffectSize.ReshowDelay = 100;
            this.toolTipEffectSize.ShowAlways = true;
            this.toolTipEffectSize.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // QRSelectDialog
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(515, 348);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grQRLocation);
            this.Controls.Add(this.txGuide);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QRSelectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "QRコード位置選択";
            this.Load += new System.EventHandler(this.QRSelectDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgQRLocation)).EndInit();
            this.grQRLocation.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmAverageDimension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmMedianDimension)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbPDFFile;
        private System.Windows.Forms.TextBox txPDFFile;
        private System.Windows.Forms.Button btPDFFile;
        private System.Windows.Forms.DataGridView dgQRLocation;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btExtraction;
        private System.Windows.Forms.Label txGuide;
        private System.Windows.Forms.GroupBox grQRLocation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmLoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmSize;
        private System.Windows.Forms.NumericUpDown nmMedianDimension;
        private System.Windows.Forms.NumericUpDown nmAverageDimension;
        private System.Windows.Forms.Label lbDPI2;
        private System.Windows.Forms.Label lbDPI;
        private System.Windows.Forms.ComboBox cmbDPI;
        private System.Windows.Forms.CheckBox chAverage;
        private System.Windows.Forms.CheckBox chMedian;
        private System.Windows.Forms.ToolTip toolTipEffectSize;

    }
}
