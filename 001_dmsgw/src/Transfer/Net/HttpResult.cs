namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// 列挙型(処理結果)
    /// </summary>
    public enum HttpResult
    {
        /// <summary>
        /// エラー原因無し
        /// </summary>
        None = 0,

        /// <summary>
        /// URL(IRI)形式エラー
        /// </summary>
        UriError = 1,

        /// <summary>
        /// プロキシー例外エラー
        /// </summary>
        ProxyException = 2,

        /// <summary>
        /// プロキシーアドレスエラー
        /// </summary>
        ProxyAddressError = 3,

        /// <summary>
        /// 証明書が不正
        /// </summary>
        CertException = 4,

        /// <summary>
        /// 証明書未登録なのでクライアント証明書を正常に関連付ける事ができませんでした。
        /// </summary>
        CertUnestablishedError = 5,

        /// <summary>
        /// 証明書の失効チェック、正当性チェック失敗でした
        /// </summary>
        CertValidError = 6,

        /// <summary>
        /// 証明書を選択することに失敗しました。例えば不正な証明書、該当する証明書がない等のエラー。
        /// </summary>
        CertSelectError = 7,

        /// <summary>
        /// サーバーから受信した HttpStatus がエラーを示す値
        /// </summary>
        StatusError = 8,

        /// <summary>
        /// プログラム上のエラー（不正な引数）
        /// </summary>
        ProgramError = 9,

        /// <summary>
        /// 送信要求を受け付けた（応答は別スレッドで通知）
        /// </summary>
        RequestAccept = 10,

        /// <summary>
        /// クライアント証明書が見つからない
        /// </summary>
        ClientCertNotFound = 11,

        /// <summary>
        /// クライアント証明書の構築に失敗した
        /// </summary>
        ClientCretBuild = 12,

        /// <summary>
        /// クライアント証明書の承認エラー
        /// </summary>
        ClientCretAckError = 13,

        /// <summary>
        /// クライアント証明書が拒否された
        /// </summary>
        ClientCretDenied = 14
    }
}
