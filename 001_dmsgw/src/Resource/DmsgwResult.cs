/*
 * Provides the result-code table: items deserialized once from the file named by
 * PathConfig.ResultFile into a cached singleton. Each item carries numeric Ident and Assort values
 * that correspond to the Idents and Assorts enums, and a Condition string. GetResult selects an
 * item either by matching Condition to an ErrorStatus member name among STATUS rows, or by
 * prefix-matching an error code against Condition patterns within one Ident and Assort. The static
 * helpers convert DmsgwStatus values to and from their display text.
 */
using dmsgw.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using dmsgw.Config;
using dmsgwlog;

namespace dmsgw.Resource
{
    /// <summary>
    /// Root element of the result XML. Rows are serialized as ResultItem children of ResultInfo.
    /// </summary>
    [XmlRootAttribute("DmsgwResult")]
    public class DmsgwResult
    {
        //==========================================================================
        // シングルトンインスタンスの保持
        //--------------------------------------------------------------------------
        private static DmsgwResult _Instance;
        //------------------------------------------------------------------------**

        /// <summary>
        /// 結果情報
        /// </summary>
        private List<DmsgwResultItem> _ResultInfo = new List<DmsgwResultItem>();

        /// <summary>
        /// シングルトンインスタンスの生成
        /// </summary>
        /// <returns></returns>
        public static DmsgwResult CreateInstance()
        {
            // The load is the same as for the message catalog: the file is read on the first call,
            // the result is cached afterwards, and a missing file gives an empty table, for which
            // every GetResult call returns null.
            if (_Instance == null)
            {
                string fname = PathConfig.CreateInstance().ResultFile;
                if (File.Exists(fname))
                {
                    _Instance = XmlUtil.LoadFromFile<DmsgwResult>(fname);
                }
                else
                {
                    _Instance = new DmsgwResult();
                }
            }
            return _Instance;
        }

        #region "列挙体"
        /// <summary>
        /// 処理状況（連携アプリ送信ステータス用）
        /// </summary>
        public enum DmsgwStatus
        {
            /// <summary>設定待機中</summary>
            SettingWait = 0,
            /// <summary>ログオフ中</summary>
            Logoff = 1,
            /// <summary>ログオン待機中</summary>
            LogonWait = 2,
            /// <summary>ログオン済み</summary>
            Logon = 3,
            /// <summary>運転中</summary>
            Runnig = 4,
            /// <summary>運転中（ネットワークエラー）</summary>
            NetworkError = 5,
            /// <summary>業務規制中</summary>
            JobRegulete = 6,
            /// <summary>サービス規制中</summary>
            ServerRegulete = 7,
            /// <summary>システムエラー</summary>
            SystemError = 8,
            /// <summary>停止待機中</summary>
            StopWait = 9
        }
        #endregion
        #region "列挙体"
        /// <summary>
        /// 業務分類
        /// </summary>
        public enum Idents
        {
            /// <summary>アプリケーション</summary>
            APP = 0,
            /// <summary>メイン画面</summary>
            MAIN,
            /// <summary>ログオン処理</summary>
            LOGON,
            /// <summary>アップロード処理</summary>
            UPLOAD,
            /// <summary>共通</summary>
            COMMON,
        }
        /// <summary>
        /// 結果情報の分類
        /// </summary>
        public enum Assorts
        {
            /// <summary>状態</summary>
            STATUS = 0,
            /// <summary>処理データの状態</summary>
            DATA,
            /// <summary>処理中の例外</summary>
            EXCEPTION,
        }
        /// <summary>
        /// 処理エラーレベル
        /// </summary>
        public enum ErrorLevels
        {
            /// <summary>エラーなし</summary>
            OK = 0,
            /// <summary>人的な処置が必要な致命的なエラー</summary>
            NEXT = 1,
            /// <summary>処理中のデータをスキップして次の処理を継続する</summary>
            SKIP,
            /// <summary>処理を停止する</summary>
            STOP
        }
        /// <summary>
        /// 処理エラーステータス
        /// </summary>
        public enum ErrorStatus
        {
            //---------------------------------
            // メイン画面
            //---------------------------------
            /// <summary>OK</summary>
            None = 0,
            /// <summary>多重起動エラー</summary>
            Already,

            /// <summary>アプリケーションコンフィグエラー</summary>
            AppConfig,

            /// <summary>ユーザコンフィグエラー</summary>
            UserConfig,

