/*
 * Lets the user pick a reference QR code position from the first page of a PDF and returns it
 * together with the read settings used. The caller may set PdfFile and the filter properties
 * before showing the form, and Load copies PdfFile into the text box. The extract button runs an
 * external splitter tool with the chosen DPI and filter sizes, loads its tab-separated result file
 * into the grid and stores the settings in temp. OK closes the form only when a row is selected
 * and the current settings still equal temp; it then fills QRRectangle and PdfFile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using dmsgw.Config;
using dmsgw.Resource;


namespace dmsgw.Forms
{
    public partial class QRSelectDialog : Form
    {
        /// <summary>
        /// Read into the text box on Load, and updated when a file is browsed or OK succeeds.
        /// </summary>
        public string PdfFile { get; set; }
        /// <summary>
        /// Stays empty until OK succeeds; then holds x,y,width,height built from the selected row,
        /// e.g. "10,20,100,100".
        /// </summary>
        public string QRRectangle { get; set; }
        public int DPI
        {
            // TryParse writes 0 into ans when it fails, so 400 is set again; an empty or
            // non-numeric combo text therefore reads as 400.
            get { int ans = 400; if (!int.TryParse(this.cmbDPI.Text, out ans)) { ans = 400; } return ans; }
            set { this.cmbDPI.Text = value.ToString(); }
        }
        public bool Median
        {
            get { return this.chMedian.Checked; }
            // Enables the size box to match the check state, since the check box's Click handler
            // does not run when the value is set in code.
            set { this.chMedian.Checked = value; this.nmMedianDimension.Enabled = this.chMedian.Checked; }
        }
        public int MedianDimension
        {
            get { return (int)this.nmMedianDimension.Value; }
            // NumericUpDown rejects a value outside its Minimum and Maximum, which the designer
            // sets to 2 and 9, with ArgumentOutOfRangeException.
            set { this.nmMedianDimension.Value = value; }
        }
        public bool Average
        {
            get { return this.chAverage.Checked; }
            set { this.chAverage.Checked = value; this.nmAverageDimension.Enabled = this.chAverage.Checked; }
        }
        public int AverageDimension
        {
            get { return (int)this.nmAverageDimension.Value; }
            set { this.nmAverageDimension.Value = value; }
        }
        /// <summary>
        /// Settings of the last extraction that loaded its rows; checkDiff compares the current
        /// settings with it.
        /// </summary>
        private UserPDFSplit temp;

        public QRSelectDialog()
        {
            this.InitializeComponent();

            this.PdfFile = string.Empty;
            this.QRRectangle = string.Empty;

            this.dgQRLocation.AllowUserToAddRows = false;
            this.dgQRLocation.AllowUserToDeleteRows = false;
            this.dgQRLocation.Rows.Clear();
        }

        private void QRSelectDialog_Load(object sender, EventArgs e)
        {
            this.txPDFFile.Text = this.PdfFile;
        }

        private void btPDFFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled while the file dialog is open; the finally block re-enables it even if
                // the dialog throws.
                this.btPDFFile.Enabled = false;
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Title = "QRコードを抽出するPDFファイルを選択してください。";
                    dialog.Filter = "PDFファイル|*.pdf";
                    try
                    {
                        // Path.GetDirectoryName throws on a malformed path in the text box, and
                        // the catch then starts in the user's documents folder.
                        dialog.InitialDirectory = (this.txPDFFile.Text == string.Empty) ? System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) : Path.GetDirectoryName(this.txPDFFile.Text);
                        dialog.FileName = this.txPDFFile.Text;
                    }
                    catch
                    {
                        dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    }

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.txPDFFile.Text = dialog.FileName;
                        this.PdfFile = this.txPDFFile.Text;
                    }
                }
            }
            finally
            {
                this.btPDFFile.Enabled = true;
            }
        }

        private void btExtraction_Click(object sender, EventArgs e)
        {
            // An empty path and a missing file are each reported before the tool is run, and focus
            // goes back to the path box.
            if (string.IsNullOrEmpty(this.txPDFFile.Text))
            {
                this.txPDFFile.Focus();
                var result = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.InputEmpty);
                MessageDialog.Show(this, result.ErrorCode, "PDFファイル");
                return;
            }
            if (!File.Exists(this.txPDFFile.Text))
            {
                this.txPDFFile.Focus();
                var result = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.FileExists);
                MessageDialog.Show(this, result.ErrorCode, "QRコード抽出に使用するPDFファイル");
                return;
            }

            try
            {
                // Rows from an earlier run are dropped first, so a failed run leaves nothing that
                // could be selected.
                this.dgQRLocation.Rows.Clear();

                this.Cursor = Cursors.WaitCursor;

                var configItem = PathConfig.CreateInstance();
                // A filter whose box is unchecked is passed to the tool as size 0.
                var result = this.ExecutePdfSplitter(configItem.PdfSplitterApplication, this.txPDFFile.Text, configItem.PdfSplitterResult, this.DPI, (this.chMedian.Checked ? this.MedianDimension : 0), (this.chAverage.Checked ? this.AverageDimension : 0));
                this.Cursor = Cursors.Default;
                // Exit code 0 means the result file lists one found code per line; any other exit
                // code means it holds error text, which is shown as the message detail.
                if (result == 0)
                {
                    foreach (var readLine in File.ReadLines(configItem.PdfSplitterResult, Encoding.UTF8))
                    {
                        // Each line needs at least five tab-separated fields (value, x, y, width,
                        // height). "A\t10\t20\t100\t100" becomes the row "A", "10,20", "100,100".
                        // A shorter line throws, and the catch below clears the rows and reports it
                        // as an extraction error.
                        var resultArray = readLine.Split('\t');
                        this.dgQRLocation.Rows.Add(resultArray[0], string.Format("{0},{1}", resultArray[1], resultArray[2]), string.Format("{0},{1}", resultArray[3], resultArray[4]));
                    }
                    // Stored only after every line has become a row, so OK can later tell whether
                    // the settings were changed after this extraction.
                    this.temp = new UserPDFSplit();
                    this.temp.DPI = this.DPI;
                    this.temp.Median = this.Median;
                    this.temp.MedianDimension = this.MedianDimension;
                    this.temp.Average = this.Average;
                    this.temp.AverageDimension = this.AverageDimension;
                }
                else
                {
                    this.txPDFFile.Focus();
                    var dependency = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.QrExtract);
                    // If the tool wrote no result file, this read throws and the catch below
                    // reports the exception message instead.
                    var detail = File.ReadAllText(configItem.PdfSplitterResult, System.Text.Encoding.UTF8);
                    MessageDialog.Show(this, dependency.ErrorCode, detail);
                }
            }
            catch (Exception ex)
            {
                // An exception skips the reset after the call, so the cursor is restored here as
                // well; rows of an extraction that failed partway are not offered for choice.
                this.Cursor = Cursors.Default;
                this.dgQRLocation.Rows.Clear();
                this.txPDFFile.Focus();
                var result = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.QrExtract);
                MessageDialog.Show(this, result.ErrorCode, ex.Message);
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // A selected row is required; with no selection the message is shown and the form
            // stays open.
            if (this.dgQRLocation.SelectedRows.Count < 1)
            {
                this.dgQRLocation.Focus();
                var result = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.QrSelect);
                MessageDialog.Show(this, result.ErrorCode);

                // btOk sets DialogResult.OK only after these checks pass, so the form stays open
                // after the message.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            else if(this.checkDiff())
            {
                // Settings changed since the extraction no longer match the listed positions, so
                // the user must extract again before OK is accepted.
                var result = DmsgwResult.CreateInstance().GetResult(DmsgwResult.ErrorStatus.CheckDiff);
                MessageDialog.Show(this, result.ErrorCode);

                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            // Cell 1 holds "x,y" and cell 2 holds "width,height", so "10,20" and "100,100" give
            // "10,20,100,100".
            this.QRRectangle = string.Format("{0},{1}", this.dgQRLocation.SelectedRows[0].Cells[1].Value, this.dgQRLocation.SelectedRows[0].Cells[2].Value);
            this.PdfFile = this.txPDFFile.Text;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private int ExecutePdfSplitter(string exeFile, string inputFile, string resultFile, int dpi, int median, int average)
        {
            // This exception is caught in btExtraction_Click and shown as an extraction error.
            if (!File.Exists(exeFile)) { throw new Exception("PDF分割アプリケーションが存在しません。"); }

            // The old result file is removed so a run that writes none cannot leave a previous
            // result to be read.
            if (File.Exists(resultFile))
            {
                File.Delete(resultFile);
            }

            var processInfo = new ProcessStartInfo();
            processInfo.FileName = exeFile;
            // For example, a 400 dpi run with noise removal at 6 and no blur gives /ext
            // /in:"a.pdf" /ot:"r.txt" /dpi:400 /median:6 /average:0.
            processInfo.Arguments = string.Format("/ext /in:\"{0}\" /ot:\"{1}\" /dpi:{2} /median:{3} /average:{4}", inputFile, resultFile, dpi, median, average);
            processInfo.WorkingDirectory = Path.GetDirectoryName(exeFile);
            processInfo.RedirectStandardError = true;
            processInfo.UseShellExecute = false;
            processInfo.CreateNoWindow = true;

            using (var result = System.Diagnostics.Process.Start(processInfo))
            {
                // Standard error is read to its end so a tool that writes much to it cannot block.
                result.StandardError.ReadToEnd();
                result.WaitForExit();
                return result.ExitCode;
            }
        }

        private void chMedian_Click(object sender, EventArgs e)
        {
            this.nmMedianDimension.Enabled = this.chMedian.Checked;
        }

        private void chAverage_Click(object sender, EventArgs e)
        {
            this.nmAverageDimension.Enabled = this.chAverage.Checked;
        }

        private void toolTipEffectSize_Show(object sender, EventArgs e)
        {
            string message = string.Format("数値が大きいほど効果が強くなります。");
            // The sender's Location is relative to its group box, and fixed offsets move the tip
            // near it on the form; the tip stays for 10000 ms unless Leave hides it first.
            this.toolTipEffectSize.Show(message, this, (((Control)sender).Location.X + 20), ((Control)sender).Location.Y+85, 10000);
        }

        private void toolTipEffectSize_Hide(object sender, EventArgs e)
        {
            this.toolTipEffectSize.Hide(this);

            // If the user cleared the up-down box's text, it is reset to the current Value so the
            // box never stays blank.
            if (sender.GetType().Equals(typeof(NumericUpDown))
                && string.IsNullOrEmpty(((Control)sender).Text))
            {
                ((NumericUpDown)sender).Text = ((NumericUpDown)sender).Value.ToString();
            }
        }

        private bool checkDiff()
        {
            // Sizes are compared only while their filter is on, so changing the size of an
            // unchecked filter after extraction does not block OK; turning on noise removal after
            // extracting without it does.
            if (this.DPI != this.temp.DPI)
            {
                return true;
            }
            if (this.Median != this.temp.Median)
            {
                return true;
            }
            if (this.Median && this.MedianDimension != this.temp.MedianDimension)
            {
                return true;
            }
            if (this.Average != this.temp.Average)
            {
                return true;
            }
            if (this.Average && this.AverageDimension != this.temp.AverageDimension)
            {
                return true;
            }
            return false;
        }
    }
}
