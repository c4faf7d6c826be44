/*
 * Shows a list of recorded errors and a detail pane for the selected error. The list is bound to a
 * one-table DataSet that is saved to and loaded from an XML console file. AddData appends a row,
 * trims the oldest table rows to the configured limit, saves the file and accepts changes, and
 * LoadConsole reads the file back and sorts by date. Selecting a row looks up the disposition text
 * for its error code and lists the files recorded in that row's error file, which is parsed once
 * and then cached by file name. Deleting rows also drops their cached details and deletes their
 * error files from the console folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using dmsgw.Config;
using dmsgw.Curator;
using dmsgw.Resource;
using dmsgw.Utils;

namespace dmsgw.Forms
{
    public class ErrorDataGridControl : UserControl
    {
        /// <summary>
        /// 行選択時に選択数を通知するアクション
        /// </summary>
        [Browsable(true)]
        public Action<int> OnSelectedAction;

        private IContainer components;
        /// <summary>
        /// Unbound grid of file names and sizes for the selected error; the selection handler fills
        /// its rows by hand, and they are cleared whenever the selection empties or rows are
        /// deleted.
        /// </summary>
        private DataGridView dgvErrorDetail;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnSize;
        private GroupBox grpErrorInfo;
        private GroupBox grpDetailInfo;
        private GroupBox grpDisposition;
        private Label lbDisposition;
        private BindingSource eventBindingSource;
        /// <summary>
        /// Holds only the eventMessage table; SaveConsole and LoadConsole write and read this whole
        /// DataSet as XML, so its name and the table name shape the console file.
        /// </summary>
        private DataSet ConsoleInfo;
        /// <summary>
        /// Bound to dgvErrorInfo through eventBindingSource; each row is one error, and its
        /// ErrorFile value is a file name that is joined to the console folder wherever it is used.
        /// </summary>
        private DataTable eventMessage;
        private DataColumn dataErrorDateTime;
        private DataColumn dataHouseNo;
        private DataColumn dataErrorCode;
        private DataColumn dataErrorMessage;
        private DataColumn dataErrorFile;
        /// <summary>
        /// Bound list of errors; its hidden clmErrorFile column carries the error file name that
        /// the selection and delete code read.
        /// </summary>
        private DataGridView dgvErrorInfo;
        private DataGridViewTextBoxColumn clmErrorDateTime;
        private DataGridViewTextBoxColumn clmHouseNo;
        private DataGridViewTextBoxColumn clmErrorCode;
        private DataGridViewTextBoxColumn clmErrorMessage;
        private DataGridViewTextBoxColumn clmErrorFile;

        /// <summary>
        /// フォルダパス
        /// </summary>
        private String ConsoleFolder => Path.GetDirectoryName(PathConfig.CreateInstance().ConsoleFile);
        /// <summary>
        /// グリッドビューの行数
        /// </summary>
        public int RowsCount
        {
            get { return dgvErrorInfo.Rows.Count; }
        }
        /// <summary>
        /// グリッドビューの選択数
        /// </summary>
        public int SelectedRowsCount
        {
            get { return dgvErrorInfo.SelectedRows.Count; }
        }
        /// <summary>
        /// グリッドビューで選択しているフォルダのパス
        /// 未選択の場合、空
        /// </summary>
        public String[] SelectedErrorFiles
        {
            get
            {
                // Each selected row's file name is joined to the console folder; with no selection
                // the result is an empty array.
                var files = new List<string>();
                foreach (DataGridViewRow row in dgvErrorInfo.SelectedRows)
                {
                    files.Add(Path.Combine(ConsoleFolder, (String)row.Cells["clmErrorFile"].Value));
                }
                return files.ToArray();
            }
        }
        /// <summary>
        /// エラーファイル名ごとのファイル情報
        /// </summary>
        private Dictionary<string, List<ErrorInfoItem>> _ErrorDetail = new Dictionary<string, List<ErrorInfoItem>>();
        /// <summary>
        /// ErrorDataGridControlクラスのインスタンスを初期化する
        /// </summary>
        public ErrorDataGridControl()
        {
            InitializeComponent();
            // Mono's BindingSource resolves DataMember when DataSource is set, before the table is
            // added to the DataSet, so the member is bound again once the table is there.
            eventBindingSource.DataMember = string.Empty;
            eventBindingSource.DataMember = eventMessage.TableName;
        }
        /// <summary>
        /// DataGridViewで行を選択したときのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrorDataGridControl_SelectionChanged(object sender, EventArgs e)
        {
            // The listener gets the new count before the pane is updated, including zero when the
            // selection is cleared.
            if (OnSelectedAction != null)
            {
                OnSelectedAction(SelectedRowsCount);
            }
            //行が一つ以上選択された場合
            if (dgvErrorInfo.SelectedRows.Count > 0)
            {
                var message = DmsgwMessage.CreateInstance();
                // Only the first selected row drives the disposition and detail pane, even when
                // several rows are selected.
                var error = message.GetMessage((String)dgvErrorInfo.SelectedRows[0].Cells["clmErrorCode"].Value);
                lbDisposition.Text = error.Disposition;

                // Details come from the cache or, on first use, from loading the error file; when
                // the load returns null the list is empty and so is the detail grid.
                var errFileInfo = GetFileInfo((String)dgvErrorInfo.SelectedRows[0].Cells["clmErrorFile"].Value);

                //エラー詳細をクリアする
                dgvErrorDetail.Rows.Clear();
                foreach (var file in errFileInfo)
                {
                    // Size is shown in whole kilobytes rounded up: 1500 bytes gives 1500/1024 ≈
                    // 1.46, shown as 2KB; 2048 bytes gives exactly 2KB; 0 bytes gives 0KB.
                    dgvErrorDetail.Rows.Add(new object[]
                    {
                        file.Name,
                        String.Format("{0}KB", Math.Ceiling((double) file.Size/1024)),
                    });
                }
            }
            //未選択の場合、対処、詳細をクリアする
            else
            {
                //エラー詳細をクリアする
                dgvErrorDetail.Rows.Clear();
                lbDisposition.Text = String.Empty;
            }
        }
        /// <summary>
        /// エラーファイルを解析する
        /// </summary>
        /// <param name="key">エラーファイル名</param>
        /// <returns>エラーファイルのファイル</returns>
        private List<ErrorInfoItem> GetFileInfo(String key)
        {
            // Returns the cached list for the key when there is one; otherwise it loads the error
            // file from the console folder and caches the result.
            var errFileInfo = new List<ErrorInfoItem>();
            if (String.IsNullOrEmpty(key))
            {
                // A null or empty name returns a fresh empty list without touching the cache or
                // the disk.
                return errFileInfo;
            }
            if (_ErrorDetail.ContainsKey(key))
            {
                // The cached list itself is returned, so the caller and the cache share one
                // instance.
                errFileInfo = _ErrorDetail[key];
            }
            else
            {
                var errorInfo = ErrorInfo.Load(Path.Combine(ConsoleFolder, key));
                // A null load is not cached, so the same file is tried again on the next
                // selection.
                if (errorInfo != null)
                {
                    errFileInfo = errorInfo.FileInfo;
                    _ErrorDetail.Add(key, errFileInfo);
                }
            }
            return errFileInfo;
        }
        /// <summary>
        /// エラーファイルの情報を削除する
        /// </summary>
        /// <param name="key">エラーファイル名</param>
        private void RemoveFileInfo(String key)
        {
            // Drops the cache entry, then deletes the file; either one may already be absent
            // without causing an error.
            if (_ErrorDetail.ContainsKey(key))
            {
                _ErrorDetail.Remove(key);
            }
            RemoveErrorFile(Path.Combine(ConsoleFolder, key));
        }
        /// <summary>
        /// コンソールにデータを追加する
        /// </summary>
        /// <param name="notice">エラー情報</param>
        public void AddData(NoticeHandler notice)
        {
            // The row goes to the end of the table, so Restrict, which trims from row 0, removes
            // rows in table order. Restrict runs before SaveConsole, so the saved file never holds
            // more rows than the limit.
            eventMessage.Rows.Add(new object[] {
                notice.ErrorDateTime,
                notice.HouseNo,
                notice.ErrorCode,
                notice.ErrorMessage,
                notice.ErrorFile,
            });
            //コンソールに保存するエラー数を制限する
            Restrict();
            //コンソールの情報をコンソールファイルに保存する
            SaveConsole();
            //変更をデータセットに通知する
            ConsoleInfo.AcceptChanges();
        }
        /// <summary>
        /// コンソールに保存するエラー数を制限する
        /// </summary>
        private void Restrict()
        {
            var appconfig = ApplicationConfig.CreateInstance();
            // Example: with ConsoleLine at 100 and 101 rows, one row and its error file are
            // removed. A limit of 0 empties the table, including the row just added. Table order
            // decides which rows go, not the grid's date sort.
            while (eventMessage.Rows.Count > appconfig.ConsoleLine)
            {
                // The file name is read before RemoveAt, while the row still exists.
                RemoveFileInfo((String)eventMessage.Rows[0]["ErrorFile"]);
                eventMessage.Rows.RemoveAt(0);
            }
        }
        /// <summary>
        /// 選択された行を削除します
        /// </summary>
        public void DeleteSelectedRows()
        {
            // Records whether any row was removed, so the console file is rewritten only when
            // something changed.
            bool removed = false;
            //エラー詳細をクリアする
            dgvErrorDetail.Rows.Clear();
            lbDisposition.Text = String.Empty;
            // The selection is taken first and the current cell cleared, so that removing the
            // current row does not make the grid select it again while it is being removed.
            var selected = dgvErrorInfo.SelectedRows;
            dgvErrorInfo.CurrentCell = null;
            foreach (DataGridViewRow row in selected)
            {
                if (!row.IsNewRow)
                {
                    // Cache and file are dropped before the grid row, while the cell value is
                    // still readable. The row goes from the bound table, as Restrict does: Mono's
                    // grid does not remove the data row for Rows.Remove.
                    RemoveFileInfo((String)row.Cells["clmErrorFile"].Value);
                    eventMessage.Rows.Remove(((DataRowView)row.DataBoundItem).Row);
                    removed = true;
                }
            }
            if (removed)
            {
                SaveConsole();
            }
            //変更をデータセットに通知する
            ConsoleInfo.AcceptChanges();
        }
        /// <summary>
        /// 全ての行を削除する
        /// </summary>
        public void DeleteAllRows()
        {
            //エラー詳細をクリアする
            dgvErrorDetail.Rows.Clear();
            // Unlike the per-row path, this clears the cache and the table at once, and it finds
            // the files to delete by scanning the folder rather than from the rows.
            lbDisposition.Text = String.Empty;
            //エラーファイルの情報をクリアする
            _ErrorDetail.Clear();
            //コンソール内容をクリアする
            eventMessage.Rows.Clear();

            //ファイルを削除する
            PathConfig pathConfig = PathConfig.CreateInstance();
            // The console file is deleted rather than rewritten; the next SaveConsole recreates
            // it.
            FileUtil.DeleteFile(pathConfig.ConsoleFile);
            // Every .xml file directly in the console folder is deleted, whether or not a row
            // referred to it; subfolders are left alone.
            foreach (String faileData in Directory.GetFiles(Path.GetDirectoryName(pathConfig.ConsoleFile), "*.xml", SearchOption.TopDirectoryOnly))
            {
                RemoveErrorFile(faileData);
            }
            //変更をデータセットに通知する
            ConsoleInfo.AcceptChanges();
        }
        /// <summary>
        /// コンソール情報を読み込む
        /// </summary>
        public void LoadConsole()
        {
            //コンソール内容をクリアする
            eventMessage.Rows.Clear();
            //エラー詳細をクリアする
            dgvErrorDetail.Rows.Clear();
            lbDisposition.Text = String.Empty;
            //ファイル読み込み
            PathConfig pathConfig = PathConfig.CreateInstance();
            if (File.Exists(pathConfig.ConsoleFile))
            {
                // ReadXml adds rows to the tables already in the DataSet, so the clearing above
                // keeps a reload from duplicating rows. A missing file leaves the table empty. The
                // columns have no DataType set, so they hold strings and the following date sort
                // compares text.
                eventMessage.DataSet.ReadXml(pathConfig.ConsoleFile);
            }
            //日時でソートする
            dgvErrorInfo.Sort(dgvErrorInfo.Columns["clmErrorDateTime"], ListSortDirection.Descending);
            //変更をデータセットに通知する
            ConsoleInfo.AcceptChanges();
        }
        /// <summary>
        /// コンソール情報をファイルに保存する
        /// </summary>
        public void SaveConsole()
        {
            //ファイル書き込み
            PathConfig pathConfig = PathConfig.CreateInstance();
            // The folder is created on demand, so the first save works before anything exists
            // there.
            if (!Directory.Exists(Path.GetDirectoryName(pathConfig.ConsoleFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pathConfig.ConsoleFile));
            }
            // The whole DataSet is written each time, replacing the previous file.
            eventMessage.DataSet.WriteXml(pathConfig.ConsoleFile);
        }
        /// <summary>
        /// エラーファイルを削除する
        /// </summary>
        /// <param name="path"></param>
        private void RemoveErrorFile(String path)
        {
            // A missing file is skipped, so callers can pass paths that were never written or were
            // already removed.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the binding source; the grids and group boxes are child controls,
            // which base.Dispose disposes.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// コントロールを初期化する
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle detailHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle infoHeaderStyle = new DataGridViewCellStyle();
            dgvErrorDetail = new DataGridView();
            ColumnName = new DataGridViewTextBoxColumn();
            ColumnSize = new DataGridViewTextBoxColumn();
            grpErrorInfo = new GroupBox();
            grpDetailInfo = new GroupBox();
            grpDisposition = new GroupBox();
            lbDisposition = new Label();
            dgvErrorInfo = new DataGridView();
            clmErrorDateTime = new DataGridViewTextBoxColumn();
            clmHouseNo = new DataGridViewTextBoxColumn();
            clmErrorCode = new DataGridViewTextBoxColumn();
            clmErrorMessage = new DataGridViewTextBoxColumn();
            clmErrorFile = new DataGridViewTextBoxColumn();
            eventBindingSource = new BindingSource(components);
            ConsoleInfo = new DataSet();
            eventMessage = new DataTable();
            dataErrorDateTime = new DataColumn();
            dataHouseNo = new DataColumn();
            dataErrorCode = new DataColumn();
            dataErrorMessage = new DataColumn();
            dataErrorFile = new DataColumn();
            ((ISupportInitialize)dgvErrorDetail).BeginInit();
            grpErrorInfo.SuspendLayout();
            grpDetailInfo.SuspendLayout();
            grpDisposition.SuspendLayout();
            ((ISupportInitialize)dgvErrorInfo).BeginInit();
            ((ISupportInitialize)eventBindingSource).BeginInit();
            ((ISupportInitialize)ConsoleInfo).BeginInit();
            ((ISupportInitialize)eventMessage).BeginInit();
            SuspendLayout();
            //
            // dgvErrorDetail
            //
            dgvErrorDetail.AllowUserToAddRows = false;
            dgvErrorDetail.AllowUserToDeleteRows = false;
            dgvErrorDetail.AllowUserToResizeColumns = false;
            dgvErrorDetail.AllowUserToResizeRows = false;
            detailHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            detailHeaderStyle.BackColor = SystemColors.Control;
            detailHeaderStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            detailHeaderStyle.ForeColor = SystemColors.WindowText;
            detailHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            detailHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            detailHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvErrorDetail.ColumnHeadersDefaultCellStyle = detailHeaderStyle;
            dgvErrorDetail.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvErrorDetail.Columns.AddRange(new DataGridViewColumn[] { ColumnName, ColumnSize });
            dgvErrorDetail.Location = new Point(6, 18);
            dgvErrorDetail.Name = "dgvErrorDetail";
            dgvErrorDetail.RowHeadersVisible = false;
            dgvErrorDetail.RowTemplate.Height = 21;
            dgvErrorDetail.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvErrorDetail.Size = new Size(586, 117);
            dgvErrorDetail.TabIndex = 1;
            //
            // ColumnName
            //
            ColumnName.FillWeight = 120F;
            ColumnName.HeaderText = "ファイル名";
            ColumnName.Name = "ColumnName";
            ColumnName.ReadOnly = true;
            ColumnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnName.Width = 400;
            //
            // ColumnSize
            //
            ColumnSize.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ColumnSize.HeaderText = "サイズ";
            ColumnSize.Name = "ColumnSize";
            ColumnSize.ReadOnly = true;
            ColumnSize.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // grpErrorInfo
            //
            grpErrorInfo.Controls.Add(grpDetailInfo);
            grpErrorInfo.Controls.Add(dgvErrorInfo);
            grpErrorInfo.Dock = DockStyle.Fill;
            grpErrorInfo.Location = new Point(0, 0);
            grpErrorInfo.Margin = new Padding(0);
            grpErrorInfo.Name = "grpErrorInfo";
            grpErrorInfo.Size = new Size(895, 280);
            grpErrorInfo.TabIndex = 0;
            grpErrorInfo.TabStop = false;
            grpErrorInfo.Text = "エラー情報";
            //
            // grpDetailInfo
            //
            grpDetailInfo.Controls.Add(grpDisposition);
            grpDetailInfo.Controls.Add(dgvErrorDetail);
            grpDetailInfo.Location = new Point(6, 133);
            grpDetailInfo.Name = "grpDetailInfo";
            grpDetailInfo.Size = new Size(883, 141);
            grpDetailInfo.TabIndex = 1;
            grpDetailInfo.TabStop = false;
            grpDetailInfo.Text = "詳細情報";
            //
            // grpDisposition
            //
            grpDisposition.Controls.Add(lbDisposition);
            grpDisposition.Location = new Point(598, 18);
            grpDisposition.Name = "grpDisposition";
            grpDisposition.Size = new Size(279, 117);
            grpDisposition.TabIndex = 2;
            grpDisposition.TabStop = false;
            grpDisposition.Text = "対処";
            //
            // lbDisposition
            //
            lbDisposition.Dock = DockStyle.Fill;
            lbDisposition.Location = new Point(3, 15);
            lbDisposition.Name = "lbDisposition";
            lbDisposition.Size = new Size(273, 99);
            lbDisposition.TabIndex = 0;
            lbDisposition.Text = "アップロードできるファイルの上限を超えています。xxxxxxxxxxxxxxxxxxxx";
            //
            // dgvErrorInfo
            //
            dgvErrorInfo.AllowUserToAddRows = false;
            dgvErrorInfo.AllowUserToDeleteRows = false;
            dgvErrorInfo.AllowUserToResizeColumns = false;
            dgvErrorInfo.AllowUserToResizeRows = false;
            dgvErrorInfo.AutoGenerateColumns = false;
            infoHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            infoHeaderStyle.BackColor = SystemColors.Control;
            infoHeaderStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            infoHeaderStyle.ForeColor = SystemColors.WindowText;
            infoHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            infoHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            infoHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvErrorInfo.ColumnHeadersDefaultCellStyle = infoHeaderStyle;
            dgvErrorInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvErrorInfo.Columns.AddRange(new DataGridViewColumn[] { clmErrorDateTime, clmHouseNo, clmErrorCode, clmErrorMessage, clmErrorFile });
            dgvErrorInfo.DataSource = eventBindingSource;
            dgvErrorInfo.Location = new Point(6, 18);
            dgvErrorInfo.Name = "dgvErrorInfo";
            dgvErrorInfo.RowHeadersVisible = false;
            dgvErrorInfo.RowTemplate.Height = 21;
            dgvErrorInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvErrorInfo.Size = new Size(883, 109);
            dgvErrorInfo.TabIndex = 0;
            dgvErrorInfo.SelectionChanged += new EventHandler(ErrorDataGridControl_SelectionChanged);
            //
            // clmErrorDateTime
            //
            clmErrorDateTime.DataPropertyName = "ErrorDateTime";
            clmErrorDateTime.HeaderText = "日時";
            clmErrorDateTime.Name = "clmErrorDateTime";
            clmErrorDateTime.ReadOnly = true;
            clmErrorDateTime.Width = 150;
            //
            // clmHouseNo
            //
            clmHouseNo.DataPropertyName = "HouseNo";
            clmHouseNo.HeaderText = "社内整理番号";
            clmHouseNo.Name = "clmHouseNo";
            clmHouseNo.ReadOnly = true;
            clmHouseNo.Width = 150;
            //
            // clmErrorCode
            //
            clmErrorCode.DataPropertyName = "ErrorCode";
            clmErrorCode.HeaderText = "エラーコード";
            clmErrorCode.Name = "clmErrorCode";
            clmErrorCode.ReadOnly = true;
            clmErrorCode.Width = 90;
            //
            // clmErrorMessage
            //
            clmErrorMessage.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            clmErrorMessage.DataPropertyName = "ErrorMessage";
            clmErrorMessage.HeaderText = "メッセージ";
            clmErrorMessage.Name = "clmErrorMessage";
            clmErrorMessage.ReadOnly = true;
            //
            // clmErrorFile
            //
            clmErrorFile.DataPropertyName = "ErrorFile";
            clmErrorFile.HeaderText = "ファイルパス";
            clmErrorFile.Name = "clmErrorFile";
            clmErrorFile.ReadOnly = true;
            clmErrorFile.Visible = false;
            //
            // eventBindingSource
            //
            eventBindingSource.DataMember = "ErrorInfo";
            eventBindingSource.DataSource = ConsoleInfo;
            //
            // ConsoleInfo
            //
            ConsoleInfo.DataSetName = "ConsoleInfo";
            ConsoleInfo.Tables.AddRange(new DataTable[] { eventMessage });
            //
            // eventMessage
            //
            eventMessage.Columns.AddRange(new DataColumn[] { dataErrorDateTime, dataHouseNo, dataErrorCode, dataErrorMessage, dataErrorFile });
            eventMessage.TableName = "ErrorInfo";
            //
            // dataErrorDateTime
            //
            dataErrorDateTime.AllowDBNull = false;
            dataErrorDateTime.ColumnName = "ErrorDateTime";
            dataErrorDateTime.DefaultValue = "";
            //
            // dataHouseNo
            //
            dataHouseNo.AllowDBNull = false;
            dataHouseNo.Caption = "HouseNo";
            dataHouseNo.ColumnName = "HouseNo";
            dataHouseNo.DefaultValue = "";
            //
            // dataErrorCode
            //
            dataErrorCode.AllowDBNull = false;
            dataErrorCode.ColumnName = "ErrorCode";
            dataErrorCode.DefaultValue = "";
            //
            // dataErrorMessage
            //
            dataErrorMessage.AllowDBNull = false;
            dataErrorMessage.ColumnName = "ErrorMessage";
            dataErrorMessage.DefaultValue = "";
            //
            // dataErrorFile
            //
            dataErrorFile.AllowDBNull = false;
            dataErrorFile.ColumnName = "ErrorFile";
            dataErrorFile.DefaultValue = "";
            //
            // ErrorDataGridControl
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            // Inherit: the form scales this control; under Mono a Font-scaled user control kept its
            // designed width while its children grew, so the list was cut off on the right.
            AutoScaleMode = AutoScaleMode.Inherit;
            AutoSize = true;
            Controls.Add(grpErrorInfo);
            Name = "ErrorDataGridControl";
            Size = new Size(895, 280);
            ((ISupportInitialize)dgvErrorDetail).EndInit();
            grpErrorInfo.ResumeLayout(false);
            grpDetailInfo.ResumeLayout(false);
            grpDisposition.ResumeLayout(false);
            ((ISupportInitialize)dgvErrorInfo).EndInit();
            ((ISupportInitialize)eventBindingSource).EndInit();
            ((ISupportInitialize)ConsoleInfo).EndInit();
            ((ISupportInitialize)eventMessage).EndInit();
            ResumeLayout(false);
        }
    }
}