            /// <summary>アプリケーションコンフィグ復元エラー</summary>
            Restore,


            //---------------------------------
            // ログオン処理
            //---------------------------------

            /// <summary>ログオン処理の失敗</summary>
            LogonUser,


            //---------------------------------
            // アップロード処理
            //---------------------------------

            /// <summary>入力フォルダが選択されていない</summary>
            InputEmpty,
            /// <summary>入力フォルダが存在しない</summary>
            InputError,
            /// <summary>ファイルが一つも存在しない</summary>
            FileExists,
            /// <summary>配信対象フォルダが1個も存在しない</summary>
            FolderExists,
            /// <summary>クライアント証明書が特定できない</summary>
            ClientCert,
            /// <summary>プロキシ指定エラー</summary>
            Proxy,
            /// <summary>PDF加工アプリケーションが見つからない</summary>
            PdfApplication,
            /// <summary>QR抽出エリアが未選択</summary>
            QrSelect,
            /// <summary>QR抽出エラー</summary>
            QrExtract,

            //---------------------------------
            // アップロード処理2
            //---------------------------------

            /// <summary>アップロードチェック処理</summary>
            StartCheck,

            /// <summary>アップロードチェックが完了してない状態で終了指示された</summary>
            FormClosing,

            /// <summary>アップロードの対象がない</summary>
            NotInfo,

            /// <summary>前回とフォルダ構成に差異が検出された</summary>
            CheckDiff,

            /// <summary>PDF分割に失敗した</summary>
            SplitError,

            /// <summary>ハウスナンバー指定エラー</summary>
            HouseNumber,

            /// <summary>配信対象外の文字が検出された</summary>
            FileExcluded,

            /// <summary>ファイル数が制限値を超えている</summary>
            FilesCountLimit,

            /// <summary>ファイルサイズが制限値を超えている</summary>
            FileSizeLimit,

            /// <summary>配信可能なファイル名フォーマットではない</summary>
            FileNameFormat,

            /// <summary>ファイル名のサイズが制限を超えている</summary>
            FileNameSize,

            //---------------------------------
            // バックグラウンドスレッド処理終了結果コード
            //---------------------------------

            /// <summary>ファイル入出力</summary>
            FileIo,
            /// <summary>QRを読み取れない</summary>
            QRReader,

            /// <summary>情報収集中に処理異常</summary>
            InfoAcquisition,

            /// <summary>高セキュリティアラート</summary>
            HighSecurityAlert,
            /// <summary>データ不正更新エラー</summary>
            IllegalData,
            //---------------------------------
            // 例外補足処理
            //---------------------------------
            /// <summary>予期せぬ例外</summary>
            HandleException
        }
        #endregion


