namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// 列挙型(エラー原因)
    /// </summary>
    public enum HttpCause
    {
        /// <summary>
        /// 例外無し
        /// </summary>
        None = 0,

        /// <summary>
        /// コール元クライアント証明書で発生
        /// </summary>
        ClientCertException = 1,

        /// <summary>
        /// サーバー証明書で発生
        /// </summary>
        ServerCertException = 2,

        /// <summary>
        /// Web I/O処理で発生
        /// </summary>
        WebException = 3,

        /// <summary>
        /// その他の不特定な例外
        /// </summary>
        Exception = 4,

        /// <summary>
        /// 応答のタイムオーバーによって発生
        /// </summary>
        Timeout = 5,

        /// <summary>
        /// ユーザーキャンセルによって発生
        /// </summary>
        UserCancel = 6,

        /// <summary>
        /// サポート不備
        /// </summary>
        NotSupport = 7,

        /// <summary>
        /// プログラムの不備（不正な引数や呼出し方）
        /// </summary>
        ProgramError = 8
    }
}
