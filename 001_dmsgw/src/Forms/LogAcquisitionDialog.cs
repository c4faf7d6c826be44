/*
 * Modal dialog that asks for a .zip save path and a log start date. The caller sets FileName and
 * Date before showing it, and Load copies them into the controls. The file box is read-only, so
 * the path changes only through the save dialog behind the browse button. OK accepts only an
 * eight-digit date that is not later than now; it then writes both values back and sets
 * DialogResult to OK, which closes the dialog, while Cancel closes it through the button's own
 * DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using dmsgw.Config;
using dmsgw.Resource;

namespace dmsgw.Forms
{
    public class LogAcquisitionDialog : Form
    {
        private IContainer components;
        private Button btOK;
        private Button btCancel;
        private MaskedTextBox mtDate;
        private Label lbDate;
        private Label lbFileName;
        private Button btFileName;
        private TextBox txFileName;

        /// <summary>
        /// FileName and Date carry values both in and out: the caller sets them before showing the
        /// dialog, and they are overwritten only when OK passes validation.
        /// </summary>
        public string FileName { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// ログ取得ダイアログのインスタンスを初期化する
        /// </summary>
        public LogAcquisitionDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// フォームが読み込まれる直前に発生する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LogAcquisitionDialog_Load(object sender, EventArgs e)
        {
            txFileName.Text = FileName;
            mtDate.Text = Date;
        }

        /// <summary>
        /// OKボタンのクリックイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOK_Click(object sender, EventArgs e)
        {
            DmsgwResult dmsgwResult = DmsgwResult.CreateInstance();
            DmsgwResultItem resultItem;


            //取得開始日が端末日付以下
            DateTime now = DateTime.Now;

            //端末日付以下チェック
            DateTime date;
            // The mask excludes literals from Text, so a filled box yields eight digits without
            // slashes; an incomplete or impossible date fails the parse.
            if (!DateTime.TryParseExact(mtDate.Text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                // OK sets DialogResult only when the input is valid, so the dialog stays open for
                // correction; the reset is a no-op kept for safety.
                this.DialogResult = DialogResult.None;
                mtDate.Focus();
                resultItem = dmsgwResult.GetResult(DmsgwResult.ErrorStatus.InputError);
                MessageDialog.Show(this, resultItem.ErrorCode, "取得開始日", "端末日付以下を入力してください。");
                return;
            }

            // The parsed date falls at midnight, so today's date is never later than now and is
            // accepted, while tomorrow's date is rejected.
            if (date.CompareTo(now) > 0)
            {
                this.DialogResult = DialogResult.None;
                mtDate.Focus();
                resultItem = dmsgwResult.GetResult(DmsgwResult.ErrorStatus.InputError);
                MessageDialog.Show(this, resultItem.ErrorCode, "取得開始日", "端末日付以下を入力してください。");
                return;
            }

            //プロパティに格納
            FileName = txFileName.Text;
            // Date is stored as the eight digits, which is the form the Load handler puts back
            // into the mask.
            Date = mtDate.Text;

            //クローズ
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// ファイル名参照ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btFileName_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "圧縮ファイル|*.zip";
                // The current path seeds both the starting folder and the proposed name; the box
                // changes only when the user confirms the save dialog.
                dialog.InitialDirectory = Path.GetDirectoryName(txFileName.Text);
                dialog.FileName = txFileName.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txFileName.Text = dialog.FileName;
                }
            }
        }
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null here because InitializeComponent never creates it, so only the
            // base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// フォームを初期化する
        /// </summary>
        private void InitializeComponent()
        {
            btOK = new Button();
            btCancel = new Button();
            mtDate = new MaskedTextBox();
            lbDate = new Label();
            lbFileName = new Label();
            btFileName = new Button();
            txFileName = new TextBox();
            SuspendLayout();
            //
            // btOK
            //
            btOK.Location = new Point(168, 89);
            btOK.Name = "btOK";
            btOK.Size = new Size(82, 33);
            btOK.TabIndex = 5;
            btOK.Text = "OK";
            btOK.UseVisualStyleBackColor = true;
            btOK.Click += new EventHandler(btOK_Click);
            //
            // btCancel
            //
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new Point(291, 89);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(82, 33);
            btCancel.TabIndex = 6;
            btCancel.Text = "キャンセル";
            btCancel.UseVisualStyleBackColor = true;
            //
            // mtDate
            //
            mtDate.CutCopyMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtDate.Location = new Point(102, 48);
            mtDate.Mask = "0000/00/00";
            mtDate.Name = "mtDate";
            mtDate.Size = new Size(91, 19);
            mtDate.TabIndex = 4;
            mtDate.TextAlign = HorizontalAlignment.Center;
            mtDate.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            mtDate.ValidatingType = typeof(DateTime);
            //
            // lbDate
            //
            lbDate.AutoSize = true;
            lbDate.Location = new Point(14, 51);
            lbDate.Name = "lbDate";
            lbDate.Size = new Size(65, 12);
            lbDate.TabIndex = 3;
            lbDate.Text = "取得開始日";
            //
            // lbFileName
            //
            lbFileName.AutoSize = true;
            lbFileName.Location = new Point(14, 21);
            lbFileName.Name = "lbFileName";
            lbFileName.Size = new Size(82, 12);
            lbFileName.TabIndex = 0;
            lbFileName.Text = "保存ファイルパス";
            //
            // btFileName
            //
            btFileName.Location = new Point(458, 16);
            btFileName.Name = "btFileName";
            btFileName.Size = new Size(59, 23);
            btFileName.TabIndex = 2;
            btFileName.Text = "参照";
            btFileName.UseVisualStyleBackColor = true;
            btFileName.Click += new EventHandler(btFileName_Click);
            //
            // txFileName
            //
            txFileName.Location = new Point(102, 18);
            txFileName.Name = "txFileName";
            txFileName.ReadOnly = true;
            txFileName.Size = new Size(350, 19);
            txFileName.TabIndex = 1;
            //
            // LogAcquisitionDialog
            //
            AcceptButton = btOK;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(541, 130);
            Controls.Add(txFileName);
            Controls.Add(btFileName);
            Controls.Add(lbFileName);
            Controls.Add(mtDate);
            Controls.Add(lbDate);
            Controls.Add(btCancel);
            Controls.Add(btOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LogAcquisitionDialog";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "ログ情報取得";
            Load += new EventHandler(LogAcquisitionDialog_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