        #region "プロパティ"
        /// <summary>
        /// 結果情報取得
        /// </summary>
        [XmlArrayItem("ResultItem", typeof(DmsgwResultItem))]
        public List<DmsgwResultItem> ResultInfo
        {
            get { return _ResultInfo; }
            set { _ResultInfo = value; }
        }
        #endregion
        #region "ヘルパー関数"
        /// <summary>
        /// 選択
        /// </summary>
        /// <param name="ident"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<DmsgwResultItem> Select(Idents ident, Assorts type)
        {
            // Ident and Assort are stored as ints and compared with the enum casts, so the XML
            // must hold the numeric enum value. For example, Idents.UPLOAD is 3 and
            // Assorts.EXCEPTION is 2.
            return (from p in ResultInfo
                    where
                    p.Ident == (int)ident
                    &&
                    p.Assort == (int)type
                    select p).ToList();
        }
        /// <summary>
        /// 選択
        /// </summary>
        /// <param name="assort"></param>
        /// <returns></returns>
        private List<DmsgwResultItem> Select(Assorts assort)
        {
            // Filters on the result category only, for any Ident.
            return (from p in ResultInfo
                    where
                    p.Assort == (int)assort
                    select p).ToList();
        }
        #endregion
        #region "業務処理"
        /// <summary>
        /// 結果情報の取得
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public DmsgwResultItem GetResult(ErrorStatus status)
        {
            // Looks only at STATUS rows (Assort 0). Condition is compared, ignoring case, with the
            // member name of the status. For example, ErrorStatus.AppConfig looks for "AppConfig".
            // The first matching row in file order is returned, whatever its Ident, or null if no
            // row matches.
            List<DmsgwResultItem> lst = Select(Assorts.STATUS);
            // Enum.GetName returns null for a value not defined in ErrorStatus. The comparison
            // below is then false for every row, and the result is null.
            string errstatus = Enum.GetName(typeof(ErrorStatus), status);
            DmsgwResultItem item = (from p in lst
                                    where
                                    p.Condition.Equals(errstatus, StringComparison.InvariantCultureIgnoreCase)
                                    select p).FirstOrDefault();
            return item;
        }
        /// <summary>
        /// 結果情報の取得
        /// </summary>
        /// <param name="ident"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public DmsgwResultItem GetResult(Idents ident, ErrorStatus status)
        {
            // Same lookup as the single-argument overload, but also restricted to one Ident. The
            // same Condition name can therefore map to different rows for different parts of the
            // application.
            List<DmsgwResultItem> lst = Select(Assorts.STATUS);
            string errstatus = Enum.GetName(typeof(ErrorStatus), status);
            DmsgwResultItem item = (from p in lst
                                    where
                                    p.Condition.Equals(errstatus, StringComparison.InvariantCultureIgnoreCase)
                                    &&
                                    p.Ident == (int)ident
                                    select p).FirstOrDefault();
            return item;
        }
        /// <summary>
        /// 結果情報の取得
        /// </summary>
        /// <param name="ident"></param>
        /// <param name="assort"></param>
        /// <param name="errcode"></param>
        /// <returns></returns>
        public DmsgwResultItem GetResult(Idents ident, Assorts assort, string errcode)
        {
            // Narrows the table to one Ident and Assort, then returns the first row whose
            // Condition pattern list accepts errcode, or null if none does.
            List<DmsgwResultItem> lst = Select(ident, assort);
            var item = (from p in lst
                        where
                        ExistCondition(p.Condition, errcode)
                        select p).FirstOrDefault();
            return item;
        }


        /// <summary>
        /// エラーコード判定
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ExistCondition(string condition,string value)
        {
            // Condition is a comma-separated list of patterns. Each pattern has every '*' removed
            // and the rest is used as a case-insensitive prefix of value. A pattern that is only
            // "*" matches anything. For example, with "E01*,W*" and value "e0123", the first
            // pattern reduces to "E01", which is a prefix, so the result is true; with "X*" the
            // result is false. A '*' in the middle is also removed, so "E*1" tests the prefix
            // "E1".
            bool ret = false;
            foreach(string str in condition.Split(',')){
                // Empty entries, such as those produced by ",," or by an empty Condition, are
                // skipped. A row with no patterns therefore never matches.
                if (!string.IsNullOrEmpty(str))
                {
                    string compString = str.Replace("*", "");
                    if(compString == string.Empty)
                    {
                        ret = true;
                    }
                    else if (value.StartsWith(compString,StringComparison.InvariantCultureIgnoreCase))
                    {
                        ret = true;
                    }
                    // Stops at the first pattern that matches. The order of patterns affects only
                    // the amount of work, not the result.
                    if (ret) break;
                }
            }
            return ret;
        }
        /// <summary>
        /// アプリケーション状態が運転中に関連する状態
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static bool IsRunnig(DmsgwStatus status)
        {
            // Four states count as running: normal operation plus the network-error and the two
            // regulation states. SystemError, StopWait, Logon and the other states do not.
            return status == DmsgwStatus.Runnig
                || status == DmsgwStatus.NetworkError
                || status == DmsgwStatus.JobRegulete
                || status == DmsgwStatus.ServerRegulete;
        }
        /// <summary>
        /// 列挙型のステータスを文字列に変換
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static string StatusToString(DmsgwStatus status)
        {
            // Only five states have their own text. SettingWait, Logoff, LogonWait, Logon and
            // StopWait all fall to the default "停止中".
            string text = "停止中";
            switch (status)
            {
                case DmsgwStatus.Runnig:
                    text = "正常運転中";
                    break;
                case DmsgwStatus.NetworkError:
                    text = "運転中（通信エラー検出）";
                    break;
                case DmsgwStatus.JobRegulete:
                    text = "業務規制中";
                    break;
                case DmsgwStatus.ServerRegulete:
                    text = "サービス規制中";
                    break;
                case DmsgwStatus.SystemError:
                    text = "システムエラー";
                    break;
                default:
                    text = "停止中";
                    break;
            }
            return text;
        }
        /// <summary>
        /// 文字列から列挙型に変換
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DmsgwStatus StatusParse(string value)
        {
            // Reverses StatusToString for the five distinct texts, using exact, case-sensitive
            // matching. Any other string, including "停止中", gives Logoff, so converting Logon to
            // text and back yields Logoff.
            DmsgwStatus rt = DmsgwStatus.Logoff;
            switch (value)
            {
                case "正常運転中":
                    rt = DmsgwStatus.Runnig;
                    break;
                case "運転中（通信エラー検出）":
                    rt = DmsgwStatus.NetworkError;
                    break;
                case "業務規制中":
                    rt = DmsgwStatus.JobRegulete;
                    break;
                case "サービス規制中":
                    rt = DmsgwStatus.ServerRegulete;
                    break;
                case "システムエラー":
                    rt = DmsgwStatus.SystemError;
                    break;
                default:
                    rt = DmsgwStatus.Logoff;
                    break;
            }
            return rt;
        }
        #endregion
    }

