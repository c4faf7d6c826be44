/*
 * Runs the main window of a document upload tool. MainForm_Load reads the path, application and
 * user configuration, restores the saved window position, labels and error grid, then creates a
 * document manager and a history manager that both report back through OnTaskResult. A single
 * status field, changed only through StatusChenge, decides which buttons are enabled, and every
 * change is also rewritten to an HTML status file in the user's completed folder. The user logs
 * on, starts both managers and later stops them; a stop is complete only when both managers have
 * sent their end notice. Other handlers delete error rows, zip selected error files or recent log
 * files, open the settings dialog and open folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using dmsgw.Config;
using dmsgw.Curator;
using dmsgw.Resource;
using dmsgw.Sweeper;
using dmsgw.Utils;

using dmsgwlog;

namespace dmsgw.Forms
{
    /// <summary>
    /// メインフォームクラス
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Read by ControlsEnabled, OnShown, MainForm_FormClosing and OnTaskResult, and assigned
        /// only inside StatusChenge, so the buttons and the status file always follow the same
        /// value.
        /// </summary>
        private DmsgwResult.DmsgwStatus _Status;    // フォームのステータス

        private PathConfig _PathConfig;             // パス情報
        private ApplicationConfig _AppConfig;       // アプリケーション動作設定
        private UserConfig _UserConfig;             // ユーザー設定
        /// <summary>
        /// Used for error lookups in the handlers; the catch blocks of MainForm_Load use a fresh
        /// DmsgwResult instead, because this field can still be null at that point.
        /// </summary>
        private DmsgwResult _DmsgwResult;           // リザルト情報

        /// <summary>
        /// Both managers stay null until near the end of MainForm_Load; if the first configuration
        /// block there throws, Load returns early and they are never created.
        /// </summary>
        private DocumentManager _DocumentManager;   // アップロードタスクマネージャー
        private HistoryManager _HistoryManager;     // エラー監視タスクマネージャー

        /// <summary>
        /// コンストラクター
        /// </summary>
        public MainForm()
        {
            // Only the designer controls exist after construction; configuration, managers and
            // event subscriptions are all set up in MainForm_Load.
            InitializeComponent();
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // When the form is hosted in the designer, the steps below would read configuration
            // files and create managers, so they are skipped.
            if (this.DesignMode) { return; }

            LogUtil.Write( LogUtil.LoggerName.Main, 
                MethodBase.GetCurrentMethod().DeclaringType, 
                "L0901", "ロードアクション開始");

            // Everything below depends on these three objects. If any of them fails to load, the
            // form goes to SystemError, the AppConfig error code is shown and Load returns without
            // creating the managers or hooking the grid's selection event.
            try
            {
                // パス設定
                _PathConfig = PathConfig.CreateInstance();
                // アプリケーションコンフィグ
                _AppConfig = ApplicationConfig.CreateInstance();
                // リザルト情報
                _DmsgwResult = DmsgwResult.CreateInstance();
            }
            catch (Exception ex)
            {
                StatusChenge( DmsgwResult.DmsgwStatus.SystemError);
                LogUtil.Write( LogUtil.LoggerName.Main, 
                    MethodBase.GetCurrentMethod().DeclaringType, 
                    ex, "L0999", ex.Message);
                // _DmsgwResult is assigned last in the try block, so it may still be null here; a
                // new instance is asked for the error item instead.
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.AppConfig);
                MessageDialog.Show( this, dmsgw.ErrorCode);
                return;
            }

            // ユーザーコンフィグ
            _UserConfig = UserConfig.CreateInstance();
            // A folder input error starts the form in SettingWait, and OnShown then opens the
            // settings dialog. SettingWait has no case of its own in ControlsEnabled, so it takes
            // the default branch, which enables logon and settings like Logoff.
            if( _UserConfig.IsFolderInputError)
            {
                StatusChenge( DmsgwResult.DmsgwStatus.SettingWait);
            }
            else
            {
                StatusChenge( DmsgwResult.DmsgwStatus.Logoff);
            }

            // Failures while restoring the screen only show the Restore error. Load still goes on
            // to create the managers, so the form stays usable with whatever labels were filled
            // before the failure.
            try
            {
                UserActionLabel();
                // Only the user ID is restored; the password box is left empty, so a logon needs
                // the password to be typed in.
                txUserID.Text = _UserConfig.UserID;

                // The saved position is applied only when FormPositionCheck finds a small box at
                // that point lying on screen working areas, so a position saved on a monitor that
                // is no longer present leaves the form at its default place.
                if(FormPositionCheck( _UserConfig.FormLocationConvert.X, _UserConfig.FormLocationConvert.Y))
                {
                    // 画面表示位置の復元
                    Top = _UserConfig.FormLocationConvert.Y;
                    Left = _UserConfig.FormLocationConvert.X;
                }

                // The text saved by MainForm_FormClosing is shown as it is; it is not parsed as a
                // date.
                lbUploadLastTime.Text = _UserConfig.LastUploadTime;

                // Counts the files waiting in the upload work folder and refreshes the status file
                // with the new count.
                WaitCountLabel();

                // エラー情報のリストビュー
                dgvErrorControl.LoadConsole();
                // An empty grid is passed a count of 0, which disables delete-selected,
                // get-error-info and delete-all. When rows exist, these buttons keep the state the
                // designer gave them until the grid raises its selection event.
                if( dgvErrorControl.RowsCount == 0)
                {
                    OnErrorRowsSelected( 0);
                }

                // アップロード状態ファイル更新
                UodaetStatusFile();
            }
            catch (Exception ex)
            {
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.Restore);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            // タスクマネージャー
            _DocumentManager = new DocumentManager();
            // Both managers share one handler; OnTaskResult tells them apart by task type and by
            // the type of the result object.
            _DocumentManager.OnTaskResultAction += OnTaskResult;

            // エラー履歴マネージャー
            _HistoryManager = new HistoryManager();
            _HistoryManager.OnTaskResultAction += OnTaskResult;

            dgvErrorControl.OnSelectedAction += OnErrorRowsSelected;

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ロードアクション終了");
        }

        /// <summary>
        /// フォームの位置をチェック
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>true/false</returns>
        private bool FormPositionCheck(int x, int y)
        {
            // Tests four corners of a box anchored at (x, y) whose width is twice the icon height
            // and whose height is the icon height. For a 32-pixel icon at (100, 50) the corners
            // are (100, 50), (100, 82), (164, 50) and (164, 82). Each flag is set when any
            // screen's working area contains its corner, so the corners may lie on different
            // monitors.
            bool posx1Check = false;
            bool posy1Check = false;
            bool posx2Check = false;
            bool posy2Check = false;

            // 各モニタの作業領域を確認する
            foreach (Screen s in Screen.AllScreens)
            {
                // 左上
                if (s.WorkingArea.Contains(x, y))
                {
                    posx1Check = true;
                }
                // 左下
                if (s.WorkingArea.Contains(x, y+Icon.Height))
                {
                    posy1Check = true;
                }
                // 右上
                if (s.WorkingArea.Contains(x+ Icon.Height*2, y))
                {
                    posx2Check = true;
                }
                // 右下
                if (s.WorkingArea.Contains(x+Icon.Height*2, y+Icon.Height))
                {
                    posy2Check = true;
                }
            }

            // The nested checks return true only when all four flags are set; a single corner
            // outside every working area gives false.
            if (posx1Check)
            {
                if (posy1Check)
                {
                    if (posx2Check)
                    {
                        if( posy2Check)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// フォーム表示後に発生するイベント
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnShown(EventArgs e)
        {
            // The base call raises the Shown event first; the settings dialog is opened from here
            // rather than from Load so that it appears over the already visible main form.
            base.OnShown( e);

            // SettingWait 設定画面立ち上げ
            if( _Status == DmsgwResult.DmsgwStatus.SettingWait)
            {
                // Reuses the settings button handler, so OK in the dialog moves the status from
                // SettingWait to Logoff, while Cancel leaves SettingWait in place.
                btSettings_Click( this, e);
            }
        }

        /// <summary>
        /// フォームクローズ時のイベント
        /// </summary>
        /// <param name="sender">オプション</param>
        /// <param name="e">イベント引数</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", string.Format("クローズアクション開始({0})", e.CloseReason));
            try
            {
                // Three outcomes decide whether the close goes on. During StopWait the user may
                // close anyway, with No as the default button; while IsRunnig reports a running
                // status the close is refused with the FormClosing error; otherwise a plain
                // confirmation is asked. Any answer other than Yes cancels the close.
                if ( _Status == DmsgwResult.DmsgwStatus.StopWait)
                {
                    if (MessageBox.Show( this, "停止処理中です。終了してもよろしいですか？", "確認",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                {
                        e.Cancel = true;
                        return;
                    }
                }
                else if( DmsgwResult.IsRunnig( _Status))
                {
                    DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.FormClosing);
                    MessageDialog.Show( this, dmsgw.ErrorCode);
                    e.Cancel = true;
                    return;
                }
                else if (MessageBox.Show( this, "終了しますか？", "確認",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }

                // Logoff へステータスを変更
                StatusChenge( DmsgwResult.DmsgwStatus.Logoff);

                // ユーザー設定を保存
                _UserConfig.FormLocationConvert = Location;
                _UserConfig.LastUploadTime = lbUploadLastTime.Text;
                UserConfig.Save();

                // エラー情報
                dgvErrorControl.SaveConsole();
            }
            catch (Exception ex)
            {
                // An exception while saving is reported, but e.Cancel is not set, so the form
                // still closes.
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "クローズアクション終了");
        }

        /// <summary>
        /// ログオンボタンクリックイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btLogon_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログオンアクション開始");

            // Stays false when InputCheck rejects the input, and Send is never called in that
            // case.
            bool logon = false;

            try
            {
                // LogonWait disables every button and, through ControlsEnabled, both text boxes
                // while the check and the send run.
                StatusChenge( DmsgwResult.DmsgwStatus.LogonWait);

                // ログオン
                Auth.Logon logon_send = new Auth.Logon();

                // InputCheckのエラーはログオン無効
                if (logon = logon_send.InputCheck( this, txUserID, txPassword))
                {
                    // ログオン
                    this.Cursor = Cursors.WaitCursor;
                    // The result of Send replaces the InputCheck result, so only a successful send
                    // leads to the Logon status.
                    logon = logon_send.Send( this, txUserID.Text, txPassword.Text);
                }

                // On success the ID and password are stored in the user config and saved before
                // the status becomes Logon. Any failure, including an exception, ends in Logoff,
                // which enables the logon button and text boxes again.
                if (logon)
                {
                    // ログオン情報の保存
                    _UserConfig.UserID = txUserID.Text;
                    _UserConfig.Password = txPassword.Text;
                    UserConfig.Save();

                    StatusChenge( DmsgwResult.DmsgwStatus.Logon);
                }
                else
                {
                    StatusChenge( DmsgwResult.DmsgwStatus.Logoff);
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                StatusChenge( DmsgwResult.DmsgwStatus.Logoff);

                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログオンアクション終了");
        }

        /// <summary>
        /// ログオフボタンクリックイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btLogoff_Click(object sender, EventArgs e)
        {
            // Only the status changes here; the managers are not touched. ControlsEnabled enables
            // this button only in the Logon status.
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログオフアクション開始");

            // Logoffへステータスを変更
            StatusChenge( DmsgwResult.DmsgwStatus.Logoff);

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログオフアクション終了");
        }

        /// <summary>
        /// 開始ボタンクリックイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btStart_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "開始アクション開始");

            // ユーザー Folder 必須チェック
            if(_UserConfig.IsFolderInputError)
            {
                // Failing this check drops the status to Logoff, so the user must log on again
                // after fixing the folders; the settings button is enabled in Logoff.
                StatusChenge( DmsgwResult.DmsgwStatus.Logoff);
                DmsgwResultItem dmsgw = _DmsgwResult.GetResult( DmsgwResult.ErrorStatus.StartCheck);
                MessageDialog.Show( this, dmsgw.ErrorCode);
                return;
            }
            // PDF分割アプリケーションの存在チェック
            if( _UserConfig.ActionInfo.PDFSplit.QRSplit || _UserConfig.ActionInfo.PDFSplit.SizeSplit)
            {
                // The splitter application is only required when QR splitting or size splitting is
                // on; if it is missing, the status also drops to Logoff before the message.
                if( !File.Exists( _PathConfig.PdfSplitterApplication))
                {
                    StatusChenge( DmsgwResult.DmsgwStatus.Logoff);
                    DmsgwResultItem dmsgw = _DmsgwResult.GetResult( DmsgwResult.ErrorStatus.PdfApplication);
                    MessageDialog.Show( this, dmsgw.ErrorCode, null);
                    return;
                }
            }

            // 確認メッセージ
            if (MessageBox.Show( this, "開始しますか？", "確認",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            try
            {
                // TaskStart changes the status to Runnig only after both managers have started; if
                // it throws, the status stays as it was and the error is shown.
                TaskStart();
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "開始アクション終了");
        }

        /// <summary>
        /// 停止ボタンクリックイベント
        /// </summary>
        /// <param name="sender">オプション</param>
        /// <param name="e">イベント引数</param>
        private void btStop_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "停止アクション開始");

            // 確認メッセージ
            if (MessageBox.Show( this, "停止しますか？", "確認",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            // TaskStop returns before the managers have fully stopped. The wait cursor it sets
            // stays until OnTaskResult has received end notices from both managers and resets it.
            try
            {
                // 全マネージャー停止
                // Logon へのステータスは完全停止の通知を受けて設定する
                // そのため StopWait をセットしておく
                TaskStop( DmsgwResult.DmsgwStatus.StopWait);
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "停止アクション終了");
        }

        /// <summary>
        /// 選択行削除ボタンクリックイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btDeleteSelected_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "選択行削除アクション開始");

            // 確認メッセージ
            if (MessageBox.Show( this, "削除しますか？", "確認",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // After deleting, the buttons are recomputed from the number of rows the grid
                // still reports as selected.
                dgvErrorControl.DeleteSelectedRows();
                // Mono's grid raises no selection event after its rows are removed.
                OnErrorRowsSelected( dgvErrorControl.SelectedRowsCount);

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "選択行削除アクション終了");
        }

        /// <summary>
        /// 全行削除ボタンクリックイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btDeleteAll_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "全行削除アクション開始");

            // 確認メッセージ
            if (MessageBox.Show( this, "削除しますか？", "確認",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                dgvErrorControl.DeleteAllRows();
                // Mono's grid raises no selection event after its rows are removed.
                OnErrorRowsSelected( 0);

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "全行削除アクション終了");
        }

        /// <summary>
        /// エラー情報取得ボタンクリックイベント
        /// </summary>
        /// <param name="sender">オプション</param>
        /// <param name="e">イベント引数</param>
        private void btGetErrorInfo_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "エラー情報取得アクション開始");

            try
            {
                // The default zip path is the ErrorZipFile() name under the user's Personal
                // folder. The dialog opens in that folder with the full path as file name; Cancel
                // returns before any log entry or cursor change.
                string zipname = Path.Combine(
                    Environment.GetFolderPath( Environment.SpecialFolder.Personal), _PathConfig.ErrorZipFile());

                // 保存先選択
                using (SaveFileDialog sd = new SaveFileDialog())
                {
                    sd.Filter = "圧縮ファイル|*.zip";
                    sd.InitialDirectory = Path.GetDirectoryName(zipname);
                    sd.FileName = zipname;
                    if (sd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        zipname = sd.FileName;
                    }
                    else
                    {
                        return;
                    }
                }

                // Records how many error rows are selected before the zip is built.
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    "L0005", dgvErrorControl.SelectedRowsCount);

                this.Cursor = Cursors.WaitCursor;

                // The folder of the console file is passed to ZipUtil.Create as the base folder,
                // together with the file list of the selected rows.
                string console = Path.GetDirectoryName( _PathConfig.ConsoleFile);

                // 取得行数
                if ( dgvErrorControl.SelectedRowsCount > 0)
                {
                    // zip 書き込み
                    ZipUtil.Create( zipname, console, dgvErrorControl.SelectedErrorFiles);

                    // With no row selected no zip is written and the NotInfo message is shown
                    // instead, even though OnErrorRowsSelected normally keeps this button disabled
                    // in that case.
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    this.Cursor = Cursors.Default;

                    DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.NotInfo);
                    MessageDialog.Show( this, dmsgw.ErrorCode);
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                // Any failure, in the dialog, in path handling or while writing the zip, is
                // reported with the InfoAcquisition error.
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.InfoAcquisition);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "エラー情報取得アクション終了");
        }

        /// <summary>
        /// ログ情報取得ボタンクリックイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btGetLogInfo_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログ情報取得アクション開始");

            try
            {
                string zipname = Path.Combine(
                    Environment.GetFolderPath( Environment.SpecialFolder.Personal), _PathConfig.LogZipFile());

                // The default cutoff is yesterday, formatted by PathConfig. The dialog can change
                // both the zip path and the date, and its values are used only after OK.
                string date = _PathConfig.DateFormat( DateTime.Now.AddDays( -1));

                // 保存先選択
                using (LogAcquisitionDialog log = new LogAcquisitionDialog())
                {
                    log.FileName = zipname;
                    log.Date = date;
                    if (log.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        zipname = log.FileName;
                        date = log.Date;
                    }
                    else
                    {
                        return;
                    }
                }

                this.Cursor = Cursors.WaitCursor;

                // 対象ファイル取得
                List<string> files = new List<string>();
                // Only files directly in the log folder are looked at, not subfolders. Each name
                // without extension is split on '_' and its last part is compared as a string with
                // the cutoff: a name of the form main_D is taken when D compares equal to or after
                // the cutoff. Names without an underscore are skipped. This selects the cutoff day
                // and later only as long as the date format sorts in calendar order.
                string[] logfiles = Directory.GetFiles( _PathConfig.LogFolder);
                foreach (var file in logfiles)
                {
                    // main_2019-05-07.log　の形
                    string[] names = Path.GetFileNameWithoutExtension( file).Split( '_');
                    if( names.Length > 1)
                    {
                        if( names[names.Length-1].CompareTo( date) >= 0)
                        {
                            files.Add( file);
                        }
                    }
                }

                // Records the cutoff and the number of matching files.
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    "L0006", date, files.Count);

                // 対象ファイルがあるかどうか
                if (files.Count > 0)
                {
                    // zip 書き込み
                    ZipUtil.Create( zipname, _PathConfig.LogFolder, files.ToArray());

                    this.Cursor = Cursors.Default;
                }
                else
                {
                    this.Cursor = Cursors.Default;

                    DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.NotInfo);
                    MessageDialog.Show( this, dmsgw.ErrorCode);
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.InfoAcquisition);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログ情報取得アクション終了");
        }

        /// <summary>
        /// 設定ボタンクリックイベント
        /// </summary>
        /// <param name="sender">オプション</param>
        /// <param name="e">イベント引数</param>
        private void btSettings_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "設定アクション開始");

            try
            { 
                // 設定ダイアログ
                using (SettingDialog setting = new SettingDialog())
                {
                    // Only OK has an effect: the labels are refreshed and the status goes to
                    // Logoff, so a user who was logged on must log on again. Cancel leaves the
                    // status unchanged. ControlsEnabled disables this button in Logon and all
                    // running statuses.
                    if (setting.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // アクションラベル
                        UserActionLabel();

                        // ステータスを変える
                        StatusChenge( DmsgwResult.DmsgwStatus.Logoff);
                    }
                }
            }
            catch(Exception ex)
            {
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "設定アクション終了");
        }

        /// <summary>
        /// アプロード対象フォルダー開くボタンイベント
        /// </summary>
        /// <param name="sender">オプション</param>
        /// <param name="e">イベント引数</param>
        private void btOpenUpload_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "アップロード対象フォルダー開くアクション開始");

            try
            {
                // ワークフォルダー
                if( !string.IsNullOrEmpty( _UserConfig.ActionInfo.UserFolder.UploadFolder))
                {
                    // An empty setting and a folder that does not exist both give the FolderExists
                    // error, with the folder's display name as detail.
                    if( Directory.Exists( _UserConfig.ActionInfo.UserFolder.UploadFolder))
                    {
                        Process.Start( FolderStartInfo( _UserConfig.ActionInfo.UserFolder.UploadFolder));
                    }
                    else
                    {
                        DmsgwResultItem dmsgw = _DmsgwResult.GetResult( DmsgwResult.ErrorStatus.FolderExists);
                        MessageDialog.Show( this, dmsgw.ErrorCode, "アップロード対象フォルダー");
                    }
                }
                else
                {
                    DmsgwResultItem dmsgw = _DmsgwResult.GetResult( DmsgwResult.ErrorStatus.FolderExists);
                    MessageDialog.Show( this, dmsgw.ErrorCode, "アップロード対象フォルダー");
                }
            }
            catch (Exception ex)
            {
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "アップロード対象フォルダー開くアクション終了");
        }

        /// <summary>
        /// フォルダーを開くプロセスの起動情報
        /// </summary>
        /// <param name="folder">フォルダー</param>
        private static ProcessStartInfo FolderStartInfo( string folder)
        {
            // Mono's shell execute does not hand a folder to the desktop's opener, so on Unix
            // the folder goes to xdg-open.
            bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
            // On Unix the folder is wrapped in double quotes and passed as one argument to the
            // desktop opener, so a path with spaces stays whole; elsewhere the folder itself is
            // the file name with an empty argument. The explore verb is set in both cases.
            return new ProcessStartInfo()
            {
                FileName = unix ? "xdg-open" : folder,
                Arguments = unix ? "\"" + folder + "\"" : string.Empty,
                Verb = "explore"
            };
        }

        /// <summary>
        /// ログを開くボタンイベント
        /// </summary>
        /// <param name="sender">オプション</param>
        /// <param name="e">イベント引数</param>
        private void btOpenLog_Click(object sender, EventArgs e)
        {
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログフォルダー開くアクション開始");

            try
            {
                // ログフォルダー
                if (Directory.Exists( _PathConfig.LogFolder))
                {
                    // Opens the log folder with the same start info helper as the upload folder.
                    Process.Start( FolderStartInfo( _PathConfig.LogFolder));
                }
                else
                {
                    DmsgwResultItem dmsgw = _DmsgwResult.GetResult( DmsgwResult.ErrorStatus.FolderExists);
                    MessageDialog.Show( this, dmsgw.ErrorCode, "ログフォルダー");
                }
            }
            catch (Exception ex)
            {
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
                DmsgwResultItem dmsgw = DmsgwResult.CreateInstance().GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "ログフォルダー開くアクション終了");
        }

        /// <summary>
        /// 開始処理
        /// </summary>
        private void TaskStart()
        {
            // The wait cursor set here is reset by the caller; the document manager starts before
            // the history manager, and the status becomes Runnig only after both Start calls have
            // returned.
            this.Cursor = Cursors.WaitCursor;

            // ドキュメントマネージャー
            _DocumentManager.Start();

            // エラー監視マネージャー
            _HistoryManager.Start();

            // ステータスチェンジ
            StatusChenge( DmsgwResult.DmsgwStatus.Runnig);

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 停止処理
        /// </summary>
        /// <param name="status">状態</param>
        private void TaskStop( DmsgwResult.DmsgwStatus status)
        {
            this.Cursor = Cursors.WaitCursor;

            // For StopWait the status is set before the Stop calls, so every button is disabled
            // while stopping, and the cursor stays waiting until OnTaskResult sees both managers
            // stopped. For other statuses such as SystemError the status is set after the Stop
            // calls; the end notices that follow keep SystemError and only reset the cursor.
            if ( status == DmsgwResult.DmsgwStatus.StopWait)
            {
                // 停止指令後、ボタンを無効化する
                StatusChenge( status);
            }

            // ドキュメントマネージャー
            _DocumentManager.Stop();

            // エラー監視マネージャー
            _HistoryManager.Stop();

            if( status != DmsgwResult.DmsgwStatus.StopWait)
            {
                // ステータスチェンジ
                // StopWait の場合は完全停止通知でチェンジするのでここでは行わない
                StatusChenge( status);
            }
        }

        /// <summary>
        /// ステータスチェンジ
        /// </summary>
        /// <param name="status">状態</param>
        private void StatusChenge( DmsgwResult.DmsgwStatus status)
        {
            // The field is set first because ControlsEnabled switches on it, and the label is set
            // before UodaetStatusFile because the status file copies lbStatus.Text; each status
            // change therefore rewrites the status file.
            _Status = status;
            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0003", Enum.GetName( typeof( DmsgwResult.DmsgwStatus), _Status));

            lbStatus.Text = DmsgwResult.StatusToString( _Status);

            ControlsEnabled();

            UodaetStatusFile();
        }

        /// <summary>
        /// コントロール有効/無効
        /// </summary>
        private void ControlsEnabled()
        {
            // Logoff and SystemError allow logon and settings; LogonWait and StopWait lock every
            // button; Logon allows logoff and start; Runnig, NetworkError, JobRegulete and
            // ServerRegulete allow only stop. Any other status, SettingWait among them, takes the
            // default branch, which matches Logoff.
            switch (_Status)
            {
            case DmsgwResult.DmsgwStatus.Logoff:
            case DmsgwResult.DmsgwStatus.SystemError:
                btLogon.Enabled = true;
                btLogoff.Enabled = false;
                btStart.Enabled = false;
                btStop.Enabled = false;
                btSettings.Enabled = true;
                break;
            case DmsgwResult.DmsgwStatus.LogonWait:
            case DmsgwResult.DmsgwStatus.StopWait:
                btLogon.Enabled = false;
                btLogoff.Enabled = false;
                btStart.Enabled = false;
                btStop.Enabled = false;
                btSettings.Enabled = false;
                break;
            case DmsgwResult.DmsgwStatus.Logon:
                btLogon.Enabled = false;
                btLogoff.Enabled = true;
                btStart.Enabled = true;
                btStop.Enabled = false;
                btSettings.Enabled = false;
                break;
            case DmsgwResult.DmsgwStatus.Runnig:
            case DmsgwResult.DmsgwStatus.NetworkError:
            case DmsgwResult.DmsgwStatus.JobRegulete:
            case DmsgwResult.DmsgwStatus.ServerRegulete:
                btLogon.Enabled = false;
                btLogoff.Enabled = false;
                btStart.Enabled = false;
                btStop.Enabled = true;
                btSettings.Enabled = false;
                break;
            default:
                btLogon.Enabled = true;
                btLogoff.Enabled = false;
                btStart.Enabled = false;
                btStop.Enabled = false;
                btSettings.Enabled = true;
                break;
            }

            // The ID and password boxes are editable exactly when the logon button is enabled.
            txUserID.Enabled = btLogon.Enabled;
            txPassword.Enabled = txUserID.Enabled;
        }

        /// <summary>
        /// アクション情報のラベル値埋込
        /// </summary>
        private void UserActionLabel()
        {
            // 接続先
            lbConnect.Text = _AppConfig.SelectConnection( _UserConfig.NaccsInfo.ConectName).ToString();

            // アップロード時間帯
            lbTimeZone.Text = (_UserConfig.ActionInfo.Timezone)
                ? string.Format( "{0}～{1}", _UserConfig.ActionInfo.Timestart, _UserConfig.ActionInfo.Timeend)
                : "常時";

            // アクション状態ファイル更新
            UodaetStatusFile();
        }

        /// <summary>
        /// アップロード待機件数ワークフォルダーを参照
        /// </summary>
        private void WaitCountLabel()
        {
            try
            {
                // An empty or missing work folder gives 0; otherwise files in all subfolders are
                // counted.
                int files = 0;
                if (!string.IsNullOrEmpty( _PathConfig.UploadWorkFolder) && Directory.Exists( _PathConfig.UploadWorkFolder))
                {
                    files = Directory.GetFiles( _PathConfig.UploadWorkFolder, "*", SearchOption.AllDirectories).Length;
                }
                // The format groups thousands, so 1234 becomes "1,234" where the comma is the
                // group separator, and 0 becomes "0".
                lbUploadWaitCount.Text = files.ToString( "###,0");
                UodaetStatusFile();
            }
            catch (Exception ex)
            {
                // A failure is only logged; the label keeps its previous value and the status file
                // is not refreshed.
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    ex, "L0999", ex.Message);
            }
        }

        /// <summary>
        /// 選択行数でのイベント
        /// </summary>
        /// <param name="count">行数</param>
        private void OnErrorRowsSelected( int count)
        {
            // Delete-selected and get-error-info follow the selection count, while delete-all
            // follows the grid's total row count whatever count was passed.
            btDeleteSelected.Enabled = count > 0;
            btGetErrorInfo.Enabled = btDeleteSelected.Enabled;

            btDeleteAll.Enabled = dgvErrorControl.RowsCount > 0;
        }

        /// <summary>
        /// タスク処理結果の通知イベント
        /// </summary>
        /// <param name="taskType">タスクの種類</param>
        /// <param name="resultObject">通知オブジェクト</param>
        private void OnTaskResult( Tasks.TaskControl.TaskTypes taskType, object resultObject)
        {
            // A null result is ignored before any marshalling to the UI thread.
            if( resultObject == null) { return; }

            // Invoke blocks the manager's thread until this same method has run on the UI thread,
            // so all code below touches controls only from the UI thread.
            if (this.InvokeRequired)
            {
                // 非同期呼び出しは、フォームの一番上で行う
                // 他クラスにフォーム要素を渡さない
                this.Invoke(
                    new Action<Tasks.TaskControl.TaskTypes, object>(OnTaskResult),taskType,  resultObject);
                return;
            }

            LogUtil.Write( LogUtil.LoggerName.Main,
                MethodBase.GetCurrentMethod().DeclaringType,
                "L0901", "タスク処理結果イベント");
            try
            {
                // bool の場合は終了通知
                if (resultObject is bool)
                {
                    LogUtil.Write( LogUtil.LoggerName.Main,
                        MethodBase.GetCurrentMethod().DeclaringType,
                        "L0904", string.Format( "=== タスク終了受け付け：{0}", taskType));

                    // A bool result is treated as an end notice; its value is not read. The first
                    // of the two notices only logs; once both managers report IsStoped, the status
                    // moves to Logon unless it is SystemError, the cursor is reset and the wait
                    // count is refreshed.
                    if (_DocumentManager.IsStoped && _HistoryManager.IsStoped)
                    {
                        if ( _Status != DmsgwResult.DmsgwStatus.SystemError)
                        {
                            // ログオンへ変更
                            StatusChenge( DmsgwResult.DmsgwStatus.Logon);
                        }

                        // 待機カーソル解除
                        this.Cursor = Cursors.Default;

                        LogUtil.Write( LogUtil.LoggerName.Main,
                            MethodBase.GetCurrentMethod().DeclaringType,
                            "L0901", "タスクを停止しました。");

                        WaitCountLabel();
                    }

                    return;
                }

                // アップロードの完了通知
                if ( taskType == Tasks.TaskControl.TaskTypes.Curator 
                    && resultObject is NoticeHandler)
                {
                    // Only a NoticeHandler from the Curator task is handled here. A null Result
                    // only refreshes the wait count; an error goes to UpdateStatus.
                    NoticeHandler notice = resultObject as NoticeHandler;
                    if (notice.Result != null)
                    {
                        if ( notice.IsError)
                        {
                            // エラー
                            UpdateStatus( notice);
                        }
                        else
                        {
                            // A successful upload sets Runnig again, which replaces an earlier
                            // status such as NetworkError, and stamps the last upload time that
                            // MainForm_FormClosing later saves.
                            StatusChenge( DmsgwResult.DmsgwStatus.Runnig);

                            // 最終アップロード日時
                            lbUploadLastTime.Text = _PathConfig.DateTimeFormat( DateTime.Now, "yyyy/MM/dd HH:mm:ss");
                        }
                    }
                    WaitCountLabel();
                }
                // タスクコントロールの異常通知
                else if (resultObject is Tasks.TaskControlException)
                {
                    // A TaskControlException from either task stops both managers with SystemError
                    // before the message is shown. Result objects that match none of these
                    // branches, such as a NoticeHandler from another task type, are ignored.
                    Tasks.TaskControlException taskEx = resultObject as Tasks.TaskControlException;

                    string taskName = Enum.GetName( typeof( Tasks.TaskControl.TaskTypes), taskType);
                    string message = string.Format( "{0}タスクでシステムエラーが発生しました。", taskName);

                    LogUtil.Write( LogUtil.LoggerName.Main,
                        MethodBase.GetCurrentMethod().DeclaringType,
                        "L0901", message);

                    WaitCountLabel();

                    // タスクストップ
                    TaskStop( DmsgwResult.DmsgwStatus.SystemError);

                    // メッセージ
                    DmsgwResultItem dmsgw = _DmsgwResult.GetResult( DmsgwResult.ErrorStatus.HandleException);
                    MessageDialog.Show( this, dmsgw.ErrorCode, taskEx.Message);
                }
            }
            catch(Exception ex)
            {
                // An exception while handling a result also stops both managers with SystemError,
                // so the form does not keep showing a running status.
                LogUtil.Write( LogUtil.LoggerName.Main,
                        MethodBase.GetCurrentMethod().DeclaringType,
                        ex, "L0999", "処理結果通知内で例外が発生しました。");

                // タスクストップ
                TaskStop( DmsgwResult.DmsgwStatus.SystemError);
                WaitCountLabel();

                // メッセージ
                DmsgwResultItem dmsgw = _DmsgwResult.GetResult( DmsgwResult.ErrorStatus.HandleException);
                MessageDialog.Show( this, dmsgw.ErrorCode, ex.Message);
            }
        }

        /// <summary>
        /// エラー情報更新
        /// </summary>
        /// <param name="notice">通知情報</param>
        private void UpdateStatus(NoticeHandler notice)
        {
            // ErrorAppend only decides whether a row is added to the error grid; the new status is
            // always taken from StatusParse of the state message.
            if (notice.Result.ErrorAppend)
            {
                LogUtil.Write( LogUtil.LoggerName.Main,
                    MethodBase.GetCurrentMethod().DeclaringType,
                    "L0004", notice.ErrorCode);

                // エラー情報
                dgvErrorControl.AddData( notice);
            }
            StatusChenge( DmsgwResult.StatusParse(notice.Result.StateMessage));
        }

        /// <summary>
        /// ステータスファイルの更新
        /// </summary>
        private void UodaetStatusFile()
        {
            // The method never throws to its callers: every failure is logged. With no completed
            // folder configured, no status file is written.
            try
            {
                // 出力先がない場合は終了
                if (string.IsNullOrEmpty( _UserConfig.ActionInfo.UserFolder.CompletedFolder)) { return; }
                // 出力先の存在チェック
                try
                {
                    if (!Directory.Exists( _UserConfig.ActionInfo.UserFolder.CompletedFolder))
                    {
                        Directory.CreateDirectory( _UserConfig.ActionInfo.UserFolder.CompletedFolder);
                    }
                }
                catch
                {
                    // If the completed folder cannot be created, the method returns without
                    // logging.
                    return;
                }

                // ステータスファイル作成
                StatusInfo statusInfo = new StatusInfo()
                {
                    ConnectName = lbConnect.Text,
                    TimeZone = lbTimeZone.Text,
                    Status = lbStatus.Text,
                    UploadLastTime = lbUploadLastTime.Text,
                    UploadWaitCount = lbUploadWaitCount.Text
                };
                // The file is built from the five label texts, so it shows exactly what the form
                // shows; callers update a label first and then call this method.
                if( !Directory.Exists(_PathConfig.WorkFolder))
                {
                    Directory.CreateDirectory( _PathConfig.WorkFolder);
                }
                // The same temporary name is used on every call; the XML is written, transformed
                // into the status file in the completed folder and then deleted.
                string tempXml = Path.Combine( _PathConfig.WorkFolder, "statusInfo.xml");

                // xml に変換
                StatusInfo.Save( tempXml, statusInfo);
                // html に変換
                ConvertHtml( tempXml, _PathConfig.StatusStyleFile
                    , _PathConfig.StatusFile( _UserConfig.ActionInfo.UserFolder.CompletedFolder));

                // テンポラリー削除
                FileUtil.DeleteFile( tempXml);
            }
            catch(Exception ex)
            {
                LogUtil.Write( LogUtil.LoggerName.Main,
                        MethodBase.GetCurrentMethod().DeclaringType,
                        ex, "L0999", ex.Message);
            }
        }

        /// <summary>
        /// XMLファイルの変換
        /// </summary>
        /// <param name="xmlpath">XMLファイルのパス</param>
        /// <param name="xslpath">XSLTファイルのパス</param>
        /// <param name="outfile">outputファイルのパス</param>
        private void ConvertHtml( string xmlpath, string xslpath, string outfile)
        {
            // An output path without a directory part returns without writing anything; a missing
            // output folder is created.
            string outpath = Path.GetDirectoryName( outfile);
            if( string.IsNullOrEmpty( outpath))
            {
                return;
            }
            if (!Directory.Exists( outpath))
            {
                Directory.CreateDirectory( outpath);
            }
            // The stylesheet is loaded again on every call, and the output file is closed when the
            // writer leaves the using block.
            System.Xml.Xsl.XslCompiledTransform transform = new System.Xml.Xsl.XslCompiledTransform();
            transform.Load( xslpath);
            System.Xml.XPath.XPathDocument xmldocument = new System.Xml.XPath.XPathDocument( xmlpath);
            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter( outfile, System.Text.Encoding.UTF8))
            {
                transform.Transform( xmldocument, writer);
            }
        }
    }
}