    /// <summary>
    /// One row of the result table. Ident, Assort and ErrorLevel are plain ints that correspond to
    /// Idents, Assorts and ErrorLevels (OK 0, NEXT 1, SKIP 2, STOP 3). Order is serialized as an
    /// XML attribute, while every other field is an element. Condition starts as an empty string,
    /// so a row without a Condition element never matches any lookup.
    /// </summary>
    public class DmsgwResultItem
    {
        #region "メンバー変数"
        /// <summary>
        ///表示順序 
        /// </summary>
        private int _Order;

        /// <summary>
        /// 業務分類 
        /// </summary>
        private int _Ident;

        /// <summary>
        /// 結果情報の分類 
        /// </summary>
        private int _Assort;

        /// <summary>
        /// 処理条件識別名  
        /// </summary>
        private string _Condition = string.Empty;

        /// <summary>
        /// 処理エラーレベル 
        /// </summary>
        private int _ErrorLevel = 0;

        /// <summary>
        /// 状態メッセージ出力
        /// </summary>
        private string _StateMessage = string.Empty;

        /// <summary>
        /// 処理結果メッセージ 
        /// </summary>
        private string _ErrorCode = string.Empty;

        /// <summary>
        /// エラーログ集約処理切替 
        /// </summary>
        private bool _ErrorAppend = false;


        /// <summary>
        /// 障害ファイル退避有無 
        /// </summary>
        private bool _ErrorMove = false;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 表示順序
        /// </summary>
        [XmlAttribute(AttributeName = "Order")]
        public int Order { get { return _Order; } set { _Order = value; } }
        /// <summary>
        /// 業務分類
        /// </summary>
        [XmlElement(ElementName = "Ident")]
        public int Ident { get { return _Ident; } set { _Ident = value; } }
        /// <summary>
        /// 結果情報の分類
        /// </summary>
        [XmlElement(ElementName = "Assort")]
        public int Assort { get { return _Assort; } set { _Assort = value; } }
        /// <summary>
        /// 処理条件識別名
        /// </summary>
        [XmlElement(ElementName = "Condition")]
        public string Condition { get { return _Condition; } set { _Condition = value; } }
        /// <summary>
        /// 処理エラーレベル
        /// </summary>
        [XmlElement(ElementName = "ErrorLevel")]
        public int ErrorLevel { get { return _ErrorLevel; } set { _ErrorLevel = value; } }
        /// <summary>
        /// 状態メッセージ出力
        /// </summary>
        [XmlElement(ElementName = "StateMessage")]
        public string StateMessage { get { return _StateMessage; } set { _StateMessage = value; } }
        /// <summary>
        /// 処理結果メッセージ
        /// </summary>
        [XmlElement(ElementName = "ErrorCode")]
        public string ErrorCode { get { return _ErrorCode; } set { _ErrorCode = value; } }
        /// <summary>
        /// エラーログ集約処理切替
        /// </summary>
        [XmlElement(ElementName = "ErrorAppend")]
        public bool ErrorAppend { get { return _ErrorAppend; } set { _ErrorAppend = value; } }
        /// <summary>
        /// 障害ファイル退避有無
        /// </summary>
        [XmlElement(ElementName = "ErrorMove")]
        public bool ErrorMove { get { return _ErrorMove; } set { _ErrorMove = value; } }

        #endregion
    }
}
